/*
 * Keeps this object ahead of the boat in LateUpdate, after the frame's Update calls. It shifts by
 * offset.x in the boat's direction of travel and rises by offset.y, with z held at 0.
 */
using UnityEngine;

public class BoatFocus : MonoBehaviour {
	public Vector3 offset = Vector3.zero;
	Vector3 target = Vector3.zero;

	GameObject boat;
	// Use this for initialization
	void Start () {
		boat = GameObject.Find ("BoatPlatform");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void LateUpdate () {
		if(boat != null) {
			// For a boat at x = 10 with offset.x = 5, the focus sits at 15 when moving right, 5
			// when moving left and 10 when still.
			if(boat.rigidbody.velocity.x > 0) {
				target = new Vector3(boat.transform.position.x + offset.x, boat.transform.position.y + offset.y, 0f);
				transform.position = target;
			}
			else if(boat.rigidbody.velocity.x < 0) {
				target = new Vector3(boat.transform.position.x - offset.x, boat.transform.position.y + offset.y, 0f);
				transform.position = target;
			}
			else {
				target = new Vector3(boat.transform.position.x, boat.transform.position.y + offset.y, 0f);
				transform.position = target;
			}
		}
	}
}
