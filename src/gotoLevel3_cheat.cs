/*
 * When any collider enters this trigger, waits eight seconds and then loads a later level chosen
 * by the current level's name.
 */
using UnityEngine;
using System.Collections;

public class gotoLevel3_cheat : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	public IEnumerator nextLevel()
	{
		yield return new WaitForSeconds(8.0f);
		if(Application.loadedLevelName == "Alpha_Level2")
		{
			Application.LoadLevel("Alpha_Level3");
		}
		if(Application.loadedLevelName == "Alpha_Level3")
		{
			Application.LoadLevel("Alpha_Level5");
		}
		if(Application.loadedLevelName == "Alpha_Level9")
		{
			Application.LoadLevel("Alpha_Level12");
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		// Every entry starts another coroutine, each scheduling its own load.
		StartCoroutine(nextLevel());
	}
}
