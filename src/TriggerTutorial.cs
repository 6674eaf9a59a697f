using UnityEngine;

public class TriggerTutorial : MonoBehaviour {

	public float appearDuration = 1f;
	public GameObject tutorial;

	private bool activate = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other) {
		// Fades the tutorial in on the player's first entry only.
		if(!activate && other.CompareTag("Player"))
		{
			this.activate = true;
			if(tutorial != null){
				iTween.FadeTo(this.tutorial, 1f, this.appearDuration);
			}
		}
	}
}
