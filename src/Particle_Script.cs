/*
 * Stops this object's particle system when fade_destroy is called and prints the object to the
 * console. Its other methods have no effect.
 */
using UnityEngine;

public class Particle_Script : MonoBehaviour
{	
	bool followerDetected;
	
	
	// Use this for initialization
	void Start ()
	{
	}

	public void followGameObject()
	{
	}
	
	public void fade_destroy ()
	{
		gameObject.GetComponent<ParticleSystem>().Stop();
		print(gameObject);
	}
	
	
	
	void Update ()
	{
		if(followerDetected)
		{
		}
		
	}
}
