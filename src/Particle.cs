/*
 * Stops this object's particle system while the Horizontal input is held, so it stops emitting.
 */
using UnityEngine;

public class Particle : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	
	public void fade_destroy ()
	{
		gameObject.GetComponent<ParticleSystem>().Stop();
	}
	
	void Update()
	{
		if(Input.GetButton("Horizontal"))
		{
			fade_destroy();
		}
	}
	
	
}
