/*
 * Handles one weakpoint of an enemy whose parent holds an EnemyGhost. SetType picks the hit
 * behavior and material, AppearOnStart and SetActivate show or hide the weakpoint, and
 * OnTriggerEnter turns an arrow hit into particles, damage, status effects or knockback by type
 * and arrow flags. Damage is counted in this weakpoint's health and passed to the parent through
 * deductHealth, and the weakpoint fades and destroys itself at zero.
 */
using UnityEngine;

public class EnemyWeakpoint : MonoBehaviour {

	public Material yellowMat;
	/// <summary>
	/// For SEQUENCE weakpoints, sequenceId is checked against the parent's expected order.
	/// </summary>
	public int sequenceId = 1, health = 1;
	public float fadeDuration = 1;
	
	bool isActive = false;
	bool hitPowerShot;
	bool isWallFlesh;
	/// <summary>
	/// A strong arrow's damage replaces this, and it is read only while hitPowerShot is set, so
	/// other hits deal 1.
	/// </summary>
	private int takeDamage = 1;
	GameObject bleed;
	EnemyGhost.EnemyType enemyType = EnemyGhost.EnemyType.BASIC;
	Material initMat;

	private GameObject player;

	// Use this for initialization
	void Start () 
	{
		bleed = Resources.Load("bleedParticle") as GameObject;
		player = GameObject.Find("Player");
		// isWallFlesh is copied from the parent's EnemyGhost when one exists, and it later stops
		// the material from being swapped back.
		if(transform.parent != null)
		{
		    if(transform.parent.gameObject != null)
		    {
		        if(transform.parent.gameObject.GetComponent<EnemyGhost>() != null)
		            isWallFlesh = transform.parent.gameObject.GetComponent<EnemyGhost>().isWallFlesh;
		    }
		}
	}
	
	/// <summary>
	/// Set for SWITCH_COLOR weakpoints with 10 or more health, so they keep the yellow material
	/// after each hit.
	/// </summary>
	bool isTenHp;
	public void SetType(EnemyGhost.EnemyType type) 
	{
		switch(type)
		{
			case EnemyGhost.EnemyType.BASIC:
			break;
			case EnemyGhost.EnemyType.SWITCH_COLOR:
			{
				// With 10 or more health weakPt_yellow is always loaded, otherwise redOrb is
				// loaded only when no material was assigned. The current material is saved in
				// initMat to be restored after hits.
				if (health >= 10)
				{
					isTenHp = true;
					yellowMat = Resources.Load("weakPt_yellow") as Material;
				}
				
				else if (yellowMat == null)
					yellowMat = Resources.Load("redOrb") as Material;
				
				initMat = gameObject.renderer.material;
				gameObject.renderer.material = yellowMat; 

			}
			break;
			case EnemyGhost.EnemyType.SEQUENCE:
			break;
		}
		
		enemyType = type;
	}
	
	public void AppearOnStart(bool activate = false)
	{
		if (activate)
		{
			gameObject.renderer.material.color = new Color(1,1,1,1);
			isActive = true;
		}
		
		else
		{
			gameObject.renderer.material.color = new Color(1,1,1,0);
			isActive = false;
		}
	}

	/// <summary>
	/// glowIn and glowOut call each other through iTween's oncomplete, pulsing alpha between 0.5
	/// and 1 each second while active. Once inactive, the next call snaps alpha to 0 and the chain
	/// stops.
	/// </summary>
	void glowIn()
	{	
		if(isActive == true)
			iTween.FadeTo(gameObject, iTween.Hash("name","glowout", "alpha", 0.5f, "time", 1, "oncomplete", "glowOut"));
		else
			iTween.FadeTo(gameObject, iTween.Hash("alpha",0f, "time", 0f));
	}
	
	void glowOut()
	{
		if(isActive == true)
			iTween.FadeTo(gameObject, iTween.Hash("name","glowin",  "alpha", 1f, "time", 1, "oncomplete", "glowIn"));
		else
			iTween.FadeTo(gameObject, iTween.Hash("alpha",0f, "time", 0f));
	}
	
	void createParticleBleed()
	{
		
		GameObject e = Instantiate(bleed, gameObject.transform.position, Quaternion.identity) as GameObject;
		// Pushes the bleed away from the player on x, with -200 for a weakpoint left of the player
		// and +200 otherwise.
		if ((gameObject.transform.position - player.transform.position).x < 0)
		{	
			if (e)
		    	e.GetComponent<ParticleSystem>().rigidbody.AddForce(-200f,0f,0f);
		
		}
		else
		{
			if(e)
				e.GetComponent<ParticleSystem>().rigidbody.AddForce(200f,0f,0f);
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (isActive && other.CompareTag("Bullet"))
		{
		    // Read before DestroyBullet stops the arrow, so the knock back follows its flight.
		    Vector3 knockVec = other.rigidbody.velocity;
		    if(other.GetComponent<Bullet>() != null)
		    {
		        // Strong arrows raise hitPowerShot and pass their damage to the BulletHit methods.
		        if (other.GetComponent<Bullet>().arrowType == Bullet.ArrowType.NORMAL_STRONG)
		    	{
			        hitPowerShot = true;
			        takeDamage = other.GetComponent<Bullet>().damage;
		    	}
		    	
		    	other.GetComponent<Bullet>().DestroyBullet(0.5f);
		    }
		    	
		    	
		    	// Poison is checked before stun, so a bullet with both only poisons, and either
		    	// effect replaces bleeding and damage. Knockback applies whatever the effect when
		    	// the parent allows it.
		    	if (enemyType == EnemyGhost.EnemyType.BASIC)
			    {
					if(other.GetComponent<Bullet>().isPoisonActive)
					{
						transform.parent.GetComponent<MuhsroomEffect>().PoisonAreaofEffect(1);
					}

					else if (other.GetComponent<Bullet>().isStunActive)
					{
						transform.parent.GetComponent<MuhsroomEffect>().CreateFreezeParticle();
					}
					
					else
					{
						createParticleBleed();
						
					    BulletHitEnemyBasic();
					}


				    if(transform.parent.GetComponent<EnemyGhost>() != null)
						if (transform.parent.GetComponent<EnemyGhost>().canKnockBack == true)
				            transform.parent.GetComponent<EnemyGhost>().Knockback(knockVec);
			    }
			    
			    else if (enemyType == EnemyGhost.EnemyType.SWITCH_COLOR)
			    {
				    if(other.GetComponent<Bullet>().isPoisonActive)
				    {
						transform.parent.GetComponent<MuhsroomEffect>().PoisonAreaofEffect(2);
				    }

				
					else
					{
						createParticleBleed();
					
				        BulletHitEnemySwitchColor();
			        }


				    if(transform.parent.GetComponent<EnemyGhost>() != null)
						if (transform.parent.GetComponent<EnemyGhost>().canKnockBack == true)
				            transform.parent.GetComponent<EnemyGhost>().Knockback(knockVec);
			    }
			    
			    else if (enemyType == EnemyGhost.EnemyType.SEQUENCE)
			    {
					if(other.GetComponent<Bullet>().isPoisonActive)
					{
						transform.parent.GetComponent<MuhsroomEffect>().PoisonAreaofEffect(3);

					}

					
					else
					{
						createParticleBleed();
					
				        BulletHitEnemySequence();
			        }


			    }
			    
			    else if(enemyType == EnemyGhost.EnemyType.MUNCH)
			    {
				    createParticleBleed();
				    iTween.FadeTo(gameObject, 0, fadeDuration);
				    Destroy(gameObject, fadeDuration + 0.1f);
			    	isActive = false;
			    	
			    	if(transform.parent.gameObject.GetComponent<EnemyMunch>() != null)
			        	transform.parent.gameObject.GetComponent<EnemyMunch>().TakeDamage = true;
			    }
		}
	}
	
	/// <summary>
	/// Every hit flags weakpointDestroy on the parent, even before health reaches zero. The amount
	/// passed to deductHealth is capped at the remaining health, so health 2 and damage 5 pass 2
	/// and leave -3, which is then clamped to 0.
	/// </summary>
	public void BulletHitEnemyBasic()
	{
		if(transform.parent.gameObject != null)
		{
		    if(transform.parent.gameObject.GetComponent<EnemyGhost>() != null)
		        transform.parent.gameObject.GetComponent<EnemyGhost>().weakpointDestroy = true;
		}
			
	    if(hitPowerShot)
	    {
	        if( health - takeDamage < 0 )
	            gameObject.transform.parent.GetComponent<EnemyGhost>().deductHealth(health);
	        else
	            gameObject.transform.parent.GetComponent<EnemyGhost>().deductHealth(takeDamage);
	        
		    health -= takeDamage;
		    hitPowerShot = false;
	    }
		
		else
		{
			health -= 1;
		    gameObject.transform.parent.GetComponent<EnemyGhost>().deductHealth(1);
		}
			
		if(health <= 0)
		{
			health = 0;
		    // Destroy waits 0.1 seconds past the one-second fade, and clearing isActive stops
		    // further hits in between.
		    iTween.FadeTo(gameObject, 0, 1);
			Destroy(gameObject, 1.1f);
			isActive = false;
		}
		
	}
	
	public void BulletHitEnemySwitchColor()
	{
	   if(hitPowerShot)
	    {
	        if( health - takeDamage < 0 )
	            gameObject.transform.parent.GetComponent<EnemyGhost>().deductHealth(health);
	        else
	            gameObject.transform.parent.GetComponent<EnemyGhost>().deductHealth(takeDamage);
	        
		    health -= takeDamage;
		    hitPowerShot = false;
	    }
		
		else
		{
			health -= 1;
		    gameObject.transform.parent.GetComponent<EnemyGhost>().deductHealth(1);
		}
		
		// Restores the material saved in SetType unless the weakpoint is wall flesh or had 10 or
		// more health.
		if (!isWallFlesh && !isTenHp)
			gameObject.renderer.material = initMat;
			
		if(health <= 0)
		{
			health = 0;
		    iTween.FadeTo(gameObject, 0, 1);
			Destroy(gameObject, 1.1f);
			isActive = false;
			
			if(transform.parent.gameObject != null)
			{
				if(transform.parent.gameObject.GetComponent<EnemyGhost>() != null)
					transform.parent.gameObject.GetComponent<EnemyGhost>().weakpointDestroy = true;
			}
		}
	}
	
	/// <summary>
	/// A hit out of order does nothing. A correct one fades the weakpoint, deactivates it and
	/// deducts 1 from the parent, while the collider stays enabled.
	/// </summary>
	public void BulletHitEnemySequence()
	{
		if(transform.parent.GetComponent<EnemyGhost>().CheckWeakpointSequence(sequenceId))
		{
			iTween.FadeTo(gameObject, 0, 1);
			isActive = false;
			gameObject.transform.parent.GetComponent<EnemyGhost>().deductHealth(1);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	/// <summary>
	/// Deactivating fades out over a second and disables the collider, and activating starts the
	/// glow loop and enables it.
	/// </summary>
	public void SetActivate(bool active)
	{
		isActive = active;
		
		if(isActive == false)
	    {
			iTween.FadeTo(gameObject, 0, 1);
			collider.enabled = false;
		}
		
		if(isActive == true)
		{
			glowIn();
			collider.enabled = true;
		}
	}
}
