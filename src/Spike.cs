/*
 * Damages the player on contact with the spike's trigger. Any other collider is told to ignore the
 * spike from then on. The Cooldown coroutine disables the collider for cooldownDuration and then
 * re-enables it, and callers must start it with StartCoroutine.
 */
using UnityEngine;
using System.Collections;

public class Spike : MonoBehaviour {
	private const float FULL_ALPHA = 1.0f;
	public int damageValue = 2;
	public float cooldownDuration = 2.0f;
	public float cooldownFadeAmount = 0.5f;
	public float cooldownTime = 0.5f;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Player")) {
			other.GetComponent<PlayerProperties>().TakeDamage(damageValue);
		}
		else {
			// Physics.IgnoreCollision affects this pair permanently, not just for this touch.
			Physics.IgnoreCollision(other.collider, collider);
		}
	}
	
	public IEnumerator Cooldown() {
		// While the collider is disabled, no trigger callbacks fire, so the player takes no
		// damage.
		collider.enabled	= false;
		
			
		yield return new WaitForSeconds(cooldownDuration);
		
		
		collider.enabled 	= true;
	}
}
