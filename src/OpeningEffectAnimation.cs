/*
 * Drives a Spine skeleton through Default, Trigger, Moving and Fade with its own AnimationState,
 * blending for mixEntity seconds between consecutive states. A TriggerGrassEffect flag plays
 * Trigger followed by a looping Moving, and clearing the flag makes this fire once per trigger.
 * Level1_animation's grassFade switches to Fade once. grass and level1animate must both be
 * assigned for Start to succeed.
 */
using UnityEngine;

public class OpeningEffectAnimation : MonoBehaviour {
	private SkeletonAnimation skeletonAnimation;
	Spine.AnimationState animMainState;
	Spine.AnimationState animSecState;
	private Spine.Skeleton skeleton;
	
	Spine.AnimationStateData stateData;
	
	
	public GameObject grass;
	TriggerGrassEffect grassHandler;
	
	public GameObject level1animate;
	Level1_animation levelHandler;
	bool fade;
	
	public float mixEntity = 0.5f;
	// Use this for initialization
	void Start () {
		
		grassHandler = grass.GetComponent<TriggerGrassEffect>();
		levelHandler = level1animate.GetComponent<Level1_animation>();
		skeletonAnimation = GetComponent<SkeletonAnimation>();
		skeleton = skeletonAnimation.skeleton;
		
		stateData = new Spine.AnimationStateData(skeletonAnimation.skeleton.Data);
		animMainState = new Spine.AnimationState(stateData);
		
		stateData.SetMix("Default", "Trigger", mixEntity);
		stateData.SetMix("Trigger", "Moving", mixEntity);
		stateData.SetMix("Moving", "Fade", mixEntity);
		
		animMainState.SetAnimation("Default", false);
	}
	
	// Update is called once per frame
	void Update () {
		
		// The flag is cleared after use, so each trigger restarts the Trigger-then-Moving chain
		// exactly once.
		if(grassHandler.triggered){
			animMainState.SetAnimation("Trigger", false);
			animMainState.AddAnimation("Moving", true);	
			grassHandler.triggered = false;
		}
		
		if(levelHandler && levelHandler.grassFade && !fade){
			animMainState.SetAnimation("Fade", false);
			fade = true;
		}
		// This state is not the SkeletonAnimation's own, so it has to be advanced and applied to
		// the skeleton by hand each frame.
		animMainState.Update(Time.deltaTime);
		animMainState.Apply(skeleton);
	}
}
