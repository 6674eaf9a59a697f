/*
 * Plays Spine animations on this skeleton from appear and disappear flags raised by up to three
 * shooter components assigned in the Inspector. Each Update checks every assigned shooter. For
 * appear it plays Appear and then a looping Flashing; for disappear it plays a single Disappear.
 * It clears each flag it handles, then advances and applies the animation states. Start gives
 * every ordered pair of Default, Appear, Disappear and Flashing one crossfade length, and starts
 * at Default.
 */
using UnityEngine;
using Spine;

public class FinalSecondAnimationScript : MonoBehaviour {

    public CrystalShooter crystalHandler;
    public CrystalShooterCorner cornerHandler;
    public CrystalShooterShower showerHandler;

    public SkeletonAnimation skeletonAnimation;
    Spine.AnimationState animMainState;
    Spine.AnimationState animSecState;
    Spine.Skeleton skeleton;
    Spine.AnimationStateData stateData;
    /// <summary>
    /// Crossfade length in seconds for every pair, read once in Start.
    /// </summary>
    public float mixEntity = 0.5f;

    /// <summary>
    /// Gives other code the skeleton built in Start; setting it changes which skeleton Update
    /// applies both states to.
    /// </summary>
    public Spine.Skeleton Skeleton
    {
        get { return skeleton; }
        set { skeleton = value; }
    }

    private void Start()
    {
        if(showerHandler)
        {
            showerHandler.GetComponent<CrystalShooter>();
        }

        if (crystalHandler)
        {
            crystalHandler.GetComponent<CrystalShooter>();
        }

        if (cornerHandler)
        {
            cornerHandler.GetComponent<CrystalShooterCorner>();
        }

        skeletonAnimation = GetComponent<SkeletonAnimation>();
        skeleton = skeletonAnimation.skeleton;
        stateData = new Spine.AnimationStateData(skeletonAnimation.skeleton.Data);
        animMainState = new Spine.AnimationState(stateData);
        animSecState = new Spine.AnimationState(stateData);
        

        stateData.SetMix("Default", "Disappear", mixEntity);
        stateData.SetMix("Default", "Flashing", mixEntity);
        stateData.SetMix("Default", "Appear", mixEntity);
        
        stateData.SetMix("Appear", "Disappear", mixEntity);
        stateData.SetMix("Appear", "Flashing", mixEntity);
        stateData.SetMix("Appear", "Default", mixEntity);
    

        stateData.SetMix("Disappear", "Default", mixEntity);
        stateData.SetMix("Disappear", "Flashing",mixEntity);
        stateData.SetMix("Disappear", "Appear",mixEntity);

        stateData.SetMix("Flashing", "Default", mixEntity);
        stateData.SetMix("Flashing", "Disappear", mixEntity);
        stateData.SetMix("Flashing", "Appear", mixEntity);
        

        // Not looped, so Default holds its last frame until a shooter raises appear.
        animMainState.SetAnimation("Default", false);
    }

	void Update () {

        // All shooters drive one main state, so when several flags are set in the same frame the
        // last one checked decides what plays. For example, appear and disappear together leave
        // Disappear.
        if (showerHandler)
        {
            if(showerHandler.appear)
            {
                animMainState.SetAnimation("Appear", false);
                // Flashing is queued to loop after Appear. A later Disappear replaces the whole
                // queue, including a pending Flashing.
                animMainState.AddAnimation("Flashing", true);
                showerHandler.appear = false;
            }

            if(showerHandler.disappear)
            {
                animMainState.SetAnimation("Disappear", false);
                showerHandler.disappear = false;
            }

           
        }

        if (crystalHandler)
        {
            if (crystalHandler.appear)
            {
                animMainState.SetAnimation("Appear", false);
                animMainState.AddAnimation("Flashing", true);
                crystalHandler.appear = false;
            }

            if (crystalHandler.disappear)
            {
                animMainState.SetAnimation("Disappear", false);
                crystalHandler.disappear = false;
            }
        }

        if (crystalHandler)
        {
            if (crystalHandler.appear)
            {
                animMainState.SetAnimation("Appear", false);
                animMainState.AddAnimation("Flashing", true);
                crystalHandler.appear = false;
            }

            if (crystalHandler.disappear)
            {
                animMainState.SetAnimation("Disappear", false);
                crystalHandler.disappear = false;
            }
        }

        if (cornerHandler)
        {
            if (cornerHandler.appear)
            {
                animMainState.SetAnimation("Appear", false);
                animMainState.AddAnimation("Flashing", true);
                cornerHandler.appear = false;
            }

            if (cornerHandler.disappear)
            {
                animMainState.SetAnimation("Disappear", false);
                cornerHandler.disappear = false;
            }
        }

        // Both states pose the same skeleton, and the second one is applied last.
        if (animMainState != null)
        {
            animMainState.Update(Time.deltaTime);
            animMainState.Apply(skeleton);
        }

        if (animSecState != null)
        {
            animSecState.Update(Time.deltaTime);
            animSecState.Apply(skeleton);
        }
	}
}
