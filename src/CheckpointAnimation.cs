/*
 * Drives a checkpoint's Spine animation from flags on its SavePoint_Collider. A raised isMoving
 * flag starts the looping Moving animation and is cleared here. The first isTriggered switches
 * once to the one-shot Fade, mixed from Moving over mixEntity seconds. The animation state is
 * advanced and applied to the skeleton by hand every frame.
 */
using UnityEngine;
using Spine;

public class CheckpointAnimation : MonoBehaviour {
	public SkeletonAnimation skeletonAnimation;
	private Spine.AnimationState animMainState;
	private Spine.AnimationState animSecState;
	private Skeleton skeleton;
	private AnimationStateData stateData;
	public SavePoint_Collider saveHandler;

	private bool triggered;
	public float mixEntity = 0.5f;

	// Use this for initialization
	void Start () {
		saveHandler = GetComponent<SavePoint_Collider>();
		skeletonAnimation = GetComponent<SkeletonAnimation>();
		skeleton = skeletonAnimation.skeleton;
		stateData = new AnimationStateData(skeletonAnimation.skeleton.Data);
		animMainState = new Spine.AnimationState(stateData);
		
		stateData.SetMix("Moving", "Fade", mixEntity);
	}
	
	// Update is called once per frame
	void Update () {
		if(saveHandler)
		{
			if(saveHandler.isMoving)
			{
				animMainState.SetAnimation("Moving", true);
				saveHandler.isMoving = false;
			}

			if(saveHandler.isTriggered && !triggered)
			{
				animMainState.SetAnimation("Fade", false);
				triggered = true;
			}
		}

		animMainState.Update(Time.deltaTime);
		animMainState.Apply(skeleton);
	}
}
