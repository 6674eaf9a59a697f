using UnityEngine;

public class bulletDrop : MonoBehaviour {

	// Use this for initialization
	void Start () {
		iTween.FadeTo(this.gameObject, 0, 1f);
		Destroy(this.gameObject, 1);
	}
	
	// Update is called once per frame
	void Update () {
		// Turns the object to face along its velocity, in degrees from the x axis.
		float angle = Mathf.Atan2(rigidbody.velocity.y,rigidbody.velocity.x) * Mathf.Rad2Deg;
		transform.rotation = Quaternion.Euler(0,0,angle);
	}
}
