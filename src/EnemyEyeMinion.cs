/*
 * Drives a minion that walks toward the side the player was on at spawn and turns back at pillars.
 * It keeps SpawnCount on the left spawner's EnemyMinionSpawner in step: the count drops by one
 * when the minion dies and goes to zero when the player dies.
 */
using UnityEngine;

public class EnemyEyeMinion : MonoBehaviour 
{
    bool onGround;
    bool isDead;
    GameObject player;
    public float moveSpeed = 1;
    Vector3 direction = Vector3.zero;
	// Use this for initialization
	void Start () 
    {
        player = GameObject.Find("Player");
        if (player.transform.position.x < transform.position.x)
            direction = Vector3.left;
        else
            direction = Vector3.right;
	}
	
	// Update is called once per frame
	void Update () 
    {
        // The isDead latch lowers the count once per death rather than every frame.
        if(this.GetComponent<EnemyGhost>().isDead && !isDead)
        {
            isDead = true;
            GameObject spawner = GameObject.Find("EnemyMinionSpawnerLeft");
            spawner.GetComponent<EnemyMinionSpawner>().SpawnCount--;
        }

        if (player != null && player.GetComponent<PlayerProperties>() != null && player.GetComponent<PlayerProperties>().Dead)
        {
            Destroy(this.gameObject);
            GameObject spawner = GameObject.Find("EnemyMinionSpawnerLeft");
            spawner.GetComponent<EnemyMinionSpawner>().SpawnCount = 0;
        }

        if (onGround)
        {
            // The whole velocity is rewritten every frame while grounded, so other motion is
            // overwritten.
            rigidbody.velocity = direction * moveSpeed;
        }
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Pillar"))
        {
            rigidbody.velocity = Vector3.zero;
            direction = -direction;
        }

        if (other.CompareTag("Ground"))
            onGround = true;
    }

    void OnTriggerEnd(Collider other)
    {
        if (other.CompareTag("Ground"))
            onGround = false;
    }
}
