using System;
using System.Collections.Generic;

namespace Spine {
	/// <summary>
	/// Plays one animation at a time on a skeleton, blending from the one before over the mix
	/// table's duration, and starts queued animations as each one ends.
	/// </summary>
	public class AnimationState {
		private AnimationStateData data;
		private float time;
		private Animation previous;
		private float previousTime, mixTime, mixDuration;
		private bool previousLoop;
		private List<KeyValuePair<Animation, bool>> queue = new List<KeyValuePair<Animation, bool>>();

		public Animation Animation { get; private set; }
		public bool Loop { get; set; }

		public AnimationState (AnimationStateData data) {
			if (data == null) throw new ArgumentNullException("data cannot be null.");
			this.data = data;
		}

		/** Advances time; when the current animation ends (a looping one at the end of its current
		 * loop), the first queued one starts. */
		public void Update (float delta) {
			float lastTime = time;
			time += delta;
			previousTime += delta;
			mixTime += delta;
			if (queue.Count > 0 && Ended(lastTime)) {
				KeyValuePair<Animation, bool> entry = queue[0];
				queue.RemoveAt(0);
				Start(entry.Key, entry.Value);
			}
		}

		private bool Ended (float lastTime) {
			float duration = Animation.Duration;
			if (duration <= 0) return true;
			if (!Loop) return time >= duration;
			return (int)(lastTime / duration) < (int)(time / duration);
		}

		/** Poses the skeleton's keyed bones. While mixing, the previous animation is applied and
		 * the current one blended over it by the share of the mix duration passed. */
		public void Apply (Skeleton skeleton) {
			if (Animation == null) return;
			float alpha = 1;
			if (previous != null) {
				previous.Apply(skeleton, previousTime, previousLoop, 1);
				alpha = mixTime / mixDuration;
				if (alpha >= 1) {
					alpha = 1;
					previous = null;
				}
			}
			Animation.Apply(skeleton, time, Loop, alpha);
		}

		/** Starts the animation at time 0 in place of the current one, and drops the queue. */
		public void SetAnimation (string animationName, bool loop) {
			SetAnimation(Find(animationName), loop);
		}

		public void SetAnimation (Animation animation, bool loop) {
			queue.Clear();
			Start(animation, loop);
		}

		/** Queues the animation to start when the current one and those queued before it end; it
		 * starts at once when none plays. */
		public void AddAnimation (string animationName, bool loop) {
			Animation animation = Find(animationName);
			if (Animation == null)
				Start(animation, loop);
			else
				queue.Add(new KeyValuePair<Animation, bool>(animation, loop));
		}

		/** Stops playing and drops the queue; the skeleton keeps its pose. */
		public void ClearAnimation () {
			Animation = null;
			previous = null;
			queue.Clear();
		}

		private Animation Find (string animationName) {
			Animation animation = data.SkeletonData.FindAnimation(animationName);
			if (animation == null) throw new ArgumentException("Animation not found: " + animationName);
			return animation;
		}

		private void Start (Animation animation, bool loop) {
			previous = null;
			if (Animation != null) {
				mixDuration = data.GetMix(Animation, animation);
				if (mixDuration > 0) {
					previous = Animation;
					previousTime = time;
					previousLoop = Loop;
					mixTime = 0;
				}
			}
			Animation = animation;
			Loop = loop;
			time = 0;
		}
	}
}
