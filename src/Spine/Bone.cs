using System;

namespace Spine {
	/// <summary>
	/// A skeleton's bone in its current pose; Data holds its setup pose.
	/// </summary>
	public class Bone {
		public BoneData Data { get; private set; }
		public float X { get; set; }
		public float Y { get; set; }
		public float Rotation { get; set; }
		public float ScaleX { get; set; }
		public float ScaleY { get; set; }

		public Bone (BoneData data) {
			if (data == null) throw new ArgumentNullException("data cannot be null.");
			Data = data;
			SetToSetupPose();
		}

		public void SetToSetupPose () {
			X = Data.X;
			Y = Data.Y;
			Rotation = Data.Rotation;
			ScaleX = Data.ScaleX;
			ScaleY = Data.ScaleY;
		}
	}
}
