using UnityEngine;

public class SwitchTrigger : MonoBehaviour {

	public GameObject linkObject;
	public GameObject myParticle;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other) {
		// A bullet entering activates the linked bridge; the bullet itself is removed half a
		// second later.
		if (other.CompareTag("Bullet")) {
			other.GetComponent<Bullet>().DestroyBullet(0.5f);
			if (linkObject) {
				print(linkObject);
				linkObject.GetComponent<Bridge>().SetActivate(true);
			}
		}
	}
}
