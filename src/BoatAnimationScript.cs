/*
 * Drives a Spine skeleton from a BoatPlatform component's flags. Start builds a private
 * AnimationState with a Moving-to-Death mix. Each frame, Update turns the platform's flags into
 * animation changes, then advances that state and applies it to the skeleton.
 */
using UnityEngine;

public class BoatAnimationScript : MonoBehaviour
{
	public GameObject boatPlatform;
	public SkeletonAnimation skeletonAnimation;
	
	Spine.AnimationState animMainState;
	Spine.AnimationState animSecState;
	Spine.AnimationState animThirdState;
	Spine.Skeleton skeleton;
	Spine.AnimationStateData stateData;
	
	BoatPlatform boatHandler;
	/// <summary>
	/// Local copy of the platform's death flag, so the Death and recovery branches each run once
	/// per change instead of every frame.
	/// </summary>
	bool death;
	public float mixEntity = 0.5f;
	
	// Use this for initialization
	void Start ()
	{
		boatHandler = boatPlatform.GetComponent<BoatPlatform>();
		skeletonAnimation = GetComponent<SkeletonAnimation>();
		skeleton = skeletonAnimation.skeleton;
		
		stateData = new Spine.AnimationStateData(skeletonAnimation.skeleton.Data);
		animMainState = new Spine.AnimationState(stateData);
		stateData.SetMix("Moving", "Death", mixEntity);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(boatHandler)
		{
			// moveEnable works as a one-shot request: it is cleared right after the looping Moving
			// animation starts, so the animation isn't restarted every frame.
			if(boatHandler.moveEnable)
			{
				animMainState.SetAnimation("Moving", true);
				boatHandler.moveEnable = false;
			}
			
			if(boatHandler.death && !death)
			{
				animMainState.SetAnimation("Death", false);
				death = true;
			}
			
			if(!boatHandler.death && death)
			{
				death = false;
				animMainState.SetAnimation("Moving", false);
				// Recovery restores full skeleton alpha.
				skeleton.A = 1;
			}
		}
		
		animMainState.Update(Time.deltaTime);
		animMainState.Apply(skeleton);
	}
}
