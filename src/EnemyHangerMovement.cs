/*
 * Drops a hanging enemy straight to the player's height and back. Idle switches to attack whenever
 * the player is within attackRange. Attack tweens once to the stored x and z at the player's y,
 * plus attackOffset, and hands over to Return after attackHangDuration. Return tweens linearly
 * back to the start and then idles again. Entry work runs only on frames where enemyState differs
 * from previousState.
 */
using UnityEngine;

public class EnemyHangerMovement : MonoBehaviour
{
    public enum EnemyState
    {
        idleState,
        attackState,
        returnState,
        deathState
    }
    
    public EnemyState enemyState;
    public bool isDead = false;
    public bool isMoving;
    public bool isAttacking;
    public float attackRange = 1f;
    public float attackDuration = 2f;
    public float attackHangDuration = 5f;
    public float returnDuration = 2f;
    
    public Vector3 attackOffset = Vector3.zero;
    public float deathTimer = 0.05f;
    public float animIdleReturnTimer = 2f;
    public bool gizmoToggle = true;

    private GameObject chaseTarget;
    private EnemyState previousState;
    private float distanceToTarget = 0f;
    private float attackHangTimer = 0f;
    private Vector3 initPosition;
    private Vector3 attackPosition;
    
    void Start()
    {
        isMoving = true;
        initPosition = transform.position;
        chaseTarget = GameObject.Find("Player");
        previousState = enemyState;
        // x and z stay at the spawn position for every attack and only y is replaced in Attack, so
        // the drop is vertical unless attackOffset adds sideways movement.
        attackPosition = transform.position;
    }
    
    void Update()
    {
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
        else
        {
            // When isDead is set only Idle runs; it still flips enemyState by distance, but no
            // state is dispatched, so no tween starts.
            Idle();
        }
    }
    
    void Return()
    {
        if (enemyState != previousState)
        {
            iTween.MoveTo(gameObject, iTween.Hash("position", initPosition,
                                                    "time", returnDuration,
                                                    "easetype", iTween.EaseType.linear));
            previousState = enemyState;
            isMoving = true;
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

            attackPosition.y = chaseTarget.transform.position.y;
            iTween.MoveTo(gameObject, attackPosition + attackOffset, attackDuration);

            previousState = enemyState;
        }

        // The timer includes travel: with defaults that is 2 s moving and about 3 s hanging before
        // the return.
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
        // There is no first-attack delay here; being in range switches straight to attack.
        if (distanceToTarget <= attackRange)
        {
            enemyState = EnemyState.attackState;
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
}
