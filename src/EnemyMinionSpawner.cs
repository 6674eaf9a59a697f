/*
 * Spawns minions as the boss passes through this trigger: each entry by the enemy named
 * EnemyFemaleEyeBoss creates one minion, pushed horizontally toward the player, until the count
 * reaches maxSpawn. Close slides the spawner by a set amount and Open tweens it back to its start
 * position.
 */
using UnityEngine;

public class EnemyMinionSpawner : MonoBehaviour 
{
    public int maxSpawn = 2;
    public float spawnForce = 300f;

    public Vector3 spawnOffset = Vector3.zero;

    private GameObject enemyMinion;
    private bool isSpawning;

    /// <summary>
    /// Static, so every spawner shares one count; each spawner's Start resets it to zero, and each
    /// compares it with its own maxSpawn.
    /// </summary>
    private static int spawnCount = 0;
    public int SpawnCount { get { return spawnCount; } set { spawnCount = value; } }

    private Vector3 initPos = Vector3.zero;
    private bool activate = false;

    void Start()
    {
        //Get Minion
        enemyMinion = Resources.Load("Enemy/EnemyEyeMinion") as GameObject;
        initPos = transform.position;
        spawnCount = 0;
    }

    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Enemy") && other.name == "EnemyFemaleEyeBoss")
        {
            if (enemyMinion != null)
            {
                // isSpawning limits each boss pass to one minion and clears when the boss leaves
                // the trigger.
                if (!isSpawning)
                {
                    if (spawnCount < maxSpawn)
                    {
                        Vector3 minionPosition = transform.position + spawnOffset;
                        GameObject minion = Instantiate(enemyMinion, minionPosition, Quaternion.identity) as GameObject;

                        // The push points toward the player: a player left of the minion gives a
                        // leftward force, otherwise a rightward one.
                        if (GameObject.Find("Player").transform.position.x < minion.transform.position.x)
                        {
                            minion.rigidbody.AddForce(Vector3.left * spawnForce);
                        }
                        else
                        {
                            minion.rigidbody.AddForce(Vector3.right * spawnForce);
                        }

                        isSpawning = true;
                        spawnCount++;
                    }
                }
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.name == "EnemyFemaleEyeBoss")
        {
            isSpawning = false;
        }
    }

    public void Close(Vector3 moveAmount, float moveDuration)
    {
        iTween.MoveBy(gameObject, iTween.Hash("amount", moveAmount, "time", moveDuration));
        activate = true;
    }

    public void Open(float moveDuration)
    {
        iTween.MoveTo(gameObject, iTween.Hash("position", initPos, "time", moveDuration));
        activate = false;
    }
}
