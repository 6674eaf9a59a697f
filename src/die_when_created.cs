using UnityEngine;

// adds to an object and destroys it after its alloted time
public class die_when_created : MonoBehaviour {
	
	public float dieTimer = 1.0f;
	
	// Use this for initialization
	void Start () {
		// The countdown begins at Start, not when the object is created.
		Destroy(gameObject, dieTimer);
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
