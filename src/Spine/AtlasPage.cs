namespace Spine {
	/// <summary>
	/// One texture file of an atlas. The TextureLoader fills in what draws it and its size.
	/// </summary>
	public class AtlasPage {
		public string name;
		public object rendererObject;
		public int width, height;
	}
}
