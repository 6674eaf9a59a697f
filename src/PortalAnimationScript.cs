/*
 * Plays portal animations on two Spine AnimationStates that share one skeleton. The main state
 * loops PortalMoving, and the secondary plays Collide once. Both are driven by flags on the same
 * object's LevelTeleporter, which are cleared after use. The secondary state is applied after the
 * main one, so Collide overrides whatever it keys.
 */
using UnityEngine;
using Spine;
using AnimationState = Spine.AnimationState;

public class PortalAnimationScript : MonoBehaviour 
{
	public SkeletonAnimation skeletonAnimation;
    
    private AnimationState animMainState;
    private AnimationState animSecState;
    private Skeleton skeleton;
    private AnimationStateData stateData;
   	
   	LevelTeleporter portalHandler;
	
	public float mixEntity = 0.5F;
    
	void Start ()
	{
		// This is looked up on the same object; without it, no animation is ever started.
		portalHandler = GetComponent<LevelTeleporter>();
		
		skeletonAnimation = GetComponent<SkeletonAnimation>();
		skeleton = skeletonAnimation.skeleton;
		
        stateData = new AnimationStateData(skeletonAnimation.skeleton.Data);
        animMainState = new AnimationState(stateData);
        animSecState = new AnimationState(stateData);
		
		stateData.SetMix("Collide", "PortalMoving", mixEntity);
        stateData.SetMix("PortalMoving", "Collide", mixEntity);
	}
	
	void Update ()
	{
		if (portalHandler)
		{
			if (portalHandler.isMoving)
			{
				animMainState.SetAnimation("PortalMoving", true);
				// The flag is cleared so the loop is not restarted every frame.
				portalHandler.isMoving = false;
			}
			
			if (portalHandler.isCollide)
			{
				animSecState.SetAnimation("Collide", false);
				portalHandler.isCollide = false;
			}
		}
			
		animMainState.Update(Time.deltaTime);
		animSecState.Update(Time.deltaTime);
        animMainState.Apply(skeleton);
        animSecState.Apply(skeleton);
	}
}
