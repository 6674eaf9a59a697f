/*
 * Plays the final boss's Spine animations from flags raised by other components: a ThreePuzzle, a
 * BossFight1, an animation_7, and two EnemyGhost objects looked up by name. Each Update reads
 * those flags, starts the matching animation and clears or latches the flag so that it acts once.
 * It then advances two AnimationStates: the main one for the body, and a second one used only for
 * Talking and NotTalking. Coroutines add timed steps, such as Appearing followed by Moving, or
 * HalfMoving after the shield breaks. Every handler is optional, and a missing one just skips its
 * block.
 */
using UnityEngine;
using System.Collections;
using Spine;

public class FinalBossAnimationScript : MonoBehaviour {
    public SkeletonAnimation skeletonAnimation;
    Spine.AnimationState animMainState;
    Spine.AnimationState animSecState;
    Spine.Skeleton skeleton;
    Spine.AnimationStateData stateData;
    public GameObject threePuzzle;
    private ThreePuzzle puzzleHandler;

    public GameObject bossAnimation;
    private BossFight1 bossFightHandler;

    bool isMoving;
    /// <summary>
    /// isTalking and isNotTalking latch the two talk states, so Talk or NotTalking runs once per
    /// switch even while a handler keeps its talk flag set.
    /// </summary>
    bool isTalking;
    bool isNotTalking;

    public GameObject finalBoss;
    private animation_7 finalBossHandler;

    /// <summary>
    /// Hits on the left eye object play the shielded hit reaction, and hits on the right eye object
    /// play the half-form one.
    /// </summary>
    private GameObject beingAttackedCheck;
    private EnemyGhost finalBossChecker;

    private GameObject secondCheck;
    private EnemyGhost secondphaseChecker;

    public float mixEntity = 0.5f;

    private void Start()
    {
        // GameObject.Find returns null when no active object has the name, which leaves the
        // checker unset and skips its block in Update.
        beingAttackedCheck = GameObject.Find("EnemyGhost_EyeLeft");
        secondCheck = GameObject.Find("EnemyGhost_EyeRight");

        if (threePuzzle)
        {
            puzzleHandler = threePuzzle.GetComponent<ThreePuzzle>();
        }

        if (bossAnimation)
        {
            bossFightHandler = bossAnimation.GetComponent<BossFight1>();
        }

        if (finalBoss)
        {
            finalBossHandler = finalBoss.GetComponent<animation_7>();
        }

        if (beingAttackedCheck)
        {
            finalBossChecker = beingAttackedCheck.GetComponent<EnemyGhost>();
        }

        if (secondCheck)
        {
            secondphaseChecker = secondCheck.GetComponent<EnemyGhost>();
        }

        skeletonAnimation = GetComponent<SkeletonAnimation>();
        skeleton = skeletonAnimation.skeleton;
        stateData = new Spine.AnimationStateData(skeletonAnimation.skeleton.Data);
        animMainState = new Spine.AnimationState(stateData);
        animSecState = new Spine.AnimationState(stateData);

        // Mixes apply per ordered pair; a transition with no entry here switches with no
        // crossfade.
        stateData.SetMix("Default", "Appearing", mixEntity);
        stateData.SetMix("Default", "Moving", mixEntity);

        stateData.SetMix("Appearing", "Default", mixEntity);
        stateData.SetMix("Appearing", "Moving", mixEntity);

        stateData.SetMix("Moving", "Appearing", mixEntity);
        stateData.SetMix("Appearing", "Moving", mixEntity);
        stateData.SetMix("Moving", "Appearing", mixEntity);
        stateData.SetMix("Moving", "RegainEye", mixEntity);
        stateData.SetMix("Moving", "Talking", mixEntity);
        stateData.SetMix("Moving", "NotTalking", mixEntity);

        stateData.SetMix("RegainEye", "FullMoving", mixEntity);
        stateData.SetMix("RegainEye", "Moving", mixEntity);

        stateData.SetMix("Moving", "FullMoving", mixEntity);
   



        stateData.SetMix("FullMoving", "Talking", mixEntity);
        stateData.SetMix("FullMoving", "NotTalking", mixEntity);
        stateData.SetMix("FullMoving", "BeingAttackedShield", mixEntity);
        stateData.SetMix("FullMoving", "ShieldDestroyed", mixEntity);
        stateData.SetMix("FullMoving", "AttackFull", mixEntity);



        stateData.SetMix("HalfMoving", "BeingAttacked", mixEntity);
        stateData.SetMix("HalfMoving", "AttackHalf", mixEntity);

        stateData.SetMix("HalfMoving", "BeforeDeath", mixEntity);

        stateData.SetMix("AttackHalf", "HalfMoving", mixEntity);
        stateData.SetMix("AttackHalf", "BeingAttacked", mixEntity);
        stateData.SetMix("AttackHalf", "BeforeDeath", mixEntity);
        stateData.SetMix("AttackHalf", "Death", mixEntity);


        stateData.SetMix("AttackFull", "FullMoving", mixEntity);
        stateData.SetMix("AttackFull", "BeingAttackedShield", mixEntity);
        stateData.SetMix("AttackFull", "HalfMoving", mixEntity);
        stateData.SetMix("AttackFull", "ShieldDestroyed", mixEntity);

        stateData.SetMix("ShieldDestroyed", "FullMoving", mixEntity);
        stateData.SetMix("ShieldDestroyed", "HalfMoving", mixEntity);



        stateData.SetMix("Talking", "NotTalking", mixEntity);
        stateData.SetMix("NotTalking", "Talking", mixEntity);

        // A puzzle scene holds at Default until the puzzle is solved, while a boss-fight scene
        // starts looping Moving. If both handlers exist, Moving wins because it is set last.
        if (puzzleHandler)
        {
            animMainState.SetAnimation("Default", false);
        }

        if(bossFightHandler)
        {
            animMainState.SetAnimation("Moving", true);
        }
    }

    void Update()
    {
        if (puzzleHandler)
        {
            if (puzzleHandler.puzzleSolved)
            {
                StartCoroutine(Appear(0.5f));
                // Cleared at once so Appear starts only once, not on every frame of its 0.5 s
                // wait.
                puzzleHandler.puzzleSolved = false;
            }
        }
       
        if(bossFightHandler)
        {
            // revealFullForm takes priority: in a frame where it is set, the other BossFight1
            // flags wait for a later frame.
            if(bossFightHandler.revealFullForm)
            {
                RegainEye();
                bossFightHandler.revealFullForm = false;
            }
            else
            {
                if (bossFightHandler.ismoving)
                {
                    // Waits 10 s, then plays Appearing, and Movement loops Moving 1.5 s after
                    // that.
                    StartCoroutine(Appear(10f));
                    bossFightHandler.ismoving = false;
                }

                if (bossFightHandler.attack)
                {
                    AttackFull();
                    bossFightHandler.attack = false;
                }

                // talk is not cleared here, so isTalking stops Talk from restarting the loop every
                // frame until notTalk resets the latch.
                if (bossFightHandler.talk && !isTalking)
                {
                  
                    isNotTalking = false;
                    Talk();
                    isTalking = true;
                }

                if (bossFightHandler.notTalk && !isNotTalking)
                {
                    
                    isTalking = false;
                    NotTalking();
                    bossFightHandler.notTalk = false;
                    isNotTalking = true;
                }
            }
        }

        if (finalBossHandler)
        {
            if(finalBossHandler.attack)
            {
                AttackFull();
                finalBossHandler.attack = false;
            }

            if(finalBossHandler.ismoving)
            {
                animMainState.SetAnimation("FullMoving", true);
                finalBossHandler.ismoving = false;
            }

            if(finalBossHandler.talk && !isTalking)
            {
                isNotTalking = false;
                Talk();
                isTalking = true;
            }

            // Unlike the BossFight1 block, talk is cleared when NotTalking runs, and notTalk is
            // cleared below on every frame whether or not it was acted on.
            if (finalBossHandler.notTalk && !isNotTalking)
            {
                isTalking = false;
                NotTalking();
                finalBossHandler.talk = false;
                isNotTalking = true;
            }
            // A notTalk raised while isNotTalking is already true is dropped by this clear.
            finalBossHandler.notTalk = false;

            if(finalBossHandler.shieldDestroyed)
            {
                animMainState.SetAnimation("ShieldDestroyed", false);
                // ShieldDestroyed plays once, and after 2 s TransformHalf queues HalfMoving to
                // follow whatever is then on the main state.
                StartCoroutine(TransformHalf(2f));
                finalBossHandler.shieldDestroyed = false;
            }

            if(finalBossHandler.beforedeath)
            {
                animMainState.SetAnimation("BeforeDeath", false);
                finalBossHandler.beforedeath = false;
            }

			if(finalBossHandler.death) {
                animMainState.SetAnimation("Death", false);
                finalBossHandler.death = false;
				// The sound component is optional; PlaySfxDeath is called only when one is
				// attached.
				if(gameObject.GetComponent<SoundVaerius>() != null)
                {
                    gameObject.GetComponent<SoundVaerius>().PlaySfxDeath();
                }
            }
        }

        if(finalBossChecker)
        {
            if(finalBossChecker.isBeingAttacked)
            {
                BeingAttacked();
                finalBossChecker.isBeingAttacked = false;
            }
        }

        if(secondphaseChecker)
        {
            if(secondphaseChecker.isBeingAttacked)
            {
                BeingAttackedHalf();
                secondphaseChecker.isBeingAttacked = false;
            }
        }

        // The main state is applied first and the talk state second, so the talk animation's keyed
        // values overwrite the main state's values for the same bones.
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

    /// <summary>
    /// Chains to Movement, so the sequence is waitTime, then Appearing, then Moving looping 1.5 s
    /// later. That 1.5 s is a fixed wait and is not tied to the length of Appearing.
    /// </summary>
    IEnumerator Appear(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        animMainState.SetAnimation("Appearing", false);
        StartCoroutine(Movement(1.5f));
    }

    IEnumerator Movement(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        animMainState.SetAnimation("Moving", true);
    }

    void RegainEye()
    {
        animMainState.SetAnimation("RegainEye", false);
        // FullMoving loops after RegainEye ends, blended by the RegainEye-to-FullMoving mix.
        animMainState.AddAnimation("FullMoving", true);
    }

    /// <summary>
    /// Each one-shot reaction returns to its phase's loop: full-form actions queue FullMoving and
    /// half-form ones queue HalfMoving.
    /// </summary>
    void AttackFull()
    {
        animMainState.SetAnimation("AttackFull", false);
        animMainState.AddAnimation("FullMoving", true);
    }

    void BeingAttacked()
    {
        animMainState.SetAnimation("BeingAttackedShield", false);
        animMainState.AddAnimation("FullMoving", true);
    }

    IEnumerator TransformHalf(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        animMainState.AddAnimation("HalfMoving", true);
    }

    void AttackHalf()
    {
        animMainState.SetAnimation("AttackHalf", false);
        animMainState.AddAnimation("HalfMoving", true);
    }

    void BeingAttackedHalf()
    {
        animMainState.SetAnimation("BeingAttacked", false);
        animMainState.AddAnimation("HalfMoving", true);
    }

    /// <summary>
    /// Talk loops and NotTalking plays once on the second state, leaving the main state's body
    /// animation untouched.
    /// </summary>
    void Talk()
    {
        animSecState.SetAnimation("Talking", true);
    }

    void NotTalking()
    {
        animSecState.SetAnimation("NotTalking",false);
    }

    
}
