namespace Spine {
	/// <summary>
	/// Moves a bone: three floats per keyframe, time, then x and y added to the setup position.
	/// </summary>
	public class TranslateTimeline : CurveTimeline {
		static protected int LAST_FRAME_TIME = -3, FRAME_X = 1, FRAME_Y = 2;

		public int BoneIndex { get; set; }
		public float[] Frames { get; private set; }

		public TranslateTimeline (int frameCount) : base(frameCount) {
			Frames = new float[frameCount * 3];
		}

		/** Sets the time and values of the specified keyframe. */
		public void SetFrame (int frameIndex, float time, float x, float y) {
			frameIndex *= 3;
			Frames[frameIndex] = time;
			Frames[frameIndex + 1] = x;
			Frames[frameIndex + 2] = y;
		}

		public override void Apply (Skeleton skeleton, float time, float alpha) {
			float[] frames = Frames;
			if (time < frames[0]) return; // Time is before first frame.

			Bone bone = skeleton.Bones[BoneIndex];

			if (time >= frames[frames.Length - 3]) { // Time is after last frame.
				bone.X += (bone.Data.X + frames[frames.Length - 2] - bone.X) * alpha;
				bone.Y += (bone.Data.Y + frames[frames.Length - 1] - bone.Y) * alpha;
				return;
			}

			// Interpolate between the previous frame and the current frame.
			int frameIndex = Animation.binarySearch(frames, time, 3);
			float prevFrameX = frames[frameIndex - 2];
			float prevFrameY = frames[frameIndex - 1];
			float frameTime = frames[frameIndex];
			float percent = 1 - (time - frameTime) / (frames[frameIndex + LAST_FRAME_TIME] - frameTime);
			percent = GetCurvePercent(frameIndex / 3 - 1, percent < 0 ? 0 : (percent > 1 ? 1 : percent));

			bone.X += (bone.Data.X + prevFrameX + (frames[frameIndex + FRAME_X] - prevFrameX) * percent - bone.X) * alpha;
			bone.Y += (bone.Data.Y + prevFrameY + (frames[frameIndex + FRAME_Y] - prevFrameY) * percent - bone.Y) * alpha;
		}
	}
}
