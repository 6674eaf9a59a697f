/*
 * Keyframed bone scale. Keys sit as time, x, y triples in the inherited Frames. Apply eases
 * between the two keys around the time and moves the bone's scale toward the result, weighted by
 * alpha.
 */
namespace Spine {
	public class ScaleTimeline : TranslateTimeline {
		public ScaleTimeline (int frameCount) : base(frameCount) {
		}

		public override void Apply (Skeleton skeleton, float time, float alpha) {
			float[] frames = Frames;
			if (time < frames[0]) return; // Time is before first frame.

			Bone bone = skeleton.Bones[BoneIndex];

			if (time >= frames[frames.Length - 3]) { // Time is after last frame.
				// Keyed values are offsets around 1: setup scale 2 with key 1.5 targets 2.5, and a
				// key of 1 keeps the setup scale.
				bone.ScaleX += (bone.Data.ScaleX - 1 + frames[frames.Length - 2] - bone.ScaleX) * alpha;
				bone.ScaleY += (bone.Data.ScaleY - 1 + frames[frames.Length - 1] - bone.ScaleY) * alpha;
				return;
			}

			// Interpolate between the previous frame and the current frame.
			int frameIndex = Animation.binarySearch(frames, time, 3);
			float prevFrameX = frames[frameIndex - 2];
			float prevFrameY = frames[frameIndex - 1];
			float frameTime = frames[frameIndex];
			float percent = 1 - (time - frameTime) / (frames[frameIndex + TranslateTimeline.LAST_FRAME_TIME] - frameTime);
			// Curve index frameIndex / 3 - 1 names the segment that starts at the previous key.
			percent = GetCurvePercent(frameIndex / 3 - 1, percent < 0 ? 0 : (percent > 1 ? 1 : percent));

			bone.ScaleX += (bone.Data.ScaleX - 1 + prevFrameX + (frames[frameIndex + TranslateTimeline.FRAME_X] - prevFrameX) * percent - bone.ScaleX) * alpha;
			bone.ScaleY += (bone.Data.ScaleY - 1 + prevFrameY + (frames[frameIndex + TranslateTimeline.FRAME_Y] - prevFrameY) * percent - bone.ScaleY) * alpha;
		}
	}
}
