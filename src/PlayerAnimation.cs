/*
 * Drives a Spine-skinned player character from its controller, shooting and health components, and
 * from level dialogue and puzzle objects. Start picks a skin by level name and builds six
 * AnimationStates over one AnimationStateData that holds every crossfade pair. It then finds the
 * head and shoulder bones. Each frame, Update either runs the gameplay updaters or, in cinematic
 * mode, only the talking check, then advances and applies every track. The main track carries
 * whole-body motion, while the other tracks layer aim, jump-arm and glow or fade effects over it.
 * Public methods and coroutines let cutscene code force walks, sits, summons and chants on the
 * same tracks.
 */
using UnityEngine;
using System.Collections;
using Spine;

public class PlayerAnimation : MonoBehaviour {
	
	/// <summary>
	/// Scale from the aim angle to head rotation: at 0.5, a 45° aim turns the head 22.5°.
	/// </summary>
	public float headRotateAmount = 0.5f;
	/// <summary>
	/// Degrees subtracted from the aim angle to get the target rotation of the bone stored in
	/// rightShoulder.
	/// </summary>
	public float rightShoulderRotPad = 0;
	public float leftShoulderRotPad = 0;
	
	/// <summary>
	/// Fraction of the remaining gap that LerpAngle closes each frame while aiming, so the easing
	/// speed depends on frame rate. At 0.01, a 40° gap shrinks by 0.4° in one frame.
	/// </summary>
	public float aimSmooth = 0.01f;
	/// <summary>
	/// Skeleton alpha used while a hit is being shown; BeingAttackAnimate sets it back to 1.
	/// </summary>
	public float beingAttackFade  = 0.5f;
	
	/// <summary>
	/// Crossfade times in seconds. Start reads them once to register mixes, so changing them later
	/// does not alter blends already stored in stateData.
	/// </summary>
	public float mixIdleWalk 		= 0.5f;
	public float mixIdleJump 		= 0.5f;
	public float mixIdleJumpHand 	= 0.5f; 
	public float mixIdleShoot 		= 0.5f;
	public float mixIdleRelease 	= 0.5f;
	public float mixIdleSlide 		= 0.5f;
	public float mixIdleIdleMoving 	= 0.5f;
	public float mixIdleClimb 		= 0.5f;
	public float mixIdleDeath 		= 0.5f;
	public float mixIdleBeingAtk 	= 0.5f;
	
	public float mixWalkIdle           = 0.5f;
	public float mixWalkJump 		= 0.5f;
	public float mixWalkShoot       = 0.5f;
	public float mixWalkRelease     = 0.5f;
	public float mixWalkSlide       = 0.5f;
	public float mixWalkIdleMoving  = 0.5f;
	public float mixWalkClimb       = 0.5f;
	public float mixWalkDeath       = 0.5f;
	public float mixWalkBeingAtk    = 0.5f;
	
	public float mixJumpIdle    		= 0.5f;
	public float mixJumpIdleMoving   	= 0.5f;
	public float mixJumpHandIdleMoving	= 0.5f;
	public float mixWalkJumpIdle        = 0.5f;
	public float mixWalkJumpIdleMoving  = 0.5f;
	public float mixJumpWalk            = 0.5f;
	public float mixJumpClimb           = 0.5f;
	public float mixJumpSlide           = 0.5f;
	public float mixJumpDeath           = 0.5f;
	public float mixJumpBeingAtk        = 0.5f;
	public float mixJumpLand            = 0.5f;
	public float mixIdleJumpShoot		= 0.5f;
	
	public float mixLandIdle            = 0.5f;
	public float mixLandIdleMoving      = 0.5f;
	public float mixLandWalk            = 0.5f;
	public float mixLandDeath           = 0.5f;
	public float mixLandBeingAtk        = 0.5f;
	
	public float mixClimbIdle                = 0.5f;
	public float mixClimbIdleMoving          = 0.5f;
	public float mixClimbWalk                = 0.5f;
	public float mixClimbDeath               = 0.5f;
	public float mixClimbJump                = 0.5f;
	public float mixClimbBeingAtk            = 0.5f;
	
	public float mixSlideIdle                = 0.5f;
	public float mixSlideIdleMoving          = 0.5f;
	public float mixSlideWalk                = 0.5f;
	public float mixSlideDeath               = 0.5f;
	public float mixSlideJump                = 0.5f;
	public float mixSlideBeingAtk            = 0.5f;
	
	public float mixShootRelease            = 0.5f;
	public float mixReleaseIdle             = 0.5f;
	public float mixReleaseIdleMoving       = 0.5f;
	public float mixReleaseWalk             = 0.5f;
	
	public float mixBeingAtkIdle            = 0.5f;
	public float mixBeingAtkIdleMoving      = 0.5f;
	public float mixBeingAtkWalk            = 0.5f;
	
	
	public float animationSpeed  	= 1.0f;
	public float animationWalkSpeed = 1.5f ;
	
	/// <summary>
	/// ANIMSPEEDDEFAULT is public but hidden from the inspector.
	/// </summary>
	[HideInInspector]public float ANIMSPEEDDEFAULT = 1.0f;
	
	/// <summary>
	/// Whole-body track, advanced faster than real time by animateSpeed.
	/// </summary>
	private AnimationState animMainState;
	/// <summary>
	/// Aim-pose track for SpiritShoot and SpiritRelease.
	/// </summary>
	private AnimationState animSecState;
	/// <summary>
	/// Arm overlay for a jump that starts while standing.
	/// </summary>
	private AnimationState animThirdState;
	/// <summary>
	/// Arm overlay for a jump that starts while walking.
	/// </summary>
	private AnimationState animFourthState;
	/// <summary>
	/// Loops GraphicsRotate while aiming.
	/// </summary>
	private AnimationState animFifthState;
	/// <summary>
	/// Effect track for Disappear and Glowing; it is advanced and applied every frame, even in
	/// cinematic mode.
	/// </summary>
	private AnimationState animSixthState;
	private SkeletonAnimation skeletonAnimation;
	private Skeleton skeleton;
	private AnimationStateData stateData;
	private Bone boneNeck;
	private Bone rightShoulder;
	private Bone leftShoulder;
	
	/// <summary>
	/// True while the main track shows IdleMoving rather than Walk. It selects which jump
	/// animations and arm track are used.
	/// </summary>
	private bool idle = true;
	/// <summary>
	/// Horizontal side the shot points to. UpdateFacingAnimation and UpdateShootAnimation both
	/// write it.
	/// </summary>
	private bool faceRight = true;
	/// <summary>
	/// Side the body faces, taken from velocity or forced while aiming. Head mirroring depends on
	/// it.
	/// </summary>
	private bool isBodyDirRight = true;
	
	/// <summary>
	/// Shoulder rotations captured at Start. Ending a shot, ResetArmRotation and CinematicMode
	/// restore them.
	/// </summary>
	private float rightShoulderRot;
	private float leftShoulderRot;
	
	/// <summary>
	/// True from jump start until the controller reports ground. It gates the jump arm tracks.
	/// </summary>
	private bool jump;
	/// <summary>
	/// Set only on the first LevelTeleporter contact and never cleared here, so the trigger reacts
	/// once.
	/// </summary>
	private bool touchTeleporter;
	/// <summary>
	/// aim and release are edge flags. Each aim and release start runs only once until
	/// EndShootRoutine clears them.
	/// </summary>
	private bool aim;
	private bool release;
	private bool beingAttack;
	
	/// <summary>
	/// Multiplier for main-track time: a 0.02 s frame advances it by 0.03 s.
	/// </summary>
	private float animateSpeed = 1.5f;
	
	/// <summary>
	/// Set by the puzzle-driven fade or by Disappear(), and never cleared here, so the player
	/// vanishes at most once.
	/// </summary>
	public bool playerDisappear = false;
	
	#region Variable
	private CharacterController controller;
	private PlayerController playerController;
	private PlayerShoot playerShoot;
	private PlayerProperties playerProperties;
	
	public GameObject puzzleCaterpillar; 	private PuzzleCaterpillar puzzleHandler;
	
	/// <summary>
	/// Set through setIsBeingAttacked. In Alpha_Level8 it blocks talking and keeps Pain in place
	/// when cinematic mode starts.
	/// </summary>
	private bool isHurtForLevel8;
	
	private bool isTalking;
	private bool isNotTalking;
	
	public GameObject gui;
	private GUIDialogHandler guiHandler;
	
	public GameObject level1;
	private Level1_animation level1Handler;
	public GameObject level13;
	private AnimationLevel13 level13Handler;
	#endregion
	
	/// <summary>
	/// Lets other components start or cancel the jump state that the jump arm overlays depend on.
	/// </summary>
	public bool Jump {
		get {
			return jump;
		}
		set {
			jump = value;
		}
	}	
	
	public AnimationState AnimMainState {
		get {
			return this.animMainState;
		}
		set {
			animMainState = value;
		}
	}
	
	
	/// <summary>
	/// Ordering matters here: the skin must be set and the mixes registered before the first
	/// SetAnimation, because a transition only blends if its pair was registered first. Bones are
	/// looked up last, and the shoulder rotations are captured from their current values.
	/// </summary>
	void Start() {
		if (puzzleCaterpillar) {
			puzzleHandler = puzzleCaterpillar.GetComponent<PuzzleCaterpillar>();
		}
		// Scene objects are looked up by name; if one is missing its handler stays null.
		gui = GameObject.Find("GuiDialogHandler");
		if(gui){
			guiHandler = gui.GetComponent<GUIDialogHandler>();
		}
		level1 = GameObject.Find("Animation1");
		if(level1){
			level1Handler = level1.GetComponent<Level1_animation>();
		}
		level13 = GameObject.Find("AnimationLevel13");
		if(level13){
			level13Handler = level13.GetComponent<AnimationLevel13>();
		}
		
		
		controller 			= GetComponent<CharacterController>();
		playerController 	= GetComponent<PlayerController>();
		playerShoot 		= GetComponent<PlayerShoot>();
		playerProperties 	= GetComponent<PlayerProperties>();
		skeletonAnimation 	= GetComponent<SkeletonAnimation>();
		// The skin is chosen by exact scene name: the five listed levels get RoshielyaPower and
		// all others get Default.
		skeleton 			= skeletonAnimation.skeleton;
		
		if(Application.loadedLevelName == "Alpha_Level9" || Application.loadedLevelName == "Alpha_Level10" ||
			Application.loadedLevelName == "Alpha_Level11" || Application.loadedLevelName == "Alpha_Level12"||
			Application.loadedLevelName == "Alpha_Level13")  {
				skeleton.SetSkin("RoshielyaPower");
		}
		else {
			skeleton.SetSkin("Default");
		}
		
		// Reapplies slot setup so the new skin's attachments show at once.
		skeleton.SetSlotsToSetupPose();
		
		// All six tracks share this one data object, so a SetMix pair affects a transition on any
		// track.
		stateData = new AnimationStateData(skeletonAnimation.skeleton.Data);
		animMainState = new AnimationState(stateData);
		animSecState = new AnimationState(stateData);
		animThirdState = new AnimationState(stateData);
		animFourthState = new AnimationState(stateData);
		animFifthState = new AnimationState(stateData);
		animSixthState = new AnimationState(stateData);
				
		// Each SetMix gives the crossfade seconds used when a track moves from the first animation
		// to the second. A pair that is never registered switches without this blend. Several
		// pairs reuse another group's field, for example the Talking and SittingDown pairs use
		// mixIdleBeingAtk.
		stateData.SetMix("Appear", "Disappear", mixIdleWalk);
		stateData.SetMix("Disappear", "Walk", mixIdleWalk);
		stateData.SetMix("Disappear", "IdleJump", mixIdleJump);
		stateData.SetMix("Disappear", "IdleJumpHand", mixIdleJumpHand);
		stateData.SetMix("Disappear", "SpiritShoot", mixIdleShoot);
		stateData.SetMix("Disappear", "SpiritRelease", mixIdleRelease);
		stateData.SetMix("Disappear", "Slide", mixIdleSlide);
		stateData.SetMix("Disappear", "Idle", mixIdleIdleMoving);
		stateData.SetMix("Disappear", "Climb", mixIdleClimb);
		stateData.SetMix("Disappear", "Death", mixIdleDeath);
		stateData.SetMix("Disappear", "BeingAttacked", mixIdleBeingAtk);
		stateData.SetMix("Disappear", "Summon", mixIdleBeingAtk);
		
		stateData.SetMix("Walk", "Disappear", mixIdleWalk);
		stateData.SetMix("IdleJump", "Disappear", mixIdleJump);
		stateData.SetMix("IdleJumpHand", "Disappear", mixIdleJumpHand);
		stateData.SetMix("SpiritShoot", "Disappear", mixIdleShoot);
		stateData.SetMix("SpiritRelease", "Disappear", mixIdleRelease);
		stateData.SetMix("Slide", "Disappear", mixIdleSlide);
		stateData.SetMix("Idle", "Disappear", mixIdleIdleMoving);
		stateData.SetMix("Climb", "Disappear", mixIdleClimb);
		stateData.SetMix("Death", "Disappear", mixIdleDeath);
		stateData.SetMix("BeingAttacked", "Disappear", mixIdleBeingAtk);
		stateData.SetMix("Summon", "Disappear", mixIdleBeingAtk);
		
		stateData.SetMix("Disappear", "Appear", mixIdleJump);
		stateData.SetMix("Disappear", "IdleMoving", mixIdleJump);
		
		stateData.SetMix("Appear", "IdleMoving", mixIdleJump);
	
		
		
		stateData.SetMix("Idle", "Walk", mixIdleWalk);
		stateData.SetMix("Idle", "IdleJump", mixIdleJump);
		stateData.SetMix("Idle", "IdleJumpHand", mixIdleJumpHand);
		stateData.SetMix("Idle", "SpiritShoot", mixIdleShoot);
		stateData.SetMix("Idle", "SpiritRelease", mixIdleRelease);
		stateData.SetMix("Idle", "Slide", mixIdleSlide);
		stateData.SetMix("Idle", "IdleMoving", mixIdleIdleMoving);
		stateData.SetMix("Idle", "Climb", mixIdleClimb);
		stateData.SetMix("Idle", "Death", mixIdleDeath);
		// Idle to BeingAttacked and Walk to BeingAttacked use a fixed 0.5 instead of a field.
		stateData.SetMix("Idle", "BeingAttacked", 0.5f);
		
		stateData.SetMix("IdleMoving", "Walk", mixIdleWalk);
		stateData.SetMix("IdleMoving", "IdleJump", mixIdleJump);
		stateData.SetMix("IdleMoving", "IdleJumpHand", mixIdleJumpHand);
		stateData.SetMix("IdleMoving", "SpiritShoot", mixIdleShoot);
		stateData.SetMix("IdleMoving", "SpiritRelease", mixIdleRelease);
		stateData.SetMix("IdleMoving", "Slide", mixIdleSlide);
		stateData.SetMix("IdleMoving", "Idle", mixIdleIdleMoving);
		stateData.SetMix("IdleMoving", "Climb", mixIdleClimb);
		stateData.SetMix("IdleMoving", "Death", mixIdleDeath);
		stateData.SetMix("IdleMoving", "BeingAttacked", mixIdleBeingAtk);
		stateData.SetMix("IdleMoving", "Summon",mixIdleBeingAtk);
		stateData.SetMix("IdleMoving", "Disappear",mixIdleBeingAtk);
		stateData.SetMix("IdleMoving", "Talking",mixIdleBeingAtk);
		stateData.SetMix("IdleMoving", "SittingDown",mixIdleBeingAtk);
		stateData.SetMix("IdleMoving", "Pain",mixIdleBeingAtk);
		
		stateData.SetMix("Talking", "IdleMoving",mixIdleBeingAtk);
		stateData.SetMix("Talking", "Walk",mixIdleBeingAtk);
		stateData.SetMix("Talking", "Pain",mixIdleBeingAtk);
		
		stateData.SetMix("Walk", "Talking",mixIdleBeingAtk);
		stateData.SetMix("Walk", "SittingDown",mixIdleBeingAtk);
		stateData.SetMix("Walk", "Pain",mixIdleBeingAtk);
		
		stateData.SetMix("Disappear", "Talking",mixIdleBeingAtk);
		stateData.SetMix("Disappear", "SittingDown",mixIdleBeingAtk);
		stateData.SetMix("Disappear", "Pain",mixIdleBeingAtk);
		stateData.SetMix("Sit", "SittingDown",mixIdleBeingAtk);
		
		stateData.SetMix("SittingDown", "IdleMoving",mixIdleBeingAtk);
		stateData.SetMix("SittingDown", "Walk",mixIdleBeingAtk);
		
		stateData.SetMix("Summon", "IdleMoving",mixIdleBeingAtk);
		
		stateData.SetMix("Walk", "Idle", mixWalkIdle);
		stateData.SetMix("Walk", "IdleJump", mixIdleJump);
		stateData.SetMix("Walk", "IdleJumpHand", mixIdleJumpHand);
		stateData.SetMix("Walk", "WalkJump", mixWalkJump);
		stateData.SetMix("Walk", "WalkJumpHand", mixWalkJump);
		stateData.SetMix("Walk", "SpiritShoot", mixWalkShoot);
		stateData.SetMix("Walk", "SpiritRelease", mixWalkRelease);
		stateData.SetMix("Walk", "Slide", mixWalkSlide);
		stateData.SetMix("Walk", "IdleMoving", mixWalkIdleMoving);
		stateData.SetMix("Walk", "Climb", mixWalkClimb);
		stateData.SetMix("Walk", "Death", mixWalkDeath);
		stateData.SetMix("Walk", "BeingAttacked", 0.5f);
		
		stateData.SetMix("BeingAttacked", "Walk", mixBeingAtkWalk);
		stateData.SetMix("BeingAttacked", "Idle", mixBeingAtkIdle);
		stateData.SetMix("BeingAttacked", "IdleMoving", mixBeingAtkWalk);
		
		stateData.SetMix("IdleJumpHand", "IdleMoving", mixJumpHandIdleMoving);
		stateData.SetMix("IdleJumpHand", "IdleJump", mixJumpHandIdleMoving);
		stateData.SetMix("IdleJumpHand", "SpiritShoot", mixJumpHandIdleMoving);
		stateData.SetMix("IdleJumpHand", "SpiritRelease", mixWalkRelease);
		
		stateData.SetMix("IdleJump", "SpiritShoot", mixJumpHandIdleMoving);
		stateData.SetMix("IdleJump", "SpiritRelease", mixWalkRelease);
		stateData.SetMix("IdleJump", "IdleJumpHand", mixWalkRelease);
		stateData.SetMix("IdleJump", "Idle",mixJumpIdle);
		stateData.SetMix("IdleJump", "IdleMoving", mixJumpIdleMoving);
		stateData.SetMix("IdleJump", "Walk", mixJumpWalk);
		stateData.SetMix("IdleJump", "Climb", mixJumpClimb);
		stateData.SetMix("IdleJump", "Slide", mixJumpSlide);
		stateData.SetMix("IdleJump", "Death", mixJumpDeath);
		stateData.SetMix("IdleJump", "BeingAttacked", mixJumpBeingAtk);
		stateData.SetMix("IdleJump", "Landing", mixJumpLand);
		
		stateData.SetMix("Landing", "Idle", mixLandIdle);
		stateData.SetMix("Landing", "IdleMoving", mixLandIdleMoving);
		stateData.SetMix("Landing", "Walk", mixLandWalk);
		stateData.SetMix("Landing", "BeingAttacked", mixLandBeingAtk);
		stateData.SetMix("Landing", "Death", mixLandDeath);
		
		stateData.SetMix("WalkJumpHand", "IdleMoving", mixJumpHandIdleMoving);
		stateData.SetMix("WalkJumpHand", "IdleJump", mixJumpHandIdleMoving);
		stateData.SetMix("WalkJumpHand", "SpiritShoot", mixJumpHandIdleMoving);
		stateData.SetMix("WalkJumpHand", "SpiritRelease", mixWalkRelease);
		stateData.SetMix("WalkJumpHand", "Walk", mixWalkRelease);
		
		stateData.SetMix("WalkJump", "SpiritShoot", mixJumpHandIdleMoving);
		stateData.SetMix("WalkJump", "SpiritRelease", mixWalkRelease);
		stateData.SetMix("WalkJump", "IdleJumpHand", mixWalkRelease);
		stateData.SetMix("WalkJump", "Idle",mixJumpIdle);
		stateData.SetMix("WalkJump", "IdleMoving", mixJumpIdleMoving);
		stateData.SetMix("WalkJump", "Walk", mixJumpWalk);
		stateData.SetMix("WalkJump", "Climb", mixJumpClimb);
		stateData.SetMix("WalkJump", "Slide", mixJumpSlide);
		stateData.SetMix("WalkJump", "Death", mixJumpDeath);
		stateData.SetMix("WalkJump", "BeingAttacked", mixJumpBeingAtk);
		stateData.SetMix("WalkJump", "Landing", mixJumpLand);
		
		stateData.SetMix("Climb", "Idle", mixClimbIdle);
		stateData.SetMix("Climb", "IdleMoving", mixClimbIdle);
		stateData.SetMix("Climb", "Walk", mixClimbWalk);
		stateData.SetMix("Climb", "IdleJump", mixClimbJump);
		stateData.SetMix("Climb", "BeingAttacked", mixClimbBeingAtk);
		stateData.SetMix("Climb", "Death", mixClimbDeath);
		
		stateData.SetMix("Slide", "Idle", mixSlideIdle);
		stateData.SetMix("Slide", "IdleMoving", mixSlideIdleMoving);
		stateData.SetMix("Slide", "Walk", mixSlideWalk);
		stateData.SetMix("Slide", "IdleJump", mixSlideJump);
		stateData.SetMix("Slide", "BeingAttacked", mixClimbWalk);
		stateData.SetMix("Slide", "Death", mixSlideDeath);
		
		stateData.SetMix("SpiritShoot", "SpiritRelease", mixShootRelease);
		stateData.SetMix("SpiritShoot", "IdleMoving", mixShootRelease);
		stateData.SetMix("SpiritShoot", "Walk", mixReleaseIdleMoving);
		stateData.SetMix("SpiritShoot", "GraphicsRotate", mixReleaseIdleMoving);
		
		stateData.SetMix("GraphicsRotate", "SpiritRelease", mixShootRelease);
		stateData.SetMix("GraphicsRotate", "IdleMoving", mixShootRelease);
		stateData.SetMix("GraphicsRotate", "Walk", mixReleaseIdleMoving);
			
		stateData.SetMix("SpiritRelease", "Idle", mixReleaseIdle);
		stateData.SetMix("SpiritRelease", "Walk", mixReleaseWalk);
		stateData.SetMix("SpiritRelease", "IdleMoving", mixReleaseIdleMoving);
		
		// The Summon to IdleMoving pair is registered a second time here with mixReleaseWalk,
		// after the earlier call with mixIdleBeingAtk.
		stateData.SetMix("Summon", "IdleMoving", mixReleaseWalk);
		stateData.SetMix("Summon", "Walk", mixReleaseIdleMoving);
		
		stateData.SetMix("Chanting", "Summon", mixReleaseWalk);
		stateData.SetMix("Chanting", "IdleMoving", mixReleaseWalk);
		
		stateData.SetMix("Summon", "Chanting", mixReleaseIdleMoving);
	
		
		// The non-looping Appear is set first, and looping IdleMoving is queued to follow it.
		animMainState.SetAnimation("Appear", false);	
		
		animMainState.AddAnimation("IdleMoving", true);
		
		
		// Resets bones and slots to setup pose; the queued Appear is still played by the first
		// Update.
		ResetPlayerAnimation();
		

		
		boneNeck 			= skeletonAnimation.skeleton.FindBone("head");	
		// The bone found as "left shoulder" is stored in rightShoulder and "right shoulder" in
		// leftShoulder. The pad fields and restored rotations follow these variables.
		rightShoulder 		= skeletonAnimation.skeleton.FindBone("left shoulder");
		leftShoulder 		= skeletonAnimation.skeleton.FindBone("right shoulder");
		
		rightShoulderRot = rightShoulder.Rotation;
		leftShoulderRot = leftShoulder.Rotation;
		
	}
		
	void Update () 
	{
		if (Input.GetKeyDown(KeyCode.L)) {
		}
	
		// In cinematic mode movement, aim, hit and jump reactions are skipped entirely. Only
		// dialogue can queue animations, and tracks still advance and apply below.
		if(!playerProperties.CinematicMode) {
			UpdateOpacityAnimation();
			UpdateFacingAnimation();
			// Jump runs after walk, so on a frame where both fire, the jump animation set on the
			// main track replaces the Walk just set.
			UpdateWalkAnimation();
			UpdateShootAnimation();
			UpdateBeingAttackAnimation();
			UpdateJumpAnimation();
		}
		else {
			UpdateTalkingAnimation();
		}
		
		UpdateAllAnimations();
	}
	
	void OnTriggerEnter(Collider other) {
		if(!touchTeleporter) {
			if(other.name == "LevelTeleporter") {
				animMainState.SetAnimation("IdleMoving", true);
				touchTeleporter = true;
			}	
		}		
	}
	
	#region Update Function
	
	/// <summary>
	/// Tracks are advanced and then applied in a fixed order. Bones keyed by more than one track
	/// end up with the value from the last Apply: the aim and jump-arm overlays win over the main
	/// body pose.
	/// </summary>
	private void UpdateAllAnimations() {
		animMainState.Update(Time.deltaTime * animateSpeed);
		animSixthState.Update(Time.deltaTime);		
		
		// The aim tracks advance only when both the shooter's Aim and the local aim flag are set.
		// They are applied whenever Aim is set, so before the flag rises they are applied without
		// advancing.
		if(playerShoot.Aim && aim) {
			animSecState.Update(Time.deltaTime);
			animFifthState.Update(Time.deltaTime);
		}
		
		// The jump arm tracks are chosen by idle, so only one plays, and neither plays while
		// aiming.
		if(jump && idle && !playerShoot.Aim) {
			animThirdState.Update(Time.deltaTime);
		}
		if(jump && !idle && !playerShoot.Aim) {
			animFourthState.Update(Time.deltaTime);
		}
		
		animMainState.Apply(skeleton);
		animSixthState.Apply(skeleton);
		if(playerShoot.Aim) {
			animSecState.Apply(skeleton);
			animFifthState.Apply(skeleton);
		}
		
		if(jump && idle && !playerShoot.Aim) {
			animThirdState.Apply(skeleton);
		}
		if(jump && !idle && !playerShoot.Aim) {
			animFourthState.Apply(skeleton);
		}
	}		
	
	/// <summary>
	/// Reacts only to the rising edge of BeingAttack. The beingAttack flag stays set until the
	/// coroutine has waited BeingAttackDuration, so a continuous hit does not restart it.
	/// </summary>
	private void UpdateBeingAttackAnimation() {
		if(playerProperties.BeingAttack && !beingAttack) {
				beingAttack = true;
				skeleton.A = beingAttackFade;
				StartCoroutine("BeingAttackAnimate", playerProperties.BeingAttackDuration);
		}	
	}
	
	/// <summary>
	/// The landing check comes before the start check. If one frame both lands and allows a jump,
	/// the ground animation set here is replaced by the new jump at once.
	/// </summary>
	private void UpdateJumpAnimation() {
		if(playerController.Grounded && jump) {
			// Landing returns to IdleMoving or Walk according to idle as it stands at touchdown.
			if(idle) {
				animMainState.SetAnimation("IdleMoving", true);
			}
			else {
				animMainState.SetAnimation("Walk", true);
			}
			
			jump = false;
		}
		// Jump start sets the main track and the matching arm overlay. These play once without
		// looping and are not queued into anything.
		if(playerController.CanJump && !jump) {			
			jump = true;	
			if(idle) {
				animMainState.SetAnimation("IdleJump", false);
				animThirdState.SetAnimation("IdleJumpHand", false);
			}
			else {
				animMainState.SetAnimation("WalkJump", false);
				animFourthState.SetAnimation("WalkJumpHand", false);
			}


		}
	}
	
	/// <summary>
	/// Body flip follows the sign of horizontal velocity unless the player is being hit; zero
	/// velocity keeps the last facing. The head and shoulders then turn toward ShootDirection.
	/// </summary>
	private void UpdateFacingAnimation() {
		if(controller.velocity.x < 0) {
			if(!playerProperties.BeingAttack) {
				skeleton.FlipX = true;
				isBodyDirRight = false;
			}
		}
		else if (controller.velocity.x > 0) {
			if(!playerProperties.BeingAttack) {
				skeleton.FlipX = false;
				isBodyDirRight = true;
			}
		}
		
		// Head rotation is the aim angle in degrees times headRotateAmount. ScaleY -1 mirrors the
		// head when it looks opposite the body. For direction (-1, 1) with the body facing right:
		// ScaleY -1, rotation atan2(-1, 1) = -45° × 0.5 = -22.5°.
		if(playerShoot.ShootDirection.x < 0){
			if(faceRight) {
				faceRight = false;
			}
			
			if(isBodyDirRight) {
				boneNeck.ScaleY = -1;
				// Writes the bone's Data (setup) rotation rather than the per-frame pose, so the
				// value persists until written again.
				boneNeck.Data.Rotation = Mathf.Atan2(-playerShoot.ShootDirection.y, 
					-playerShoot.ShootDirection.x) * 180 / Mathf.PI * headRotateAmount;
			}
			else {
				boneNeck.ScaleY = 1;
				boneNeck.Data.Rotation = Mathf.Atan2(playerShoot.ShootDirection.y, 
					-playerShoot.ShootDirection.x) * 180 / Mathf.PI * headRotateAmount;
			}
			
			// Aiming left forces the body to face left. Each shoulder target is the angle measured
			// from the left horizontal minus its pad, eased from the current value. On this side
			// both the Aim and aim flags are required.
			if(playerShoot.Aim && aim) {
				skeleton.FlipX = true;
				isBodyDirRight = false;
				float rightShoulderTargetRot = (Mathf.Atan2(playerShoot.ShootDirection.y, 
					-playerShoot.ShootDirection.x) * 180 / Mathf.PI - rightShoulderRotPad);
				float leftShoulderTargetRot = (Mathf.Atan2(playerShoot.ShootDirection.y, 
					-playerShoot.ShootDirection.x) * 180 / Mathf.PI - leftShoulderRotPad);
			
				rightShoulder.Data.Rotation = Mathf.LerpAngle(rightShoulder.Data.Rotation, 
					rightShoulderTargetRot, aimSmooth);
				leftShoulder.Data.Rotation = Mathf.LerpAngle(leftShoulder.Data.Rotation,
					leftShoulderTargetRot, aimSmooth);
			}
		}
		else {
			if(!faceRight) {
				faceRight = true;
			}
			
			if(isBodyDirRight) {
				if(boneNeck != null) {
					boneNeck.ScaleY = 1;
					boneNeck.Data.Rotation = Mathf.Atan2(playerShoot.ShootDirection.y, 
					playerShoot.ShootDirection.x) * 180 / Mathf.PI * headRotateAmount;
				}
					
			}
			else {
				if(boneNeck != null) {
					boneNeck.ScaleY = -1;
					boneNeck.Data.Rotation = Mathf.Atan2(-playerShoot.ShootDirection.y, 
					playerShoot.ShootDirection.x) * 180 / Mathf.PI * headRotateAmount;
				}
			}
			
			
			// On the right side only Aim is checked. The body is forced right, and the targets use
			// the angle from the right horizontal.
			if(playerShoot.Aim) {
				skeleton.FlipX = false;
				isBodyDirRight = true;
				float rightShoulderTargetRot = (Mathf.Atan2(playerShoot.ShootDirection.y, 
					playerShoot.ShootDirection.x) * 180 / Mathf.PI - rightShoulderRotPad);
				float leftShoulderTargetRot = (Mathf.Atan2(playerShoot.ShootDirection.y, 
					playerShoot.ShootDirection.x) * 180 / Mathf.PI - leftShoulderRotPad);
			
				rightShoulder.Data.Rotation = Mathf.LerpAngle(rightShoulder.Data.Rotation, 
					rightShoulderTargetRot, aimSmooth);
				leftShoulder.Data.Rotation = Mathf.LerpAngle(leftShoulder.Data.Rotation,
					leftShoulderTargetRot, aimSmooth);
			}
		}
	}
	
	/// <summary>
	/// Rotations below 25 are written as they are with the head upright. Anything from 25 up, for
	/// example 30, flips the head (ScaleY -1) and zeroes its rotation.
	/// </summary>
	public void moveNeck(float rotation) {
		if(rotation <25) {
			if(boneNeck != null) {
				boneNeck.ScaleY = 1;
				boneNeck.Data.Rotation = rotation;
			}
		}
		else {
			if(boneNeck != null) {
				boneNeck.ScaleY = -1;
				boneNeck.Data.Rotation = 0;
			}
		}
	}
	
	/// <summary>
	/// The first time the puzzle reports disappearance, the body goes to IdleMoving and Disappear
	/// plays on the effect track. The shared playerDisappear flag then blocks both this path and
	/// Disappear().
	/// </summary>
	private void UpdateOpacityAnimation() {
		if(puzzleHandler) {
			if(puzzleHandler.playerDisappear && !playerDisappear) {
				animMainState.SetAnimation("IdleMoving", true);
				animSixthState.SetAnimation("Disappear", false);
				playerDisappear = true;
			}
		}
	}
	
	/// <summary>
	/// Unlike the puzzle path, this plays Disappear on the main track itself.
	/// </summary>
	public void Disappear() {
		if(!playerDisappear) {
			animMainState.SetAnimation("Disappear", false);
			playerDisappear = true;
		}
	}
	
	/// <summary>
	/// Both animations are queued behind the current main entry instead of replacing it. Talking
	/// plays once, then the character falls back to looping IdleMoving.
	/// </summary>
	public void Talking() {
		animMainState.AddAnimation("Talking", false);
		animMainState.AddAnimation("IdleMoving", true);
	}
	
	/// <summary>
	/// Replaces whatever is queued, ending a Talking immediately.
	/// </summary>
	public void NotTalking() {
		animMainState.SetAnimation("IdleMoving", true);
	}
	
	/// <summary>
	/// Hysteresis: from idle any nonzero horizontal speed starts Walk, but walking stops only below
	/// 0.1. A speed of 0.05 therefore keeps whichever state is current.
	/// </summary>
	private void UpdateWalkAnimation() {
		if(idle) {
			if(Mathf.Abs(controller.velocity.x) > 0) {
				animMainState.SetAnimation("Walk", true);
				idle = false;
			}
		}
		else {
			if(Mathf.Abs(controller.velocity.x) < 0.1f) {
				animMainState.SetAnimation("IdleMoving", true);
				idle = true;
			}
		}
	}
	
	/// <summary>
	/// The Aim rising edge starts the one-shot SpiritShoot and the looping GraphicsRotate. The
	/// Release rising edge plays SpiritRelease and starts EndShootRoutine, which clears both edge
	/// flags later.
	/// </summary>
	private void UpdateShootAnimation() {
		if(playerShoot != null) {
			if(playerShoot.GetComponent<PlayerShoot>().Aim && !aim) {
				aim = true;
				animSecState.SetAnimation("SpiritShoot", false);
				animFifthState.SetAnimation("GraphicsRotate", true);
			}
			
			if(playerShoot.GetComponent<PlayerShoot>().Release && !release) {
				release = true;
				animSecState.SetAnimation("SpiritRelease", false);
				StartCoroutine("EndShootRoutine");
			}
		}
		
		// While aiming, the sprite flips to the side ShootDirection points to, keeping faceRight
		// in step.
		if(playerShoot.Aim) {
			if(faceRight){
				if(playerShoot.ShootDirection.x < 0) {
					skeleton.FlipX = true;
					faceRight = false;
				}
			}
			
			if(!faceRight){
				if(playerShoot.ShootDirection.x > 0) {
					skeleton.FlipX = false;
					faceRight = true;
				}
			}
			
		}
	}
	
	/// <summary>
	/// Each branch consumes the dialogue's IrisTalk request by setting it false after queueing
	/// Talking, so one request gives one Talking. Some levels hold the request back: Level1 during
	/// chanting or summon, Level8 while hurt, and Level13 during chanting.
	/// </summary>
	private void UpdateTalkingAnimation() {
		if(Application.loadedLevelName == "Alpha_Level1"){
			
			if(guiHandler.IrisTalk == true && level1Handler.enableChanting == false && level1Handler.enableSummon == false) {
				Talking();
				guiHandler.IrisTalk = false;
			}
			
		}
		else if(Application.loadedLevelName == "Alpha_Level8") {
			if(guiHandler.IrisTalk && !isHurtForLevel8) {
				Talking();
				guiHandler.IrisTalk = false;
			}
		}
		else if(Application.loadedLevelName == "Alpha_Level13") {
			if(guiHandler.IrisTalk == true && level13Handler.enableChanting == false) {
				Talking();
				guiHandler.IrisTalk = false;
			}
		}
		else {
			if(guiHandler.IrisTalk) {
				Talking();
				guiHandler.IrisTalk = false;
			}
		}
	}
	
	#endregion
	
	#region Co-Routine
	
	/// <summary>
	/// Arms snap back at once. The edge flags stay set for shootDelay seconds, so Aim and Release
	/// cannot restart the shot animations during that time.
	/// </summary>
	IEnumerator EndShootRoutine(){
		rightShoulder.Data.Rotation = rightShoulderRot;
		leftShoulder.Data.Rotation = leftShoulderRot;
	
		yield return new WaitForSeconds(playerShoot.shootDelay);
		aim = false;
		release = false;
		
		// After the delay a moving player gets Walk on the main track. Otherwise IdleMoving is
		// queued on the aim track.
		if(Mathf.Abs(controller.velocity.x) > 0) {
			animMainState.SetAnimation("Walk", true);
		}
		else {
			animSecState.AddAnimation("IdleMoving", true);
		}
	}
	
	/// <summary>
	/// Runs for the length given by UpdateBeingAttackAnimation. After it, alpha returns to full and
	/// the flag clears so the next hit can trigger.
	/// </summary>
	IEnumerator BeingAttackAnimate(float duration) {
		animMainState.SetAnimation("BeingAttacked", false);
		yield return new WaitForSeconds(duration);
		skeleton.A = 1;
		beingAttack = false;
		// At zero or negative health nothing is queued after BeingAttacked. Otherwise Walk or
		// IdleMoving follows it, chosen by whether the Horizontal button is held.
		if(playerProperties.Health > 0) {
			if(Input.GetButton("Horizontal")) {
				animMainState.AddAnimation("Walk", true);
			}
			else {
				animMainState.AddAnimation("IdleMoving", true);
			}
		}
	}

	#endregion

	#region Public Function
	
	/// <summary>
	/// Puts bones and slots back to the skeleton's setup pose. This includes any Data rotations
	/// written by the facing code.
	/// </summary>
	public void ResetPlayerAnimation() {
		skeletonAnimation.skeleton.SetBonesToSetupPose();
		skeletonAnimation.skeleton.SetSlotsToSetupPose();
		skeletonAnimation.skeleton.SetToSetupPose();
	}
	
	public void ResetArmRotation() {
		rightShoulder.Data.Rotation = rightShoulderRot;
		leftShoulder.Data.Rotation = leftShoulderRot;
	}
	
	/// <summary>
	/// Chooses the main animation from raw input rather than velocity: Walk for any nonzero
	/// horizontal axis.
	/// </summary>
	public void UnRestrictMovement() {
		if(Mathf.Abs(Input.GetAxis("Horizontal")) > 0) {
			animMainState.SetAnimation("Walk", true);
		}
		else {
			animMainState.SetAnimation("IdleMoving", true);
		}
	}
	
	/// <summary>
	/// Prepares the player for a cutscene. It drops to IdleMoving unless the Level8 hurt flag keeps
	/// Pain playing, restores the arms and straightens the head. Clearing jump stops the jump arm
	/// overlays from being advanced or applied.
	/// </summary>
	public void CinematicMode() {
		GameObject player = GameObject.Find("Player");
		if(isHurtForLevel8) {
			
		}
		else {
			animMainState.SetAnimation("IdleMoving", true);
		}
		rightShoulder.Data.Rotation = rightShoulderRot;
		leftShoulder.Data.Rotation = leftShoulderRot;
		moveNeck(0);
		
		jump = false;
	}
	
	/// <summary>
	/// An iterator, so nothing runs unless the caller starts it as a coroutine. It walks for
	/// duration seconds: it plays Walk, starts the controller's and the PlayerFocus's walk
	/// coroutines with the same duration, then returns to IdleMoving.
	/// </summary>
	public IEnumerator AnimateWalk(float duration = 1.0f , bool moveRight = true) {
		if (!playerProperties.BeingAttack) {
			// The facing is left unchanged while a hit is in progress.
			skeleton.FlipX = !moveRight;
		}
		animMainState.SetAnimation("Walk", true);
		StartCoroutine(playerController.AnimateWalk(duration, moveRight));
        GameObject focus = GameObject.Find("PlayerFocus");
		if(focus != null && focus.GetComponent<PlayerFocus>() != null) {
			StartCoroutine(focus.GetComponent<PlayerFocus>().AnimateWalk(duration));
		}

		yield return new WaitForSeconds(duration);
		
		animMainState.SetAnimation("IdleMoving", true);
	}
	
	/// <summary>
	/// Unlike AnimateWalk, this flips without checking for a hit and has no end time;
	/// StopAnimateWalkContinous ends it.
	/// </summary>
	public void StartAnimateWalkContinous(bool moveRight = true) {
		skeleton.FlipX = !moveRight;
		animMainState.SetAnimation("Walk", true);			
		playerController.StartAnimateWalkContinous(moveRight);
		playerProperties.StartAnimateWalkContinous();
	}
	
	public void StopAnimateWalkContinous() {
		animMainState.SetAnimation("IdleMoving", true);
		playerController.StopAnimateWalkContinous();
	}
	
	/// <summary>
	/// Both are queued, so Summon starts only after the current main entry, then IdleMoving loops.
	/// </summary>
	public void StartSummonAnimation() {
		animMainState.AddAnimation("Summon",false);
		animMainState.AddAnimation("IdleMoving", true);
	}
	
	/// <summary>
	/// Chanting replaces the main entry, while the looping Glowing is queued on the effect track
	/// behind whatever it holds.
	/// </summary>
	public void StartChantAnimation() {
		animMainState.SetAnimation("Chanting",false);
		animSixthState.AddAnimation("Glowing", true);
	}
	
	/// <summary>
	/// Passing false only clears the flag and leaves the current animation playing.
	/// </summary>
	public void setIsBeingAttacked(bool b_isHurtForLevel8){
		isHurtForLevel8 = b_isHurtForLevel8;
		
		if(isHurtForLevel8){
			animMainState.SetAnimation("Pain", false);
		}
	}
	
	public void playStart() {
		animMainState.SetAnimation("Sit", false);
	}
	
	/// <summary>
	/// The SittingDown transition blends from Sit through the registered mix; IdleMoving loops
	/// after it.
	/// </summary>
	public void StandUp() {
		animMainState.SetAnimation("SittingDown",false);
		animMainState.AddAnimation("IdleMoving", true);
	}	
	#endregion
}
