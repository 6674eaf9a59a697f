/*
 * Plays a Spine tomb animation through a private AnimationState that is advanced and applied every
 * frame. The level named "Alpha_Level13" starts in the looping moving pose; other levels start
 * idle. MishaTempDeath and RevivalofMisha are called from outside to switch sequences, with
 * crossfades of mixEntity seconds between listed pairs.
 */
using UnityEngine;
using Spine;
using AnimationState = Spine.AnimationState;

public class MishaTombAnimation : MonoBehaviour 
{
	public SkeletonAnimation skeletonAnimation;
    
    private AnimationState animMainState;
    private Skeleton skeleton;
    private AnimationStateData stateData;
    
	public float mixEntity = 0.5F;
    
	void Start ()
	{
		skeletonAnimation = GetComponent<SkeletonAnimation>();
		skeleton = skeletonAnimation.skeleton;
		
        stateData = new AnimationStateData(skeletonAnimation.skeleton.Data);
        animMainState = new AnimationState(stateData);
		
		stateData.SetMix("Appear", "Moving", mixEntity);
		
		stateData.SetMix("Moving", "Disappear", mixEntity);
        
		stateData.SetMix("Default", "Appear", mixEntity);

		if (Application.loadedLevelName == "Alpha_Level13")
		{
			animMainState.SetAnimation("Moving", true);
		}
		else
		{
			animMainState.SetAnimation("Default", false);
		}
	}
	
	void Update ()
	{
		animMainState.Update(Time.deltaTime);
        animMainState.Apply(skeleton);
	}
	
	public void MishaTempDeath()
	{
		animMainState.SetAnimation("Appear", false);
		// This is queued behind Appear, so the looping move starts once Appear has played.
		animMainState.AddAnimation("Moving", true);
	}
	
	public void RevivalofMisha()
	{
		// No follow-up animation is queued after Disappear.
		animMainState.SetAnimation("Disappear", false);
	}
}
