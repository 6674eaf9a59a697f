/*
 * Animates a Spine enemy from an EnemyMunch component on the same object. Update reacts to the
 * death, appear and beingattacked flags, clearing the last two after use, and then advances and
 * applies the state. Start sets the crossfades and holds Default.
 */
using UnityEngine;
using Spine;

public class StonerAnimationScript : MonoBehaviour {

    public SkeletonAnimation skeletonAnimation;
    Spine.AnimationState animMainState;
    Spine.Skeleton skeleton;
    Spine.AnimationStateData stateData;

    /// <summary>
    /// Public, but Start replaces any Inspector value with the EnemyMunch on this GameObject.
    /// </summary>
    public EnemyMunch munchHandler;

    public float mixEntity = 0.5f;

    void Start () 
    {
        munchHandler = GetComponent<EnemyMunch>();
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        skeleton = skeletonAnimation.skeleton;
        stateData = new Spine.AnimationStateData(skeletonAnimation.skeleton.Data);
        animMainState = new Spine.AnimationState(stateData);

        stateData.SetMix("Default", "Appear",mixEntity);
        stateData.SetMix("Appear", "Moving",mixEntity);
        stateData.SetMix("Moving", "Disappear", mixEntity);
        stateData.SetMix("Moving", "Death",mixEntity);

        stateData.SetMix("Disappear", "Appear", mixEntity);
        stateData.SetMix("Disappear", "Moving", mixEntity);

        stateData.SetMix("Moving", "BeingAttacked", mixEntity);
        stateData.SetMix("BeingAttacked", "Moving", mixEntity);
        stateData.SetMix("BeingAttacked", "Death", mixEntity);


        animMainState.SetAnimation("Default", false);

	}
	
	// Update is called once per frame
	void Update () 
    {
        if(munchHandler)
        {
            // EnemyMunch keeps death set, so Death is started only when it is not already playing.
            if(munchHandler.death && animMainState.Animation.Name != "Death")
            {
                animMainState.SetAnimation("Death", false);
            }

            // These run after the death check, so an appear or a hit in the same frame replaces
            // Death. On the next frame the name check no longer sees Death, so Death is started
            // again.
            if(munchHandler.appear)
            {
                animMainState.SetAnimation("Appear", false);
                animMainState.AddAnimation("Moving", true);
                munchHandler.appear = false;
            }

            if(munchHandler.beingattacked)
            {
                animMainState.SetAnimation("BeingAttacked", false);
                animMainState.AddAnimation("Moving", true);
                munchHandler.beingattacked = false;
            }
        }
        



        // Runs even without an EnemyMunch, so Default stays applied.
        animMainState.Update(Time.deltaTime);
        animMainState.Apply(skeleton);

	}
}
