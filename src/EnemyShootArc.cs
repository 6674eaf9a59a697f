/*
 * Lobs EnemyBullet prefabs at the object named Player while it is within attackRange, one every
 * attackRate seconds. Each shot spawns at this position plus bulletOffset with gravity on and gets
 * two randomized forces, one toward the player and one straight up, so it flies in an arc. When
 * attackOnlyWhenAppear is set, the EnemyGhost on the same object decides canAttack each frame.
 */
using UnityEngine;

public class EnemyShootArc : MonoBehaviour 
{
	public float attackRate = 1;
	public float attackRange = 1;
	
	public float bulletForceInDirectionMax = 500;
	public float bulletForceInDirectionMin = 250;
	public float bulletForceUpMax = 1000;
	public float bulletForceUpMin = 500;
	public Vector3 bulletOffset = Vector3.zero;
	public bool gizmoToggle = true;

	public bool attackOnlyWhenAppear;

	private GameObject player;
	private GameObject bullet;
	private float attackTimer;
	private float distanceToTarget = 1;
	private Vector3 attackDirection;

	public bool canAttack = true;
	public bool isMoving;

	private float finalForceInDir = 1, finalForceUp = 1;
	
	// Use this for initialization
	void Start () 
	{
		player = GameObject.Find("Player");
		bullet = Resources.Load ("EnemyBullet") as GameObject;
		isMoving = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(attackOnlyWhenAppear)
		{
		    // While this mode is on, it overwrites any inspector value of canAttack every frame.
		    if(GetComponent<EnemyGhost>().isAppear)
		    	canAttack = true;
		    else
		    	canAttack = false;
		}
		if(canAttack)
		{			
			distanceToTarget = Vector3.Distance(player.transform.position, transform.position);
			if(distanceToTarget <= attackRange)
			{
				// The timer only advances in range and is kept when the player leaves, so a later
				// return resumes the count.
				attackTimer += Time.deltaTime;
				if(attackTimer >= attackRate)
			    {
			    	GameObject b = Instantiate(bullet, transform.position + bulletOffset, Quaternion.identity) as GameObject;
			    	b.rigidbody.useGravity = true;
			    	attackDirection = player.transform.position - transform.position;
			    	attackDirection.Normalize();
			    	finalForceInDir = Random.Range(bulletForceInDirectionMin,bulletForceInDirectionMax);
			    	b.rigidbody.AddForce(finalForceInDir * attackDirection);
			    	
			    	attackDirection = Vector3.up;
			    	finalForceUp = Random.Range(bulletForceUpMin, bulletForceUpMax);
			    	b.rigidbody.AddForce(finalForceUp * attackDirection);
			    	
			    	attackTimer = 0;	
			  	}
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
