using System;
using System.Collections.Generic;

namespace Spine {
	/// <summary>
	/// Named timelines that pose a skeleton's bones over Duration seconds.
	/// </summary>
	public class Animation {
		public string Name { get; private set; }
		public List<CurveTimeline> Timelines { get; private set; }
		public float Duration { get; private set; }

		public Animation (string name, List<CurveTimeline> timelines, float duration) {
			if (name == null) throw new ArgumentNullException("name cannot be null.");
			if (timelines == null) throw new ArgumentNullException("timelines cannot be null.");
			Name = name;
			Timelines = timelines;
			Duration = duration;
		}

		/** Poses the skeleton as at time, moving each keyed value alpha of the way from its
		 * current value (1 sets it). A looping animation wraps time into its duration. */
		public void Apply (Skeleton skeleton, float time, bool loop, float alpha) {
			if (loop && Duration != 0) time %= Duration;
			foreach (CurveTimeline timeline in Timelines)
				timeline.Apply(skeleton, time, alpha);
		}

		/** Frames hold step floats per keyframe, the time first. For a target from the first
		 * frame's time up to before the last's, returns the index of the time of the first frame
		 * after target: with times 0, 0.5 and 1 and step 2, target 0.75 gives 4. */
		public static int binarySearch (float[] values, float target, int step) {
			int low = 1, high = values.Length / step - 1;
			while (low < high) {
				int mid = (low + high) / 2;
				if (values[mid * step] > target) high = mid; else low = mid + 1;
			}
			return low * step;
		}
	}
}
