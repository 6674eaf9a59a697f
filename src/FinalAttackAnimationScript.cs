/*
 * Plays a Spine skeleton through an AnimationState that this script builds itself, so Update has
 * to advance and apply that state every frame. Start gives every ordered pair of the seven named
 * animations the same crossfade length, mixEntity. The public setters let other code play
 * Disappear, Appear or Attack. The private Appear also turns the collider back on and queues
 * Attack, while Disappear turns the collider off.
 */
using UnityEngine;
using Spine;

public class FinalAttackAnimationScript : MonoBehaviour {
    /// <summary>
    /// Public, but Start overwrites it with the SkeletonAnimation on this GameObject.
    /// </summary>
    public SkeletonAnimation skeletonAnimation;
    Spine.AnimationState animMainState;
    Spine.AnimationState animSecState;
    Spine.Skeleton skeleton;
    Spine.AnimationStateData stateData;
    /// <summary>
    /// Crossfade length in seconds used for every pair. It is read only in Start, so changing it
    /// later has no effect.
    /// </summary>
    public float mixEntity = 0.5f;

    void Start()
    {
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        skeleton = skeletonAnimation.skeleton;
        // Both states are built on this one data object, so the mixes set below apply to
        // transitions on either of them.
        stateData = new Spine.AnimationStateData(skeletonAnimation.skeleton.Data);
        animMainState = new Spine.AnimationState(stateData);
        animSecState = new Spine.AnimationState(stateData);

        // Mixes are looked up per from/to pair, so each direction is listed separately, for
        // example Default to Attack and Attack to Default.
        stateData.SetMix("Default", "Disappear",mixEntity);
        stateData.SetMix("Default", "Moving",mixEntity);
        stateData.SetMix("Default", "Attack", mixEntity);
        stateData.SetMix("Default", "BeingAttacked", mixEntity);
        stateData.SetMix("Default", "Death", mixEntity);
        stateData.SetMix("Default", "Appear", mixEntity);

        stateData.SetMix("Appear", "Disappear", mixEntity);
        stateData.SetMix("Appear", "Moving", mixEntity);
        stateData.SetMix("Appear", "Attack", mixEntity);
        stateData.SetMix("Appear", "BeingAttacked", mixEntity);
        stateData.SetMix("Appear", "Death", mixEntity);
        stateData.SetMix("Appear", "Default", mixEntity);

        stateData.SetMix("Moving", "Disappear", mixEntity);
        stateData.SetMix("Moving", "Appear", mixEntity);
        stateData.SetMix("Moving", "Attack", mixEntity);
        stateData.SetMix("Moving", "BeingAttacked", mixEntity);
        stateData.SetMix("Moving", "Death", mixEntity);
        stateData.SetMix("Moving", "Default", mixEntity);

        stateData.SetMix("Disappear", "Moving", mixEntity);
        stateData.SetMix("Disappear", "Appear", mixEntity);
        stateData.SetMix("Disappear", "Attack", mixEntity);
        stateData.SetMix("Disappear", "BeingAttacked", mixEntity);
        stateData.SetMix("Disappear", "Death", mixEntity);
        stateData.SetMix("Disappear", "Default", mixEntity);

        stateData.SetMix("Attack", "Moving", mixEntity);
        stateData.SetMix("Attack", "Appear", mixEntity);
        stateData.SetMix("Attack", "Disappear", mixEntity);
        stateData.SetMix("Attack", "BeingAttacked", mixEntity);
        stateData.SetMix("Attack", "Death", mixEntity);
        stateData.SetMix("Attack", "Default", mixEntity);

        stateData.SetMix("BeingAttacked", "Moving", mixEntity);
        stateData.SetMix("BeingAttacked", "Appear", mixEntity);
        stateData.SetMix("BeingAttacked", "Disappear", mixEntity);
        stateData.SetMix("BeingAttacked", "Attack", mixEntity);
        stateData.SetMix("BeingAttacked", "Death", mixEntity);
        stateData.SetMix("BeingAttacked", "Default", mixEntity);

        stateData.SetMix("Death", "Moving", mixEntity);
        stateData.SetMix("Death", "Appear", mixEntity);
        stateData.SetMix("Death", "Disappear", mixEntity);
        stateData.SetMix("Death", "Attack", mixEntity);
        stateData.SetMix("Death", "BeingAttacked", mixEntity);
        stateData.SetMix("Death", "Default", mixEntity);

    }
	
	
	void Update () {
     
        // Advance by frame time first, then pose the skeleton, so the pose shown matches this
        // frame's time.
        if (animMainState != null)
        {
            animMainState.Update(Time.deltaTime);
            animMainState.Apply(skeleton);
        }

	}

    void Appear()
    {
        // Restores the collider that Disappear turned off.
        collider.enabled = true;
        animMainState.SetAnimation("Appear", false);
        // Attack is queued to start after Appear ends and is blended by the Appear-to-Attack mix.
        animMainState.AddAnimation("Attack", false);

    }

    void Disappear()
    {
        collider.enabled = false;
        // The collider is turned off even when no SkeletonAnimation is set; only the animation
        // change depends on it.
        if(skeletonAnimation != null)
        {
            animMainState.SetAnimation("Disappear", false);
            print("disappear hello");
        }
    }

    public void setDisappear()
    {
        Disappear();
    }

    public void setAppear()
    {
        // Unlike Appear, this leaves the collider as it is and queues nothing after it.
        animMainState.SetAnimation("Appear", false);
    }

    public void setAttack()
    {
        animMainState.SetAnimation("Attack", false);
    }

   
}
