/*
 * Loops IdleMoving on this Spine skeleton until a Level1_animation on the assigned object raises
 * isFading. It then plays Fading once and clears the flag. Update advances and applies the state
 * every frame.
 */
using UnityEngine;
using Spine;

public class TreeAnimation : MonoBehaviour {

    public SkeletonAnimation skeletonAnimation;
    Spine.AnimationState animMainState;
    Spine.AnimationState animSecState;
    Spine.Skeleton skeleton;
    Spine.AnimationStateData stateData;

    public GameObject level1animate;
    Level1_animation levelHandler;

    public float mixEntity = 0.5f;

	void Start () 
    {
        // level1animate must be assigned, since it is used before the skeleton is set up.
        levelHandler = level1animate.GetComponent<Level1_animation>();
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        skeleton = skeletonAnimation.skeleton;
        stateData = new Spine.AnimationStateData(skeletonAnimation.skeleton.Data);
        animMainState = new Spine.AnimationState(stateData);
        // IdleMoving to Fading blends over mixEntity seconds, read once here.
        stateData.SetMix("IdleMoving", "Fading",mixEntity);
        stateData.SetMix("Fading", "Turn",mixEntity);

        animMainState.SetAnimation("IdleMoving",true);
	}
	
	
	void Update () 
    {
        if (levelHandler)
        {
            if(levelHandler.isFading)
            {
                animMainState.SetAnimation("Fading",false);
                // Cleared so Fading starts once instead of restarting every frame.
                levelHandler.isFading = false;
            }
        }

        animMainState.Update(Time.deltaTime);
        animMainState.Apply(skeleton);
    }
}
