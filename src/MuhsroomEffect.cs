using UnityEngine;

public class MuhsroomEffect : MonoBehaviour {
	
	
	GameObject PoisonFX;
	GameObject player;
	
	/// <summary>
	/// Applies the poison hit to every child tagged Weakpoint under this object's parent, splashing
	/// each one.
	/// </summary>
	public bool PoisonEffectEnemy; //set true in inspector for only mushroom bullets
	public bool StunEffectEnemy;   //set true in inspector for only poison bullet

	float StartMoveSpeed;
	float StartAttackSpeed;
	float StunTimer;
	float StunDuration = 5f; //stun for 5 seconds
	bool EnemyIsStunned;
	
	//for freeze particle 
	bool ActivateTimer;
	GameObject FreezeFX;
	GameObject FreezeParticle;
	float ParticleEmissionRate = 200f;
	float Deceleration;
	
	// Use this for initialization
	void Start () {
		FreezeFX = Resources.Load("ElectricParticle") as GameObject;
		
		// Lowers the freeze particle rate from 200 to 0 over the stun time: 200 / 5 = 40 per
		// second.
		Deceleration = ParticleEmissionRate/StunDuration ;
				
		PoisonFX = Resources.Load("bleedParticle") as GameObject;
		
		player = GameObject.Find("Player");
		
	}
	
	
	
	// Update is called once per frame
	void Update () {
	
		//if enemy is stunned
		if(EnemyIsStunned)
		{
			StunTimer += Time.deltaTime;
			
			//after 5 seconds. Enemy is no longer stunned
			if(StunTimer > StunDuration)
			{
				ResetToNormalSpeed();	
				EnemyIsStunned = false;
				StunTimer = 0;
			}
		}
		
		if(ActivateTimer)
		{
			ParticleEmissionRate -= Deceleration * Time.deltaTime;
			FreezeParticle.particleSystem.emissionRate = ParticleEmissionRate;
			// Under 1 the particle is destroyed and the rate reset to 200 for the next freeze.
			if( ParticleEmissionRate < 1)
			{
				ActivateTimer = false;	
				ParticleEmissionRate = 200;
				if(FreezeParticle)
				{
					Destroy(FreezeParticle);	
				}
			}
		}
	}
	
	
	public void PoisonAreaofEffect(int enemyType)
	{
			
		if(PoisonEffectEnemy)
		{
				
				
			//loop all children weakpoints
			Transform[] weakpointsArr = transform.parent.GetComponentsInChildren<Transform>() ;
			foreach(Transform weakpoint in weakpointsArr)
			{
				if(weakpoint.CompareTag("Weakpoint")) //if weakpoint child
				{	
					CreatePoisonSplash(weakpoint);
				
				
					// enemyType 1, 2 and 3 choose the weakpoint hit; other values only splash.
					if(enemyType == 1)
					{
						weakpoint.GetComponent<EnemyWeakpoint>().BulletHitEnemyBasic();	
					}
					else if(enemyType == 2)
					{
						weakpoint.GetComponent<EnemyWeakpoint>().BulletHitEnemySwitchColor();	
					}
					else if(enemyType == 3)
					{
						weakpoint.GetComponent<EnemyWeakpoint>().BulletHitEnemySequence();	
					}
				
				}//end of if (weakpoint.CompareTag("Weakpoint"))
			
			 }//end of foreach
			}

		
		
	}
	
	//block of code to stun enemy
	public void StunEffect()
	{
		if(StunEffectEnemy)
		{
			if(!EnemyIsStunned)
			{
				StartMoveSpeed = gameObject.GetComponent<EnemyGroundMover>().moveSpeed;
				StartAttackSpeed = gameObject.GetComponent<EnemyGroundMover>().attackMoveSpeed;
			}
			
			// Move and attack speed drop to a third, so 200 becomes about 66.7.
			gameObject.GetComponent<EnemyGroundMover>().attackMoveSpeed /= 3;
			gameObject.GetComponent<EnemyGroundMover>().moveSpeed /= 3;
			
			EnemyIsStunned = true;
		}
	}
	
	void ResetToNormalSpeed()
	{
		// Restores the speeds saved when the stun began.
		gameObject.GetComponent<EnemyGroundMover>().attackMoveSpeed = StartAttackSpeed;
		gameObject.GetComponent<EnemyGroundMover>().moveSpeed = StartMoveSpeed;
	}

	void CreatePoisonSplash(Transform Weakpoint)
	{
		gameObject.GetComponent<SoundEnemy>().PlaySoundEnemyPoisoned();
		//instantiate mushroom effect particle
		GameObject particleFX = Instantiate(PoisonFX, Weakpoint.position, Quaternion.identity) as GameObject;
		Color particleColor = new Color(0 , 1, 0.5f, 1);
		particleFX.GetComponent<ParticleSystem>().startColor = particleColor;
		
		
		//add force towards direction of player (left or right)
		if( (Weakpoint.position - player.transform.position).x < 0 ) //player on the left, feed particle left
		{
			if(particleFX)
			{ 
				particleFX.GetComponent<ParticleSystem>().rigidbody.AddForce(-200, 0, 0); 
			}
		}
		
		else
		{
			if(particleFX)
			{ 
				particleFX.GetComponent<ParticleSystem>().rigidbody.AddForce(200, 0, 0); 
			}	
		}
	}

	public void CreateFreezeParticle()
	{
		// A freeze left from an earlier stun goes, and the new one starts at the full rate.
		if(FreezeParticle)
		{
			Destroy(FreezeParticle);
		}
		ParticleEmissionRate = 200;
		FreezeParticle = Instantiate(FreezeFX, transform.position, Quaternion.identity) as GameObject;
		
		ActivateTimer = true;

	}
}
