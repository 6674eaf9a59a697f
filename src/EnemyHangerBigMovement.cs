/*
 * Runs a tweened swoop attack. While idle it measures the player's distance, and once the player
 * has stayed in range for the first-attack delay it attacks by tweening onto the player's captured
 * position. After the hang timer it tweens back to its start point and idles again. Each state
 * starts its tween only on the frame enemyState first differs from previousState, so tweens aren't
 * restarted every frame. EnemyGhost health at or below zero stops the machine, and only the
 * mini-boss-named object drops a temporary lava platform at each target.
 */
using UnityEngine;

public class EnemyHangerBigMovement : MonoBehaviour {

    public enum EnemyState
    {
        idleState,
        attackState,
        returnState,
        deathState
    }

    public bool isMoving;
    public bool isAttacking;
    public Vector3 InitPosition { set { initPosition = value; } }

    private GameObject chaseTarget;

    public EnemyState enemyState;
    public float attackRange = 1f;
    public float attackDuration = 2f;
    public float attackHangDuration = 5f;
    public float returnDuration = 2f;

    public Vector3 attackOffset = Vector3.zero;
    public bool gizmoToggle = true;

    /// <summary>
    /// Last state whose entry work has run; comparing it with enemyState detects the first frame of
    /// a new state.
    /// </summary>
    private EnemyState previousState;
    private float distanceToTarget = 0f;
    private float attackHangTimer = 0f;
    private Vector3 initPosition;
    private Vector3 attackPosition;

    private bool isDead = false;

    void Start()
    {
        soundEnemy = GetComponent<SoundEnemy>();

        isMoving = true;

        initPosition = transform.position;
        chaseTarget = GameObject.Find("Player");
        previousState = enemyState;

        // Only an object with this exact name loads the platform prefab; for any other object
        // Platform_Lava_Track stays null and no platform spawns.
        if (this.gameObject.name == "EnemyGhostHanger_Big_miniBoss")
        {
            Platform_Lava_Track = Resources.Load("Platform_Lava_Track") as GameObject;
        }
    }

    void Update()
    {
        //Get Health
        if (GetComponent<EnemyGhost>().health <= 0)
            isDead = true;

        // isDead is never cleared in this class, so once health reaches zero the state machine
        // stays stopped.
        if (!isDead)
        {
            switch (enemyState)
            {
                case EnemyState.idleState:
                    Idle();
                    break;
                case EnemyState.attackState:
                    Attack();
                    break;
                case EnemyState.returnState:
                    Return();
                    break;
            }
        }
    }

    void Return()
    {
        if (enemyState != previousState)
        {
            iTween.MoveTo(gameObject, initPosition, returnDuration);
            previousState = enemyState;
        }
        //Reset everything
        if (transform.position == initPosition)
        {
            enemyState = EnemyState.idleState;
        }
    }

    void Attack()
    {
        if (enemyState != previousState)
        {
            isAttacking = true;

            // The player's position is read once, when the attack starts; the tween doesn't follow
            // the player's later movement.
            attackPosition = chaseTarget.transform.position;
            iTween.MoveTo(gameObject, iTween.Hash("position", attackPosition + attackOffset,
                                                  "time", attackDuration,
                                                  "easetype", iTween.EaseType.easeInCubic,
                                                  "oncomplete", "onCompleteAttack")); 
            
            // Instantiated Platform
            if (Platform_Lava_Track)
            {
                Vector3 spawnOffset = new Vector3(0f, 0.5f, 0f);
                GameObject go = Instantiate(Platform_Lava_Track, attackPosition - spawnOffset, Quaternion.identity) as GameObject;
                // The platform is removed after attackDuration, the same time the descent tween
                // takes.
                Destroy(go, attackDuration);
            }
            previousState = enemyState;
        }

        // The hang timer counts from the attack's first frame, travel included: with defaults the
        // tween takes 2 s and the enemy then hangs about 3 s before returning.
        attackHangTimer += Time.deltaTime;

        //End the attack when the hang timer is complete
        if (attackHangTimer >= attackHangDuration)
        {
            attackHangTimer = 0f;
            enemyState = EnemyState.returnState;
        }
    }

    void Idle()
    {
        distanceToTarget = Vector3.Distance(chaseTarget.transform.position, transform.position);

        if (distanceToTarget <= attackRange)
        {
            // The delay applies only before the first attack: delayTimer grows only while the
            // player is in range, so with delay 3 the player must spend 3 s in range in total.
            // After that, every idle frame with the player in range attacks at once.
            if (isFirstAttack == false)
            {
                delayTimer += Time.deltaTime;
                if (delayTimer >= delay)
                {
                    isFirstAttack = true;
                }
            }

            if (isFirstAttack == true)
            {
                enemyState = EnemyState.attackState;
            }
        }
        else
        {
            enemyState = EnemyState.idleState;
        }
    }

    void OnDrawGizmos()
    {
        if (gizmoToggle)
        {
            //Attack Range
            Gizmos.color = Color.red;
            Gizmos.DrawWireSphere(transform.position, attackRange);
        }
    }

    private GameObject Platform_Lava_Track;
    public bool isFirstAttack;
    public float delay = 3f;
    float delayTimer = 0f;
    private SoundEnemy soundEnemy;
			
	/// <summary>
	/// Called by iTween by name when the attack tween finishes. The stomp sound and the camera
	/// shake both need a SoundEnemy found in Start, and the shake needs an object named MainCamera
	/// carrying SmoothCamera2D.
	/// </summary>
	void onCompleteAttack(){
        if (soundEnemy != null)
        {
            if (soundEnemy.GetComponent<SoundEnemy>() != null)
            {
                soundEnemy.PlaySoundStomp();
            }
			GameObject mainCamera = GameObject.Find ("MainCamera");
			mainCamera.GetComponent<SmoothCamera2D>().CameraShake ( 0.5f, 0.5f, 0f, 0.5f, 0f, false);
		}
	}
}
