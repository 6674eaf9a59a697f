/*
 * Plays this Spine skeleton's animations from a FadeEnvironment on the assigned FadeItem. Start
 * loops IdleMoving. Update plays the looped Fade when isFade is raised and plays AppearTurn once
 * when isTreeActive is raised, clearing each flag. FadeEnvironment raises isFade in its Start for
 * objects not named ThreePuzzle, and raises isTreeActive when its orb trigger fires.
 */
using UnityEngine;
using Spine;

public class TreeFade : MonoBehaviour {

    public SkeletonAnimation skeletonAnimation;
    Spine.AnimationState animMainState;
    Spine.AnimationState animSecState;
    Spine.Skeleton skeleton;
    Spine.AnimationStateData stateData;
    public GameObject FadeItem;
    FadeEnvironment fadeHandler;

    public float mixEntity = 0.5f;

	void Start () 
    {
        // FadeItem must be assigned, since it is used before the skeleton is set up.
        fadeHandler = FadeItem.GetComponent<FadeEnvironment>();
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        skeleton = skeletonAnimation.skeleton;
        stateData = new Spine.AnimationStateData(skeletonAnimation.skeleton.Data);
        animMainState = new Spine.AnimationState(stateData);
        stateData.SetMix("IdleMoving", "Fading",mixEntity);
        stateData.SetMix("Fading", "Turn",mixEntity);
        stateData.SetMix("AppearTurn", "Turn",mixEntity);

        animMainState.SetAnimation("IdleMoving", true);

	}
	
	// Update is called once per frame
	void Update () 
    {
        if (fadeHandler)
        {
            if(fadeHandler.isFade)
            {
                animMainState.SetAnimation("Fade",true);
                fadeHandler.isFade = false;
            }

            // Checked after isFade, so if both are raised in one frame AppearTurn replaces Fade.
            if(fadeHandler.isTreeActive)
            {
                animMainState.SetAnimation("AppearTurn",false);
                fadeHandler.isTreeActive = false;
            }
        }

        // Runs even without a FadeEnvironment, so IdleMoving keeps playing.
        animMainState.Update(Time.deltaTime);
        animMainState.Apply(skeleton);

	}
}
