/*
 * Plays a Spine tree animation. The startingState animation plays once, then Moving loops.
 * Crossfades of mixEntity seconds lead from the four known starting animations into Moving, and
 * from Moving into Fade. The private AnimationState is advanced and applied every frame.
 */
using UnityEngine;
using Spine;
using AnimationState = Spine.AnimationState;

public class SanctuaryTree : MonoBehaviour 
{
	public 	SkeletonAnimation 	skeletonAnimation;
	/// <summary>
	/// This must name an animation in the skeleton data; it is passed straight to SetAnimation.
	/// </summary>
	public 	string			 	startingState = string.Empty;
    
	/* Private Variable */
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
		
		stateData.SetMix("HalfTransparentDefault", "Moving", mixEntity);
		stateData.SetMix("HalfTransparentPink", "Moving", mixEntity);
		stateData.SetMix("Default", "Moving", mixEntity);
		stateData.SetMix("DefaultPink", "Moving", mixEntity);
        stateData.SetMix("Moving", "Fade", mixEntity);
        
        animMainState.SetAnimation(startingState, false);
        animMainState.AddAnimation("Moving", true);
	}
	
	void Update ()
	{
		animMainState.Update(Time.deltaTime);
        animMainState.Apply(skeleton);
	}
}
