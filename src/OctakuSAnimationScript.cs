/*
 * Plays Spine animations for an object driven by an OctopusLeg component on the same GameObject.
 * Each frame it reads the isMoving, isDead, isAppear and isBeingAttacked flags and clears each one
 * it handles. Start applies the skin named by skinNo and sets crossfade times for the transitions
 * these flags cause.
 */
using UnityEngine;
using Spine;

public class OctakuSAnimationScript : MonoBehaviour {

    public SkeletonAnimation skeletonAnimation;
    Spine.AnimationState animMainState;
    Spine.AnimationState animSecState;
    Spine.Skeleton skeleton;
    Spine.AnimationStateData stateData;
    OctopusLeg octopusHandler;

    public float mixEntity = 0.5f;

    /// <summary>
    /// Applied once in Start, so changing it afterwards has no effect.
    /// </summary>
    public string skinNo = string.Empty;

    void Start () 
    {
        octopusHandler = GetComponent<OctopusLeg>();
        skeletonAnimation = GetComponent<SkeletonAnimation>();

        skeleton = skeletonAnimation.skeleton;
        skeleton.SetSkin(skinNo);
        // Reset after SetSkin so the slot attachments come from the new skin right away.
        skeleton.SetSlotsToSetupPose();

        stateData = new Spine.AnimationStateData(skeletonAnimation.skeleton.Data);
        animMainState = new Spine.AnimationState(stateData);




        stateData.SetMix("Moving", "Death",mixEntity);
        stateData.SetMix("Moving", "BeingAttacked", mixEntity);
        stateData.SetMix("Appear", "Moving", mixEntity);

        stateData.SetMix("Death", "Appear", mixEntity);
        stateData.SetMix("BeingAttacked", "Moving", mixEntity);

    }
	// Update is called once per frame
	void Update () 
    {
        if(octopusHandler)
        {
            if(octopusHandler.isMoving)
            {
                animMainState.SetAnimation("Moving",true);
                octopusHandler.isMoving = false;
            }

            // The checks run in a fixed order, so a later flag wins: isBeingAttacked raised in the
            // same frame as isDead replaces Death.
            if(octopusHandler.isDead)
            {
                animMainState.SetAnimation("Death", false);
                octopusHandler.isDead = false;
            }

            if(octopusHandler.isAppear)
            {
                animMainState.SetAnimation("Appear", false);
                animMainState.AddAnimation("Moving", true);
                octopusHandler.isAppear = false;
            }

            if(octopusHandler.isBeingAttacked)
            {
                animMainState.SetAnimation("BeingAttacked",false);
                animMainState.AddAnimation("Moving", true);
                octopusHandler.isBeingAttacked = false;
            }
        }

      
        
        // Runs even without an OctopusLeg, so the skeleton is still posed each frame.
        animMainState.Update(Time.deltaTime);
        animMainState.Apply(skeleton);

	}
}
