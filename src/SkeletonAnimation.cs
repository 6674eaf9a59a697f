/*
 * Each update may first point the animation state at the animation name and loop flag set on the
 * component. It then advances the state by scaled frame time, applies it to the skeleton, and lets
 * the base component finish.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
[ExecuteInEditMode]
public class SkeletonAnimation : SkeletonComponent {
	public bool useAnimationName;
	public string animationName;
	public bool loop = false;
	
	public Spine.AnimationState state;
	
	public override void Initialize () {
		base.Initialize();
		// The state is built from the asset's animation state data after base setup.
		state = new Spine.AnimationState(skeletonDataAsset.GetAnimationStateData());
	}
	
	public override void UpdateSkeleton () {
		if (useAnimationName) {
			// A null or empty name clears the current animation.
			if (animationName == null || animationName.Length == 0) {
				if (state.Animation != null) state.ClearAnimation();
			} else {
				// The animation is set only when the name differs, so it isn't restarted every
				// frame, and unknown names are ignored.
				if (state.Animation == null || animationName != state.Animation.Name) {
					Spine.Animation animation = skeleton.Data.FindAnimation(animationName);
					if (animation != null) state.SetAnimation(animation, loop);
				}
			}
			state.Loop = loop;
		}
		state.Update(Time.deltaTime * timeScale);
		state.Apply(skeleton);
		
		base.UpdateSkeleton();
	}
}
