/*
 * Makes a rigidbody enemy hop, with a recharge timer that blocks the next hop until
 * attackRechargeMaxTime has passed. When the enemy is at least homeRange from its home point it
 * hops back toward home. Otherwise it hops toward the player whenever the player is within
 * attackRange and the attached EnemyGhost is not dead. Each hop is a single AddForce with random
 * horizontal and upward parts, and touching the player adds an upward knockback.
 */
using UnityEngine;

public class EnemyJumpAttack : MonoBehaviour
{
    public GameObject home;
    public float attackRange = 1f;
    public float attackRechargeMaxTime = 2f;
    public float jumpForceUpMax = 1000f;
    public float jumpForceUpMin = 500f;
    public float jumpForceInDirMax = 500f;
    public float jumpForceInDirMin = 100f;
    public float knockbackForce = 1000f;

    [HideInInspector]
    public bool isMoving = false;
    public bool isAttacking = false;

    public bool gizmoToggle = true;
    public float homeRange = 5f;

    private GameObject player;

    private float rechargeTimer = 0f;
    /// <summary>
    /// True from a hop until the recharge time has passed; it gates both hop branches.
    /// </summary>
    private bool isAttack = false;

    private float distanceToTarget = 1f;
    private float distanceToHome = 1f;

    private Vector3 attackUp = Vector3.up;
    private Vector3 attackDir = Vector3.left;

    //Defaults
    private Vector3 homePosition = Vector3.zero;


    void Start()
    {
        isMoving = true;

        //Get Player
        player = GameObject.Find("Player");

        // Home is fixed here, so moving the home object later doesn't move homePosition.
        if (home == null)
        {
            homePosition = transform.position;
        }
        else
        {
            homePosition = home.transform.position;
        }
    }

    void Update()
    {
        if (isAttack)
        {
            rechargeTimer += Time.deltaTime;

            if (rechargeTimer >= attackRechargeMaxTime)
            {
                isAttack = false;
                rechargeTimer = 0;
            }
        }

        distanceToHome = Vector3.Distance(transform.position, homePosition);
        // The leash has priority: while the enemy is too far from home the player is ignored, even
        // in range.
        if (distanceToHome >= homeRange)
        {
            if (!isAttack)
            {
                if (homePosition.x < transform.position.x)
                {
                    attackDir = Vector3.left;
                    isAttacking = true;
                }
                else
                {
                    attackDir = Vector3.right;
                    isAttacking = true;
                }

                // With defaults a horizontal force between 100 and 500 and an upward force between
                // 500 and 1000 are summed into one push.
                attackDir *= Random.Range(jumpForceInDirMin, jumpForceInDirMax);
                rigidbody.AddForce(attackDir + (attackUp * Random.Range(jumpForceUpMin, jumpForceUpMax)));
                isAttack = true;
            }
        }
        else
        {
            distanceToTarget = Vector3.Distance(player.transform.position, transform.position);

            if (distanceToTarget <= attackRange)
            {
                if (!isAttack && !this.GetComponent<EnemyGhost>().isDead)
                {
                    float directionVector = player.transform.position.x - transform.position.x;
                    // A player at exactly the same x counts as being to the right.
                    if (directionVector < 0)
                    {
                        attackDir = Vector3.left;
                    }
                    else
                    {
                        attackDir = Vector3.right;
                    }

                    attackDir *= Random.Range(jumpForceInDirMin, jumpForceInDirMax);
                    rigidbody.AddForce(attackDir + (attackUp * Random.Range(jumpForceUpMin, jumpForceUpMax)));
                    isAttack = true;
                }
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            //Knockback
            rigidbody.AddForce((Vector3.up * knockbackForce));
        }
    }

    /// <summary>
    /// The green sphere shows the leash around homePosition, which is the world origin until Start
    /// runs.
    /// </summary>
    void OnDrawGizmos()
    {
        if (gizmoToggle)
        {
            //Attack Range
            Gizmos.color = Color.red;
            Gizmos.DrawWireSphere(transform.position, attackRange);

            //Return Range
            Gizmos.color = Color.green;
            Gizmos.DrawWireSphere(homePosition, homeRange);
        }
    }

}
