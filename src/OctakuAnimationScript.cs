/*
 * Loops the Moving animation on this object's Spine skeleton, using an AnimationState that Start
 * creates and that Update advances and applies each frame.
 */
using UnityEngine;
using Spine;

public class OctakuAnimationScript : MonoBehaviour {

    public SkeletonAnimation skeletonAnimation;
    Spine.AnimationState animMainState;
    Spine.AnimationState animSecState;
    Spine.Skeleton skeleton;
    Spine.AnimationStateData stateData;

	void Start () 
    {
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        skeleton = skeletonAnimation.skeleton;
        stateData = new Spine.AnimationStateData(skeletonAnimation.skeleton.Data);
        animMainState = new Spine.AnimationState(stateData);

        animMainState.SetAnimation("Moving", true);
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Has no null check, so Start must have run before the first Update.
        animMainState.Update(Time.deltaTime);
        animMainState.Apply(skeleton);
	}
}
