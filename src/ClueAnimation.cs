using UnityEngine;

public class ClueAnimation : MonoBehaviour {

	public GameObject clueImage;
	
	private bool activate;
	
	public float appearDuration = 1.0f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		// Any collider triggers this, and only the first one counts.
		if(!activate)
		{
			activate = true;
			if(clueImage != null)
			{
				iTween.FadeTo(clueImage, 1.0f, appearDuration);
			}
		}
	}
}
