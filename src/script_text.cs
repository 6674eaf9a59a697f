/*
 * Text hidden at start that, on the player's first entry, fades in over 2 seconds, holds 2 seconds
 * and fades out over 2; shown keeps it from replaying.
 */
using UnityEngine;

public class script_text : MonoBehaviour {

	private bool shown = false;

	// Use this for initialization
	void Start () {
		iTween.FadeTo(gameObject, iTween.Hash("alpha", 0, "time", 0));
	}
	
	void action()
	{
		// iTween invokes fadeOut and then disableShown by name on completion.
		iTween.FadeTo(gameObject, iTween.Hash("alpha", 1, "time", 2, "oncomplete", "fadeOut"));
	}
	
	void fadeOut()
	{
		iTween.FadeTo(gameObject, iTween.Hash("alpha", 0, "time", 2, "delay", 2, "oncomplete", "disableShown"));
	}
	
	void disableShown()
	{
		
	}
	
	void OnTriggerEnter(Collider other) {
		if (other.CompareTag("Player") && shown == false) 
		{
			action();
			shown = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
