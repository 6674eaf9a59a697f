using UnityEngine;
using System.Collections;

using Spine;

/// <summary>
/// Drives the Spine animation from flags that the movement and combat components set. Each flag is
/// cleared once it has been consumed.
/// </summary>
public class EnemyAnimationScript : MonoBehaviour {
	
	/// <summary>
	/// These are Spine skeleton alpha values: 1 is fully visible and 0 is invisible.
	/// </summary>
	private const float OPAQUE = 1f;
	private const float ALPHA = 0f;
	
	[HideInInspector]
	public SkeletonAnimation skeletonAnimation;
	
	private Spine.AnimationState animMainState;
	
	private Skeleton skeleton;
	
	private AnimationStateData stateData;
	
	private EnemyGhost combatHandler;
	
	private EnemyGroundMover movementHandler;
	
	private EnemyHangerMovement hangerHandler;
	
	private EnemyJumpAttack jumperHandler;
	
	private EnemyShootArc archerHandler;
	
	private EnemyWorm wormHandler;
	
	private EnemyHangerBigMovement miniBossHandler;
	
	private EnemyWallChaser bigBossHandler;
	
	private bool isBossInstantKill = false;
	
	private bool beingHit = false;
	
	private bool death;
	
	public float mixMoveAttack = 0.5f;
	
	public float mixMoveBeingAttacked = 0.5f;
	
	public float mixMoveDeath = 0.5f;
	
	public float hitAnimateDuration = 0.25f;
	
	public float hitAnimateFade = 0.5f;
	
	 public Skeleton Skeleton
    {
        get {return skeleton;}
        set 
		{
			skeleton = value;
		}
    }
	
	// Use this for initialization
	void Start () {
		
		movementHandler = this.GetComponent<EnemyGroundMover>();
		
		combatHandler = this.GetComponent<EnemyGhost>();
		
		hangerHandler = this.GetComponent<EnemyHangerMovement>();
		
		jumperHandler = this.GetComponent<EnemyJumpAttack>();
		
		archerHandler = this.GetComponent<EnemyShootArc>();
		
		wormHandler = this.GetComponent<EnemyWorm>();
		
		miniBossHandler = this.GetComponent<EnemyHangerBigMovement>();
		
		bigBossHandler = this.GetComponent<EnemyWallChaser>();
		
		skeletonAnimation = GetComponent<SkeletonAnimation>();
		
		skeleton = skeletonAnimation.skeleton;
		
		//First, create the states data that is based on the skeleton data provided by our SkeletonAnimation
		stateData = new AnimationStateData(skeletonAnimation.skeleton.Data);
		
		
		//Then the animation state can be constructed based on this state data.
		//This AnimationState is what will be used to control animations
		//note there are other ways of constructing animationstate and stateData
		animMainState = new Spine.AnimationState(stateData);
		
		
		//now we describe the transitions we need to make
		//you would create some sort of structure data that describes these transitions...
		//not a list of set mixes that we need to build like this, but you get the idea
		stateData.SetMix("Moving","Attack",mixMoveAttack);
		stateData.SetMix("Moving","BeingAttacked",mixMoveBeingAttacked);
		stateData.SetMix("Moving","Death",mixMoveDeath);
		// Every transition between Moving, Attack and BeingAttacked blends over a set time. Death
		// is only blended into; nothing blends out of it.
		stateData.SetMix("Attack","Moving",mixMoveAttack);
		stateData.SetMix("Attack","BeingAttacked",mixMoveBeingAttacked);
		stateData.SetMix("Attack","Death",mixMoveDeath);
		stateData.SetMix("BeingAttacked","Moving",mixMoveAttack);
		stateData.SetMix("BeingAttacked","Attack",mixMoveBeingAttacked);
		stateData.SetMix("BeingAttacked","Death",mixMoveDeath);
				
		
		//set this for opacity, opaque lol
		if(combatHandler.appearOnStart)
			skeleton.A = OPAQUE;
		
		else
			skeleton.A = ALPHA;
		
		animMainState.SetAnimation("Moving", true);
	}
	
	// Update is called once per frame
	void Update () {
		
		// Each flag is reset after use. Otherwise SetAnimation would restart the clip every frame
		// and it would never advance.
		if(movementHandler && movementHandler.isMoving) {
			animMainState.SetAnimation("Moving", true);
			movementHandler.isMoving = false;		// To make sure that it doesn't loop
		}
		
		if(wormHandler && wormHandler.isMoving) {
			animMainState.SetAnimation("Moving", true);
			wormHandler.isMoving = false;		// To make sure that it doesn't loop
		}
		
		if(hangerHandler) {
			if(hangerHandler.isMoving) {
				animMainState.SetAnimation("Moving", true);
				hangerHandler.isMoving = false;
			}
			if(hangerHandler.isAttacking) {
				// Moving is queued, so it follows once Attack has played.
				animMainState.SetAnimation("Attack", false);
				animMainState.AddAnimation("Moving", true);
	            hangerHandler.isAttacking = false;
			}
		}
		
		if(jumperHandler) {
			if(jumperHandler.isMoving) {
				animMainState.SetAnimation("Moving", true);
				jumperHandler.isMoving = false;
			}
			if(jumperHandler.isAttacking) {
				animMainState.SetAnimation("Attack", false);
				animMainState.AddAnimation("Moving", true);
	            jumperHandler.isAttacking = false;
			}
		}
		
		if(archerHandler && archerHandler.isMoving) {
			animMainState.SetAnimation("Moving", true);
			archerHandler.isMoving = false;		// To make sure that it doesn't loop
		}
		
		if(miniBossHandler) {
			if(miniBossHandler.isMoving) {
				animMainState.SetAnimation("Moving", true);
				miniBossHandler.isMoving = false;
			}
			if(miniBossHandler.isAttacking) {
				animMainState.SetAnimation("Attack", false);
				animMainState.AddAnimation("Moving", true);
	            miniBossHandler.isAttacking = false;
			}
		}
		
		if(bigBossHandler) {
			if(bigBossHandler.isMoving) {
				animMainState.SetAnimation("Moving", true);
				bigBossHandler.isMoving = false;
			}
			// The instant-kill attack plays only once, because isBossInstantKill is never cleared
			// here.
			if(bigBossHandler.isInstantKill && !isBossInstantKill) { // Make sure that it's not repeated
				animMainState.SetAnimation("Attack", false);
				isBossInstantKill = true;
			}
		}
		
		if(combatHandler) {
			if(combatHandler.isBeingAttacked) {
				animMainState.SetAnimation("BeingAttacked", false);
				animMainState.AddAnimation("Moving", true);
	            combatHandler.isBeingAttacked = false;
			}
			if(combatHandler.isDead) {
				
				// Bosses skip the Death clip. The female eye boss clears isBoss itself once its
				// own death sequence is done.
				if (!death && !combatHandler.isBoss)
				{
					animMainState.SetAnimation("Death", false);
					death = true;
				}
				
				if(archerHandler) {
					archerHandler.canAttack = false;
				}
			}
		}
		
		// The state only advances and poses the skeleton here, so every SetAnimation call above
		// takes effect in this frame.
		animMainState.Update(Time.deltaTime);
        animMainState.Apply(skeleton);
	}
	
	void OnTriggerEnter (Collider other)
    {
		// Contact with the player briefly reveals a hidden ghost. beingHit blocks overlapping
		// reveals.
		if(other.CompareTag("Player") && !this.GetComponent<EnemyGhost>().isAppear && !beingHit)
		{
			StartCoroutine("HitFeedback");
		}
	}
	
	/// <summary>
	/// Fades toward hitAnimateFade and then back to invisible, unless the ghost has appeared in the
	/// meantime. It lasts about 2 × hitAnimateDuration, 0.5 s by default.
	/// </summary>
	IEnumerator HitFeedback()
	{
		beingHit = true;
		iTween.ValueTo(this.gameObject,iTween.Hash("from", skeleton.A, "to", hitAnimateFade, "time", hitAnimateDuration, "onupdate" ,"UpdateAlpha"));
		
		yield return new WaitForSeconds(hitAnimateDuration);
		
		if(!this.GetComponent<EnemyGhost>().isAppear)
		{
			iTween.ValueTo(this.gameObject,iTween.Hash("from", skeleton.A, "to", ALPHA, "time", hitAnimateDuration, "onupdate" ,"UpdateAlpha"));
		}
		
		yield return new WaitForSeconds(hitAnimateDuration);
		
		beingHit = false;
	}
	
	/// <summary>
	/// iTween's onupdate callback. This is the only path through which the tweened value reaches
	/// the skeleton.
	/// </summary>
	void UpdateAlpha(float newvalue)
	{
		skeleton.A = newvalue;
	}
}
