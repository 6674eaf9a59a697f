using UnityEngine;

public class particle_glow_script : MonoBehaviour {

	private bool followerDetected = false; 
	private GameObject myFollower;

	// Use this for initialization
	void Start () {
		// bleed particle disappear shortly
		if(gameObject.tag=="Particle_Bleed"){
			Destroy(gameObject, 3f);
		}
	}
	
	// add follower to this particle
	public void followGameObject(GameObject follower)
	{
		if(follower==null) {
			return;
		}
		myFollower = follower; 
		followerDetected = true;
	}
	
	// fade the particle and destroy itself
	public void fade_destroy()
	{
		if(gameObject.GetComponent<ParticleSystem>())
		{
			gameObject.GetComponent<ParticleSystem>().Stop();
		}
		// otherwise destroy it right away
		else
		{
			Destroy(gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(followerDetected){
			// destroy itself when the follower is destroyed
			if(myFollower == null)
			{
				// Emission stops and the object goes five seconds later, giving live particles
				// time to fade.
				this.fade_destroy();
				Destroy(gameObject, 5f);
			}else{
				// Tracks the follower in x and y at fixed depth 0.5.
				gameObject.transform.position = new Vector3(myFollower.transform.position.x, myFollower.transform.position.y, 0.5f);
			}
		}
	}
}
