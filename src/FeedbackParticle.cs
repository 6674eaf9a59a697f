using UnityEngine;

public class FeedbackParticle : MonoBehaviour
{
	float deathTimer;
	float deathMaxTimer = 1;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		deathTimer+= Time.deltaTime;
		// The particle system is stopped at deathMaxTimer, and the object is then destroyed three
		// seconds later so emitted particles can finish.
		if(deathTimer >= deathMaxTimer)
		{
			this.GetComponent<ParticleSystem>().Stop();
			Object.Destroy(this.gameObject,3);
		}
	}
	
	/// <summary>
	/// Call this before deathMaxTimer elapses, otherwise the default of one second has already
	/// triggered the stop.
	/// </summary>
	public void SetDeath(float timer)
	{
		deathMaxTimer = timer;
	}
}
