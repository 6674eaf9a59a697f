/*
 * Alternates a beam on and off, with each phase lasting its own duration. Damage applies on every
 * physics step the player stays inside while it is on. With the defaults, the cycle is one second
 * on and one second off.
 */
using UnityEngine;

public class LaserBeam : MonoBehaviour {
	public int damageValue = 1;
	public float activeDuration = 1.0f;
	public float inActiveDuration = 1.0f;
	public float toAppearDuration = 0.5f;
	public float toDisappearDuration = 0.25f;
	public bool isActive = false;
	private float timer = 0f;

	// Use this for initialization
	void Start () {
		// A zero-duration fade sets the starting alpha immediately to match isActive.
		if (!isActive)
			iTween.FadeTo(gameObject, 0f, 0f);
		else
			iTween.FadeTo(gameObject, 1f, 0f);
	}
	
	// Update is called once per frame
	void Update () {
		if (!isActive) // Not active
		{
			timer += Time.deltaTime;
			if (timer >= inActiveDuration)
			{
				iTween.FadeTo(gameObject, 1f, toAppearDuration);
				// isActive flips when the fade starts, so damage begins while the beam is still
				// fading in. Likewise, it stops as soon as the fade-out begins.
				isActive = true;
				timer = 0;
			}
		}
		else // Active
		{
			timer += Time.deltaTime;
			if (timer >= activeDuration)
			{
				iTween.FadeTo(gameObject, 0f, toDisappearDuration);
				isActive = false;
				timer = 0;
			}
		}
	}
	
	private void OnTriggerStay(Collider other)
	{
		if (isActive && other.CompareTag("Player")) // Active
		{
			other.GetComponent<PlayerProperties>().TakeDamage(damageValue);
		}
	}
}
