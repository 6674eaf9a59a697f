using UnityEngine;

public class BreakableShootablePlatform : MonoBehaviour {
	
	private bool isBreak;
	
	public float breakDuration = 1.0f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		// The flag and the disabled collider make only the first bullet count. Fade and destroy
		// share breakDuration, so the object disappears as the fade ends.
		if(!isBreak)
		{
			if(other.CompareTag("Bullet"))
			{
				isBreak = true;
				collider.enabled = false;
				iTween.FadeTo(gameObject, 0.0f, breakDuration);
				Destroy(gameObject, breakDuration);
			}
		}
	}
}
