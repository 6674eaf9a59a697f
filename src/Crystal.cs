/*
 * A crystal whose DestroyCrystal coroutine waits deathDelay seconds, turns off its collider, then
 * destroys the object deathDuration seconds later. The coroutine must be run through
 * StartCoroutine to have any effect.
 */
using UnityEngine;
using System.Collections;

public class Crystal : MonoBehaviour {

	private bool fromShower;
	
	public bool FromShower
	{
		set{fromShower = value;}
		get{return fromShower;}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			
		}
	}
	
	public IEnumerator DestroyCrystal(float deathDelay = 1.0f, float deathDuration = 0.0f)
	{
		yield return new WaitForSeconds(deathDelay);
		
		collider.enabled = false;
		Destroy(gameObject, deathDuration);
	}
}
