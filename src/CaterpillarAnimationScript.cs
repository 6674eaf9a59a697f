using UnityEngine;

/// <summary>
/// Plays Spine animations for one caterpillar segment from flags set by CaterpillarPart on the same
/// object.
/// </summary>
public class CaterpillarAnimationScript : MonoBehaviour 
{
	public SkeletonAnimation skeletonAnimation;
	
	
	private Spine.AnimationState animMainState;
	private Spine.AnimationState animSecState;
	private Spine.AnimationState animThirdState;
	private Spine.Skeleton skeleton;
	private Spine.AnimationStateData stateData;
	private CaterpillarPart caterpillarHandler;
	private bool death;
	public float mixSolveUnSolve = 0.5f;
	
	
	public Spine.Skeleton Skeleton { get { return skeleton;} set { skeleton = value;}}
	// Use this for initialization
	void Start () 
	{
		caterpillarHandler = GetComponent<CaterpillarPart>();
		skeletonAnimation = GetComponent<SkeletonAnimation>();
			
		skeleton = skeletonAnimation.skeleton;
        stateData = new Spine.AnimationStateData(skeletonAnimation.skeleton.Data);
     	animMainState = new Spine.AnimationState(stateData);
     
		stateData.SetMix("Moving","Death",mixSolveUnSolve);
		stateData.SetMix("Moving","BeingAttacked",mixSolveUnSolve);
		stateData.SetMix("BeingAttacked","Death",mixSolveUnSolve);
		stateData.SetMix("BeingAttacked","Moving",mixSolveUnSolve);
		stateData.SetMix("Death","Moving",mixSolveUnSolve);
		stateData.SetMix("Death","BeingAttacked",mixSolveUnSolve);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(caterpillarHandler)
		{
			if(caterpillarHandler.defaultMov ==true)
			{	
				animMainState.SetAnimation("Moving",true);
				// Flags are consumed after use so each request plays once; correct stays set, so
				// "Death" is latched to play once.
				caterpillarHandler.defaultMov = false;
			}
			if(caterpillarHandler.beingHit == true)
			{
				animMainState.SetAnimation("BeingAttacked",false);
				// Moving is queued, so it loops again once "BeingAttacked" has played.
				animMainState.AddAnimation("Moving",true);
				caterpillarHandler.beingHit = false;
			}
			if(caterpillarHandler.correct == true && !death)
			{
				animMainState.SetAnimation("Death",false);
				death = true;
			}
		}
		animMainState.Update(Time.deltaTime);
        animMainState.Apply(skeleton);
	}
	
}
