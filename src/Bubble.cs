/*
 * A bubble that deals damage points to each Player entering its trigger, once per entry. After
 * maxLifetime seconds its collider turns off and it is destroyed deathDuration (one second) later.
 */
using UnityEngine;

public class Bubble : MonoBehaviour {

	private bool isDead;
	
	private float timer;
	public float maxLifetime = 3.0f;
	public int damage = 1;
	private float deathDuration = 1.0f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(!isDead)
		{
			timer += Time.deltaTime;
			if(timer >= maxLifetime)
			{
				collider.enabled = false;
				isDead = true;
				Destroy(gameObject, deathDuration);
			}
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			other.GetComponent<PlayerProperties>().TakeDamage(damage);
		}
	}
}
