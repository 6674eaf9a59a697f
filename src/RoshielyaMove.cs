using UnityEngine;

/// <summary>
/// Walks the object 15 units left over 5 seconds, once each time isMoving is set.
/// </summary>
public class RoshielyaMove : MonoBehaviour {

	//Get Boolean from Trigger to determine if movement script is to be enabled.
	public bool isMoving;

	// Use this for initialization
	void Start () {

	}


	void move()
	{
		iTween.MoveBy (this.gameObject, iTween.Hash ("amount", new Vector3 (-15, 0, 0), "time", 5.0f, "delay", 0.0f));
	}
	
	// Update is called once per frame
	void Update () {
		if (isMoving) {
			move ();
			// Cleared at once so the move is started a single time, not every frame.
			isMoving = false;
		}
	}
}
