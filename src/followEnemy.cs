using UnityEngine;

// simple script that makes an object follow another object.

public class followEnemy : MonoBehaviour {

	public GameObject enemyToFollow;
	/// <summary>
	/// Only the x and y of padding matter, because z is forced to 0 after it is added.
	/// </summary>
	public Vector3 padding;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// if the object exists
		if(enemyToFollow)
		{
				// make it follow
			Vector3 followPos = enemyToFollow.transform.position + padding;
			followPos.z = 0f; // in 2d space, don't want these objects to pop up to the front of screen unless desired
			// Nothing moves while the target is missing or destroyed.
			this.transform.position = followPos;
		}
	}
}
