namespace Spine {
	/// <summary>
	/// Gives an atlas page the texture its file holds (Load sets the page's rendererObject, width
	/// and height) and frees it again.
	/// </summary>
	public interface TextureLoader {
		void Load (AtlasPage page, string path);
		void Unload (object texture);
	}
}
