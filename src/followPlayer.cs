using UnityEngine;

// simple script that makes an object follow another object.

public class followPlayer : MonoBehaviour {

	private GameObject Player;
	
	// Use this for initialization
	void Start () {
		// The lookup runs once, so a Player spawned after Start is never followed.
		Player = GameObject.Find("Player");
	
	}
	
	// Update is called once per frame
	void Update () {
		// if the object exists
		if(Player)
		{
				// make it follow
			gameObject.transform.position = Player.transform.position;
		}
	}
}
