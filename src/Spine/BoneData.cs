using System;

namespace Spine {
	/// <summary>
	/// Setup pose of a bone, relative to its parent (null for the root). Scale starts at 1.
	/// </summary>
	public class BoneData {
		public string Name { get; private set; }
		public BoneData Parent { get; private set; }
		public float X { get; set; }
		public float Y { get; set; }
		public float Rotation { get; set; }
		public float ScaleX { get; set; }
		public float ScaleY { get; set; }

		public BoneData (string name, BoneData parent) {
			if (name == null) throw new ArgumentNullException("name cannot be null.");
			Name = name;
			Parent = parent;
			ScaleX = 1;
			ScaleY = 1;
		}
	}
}
