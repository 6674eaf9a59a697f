/*
 * Drives a Spine skeleton with two animation states that share one mix table, so a speech bubble
 * can play a one-shot track and a second track at the same time. Start builds the states and their
 * crossfade times. Each frame, keyboard input can queue animations, and then both states advance
 * and pose the shared skeleton.
 */
using UnityEngine;
using Spine;
using AnimationState = Spine.AnimationState;

public class BubbleAnimation : MonoBehaviour {

	public SkeletonAnimation skeletonAnimation;
	AnimationState animMainState;
	AnimationState animSecState;
	Skeleton skeleton;
	AnimationStateData stateData;

	/// <summary>
	/// Crossfade time in seconds for every animation pair listed in Start. It is read only there,
	/// so changing it later has no effect.
	/// </summary>
	public float mixEntity = 0.5f;
	// Use this for initialization
	void Start () {
		skeletonAnimation = GetComponent<SkeletonAnimation>();
		skeleton = skeletonAnimation.skeleton;
		// Both states are built on this one data object, so the mix times set below apply to
		// transitions on either state.
		stateData = new AnimationStateData (skeletonAnimation.skeleton.Data);
		animMainState = new AnimationState (stateData);
		animSecState = new AnimationState (stateData);
		stateData.SetMix ("Appear", "Disappear", mixEntity);
		stateData.SetMix ("Appear", "Talking", mixEntity);
		stateData.SetMix ("Disappear", "Talking", mixEntity);
		stateData.SetMix ("Talking", "Appear", mixEntity);
		stateData.SetMix ("Talking", "Disappear", mixEntity);
		stateData.SetMix ("Talking", "Default", mixEntity);
		stateData.SetMix ("Default", "Appear", mixEntity);
		stateData.SetMix ("Disappear", "Default", mixEntity);
		animMainState.SetAnimation ("Default", false);

	}

	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.N))
		{
			// N plays Appear once on the main state and starts a looping Talking on the second
			// state.
			animMainState.SetAnimation ("Appear", false);
			animSecState.SetAnimation ("Talking", true);
		}
		if (Input.GetKeyDown (KeyCode.M))
		{
			animMainState.SetAnimation ("Disappear", false);
			animSecState.SetAnimation ("Default", false);
		}
		// The second state is applied after the main one, so its pose is written to the skeleton
		// last each frame.
		animMainState.Update (Time.deltaTime);
		animMainState.Apply (skeleton);
		animSecState.Update (Time.deltaTime);
		animSecState.Apply (skeleton);
	}
}
