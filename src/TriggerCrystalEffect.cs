/*
 * Plays an assigned particle system when the player enters, and sets triggered for others to read.
 * Each later entry plays it again.
 */
using UnityEngine;

public class TriggerCrystalEffect : MonoBehaviour 
{
	public bool triggered = false;
	public GameObject particleObject;
	ParticleSystem particleHandler;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (particleObject)
			particleHandler = particleObject.GetComponent<ParticleSystem>();
	}
	
	void OnTriggerEnter(Collider other) 
	{
		if(other.CompareTag("Player"))
		{
			// With no particle system found, only the flag is set.
			if (particleHandler != null)
				particleHandler.Play();
			
			triggered = true;
		}
	}
}
