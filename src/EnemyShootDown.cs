/*
 * Fires an EnemyBullet prefab straight down from this object's position every attackRate seconds
 * at bulletSpeed, with no target or range check, and the timer restarts at zero after each shot.
 */
using UnityEngine;

public class EnemyShootDown : MonoBehaviour {

	public float attackRate = 1;
	public float bulletSpeed = 4;
	
	private float attackTimer;

	private GameObject bullet;

	// Use this for initialization
	void Start () {
		bullet = Resources.Load ("EnemyBullet") as GameObject;
	}
	
	// Update is called once per frame
	void Update () 
	{  			
		attackTimer += Time.deltaTime;
		if(attackTimer >= attackRate)
	    {
	    	GameObject b = Instantiate(bullet, transform.position, Quaternion.identity) as GameObject;
	    	b.rigidbody.velocity = bulletSpeed * Vector3.down;
	    	attackTimer = 0;	
	  	}
	}
}
