/*
 * Plays an assigned particle system when the player first enters and sets triggered. The collider
 * is then disabled, so the effect fires only once.
 */
using UnityEngine;

public class TriggerGrassEffect : MonoBehaviour 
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
		// The ParticleSystem is refetched every frame, so a later-assigned particleObject is
		// picked up.
		if (particleObject)
			particleHandler = particleObject.GetComponent<ParticleSystem>();
	}
	
	void OnTriggerEnter(Collider other) 
	{
		if(other.CompareTag("Player"))
		{
			if (particleHandler != null)
				particleHandler.Play();
			triggered = true;
			// Disabling the collider stops any further trigger events from this object.
			collider.enabled = false;
		}
	}
}
