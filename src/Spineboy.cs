using UnityEngine;
using Spine;

public class Spineboy : MonoBehaviour {
	
	// Use this for initialization
	public void Start () {
		SkeletonAnimation spineboy = GetComponent<SkeletonAnimation>();
		spineboy.state.SetAnimation("walk", true);
	}

	// this function reads the user's mouse button input
	// when the button is pressed (which is one of the OnMouse-events), a jump animation is played. 
	public void OnMouseDown () {
		SkeletonAnimation spineboy = GetComponent<SkeletonAnimation>();
		spineboy.state.SetAnimation("jump", false);
		// Queued behind the jump, so walking resumes looping once the jump finishes.
		spineboy.state.AddAnimation("walk", true);
	}
}
