using UnityEngine;
using System.Collections;

public class EnemyWallChaserKillbox : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	/// <summary>
	/// Any collider tagged Player starts the fade back to its save point.
	/// </summary>
	IEnumerator OnTriggerEnter(Collider other) 
	{
		if(other.CompareTag("Player"))
		{
			StartCoroutine(other.GetComponent<PlayerSavePoint>().FadeToSavePoint());
			
			yield return new WaitForSeconds(1);
		}
	}
}
