/*
 * Drives a CharacterController enemy through a small state machine. Each Update first picks a
 * state: a chaser within searchRange chases the player, and any enemy beyond returnHomeRange heads
 * home. A switch then turns enemyState into velocity, and gravity and Move are applied last. Path
 * node triggers can overwrite the state at any time, and a player trigger starts a timed hit pause
 * that stops movement and restores the saved state afterwards. isRight keeps the facing for idle,
 * jump and die, and currentState keeps the last move state so a jump can hand back to it.
 */
using UnityEngine;
using System.Collections;


public class EnemyGroundMover : MonoBehaviour
{
    /// <summary>
    /// Path nodes pick states by casting an integer to this enum, so member order is part of that
    /// contract; reordering changes which state each node value selects.
    /// </summary>
    public enum EnemyState
    {
        moveLeft,
        moveRight,
        moveStop,
        jumpAir,
        enemyDie,
        goHome,
        moveUp,
        moveDown
    }
    /// <summary>
    /// Found by the name "Player" in Start and read every frame by chasers for distance checks and
    /// ChasePlayer.
    /// </summary>
    private GameObject chaseTarget;
    

    /// <summary>
    /// Last state applied by the patrol and idle methods; JumpRight and JumpLeft copy it back into
    /// enemyState, so the enemy resumes that state after a jump.
    /// </summary>
    private EnemyState currentState;
    public bool isChaser = false;
    public bool isVertical = false;
    /// <summary>
    /// When false the enemy is treated as airborne: the state switch runs every frame whether or
    /// not it touches ground, and neither the vertical reset nor gravity is applied, so PatrolUp
    /// and PatrolDown control velocity.y alone.
    /// </summary>
    public bool onGround = true;
    public bool isMoving = false;
    public float moveSpeed = 20f;
    public float attackMoveSpeed = 35f;
    public float jumpSpeed = 3f;
    public float attackRange = 1f;
    public float searchRange = 3f;
    public float returnHomeRange = 4f;
    /// <summary>
    /// Half-width of a dead zone around the player's x; inside it ChasePlayer leaves the current
    /// state unchanged.
    /// </summary>
    public float ChangeDirectionDistance = 0.5f;
    public EnemyState enemyState = EnemyState.moveStop;

    public Transform homeTransform;
    public bool gizmoToggle = true;

    //Move Control
    private Vector3 velocity = Vector3.zero;
    private bool isRight = false;

    //Defaults
    private Vector3 homePosition = Vector3.zero;
    private float gravity = 20f;

    /// <summary>
    /// Copy of the inspector moveSpeed taken in Start, used to restore the speed when the player
    /// leaves attackRange.
    /// </summary>
    private float resetMoveSpeed = 0f;
    private float distanceToHome = 0f;
    private float distanceToTarget = 0f;

    //Get Components
    private CharacterController charController;

    // Fix jerkiness when enemy gets knockbacked while attacking 
    private EnemyState prevState = EnemyState.moveStop;
    private bool beingHit = false;
    /// <summary>
    /// Seconds the hit pause in BeingHit lasts.
    /// </summary>
    private float hitDuration = 1f;


    void Start()
    {
        isMoving = true;

        resetMoveSpeed = moveSpeed;

        //Get Components
        charController = GetComponent<CharacterController>();

        //Get Game Objects
        chaseTarget = GameObject.Find("Player");

        //Set Home
        if (homeTransform == null)
        {
            homePosition = transform.position;
        }
    }



    void Update()
    {
        //Follow player if chaser
        if (isChaser)
        {
            distanceToTarget = Vector3.Distance(chaseTarget.transform.position, transform.position);
        }
        else
        {
            // Infinity never passes the <= searchRange test below, so non-chasers always take the
            // return-home branch.
            distanceToTarget = float.PositiveInfinity;
        }

        //If within searching distance, chase player
        if (distanceToTarget <= searchRange)
        {
            ChasePlayer();

            // With defaults, a player 0.8 units away sets the speed to 35 and one 2 units away
            // sets it back to 20; the patrol step later in this same frame uses the new value.
            if (distanceToTarget <= attackRange)
            {
                moveSpeed = attackMoveSpeed;
            }
            else
            {
                moveSpeed = resetMoveSpeed;
            }
        }
        //Else return home
        else
        {
            //Else return home
            if (homeTransform)
            {
                distanceToHome = Vector3.Distance(homeTransform.position, transform.position);
            }
            else
            {
                distanceToHome = Vector3.Distance(homePosition, transform.position);
            }

            // Inside returnHomeRange the state is left as it is, so a patrol set by path nodes or
            // SetState carries on.
            if (distanceToHome > returnHomeRange)
            {
                GoHome();
            }
        }


        if (charController)
        {
            // The switch runs only on frames where the controller touched ground, or on every
            // frame for non-ground enemies; in mid-air a ground enemy keeps its last velocity.x.
            if (charController.isGrounded || !onGround)
            {
                // On the ground the fall starts again from zero; a jump below sets it outright.
                if (onGround)
                    velocity.y = 0;
                switch (enemyState)
                {
                    case EnemyState.moveLeft:
                        PatrolLeft();
                        break;
                    case EnemyState.moveRight:
                        PatrolRight();
                        break;
                    case EnemyState.moveUp:
                        PatrolUp();
                        break;
                    case EnemyState.moveDown:
                        PatrolDown();
                        break;
                    case EnemyState.moveStop:
                        if (isRight)
                        {
                            IdleRight();
                        }
                        else
                        {
                            IdleLeft();
                        }
                        break;
                    // A jump sets velocity.y once and at once reverts enemyState to currentState,
                    // so it acts as a one-frame impulse that gravity then wears down.
                    case EnemyState.jumpAir:
                        if (isRight == true)
                        {
                            JumpRight();
                        }
                        else if (isRight == false)
                        {
                            JumpLeft();
                        }

                        break;
                    // Destroy takes effect after this frame, so the Move below still runs once
                    // with velocity.x cleared.
                    case EnemyState.enemyDie:
                        if (isRight)
                        {
                            DieRight();
                        }
                        else
                        {
                            DieLeft();
                        }
                        break;
                    case EnemyState.goHome:
                        GoHome();
                        break;
                }
            }

            // Gravity builds up from the last grounded frame; CharacterController.Move stops at the
            // floor.
            if(onGround)
                velocity.y -= gravity * Time.deltaTime;

            // While the hit pause runs Move is skipped, so the enemy holds its position.
            if(!beingHit)
             charController.Move(velocity * Time.deltaTime);
                
        }
    }

    /// <summary>
    /// Acts only when no pause is running. It clears horizontal speed, disables this collider so no
    /// further triggers arrive, saves the state and forces moveStop. After hitDuration it
    /// re-enables the collider and restores the saved state, replacing any state chosen in the
    /// meantime.
    /// </summary>
    private IEnumerator BeingHit()
    {
        if (beingHit == false)
        {
            //Reset velocity
            velocity.x = 0;

            beingHit = true;
            collider.enabled = false;
            prevState = enemyState;
            enemyState = EnemyState.moveStop;

            yield return new WaitForSeconds(hitDuration);
            beingHit = false;
            collider.enabled = true;
            enemyState = prevState;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if(!beingHit)
        {
            if (other.CompareTag("Player"))
            {
                StartCoroutine(BeingHit());
            }
        }
        

        if (other.CompareTag("PathNode"))
        {
            PathNode node = other.GetComponent<PathNode>();
            // The node's pathInstruction is cast straight into EnemyState, so its value must
            // follow the enum order; a jump override changes jumpSpeed for every later jump, not
            // just the next one.
            enemyState = (EnemyState)node.pathInstruction;

            if (node.overrideJump)
            {
                jumpSpeed = node.jumpOverride;
            }
        }

        // A bullet that reaches this enemy while both colliders are enabled stops colliding with
        // it from then on.
        if (other.CompareTag("Bullet") && other.collider.enabled && collider.enabled)
        {
            Physics.IgnoreCollision(other.collider, collider);
        }
    }

    void PatrolRight()
    {
        velocity.x = moveSpeed;
        isRight = true;
        currentState = enemyState;
    }

    void PatrolLeft()
    {
        velocity.x = -moveSpeed;
        isRight = false;
        currentState = enemyState;
    }
    /// <summary>
    /// Vertical patrol only sets velocity.y and leaves velocity.x and isRight as they were.
    /// </summary>
    void PatrolUp()
    {
        velocity.y = moveSpeed;
        currentState = enemyState;
    }

    void PatrolDown()
    {
        velocity.y = -moveSpeed;
        currentState = enemyState;
    }

    void IdleRight()
    {
        velocity.x = 0;
        isRight = true;
        currentState = enemyState;
    }

    void IdleLeft()
    {
        velocity.x = 0;
        isRight = false;
        currentState = enemyState;
    }

    void JumpRight()
    {
        velocity.y = jumpSpeed;
        isRight = true;
        enemyState = currentState;
    }

    void JumpLeft()
    {
        velocity.y = jumpSpeed;
        isRight = false;
        enemyState = currentState;
    }

    void DieRight()
    { 
        velocity.x = 0;
        Destroy(gameObject);
    }

    void DieLeft()
    {
        velocity.x = 0;      
        Destroy(gameObject);
    }

    /// <summary>
    /// Horizontal only. With ChangeDirectionDistance 0.5 and the player at x = 10, an enemy at 9.4
    /// turns right, one at 10.6 turns left, and one at 10.2 keeps its current state.
    /// </summary>
    void ChasePlayer()
    {
        if(transform.position.x <= chaseTarget.transform.position.x - ChangeDirectionDistance)
        {
            enemyState = EnemyState.moveRight;
        }
        if (transform.position.x >= chaseTarget.transform.position.x + ChangeDirectionDistance)
        {
            enemyState = EnemyState.moveLeft;
        }           
    }

    /// <summary>
    /// Only chooses a direction; the switch in Update does the moving. Horizontal homing compares
    /// x, and when x equals home's x both tests pass and the later one wins, giving moveLeft.
    /// Vertical homing compares y and leaves the state unchanged when y matches exactly.
    /// </summary>
    void GoHome()
    {
        if (isVertical == false)
        {
            if (homeTransform != null)
            {
                if (transform.position.x <= homeTransform.position.x)
                {
                    enemyState = EnemyState.moveRight;
                }
                if (transform.position.x >= homeTransform.position.x)
                {
                    enemyState = EnemyState.moveLeft;
                }
            }
            else
            {
                if (transform.position.x <= homePosition.x)
                {
                    enemyState = EnemyState.moveRight;
                }
                if (transform.position.x >= homePosition.x)
                {
                    enemyState = EnemyState.moveLeft;
                }
            }
        }
        else if (isVertical == true)
        {
            if (homeTransform != null)
            {
                if (transform.position.y > homeTransform.position.y)
                {
                    enemyState = EnemyState.moveDown;
                }
                if (transform.position.y < homeTransform.position.y)
                {
                    enemyState = EnemyState.moveUp;
                }   
            }
            else
            {
                if (transform.position.y > homePosition.y)
                {
                    enemyState = EnemyState.moveDown;
                }
                if (transform.position.y < homePosition.y)
                {
                    enemyState = EnemyState.moveUp;
                }
            }
        }
    }

        /// <summary>
        /// Draws attack range in red and search range in blue around the enemy, and the return
        /// range in green around home; without a homeTransform the green sphere sits at
        /// homePosition, which is the world origin until Start runs.
        /// </summary>
        void OnDrawGizmos()
    {
        if (gizmoToggle)
        {
            //Attack Range
            Gizmos.color = Color.red;
            Gizmos.DrawWireSphere(transform.position, attackRange);

            //Search Range
            Gizmos.color = Color.blue;
            Gizmos.DrawWireSphere(transform.position, searchRange);

            //Return Range
            if (homeTransform != null)
            {
                Gizmos.color = Color.green;
                Gizmos.DrawWireSphere(homeTransform.position, returnHomeRange);
            }
            else
            {
                Gizmos.color = Color.green;
                Gizmos.DrawWireSphere(homePosition, returnHomeRange);
            }
        }
    }

    /// <summary>
    /// Sets the state from outside; the distance logic in Update replaces it on the next frame if
    /// the enemy is chasing or is beyond returnHomeRange.
    /// </summary>
    public void SetState(EnemyState newState)
    {
        enemyState = newState;
    }
}
