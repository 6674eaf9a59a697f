/*
 * Moves this object with iTween between its starting position, recorded in Start, and targetPos
 * over duration seconds, as SetActivate switches it on or off.
 */
using UnityEngine;

public class Bridge : MonoBehaviour {
	public bool activated = false;
	public Vector3 targetPos = Vector3.zero;
	Vector3 initPos = Vector3.zero;
	
	public float duration = 1f;

	// Use this for initialization
	void Start () {
		initPos = transform.position;

	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnTriggerEnter(Collider other) {
		if(other.CompareTag("Ground")) {
			// Ground colliders touching the bridge are set to ignore it, so the bridge can slide
			// through terrain while moving.
			Physics.IgnoreCollision(other.collider, this.collider);
		}
	}

	public void SetActivate(bool activate) {
		activated = activate;

		if(activated) {
			print(this.gameObject);
			iTween.MoveTo (this.gameObject, targetPos, duration);
		}
		else {
			iTween.MoveTo (this.gameObject, initPos, duration);
		}
 	}
}
