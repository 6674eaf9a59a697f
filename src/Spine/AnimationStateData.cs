using System;
using System.Collections.Generic;

namespace Spine {
	/// <summary>
	/// The mix table: how many seconds the change from one animation to another is blended over.
	/// A pair is one-way, and a pair with no entry switches at once.
	/// </summary>
	public class AnimationStateData {
		private Dictionary<KeyValuePair<Animation, Animation>, float> mixes = new Dictionary<KeyValuePair<Animation, Animation>, float>();

		public SkeletonData SkeletonData { get; private set; }

		public AnimationStateData (SkeletonData skeletonData) {
			if (skeletonData == null) throw new ArgumentNullException("skeletonData cannot be null.");
			SkeletonData = skeletonData;
		}

		public void SetMix (string fromName, string toName, float duration) {
			Animation from = SkeletonData.FindAnimation(fromName);
			if (from == null) throw new ArgumentException("Animation not found: " + fromName);
			Animation to = SkeletonData.FindAnimation(toName);
			if (to == null) throw new ArgumentException("Animation not found: " + toName);
			mixes[new KeyValuePair<Animation, Animation>(from, to)] = duration;
		}

		public float GetMix (Animation from, Animation to) {
			float duration;
			mixes.TryGetValue(new KeyValuePair<Animation, Animation>(from, to), out duration);
			return duration;
		}
	}
}
