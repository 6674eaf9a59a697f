using UnityEngine;

/// <summary>
/// Falling copy made by FallingPlatform; fades out and is destroyed once it reaches the ground.
/// </summary>
public class FallingPlatformDummy : MonoBehaviour 
{
	public float deathDuration = 1.0f;
	private bool isDead = false;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Ground") && !isDead)
		{
			isDead = true;
			iTween.FadeTo(this.gameObject, 0, deathDuration);
			// Destroy waits for the whole fade so the fade can finish before the object is
			// removed.
			Destroy(this.gameObject, deathDuration);
		}
	}
}
