/*
 * Keyframed bone rotation. Keys sit in Frames as time, angle pairs. Apply finds the pair around
 * the given time and eases between them through the inherited curve. It then turns the bone toward
 * its setup rotation plus that angle, weighted by alpha; before the first key it does nothing.
 */
namespace Spine {
	public class RotateTimeline : CurveTimeline {
		/// <summary>
		/// Offsets from the index binarySearch returns: -2 reaches the previous key's time and +1
		/// this key's angle.
		/// </summary>
		static protected int LAST_FRAME_TIME = -2, FRAME_VALUE = 1;

		public int BoneIndex { get; set; }
		public float[] Frames { get; private set; }

		public RotateTimeline (int frameCount) : base(frameCount) {
			Frames = new float[frameCount * 2];
		}

		/** Sets the time and angle of the specified keyframe. */
		public void SetFrame (int frameIndex, float time, float angle) {
			frameIndex *= 2;
			Frames[frameIndex] = time;
			Frames[frameIndex + 1] = angle;
		}

		public override void Apply (Skeleton skeleton, float time, float alpha) {
			float[] frames = Frames;
			if (time < frames[0]) return; // Time is before first frame.

			Bone bone = skeleton.Bones[BoneIndex];

			float amount;
			if (time >= frames[frames.Length - 2]) { // Time is after last frame.
				amount = bone.Data.Rotation + frames[frames.Length - 1] - bone.Rotation;
				while (amount > 180) amount -= 360;
				while (amount < -180) amount += 360;
				bone.Rotation += amount * alpha;
				return;
			}

			// Interpolate between the previous frame and the current frame.
			int frameIndex = Animation.binarySearch(frames, time, 2);
			float lastFrameValue = frames[frameIndex - 1];
			float frameTime = frames[frameIndex];
			// Fraction of the way from the previous key: previous time 1, this time 2 and time
			// 1.25 give 1 - 0.75 = 0.25.
			float percent = 1 - (time - frameTime) / (frames[frameIndex + LAST_FRAME_TIME] - frameTime);
			percent = GetCurvePercent(frameIndex / 2 - 1, percent < 0 ? 0 : (percent > 1 ? 1 : percent));

			// The key difference is wrapped into -180..180, so going from 350 to 10 turns +20, not
			// -340.
			amount = frames[frameIndex + FRAME_VALUE] - lastFrameValue;
			while (amount > 180) amount -= 360;
			while (amount < -180) amount += 360;

			amount = bone.Data.Rotation + (lastFrameValue + amount * percent) - bone.Rotation;
			while (amount > 180) amount -= 360;
			while (amount < -180) amount += 360;
			// The gap to the target is wrapped the same way; alpha 1 lands on the target and 0.5
			// covers half the gap.
			bone.Rotation += amount * alpha;
		}
	}
}
