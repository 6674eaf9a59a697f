/*
 * Turns on when a Bullet-tagged collider enters, and turns off when the player dies. Others read
 * the state through Activate.
 */
using UnityEngine;

public class Flower : MonoBehaviour {

	bool		activate;
	
	GameObject	player;
	
	public bool Activate {
		get { return activate; }
	}
	
	// Use this for initialization
	void Start () {
		// The player is looked up by object name once. If the object is missing, the flower never
		// deactivates.
		player	= GameObject.Find("Player");
	}
	
	// Update is called once per frame
	void Update () {
		if (activate) {
			if (player != null) {
				if (player.GetComponent<PlayerProperties>().Dead) {
					activate	= false;
				}
			}
		}
	}
	
	void OnTriggerEnter(Collider _other) {
		if (_other.CompareTag("Bullet")) {
			if (!activate) {
				activate	= true;
			}
		}
	}
}
