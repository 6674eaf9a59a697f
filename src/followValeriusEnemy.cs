using UnityEngine;

// simple script that makes an object follow another object.

public class followValeriusEnemy : MonoBehaviour {

	private GameObject enemyToFollow;
	
	private bool boolIsHit;
	
	private Vector3 padding;
	
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Must run before following begins, since the target stays null until then.
	/// </summary>
	public void setPosition()
	{
		enemyToFollow = GameObject.Find("Valerius");
		// Keeps the offset at call time, so the object holds its position relative to Valerius.
		padding = gameObject.transform.position - enemyToFollow.transform.position;
	}
	
	// Update is called once per frame
	void Update () { 
		// if the object exists
		if(!gameObject.GetComponent<EnemyGhost>().isAppear && enemyToFollow)
		{
				// make it follow
			Vector3 followPos = enemyToFollow.transform.position + padding;
			followPos.z = 0f; // in 2d space, don't want these objects to pop up to the front of screen unless desired
			transform.position = followPos;
		}
	}
}
