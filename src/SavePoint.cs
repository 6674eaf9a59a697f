/*
 * Shows a short-lived marker that fades in from transparent while rising, then fades out and is
 * destroyed. iTween calls fadeOut by name when the fade-in completes. Destroy is scheduled at
 * fadeInTime + fadeOutDuration, for example 1 + 2 = 3 seconds, so the object lasts as long as both
 * fades.
 */
using UnityEngine;

public class SavePoint : MonoBehaviour {
	
	public float fadeInTime = 1f;
	public float moveUpHeight = 3f;
	public float moveUpDuration = 1f;
	public float fadeOutDuration = 2f;
	
	// Use this for initialization
	void Start () {
		// Starting at alpha 0 makes the fade-in begin from invisible. This needs a renderer on the
		// same object.
		renderer.material.color = new Color(1f, 1f, 1f, 0);
		
		iTween.FadeTo(gameObject, iTween.Hash("alpha", 1, "time", fadeInTime, "easetype", iTween.EaseType.easeInOutQuad, "onComplete", "fadeOut"));
		
		iTween.MoveBy(gameObject, new Vector3(0,moveUpHeight,0), moveUpDuration);
		
		Destroy(gameObject, fadeInTime + fadeOutDuration);
	}
	
	void fadeOut(){
		iTween.FadeTo(gameObject, iTween.Hash("alpha", 0, "time", fadeOutDuration, "easetype", iTween.EaseType.linear));
	}
	
	// Update is called once per frame
	void Update () {
	}
}
