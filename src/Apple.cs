using UnityEngine;

public class Apple : MonoBehaviour {
	
	public GameObject stone;
	public GameObject blockPlayer;
	bool attractedFlying;
			
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public bool getAttracted() {
		if (attractedFlying == true)
			return true;
		else
			return false;
	}
	
	/// <summary>
	/// Only an object named exactly "stone" breaks; other objects with this script ignore bullets.
	/// </summary>
	void OnTriggerEnter (Collider other) {
		//destroyed by arrow (only those vulnerable)
		if ((other.CompareTag("Bullet")) && (gameObject.name == "stone")) {
				if (stone) {
					// The particle object is assigned separately, so it can still play after this
					// object is destroyed.
					stone.GetComponent<ParticleSystem>().Play();								
				}
				Destroy (gameObject);
				Destroy (other.gameObject);
			}
		}
}
