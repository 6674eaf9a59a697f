/*
 * Reacts to bullets hitting a mushroom. Every hit plays its sound and springs the parent in from a
 * 15-degree tilt whose side follows the arrow's horizontal direction. A poison mushroom also
 * sprays a splash, tints itself and turns the bullet to poison. A stun mushroom spawns an electric
 * effect that follows the bullet and fades out, and turns the bullet to stun. The tint is kept in
 * MushroomColor and written to the material every frame.
 */
using UnityEngine;

public class PoisonMushroom : MonoBehaviour 
{
	public float StunDuration = 5f;
	
	public bool isMushroomGrow;
	public bool ThisIsPoison;
	public bool ThisIsStun;
	
	private Color MushroomColor;
	private Vector3 MushroomScale;
	private Vector3 MushroomRotate;
	private GameObject ParentObject;
	private Vector3 ArrowDir;
	private GameObject PoisonFX;
	private GameObject FreezeFX;
	private GameObject FreezeParticle;
	private bool ActivateStun;
	private float ParticleEmissionRate = 200f;
	private float Deceleration;	
	private GameObject player;

	private Collider BulletObject;

	void Start () 
	{
		MushroomColor.r = 1f;
		MushroomColor.g = 1f;
		MushroomColor.b = 1f;
		MushroomColor.a = 1f;
		// When isMushroomGrow is set, or AnimateMushroom is called, the parent scales to three
		// times this object's world x and y scale (z 1) over 5 s and back, looping; for example,
		// lossyScale (0.5,0.5) gives (1.5,1.5,1).
		MushroomScale = new Vector3(gameObject.transform.lossyScale.x* 3f,gameObject.transform.lossyScale.y * 3f,1f);
		ArrowDir = new Vector3(0,0,0);
		ParentObject = gameObject.transform.parent.gameObject;
		PoisonFX = Resources.Load("bleedParticle") as GameObject;
		FreezeFX = Resources.Load("ElectricParticle") as GameObject;
		// The emission rate falls from 200 to below 1 over roughly StunDuration; with 5 s this is
		// 40 per second, so it takes about 4.98 s.
		Deceleration = ParticleEmissionRate / StunDuration;
		player = GameObject.Find("Player");
		if(isMushroomGrow){
		iTween.ScaleTo(ParentObject, iTween.Hash("scale", MushroomScale, "time", 5.0f, "easetype", "easeInOutCubic", "looptype", "pingpong"));
		}
	}
	
	/// <summary>
	/// ThisIsPoison is left as it is, so a poison mushroom turned to stun runs both reactions on
	/// each hit; the new tint shows on the next Update.
	/// </summary>
	public void TurnMushroomStun()
	{
		ThisIsStun = true;
		MushroomColor.r = 0.5f;
		MushroomColor.g = 1f;
		MushroomColor.b = 1f;	
	}
		
	void Update () 
	{
		// The color is written every frame, so any change to MushroomColor shows within one frame.
		gameObject.renderer.material.color = MushroomColor;
		if(ThisIsStun)
		{
			if(ActivateStun)
			{
				ParticleEmissionRate -= Deceleration * Time.deltaTime;
				FreezeParticle.particleSystem.emissionRate = ParticleEmissionRate;
				if(ParticleEmissionRate<1f)
				{
					ParticleEmissionRate = 200f;
					ActivateStun = false;
				}
			}
			// While the bullet exists the effect follows it; once the bullet is gone, the effect
			// is destroyed StunDuration seconds later.
			if(BulletObject)
			{
				FreezeParticle.transform.position = BulletObject.transform.position;
			}
			else if(FreezeParticle)
			{
				Destroy(FreezeParticle,StunDuration);
			}
		}
	}
	
	void OnTriggerEnter(Collider BulletObj)
	{
		if( BulletObj.CompareTag("Bullet") )
		{
			BulletObject = BulletObj;
			this.GetComponent<AudioSource>().Play();
			if(ThisIsPoison)
			{
				CreatePoisonSplash();
				MushroomColor.r = 0.5f;
				MushroomColor.b = 0.5f;
				BulletObj.GetComponent<Bullet>().ChangeToPoison();
				ArrowDir = BulletObj.rigidbody.velocity;
				// If the arrow has no horizontal speed, MushroomRotate keeps its previous value,
				// which starts as zero, so the first such hit gives no tilt.
				if(ArrowDir.x > 0)
				{
					MushroomRotate = new Vector3(0,0,-15);
				}
				if(ArrowDir.x < 0)
				{
					MushroomRotate = new Vector3(0,0,15);
				}
				iTween.RotateFrom(ParentObject, iTween.Hash("rotation", MushroomRotate,"time",1f, "easetype","easeOutElastic"));
			}
			if(ThisIsStun)
			{
				// A freeze left from an earlier hit goes, and the new one starts at the full rate.
				if(FreezeParticle)
				{
					Destroy(FreezeParticle);
				}
				ParticleEmissionRate = 200f;
				FreezeParticle = Instantiate(FreezeFX,BulletObj.transform.position, Quaternion.identity) as GameObject;
				FreezeParticle.GetComponent<AudioSource>().Play();
				ActivateStun = true;
				BulletObj.GetComponent<Bullet>().ChangeToStun();
				ArrowDir = BulletObj.rigidbody.velocity;
				if(ArrowDir.x > 0)
				{
					MushroomRotate = new Vector3(0,0,-15);
				}
				if(ArrowDir.x < 0)
				{
					MushroomRotate = new Vector3(0,0,15);
				}
				iTween.RotateFrom(ParentObject, iTween.Hash("rotation", MushroomRotate,"time",1f, "easetype","easeOutElastic"));
			}
			if(ThisIsStun ==false && ThisIsPoison ==false)
			{
				ArrowDir = BulletObj.rigidbody.velocity;
				if(ArrowDir.x > 0)
				{
					MushroomRotate = new Vector3(0,0,-15);
				}
				if(ArrowDir.x < 0)
				{
					MushroomRotate = new Vector3(0,0,15);
				}
				iTween.RotateFrom(ParentObject, iTween.Hash("rotation", MushroomRotate,"time",1f, "easetype","easeOutElastic"));
			}
		}
	}
	
	public void AnimateMushroom()
	{
		iTween.ScaleTo(ParentObject, iTween.Hash("scale", MushroomScale, "time", 5.0f, "easetype", "easeInOutCubic", "looptype", "pingpong"));
	}
	
	private void CreatePoisonSplash()
	{
		GameObject newPoison = Instantiate (PoisonFX, gameObject.transform.position, Quaternion.identity) as GameObject; 
		Color PoisonColor = new Color(0.0f,1.0f,0.5f,1);
		newPoison.GetComponent<ParticleSystem>().startColor = PoisonColor;
		// The splash is pushed 200 units along x away from the player: to the left when the
		// mushroom sits left of the player, otherwise to the right.
		if( (gameObject.transform.position - player.transform.position).x <0)		
		{
			if(newPoison)
			{
				newPoison.GetComponent<ParticleSystem>().rigidbody.AddForce(-200f, 0, 0); 		
			}
			
		}
		else
		{
			if(newPoison)
			{
				newPoison.GetComponent<ParticleSystem>().rigidbody.AddForce(200f, 0, 0); 		
			}
		}
	}
	
}
