/*
 * Switches a Spine character between looping Idle and Moving clips, blended by the two mix times.
 * isMoving works as a per-frame request: each Update that sees it true keeps or starts Moving and
 * clears it. Another script must therefore set it every frame, and the first frame without it
 * falls back to Idle.
 */
using UnityEngine;

public class TikkiAnimation : MonoBehaviour 
{
		public bool isMoving;
		
		[HideInInspector]
		public SkeletonAnimation skeletonAnimation;
		public Spine.AnimationState animMainState;
	private Spine.Skeleton skeleton;
	private Spine.AnimationStateData stateData;

	public float mixIdleMove = 0.5f;
	public float mixMoveIdle = 0.5f;

		// Use this for initialization
		void Start () 
		{
			skeletonAnimation = GetComponent<SkeletonAnimation>();
			
			skeleton = skeletonAnimation.skeleton;
			
			stateData = new Spine.AnimationStateData(skeletonAnimation.skeleton.Data);
			
			stateData.SetMix("Idle", "Moving", mixIdleMove);
			stateData.SetMix("Moving", "Idle", mixMoveIdle);
			
			animMainState = new Spine.AnimationState(stateData);
						
			animMainState.SetAnimation("Idle", true);
		}
		
		// Update is called once per frame
		void Update () 
		{
			animMainState.Update(Time.deltaTime);
			if (isMoving) 
			{
				// The name check keeps the loop from restarting every frame.
				if (animMainState.Animation.Name != "Moving")
					animMainState.SetAnimation("Moving", true);
				isMoving = false;
			}
			else 
			{
				if (animMainState.Animation.Name != "Idle")
					animMainState.SetAnimation("Idle", true);			
			}

			animMainState.Apply(skeleton);
		}

}
