/*
 * Drives a Spine character's animation on one track. Start builds crossfade mixes between named
 * clips and picks a starting clip from the loaded level name. Each frame, one-shot request flags
 * (HoldingAnimation, CaptureAnimation and the GUI handler's SiriTalk) and the debug keys H and J
 * become clip changes, before the state is advanced and applied to the skeleton. Public methods
 * let other scripts make the character sit, stand, walk or talk.
 */
using UnityEngine;
using System.Collections;

public class SiriAnimationScript : MonoBehaviour 
{
	public bool enableAnimation;
	public SkeletonAnimation skeletonAnimation;
	
	
	private Spine.AnimationState animMainState;
	private Spine.Skeleton skeleton;
	private Spine.AnimationStateData stateData;
	private int animeNo;
	/// <summary>
	/// Once true, Beginning is never replayed; later holding requests only queue another looping
	/// Holding.
	/// </summary>
	private bool holdingAnimation;
	private bool captureAnimation;
	/// <summary>
	/// On Alpha_Level11, talk requests are held back until StandUp sets this.
	/// </summary>
	private bool ableToTalk;
	private bool holding;
	
	public GameObject gui;
	private GUIDialogHandler guiHandler;
	public GameObject level11;
	private AnimationLevel11 level11Handler;
	public float mixEntity = 0.5f;
	
	public bool HoldingAnimation { get{return holdingAnimation;} set {holdingAnimation =value;} }
	public bool CaptureAnimation { get{return captureAnimation;} set {captureAnimation =value;} }
	public int AnimeNo { get{return animeNo;} set {animeNo = value;}}
	public Spine.Skeleton Skeleton { get { return skeleton;} set { skeleton = value;}}
	// Use this for initialization
	void Start () {
		gui = GameObject.Find("GuiDialogHandler");
		if(gui)
		{
			guiHandler = gui.GetComponent<GUIDialogHandler>();
		}
		level11 = GameObject.Find("Animation11");
		if(level11)
		{
			level11Handler = level11.GetComponent<AnimationLevel11>();
		}
		
		ableToTalk = false;
			skeletonAnimation = GetComponent<SkeletonAnimation>();
			
			skeleton = skeletonAnimation.skeleton;
            stateData = new Spine.AnimationStateData(skeletonAnimation.skeleton.Data);
         	animMainState = new Spine.AnimationState(stateData);
         
			// Crossfades apply only to these from-to pairs; any other change uses the state data's
			// default mix.
			stateData.SetMix("Default","Beginning",mixEntity);
			stateData.SetMix("Beginning","Holding",mixEntity);
        	stateData.SetMix("Wondering","Captured",mixEntity);
			stateData.SetMix("Default","SittingDown",mixEntity);
			stateData.SetMix("Sit","SittingDown",mixEntity);
			stateData.SetMix("SittingDown","Default",mixEntity);
			stateData.SetMix("Default","IdleMoving",mixEntity);
			stateData.SetMix("SittingDown","IdleMoving",mixEntity);
			stateData.SetMix("IdleMoving","Walk",mixEntity);
			stateData.SetMix("IdleMoving","Talking",mixEntity);
			stateData.SetMix("Talking","IdleMoving",mixEntity);
			stateData.SetMix("Talking","SittingDown",mixEntity);
			stateData.SetMix("SittingDown","Talking",mixEntity);
			stateData.SetMix("Sit","Talking",mixEntity);
			stateData.SetMix("Talking","Sit",mixEntity);
			stateData.SetMix("Praying","IdleMoving",mixEntity);
			stateData.SetMix("Praying","Talking",mixEntity);
			stateData.SetMix("Praying","Walk",mixEntity);
			stateData.SetMix("IdleMoving","Praying",mixEntity);
			stateData.SetMix("Talking","Praying",mixEntity);
			stateData.SetMix("Walk","Praying",mixEntity);
			// Alpha_Level11 starts seated, and Alpha_Level13 starts mirrored and praying in a
			// loop.
			if(Application.loadedLevelName == "Alpha_Level11")
			{
				animMainState.SetAnimation("Sit",false);
			}
			else if(Application.loadedLevelName =="Alpha_Level13")
			{
				skeleton.FlipX = true;
				animMainState.SetAnimation("Praying",true);
			}
	}
	
	/// <summary>
	/// The first call plays Beginning once, then queues a looping Holding; each later call,
	/// including each H press, queues another Holding.
	/// </summary>
	void playHoldingAnimation()
	{
		if(holding == false)
		{
			animMainState.SetAnimation("Beginning",false);
			holding = true;
		}
		animMainState.AddAnimation("Holding",true);
	}
	
	void playCaptureAnimation()
	{
		animMainState.SetAnimation("Wondering",false);
		// Captured replaces Wondering one second later.
		StartCoroutine(WaitandCapture(1f));
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(holdingAnimation)
		{
			playHoldingAnimation();
			// Flags are cleared after use, so setting a property once plays its animation once.
			holdingAnimation = false;
		}
		if(captureAnimation)
		{
			playCaptureAnimation();
			captureAnimation = false;
		}
		if(Input.GetKeyDown(KeyCode.H))
		{
			playHoldingAnimation();
		}
		if(Input.GetKeyDown(KeyCode.J))
		{
			playCaptureAnimation();
		}
		// Talk requests are handled before Update and Apply, so they show in the same frame.
		UpdateTalkingAnimation();
		animMainState.Update(Time.deltaTime);
        animMainState.Apply(skeleton);
	}
	
	IEnumerator WaitandCapture(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		animMainState.SetAnimation("Captured",false);
	}
	
	public void playStart()
	{
		animMainState.SetAnimation("Sit",false);
	}
	
	public void StandUp()
	{
		animMainState.SetAnimation("SittingDown",false);
		animMainState.AddAnimation("IdleMoving",true);
		ableToTalk = true;
	}
	
	public void NotTalking()
	{
		animMainState.AddAnimation("IdleMoving",true);
	}
	
	public void Walk()
	{
		animMainState.SetAnimation("Walk",true);
	}
	
	public void Talking()
	{
		animMainState.SetAnimation("Talking",false);
		animMainState.AddAnimation("IdleMoving",true);
	}
	
	private void UpdateTalkingAnimation()
	{
		if(Application.loadedLevelName == "Alpha_Level1")
		{
			// On Alpha_Level1, talking waits until no holding or capture request is pending and
			// holding has never started; SiriTalk stays set meanwhile, so the talk plays on the
			// first frame allowed.
			if(guiHandler.SiriTalk == true)
			{
				if(captureAnimation == false)
				{
					if(holdingAnimation == false)
					{
						if(holding == false)
						{
							Talking();
							guiHandler.SiriTalk = false;
						}
					}
				}
			}
		}
		else if(Application.loadedLevelName == "Alpha_Level11")
		{
			if(guiHandler.SiriTalk == true)
			{
				if(ableToTalk == true)
				{
				Talking();
				guiHandler.SiriTalk = false;
				}
			}
		}
		else 
			if(guiHandler.SiriTalk == true)
			{
				// Any other level talks as soon as it is asked to.
				Talking();
				guiHandler.SiriTalk = false;
			}
	}
	
}
