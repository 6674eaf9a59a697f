using UnityEngine;

public class WaterDrop : MonoBehaviour {
	
	private GameObject BlueParticle;
	
	// Use this for initialization
	void Start () {
		BlueParticle = Resources.Load("blueparticle") as GameObject;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.CompareTag("Ground")){
			print (other);
			
			// create a blue particle when hit ground
			GameObject particleEffect = Instantiate(BlueParticle, transform.position, Quaternion.identity) as GameObject;
			Destroy(particleEffect.gameObject, 3f);
			
			Destroy(gameObject);
		}
		
		// deal damage and make it stun when hit mushroom
		 if (other.CompareTag("Mushroom")){
			// play mushroom explosion animation
			other.GetComponent<PoisonMushroom>().AnimateMushroom();
			
			// make it stun
			other.GetComponent<PoisonMushroom>().TurnMushroomStun();
			
			// create a blue particle when hit mushroom
			GameObject particleEffect = Instantiate(BlueParticle, transform.position, Quaternion.identity) as GameObject;
			// The splash is removed after three seconds, apart from the drop itself.
			Destroy(particleEffect.gameObject, 3f);
			
			Destroy(gameObject);
		}
		
		// Later contacts with this bullet or the player are ignored by physics.
		if(other.CompareTag("Bullet") || other.CompareTag("Player"))
		{
			Physics.IgnoreCollision(this.collider, other.collider);
		}
		
	}
}
