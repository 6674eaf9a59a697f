/*
 * Plays a door's Spine animations in response to flags that a PuzzleCaterpillar raises, and to a
 * cutscene flag set through CutScene. It uses three AnimationState tracks that share one
 * AnimationStateData, so all three use the same mix table but play independently. Each frame,
 * Update reads each flag, sets the matching animations and clears the flag. It then advances the
 * three states by the frame time and applies them to the skeleton in main, second, third order.
 * Start must run first, because it builds the states and the mix table. Door sounds go through the
 * SoundEnvironment on the object named "SoundWorld".
 */
using UnityEngine;

public class DoorAnimationScript : MonoBehaviour {

	public float endDuration;
	
	public GameObject puzzleCaterpillar;
	/// <summary>
	/// Cached PuzzleCaterpillar whose public bools act as one-shot signals: Update consumes each
	/// one by setting it back to false.
	/// </summary>
	private PuzzleCaterpillar puzzleHandler;
	
	public SkeletonAnimation skeletonAnimation;
	private Spine.AnimationState animMainState;
	private Spine.AnimationState animSecState;
	private Spine.AnimationState animThirdState;
	private Spine.Skeleton skeleton;
	public Spine.Skeleton Skeleton{
		get{
			return skeleton;
		}
		set{
			skeleton = value;
		}
	}
	private Spine.AnimationStateData stateData;
	
	/// <summary>
	/// These mix times are read only in Start, when the mix table is built, so changing them at
	/// runtime has no effect. mixMovingOpen is used only for Moving→Death and mixCloseMoving only
	/// for BeingAttacked→Moving. Every other pair uses mixCloseOpen.
	/// </summary>
	public float mixMovingOpen = 0.5f;
	public float mixCloseOpen = 0.5f;
	public float mixCloseMoving = 0.5f;
	
	private bool playCutScene;
	
	private GameObject EnvironSFX;
	
	void Start () 
	{
		EnvironSFX = GameObject.Find("SoundWorld");
		
		puzzleHandler = puzzleCaterpillar.GetComponent<PuzzleCaterpillar>();
		
		skeletonAnimation = GetComponent<SkeletonAnimation>();
		skeleton = skeletonAnimation.skeleton;
		
		// A fresh state data built from the skeleton's data, so the mixes are set only here. A
		// pair not listed below switches on the same state with the library's default mix.
		stateData = new Spine.AnimationStateData(skeletonAnimation.skeleton.Data);
		animMainState = new Spine.AnimationState(stateData);
		animSecState = new Spine.AnimationState(stateData);
		animThirdState = new Spine.AnimationState(stateData);
		
		// Each SetMix sets the crossfade time used when one state changes from the first animation
		// to the second.
		stateData.SetMix("BeingAttacked","Death",mixCloseOpen);
		stateData.SetMix("BeingAttacked","Moving",mixCloseMoving);
		
		stateData.SetMix("Moving","Death",mixMovingOpen);
		
		stateData.SetMix("Moving","DeathMoving",mixCloseOpen);
		
		stateData.SetMix("Death","DeathMoving",mixCloseOpen);
		
		stateData.SetMix("Death","Moving",mixCloseOpen);
		
		stateData.SetMix("Death","Collide",mixCloseOpen);
		
		stateData.SetMix("DeathMoving","Moving",mixCloseOpen);
		
		stateData.SetMix("DeathMoving","Death",mixCloseOpen);
		
		stateData.SetMix("DeathMoving","BeingAttacked",mixCloseOpen);
		
		stateData.SetMix("DeathMoving","Collide",mixCloseOpen);
		
		stateData.SetMix("Collide","Moving",mixCloseOpen);
		
		stateData.SetMix("Collide","Death",mixCloseOpen);
		
		stateData.SetMix("Collide","BeingAttacked",mixCloseOpen);
		
		stateData.SetMix("Collide","DeathMoving",mixCloseOpen);
		
		stateData.SetMix("PortalAppearing","PortalMoving",mixCloseOpen);
		
		stateData.SetMix("PortalMoving","Collide",mixCloseOpen);
		
		stateData.SetMix("CloseDoor","Moving",mixCloseOpen);
		
		stateData.SetMix("CloseDoor","Death",mixCloseOpen);
		
		stateData.SetMix("CloseDoor","BeingAttacked",mixCloseOpen);
		
		stateData.SetMix("CloseDoor","DeathMoving",mixCloseOpen);
		
		stateData.SetMix("CloseDoor","Collide",mixCloseOpen);
				
	}
	
	void Update () 
	{
		// Unity's object check: false once the assigned object is missing or destroyed.
		// puzzleHandler itself is not checked.
		if(puzzleCaterpillar)
		{
			// Clearing the flag after use makes SetAnimation restart the loop once per signal
			// instead of on every frame.
			if(puzzleHandler.isMoving)
			{
				animMainState.SetAnimation("Moving", true);
				animSecState.SetAnimation("DeathMoving", true);
				puzzleHandler.isMoving = false;
			}
			
			if(puzzleHandler.openGate)
			{
				animMainState.SetAnimation("Death", false);
				animSecState.SetAnimation("DeathMoving", true);
				puzzleHandler.openGate = false;
				
				EnvironSFX.GetComponent<SoundEnvironment>().PlayDoorOpenSFX();
			}
			
			// Collide is set on the third state, so it plays on top of whatever the main and
			// second states hold.
			if(puzzleHandler.goNextlevel)
			{
				animThirdState.SetAnimation("Collide", true);
				
				puzzleHandler.goNextlevel = false;
			}
			
			if(puzzleHandler.closeGate)
			{
				animMainState.SetAnimation("CloseDoor", false);
				animSecState.SetAnimation("DeathMoving", true);
				animThirdState.SetAnimation("Collide", true);
				
				puzzleHandler.closeGate = false;
			}
			
		}
		
		// Pressing L plays the same pair as the cutscene, but with no sound and with no flag to
		// clear.
		if (Input.GetKeyDown (KeyCode.L)){
			animMainState.SetAnimation("BeingAttacked", false);
			animSecState.SetAnimation("DeathMoving",true);
		}
		
		if(playCutScene)
		{
			animMainState.SetAnimation("BeingAttacked", false);
			animSecState.SetAnimation("DeathMoving",true);
			playCutScene = false;
			
			EnvironSFX.GetComponent<SoundEnvironment>().PlayDoorCloseCutsceneSFX();
		}
		
		// Time advances on all three states before any of them poses the skeleton.
		animMainState.Update(Time.deltaTime);
		animSecState.Update(Time.deltaTime);
		animThirdState.Update(Time.deltaTime);
		
		// The order of Apply matters: where two states key the same bone property, the state
		// applied later sets the final pose.
		animMainState.Apply(skeleton);
		animSecState.Apply(skeleton);
		animThirdState.Apply(skeleton);
		
	}
	
	public bool CutScene{
		get{
			return playCutScene;
		}
		set{
			playCutScene = value;
		}
	}
}
