/*
 * Shoots EnemyBullet prefabs straight at the object named Player while it is within attackRange,
 * one every attackRate seconds, by setting each bullet's velocity directly. OnDrawGizmos draws the
 * range in the editor when gizmoToggle is on.
 */
using UnityEngine;

public class EnemyShootPlayer : MonoBehaviour 
{
	public float attackRate = 1;
	public float attackRange = 1;
	public float bulletSpeed = 4;
	public bool gizmoToggle;
	
	private GameObject player;
	private GameObject bullet;
	private float attackTimer;
	private float distanceToTarget = 1;
	private Vector3 attackDirection;
	
	// Use this for initialization
	void Start () 
	{
		player = GameObject.Find("Player");
		bullet = Resources.Load ("EnemyBullet") as GameObject;
	}
	
	// Update is called once per frame
	void Update () 
	{
		distanceToTarget = Vector3.Distance(player.transform.position, transform.position);
		if(distanceToTarget <= attackRange)
		{
		    attackTimer += Time.deltaTime;
		    if(attackTimer >= attackRate)
		    {
		    	GameObject b = Instantiate(bullet, transform.position, Quaternion.identity) as GameObject;
		    	attackDirection = player.transform.position - transform.position;
		    	// Normalizing keeps the speed at bulletSpeed at any distance, so a player 3 units
		    	// away still gets a velocity of length 4 by default.
		    	attackDirection.Normalize();
		    	b.rigidbody.velocity = bulletSpeed * attackDirection;
		    	attackTimer = 0;	
		  	}
		}
	}
	
	void OnDrawGizmos()
	{
		if (gizmoToggle)
		{
			Gizmos.color = Color.red;
			Gizmos.DrawWireSphere (transform.position, attackRange);
		}
	}
}
