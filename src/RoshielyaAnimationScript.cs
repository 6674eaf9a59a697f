/*
 * Drives a Spine character for the boss fight. Start picks a skin and facing from the loaded level
 * name, sets crossfade times and holds Default. When the linked BossFight1 raises RoshielyaAppear,
 * RoshielyaSave or RoshielyaDisappear, Update plays Appear then Moving, Rush, or a queued
 * Disappear, clearing each flag, and then advances the state. AppearReal, DyingOnGround and
 * TempDeath let other code play those animations directly.
 */
using UnityEngine;
using Spine;

public class RoshielyaAnimationScript : MonoBehaviour {

    public SkeletonAnimation skeletonAnimation;
    Spine.AnimationState animMainState;
    Spine.Skeleton skeleton;
    Spine.AnimationStateData stateData;

    public GameObject bossAnimation;
    private BossFight1 bossFightHandler;

    public float mixEntity = 0.5f;

    void Start () 
    {
        if(bossAnimation)
        {
            bossFightHandler = bossAnimation.GetComponent<BossFight1>();
        }

        skeletonAnimation = GetComponent<SkeletonAnimation>();
        skeleton = skeletonAnimation.skeleton;
        // Levels 11 and 8 use the Default skin, and level 13 uses the New skin mirrored
        // horizontally. Any other level keeps the skin the skeleton already has.
        if (Application.loadedLevelName == "Alpha_Level11" || Application.loadedLevelName == "Alpha_Level8")
        {
            skeleton.SetSkin("Default");
        }
        else if (Application.loadedLevelName == "Alpha_Level13")
        {
            skeleton.FlipX = true;
            skeleton.SetSkin("New");
        }
        // Called in every case so the slot attachments match the chosen skin.
        skeleton.SetSlotsToSetupPose();
        stateData = new Spine.AnimationStateData(skeletonAnimation.skeleton.Data);
        animMainState = new Spine.AnimationState(stateData);

        stateData.SetMix("Appear", "Moving", mixEntity);
        stateData.SetMix("Appear", "Rush",mixEntity);
        stateData.SetMix("AppearReal", "Moving", mixEntity);
        stateData.SetMix("AppearReal", "Rush", mixEntity);

        stateData.SetMix("Default", "Appear",mixEntity);
        stateData.SetMix("Default", "Moving",mixEntity);

        stateData.SetMix("Moving", "Rush",mixEntity);
        stateData.SetMix("Moving", "BeforeDeath", mixEntity);
        stateData.SetMix("Moving", "Disappear",mixEntity);
        stateData.SetMix("Moving", "Death", mixEntity);
        stateData.SetMix("Moving", "AppearReal", mixEntity);

        stateData.SetMix("BeforeDeath", "Death",mixEntity);

        stateData.SetMix("Rush", "Disappear", mixEntity);
        stateData.SetMix("Rush", "Moving", mixEntity);
        stateData.SetMix("Rush", "Death", mixEntity);

        animMainState.SetAnimation("Default", false);




	}
	
	// Update is called once per frame
	void Update () 
    {
        if(bossFightHandler)
        {
                // When several flags are set in one frame they run in this order, so Rush replaces
                // Appear and Disappear is queued behind Rush.
                if (bossFightHandler.RoshielyaAppear)
                {
                    AppearAndMove();
                    bossFightHandler.RoshielyaAppear = false;
                }

                if (bossFightHandler.RoshielyaSave)
                {
                    Rescue();
                    bossFightHandler.RoshielyaSave = false;
                }

                if (bossFightHandler.RoshielyaDisappear)
                {
                    DisappearIntoPortal();
                    bossFightHandler.RoshielyaDisappear = false;
                }
        }

        if (animMainState != null)
        {
            animMainState.Update(Time.deltaTime);
            animMainState.Apply(skeleton);
        }
	}

    void AppearAndMove()
    {
        animMainState.SetAnimation("Appear", false);
        animMainState.AddAnimation("Moving", true);

    }

    public void AppearReal()
    {
        animMainState.SetAnimation("AppearReal", false);
        animMainState.AddAnimation("Moving", true);
    }

    void Rescue()
    {
        // Nothing is queued after Rush, so it holds its last frame until another animation is set
        // or queued.
        animMainState.SetAnimation("Rush", false);
    }

    void DisappearIntoPortal()
    {
        // Queued rather than set, so the current animation, such as Rush, finishes before
        // Disappear starts.
        animMainState.AddAnimation("Disappear", false);
    }

    public void DyingOnGround()
    {
		// Looped, so this holds until TempDeath or another call replaces it; Start sets a mix for
		// BeforeDeath to Death.
		animMainState.SetAnimation("BeforeDeath", true);
    }

    public void TempDeath()
    {
        animMainState.SetAnimation("Death", false);
    }
}
