/*
 * Drives a portal's Spine skeleton with a privately built AnimationState instead of the
 * SkeletonAnimation's own. The object polls the BossFight1 flags each frame to start the appear or
 * disappear sequence. Each flag is cleared once it is handled, so one request plays once. The
 * animation state is then advanced and applied to the skeleton every frame.
 */
using UnityEngine;
using Spine;
using AnimationState = Spine.AnimationState;

public class MishaPortalAnimation : MonoBehaviour 
{
	public SkeletonAnimation skeletonAnimation;
    
    private AnimationState animMainState, animSecState;
    private Skeleton skeleton;
    private AnimationStateData stateData;
   	
   	public GameObject bossfightHandler;
	public BossFight1 bossHandler;
	
	public float mixEntity = 0.5F;
    
	void Start ()
	{
		// An inspector-assigned bossHandler is kept when no bossfightHandler object is given.
		if (bossfightHandler)
			bossHandler = bossfightHandler.GetComponent<BossFight1>();
		
		skeletonAnimation = GetComponent<SkeletonAnimation>();
		skeleton = skeletonAnimation.skeleton;
		
        stateData = new AnimationStateData(skeletonAnimation.skeleton.Data);
        animMainState = new AnimationState(stateData);
        animSecState = new AnimationState(stateData);
		
		// Each SetMix crossfades the named pair over mixEntity seconds. Pairs that are not listed
		// switch with Spine's default mix.
		stateData.SetMix("Collide", "PortalMoving", mixEntity);
        stateData.SetMix("PortalMoving", "Collide", mixEntity);
        
        stateData.SetMix("Default", "PortalAppearing", mixEntity);
        stateData.SetMix("PortalAppearing", "PortalMoving", mixEntity);
        
        stateData.SetMix("PortalMoving", "PortalDisappear", mixEntity);
        stateData.SetMix("PortalDisappear", "PortalAppearing", mixEntity);
        
        animMainState.SetAnimation("Default", false);
	}
	
	void Update ()
	{
		if (bossHandler)
		{
			if (bossHandler.mishaPortalAppear == true)
			{
				PortalAppear();
				// Clearing the flag stops the sequence from restarting every frame.
				bossHandler.mishaPortalAppear = false;
			}
			
			if (bossHandler.mishaPortalDisappear == true)
			{
				PortalDisappear();
				bossHandler.mishaPortalDisappear = false;
			}
		}
			
		animMainState.Update(Time.deltaTime);
        animMainState.Apply(skeleton);
	}
	
	public void PortalAppear()
	{
		// The portal plays its opening once, then loops its moving animation.
		animMainState.SetAnimation("PortalAppearing", false);
		animMainState.AddAnimation("PortalMoving", true);
	}
	
	public void PortalDisappear()
	{
		animMainState.SetAnimation("PortalDisappear", false);
		// Returns to the idle animation after the closing plays.
		animMainState.AddAnimation("Default", false);
	}
}
