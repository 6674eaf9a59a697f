/*
 * Swings its parent to and from 20 degrees around z with a looping iTween rotation. DropShard
 * makes the shard spin and moves the parent to local position (10, -25, 0) over two seconds. It
 * then destroys the shard's own object after two seconds.
 */
using UnityEngine;

public class HangingCrystal : MonoBehaviour
{
	GameObject ParentObj;
	bool RotateShard = false;
 
	// Use this for initialization
	void Start ()
	{
		ParentObj = transform.parent.gameObject;
		Vector3 ToRotation = new Vector3(0, 0, 20);
		iTween.RotateTo(ParentObj, iTween.Hash("rotation", ToRotation, "time", 1.0f, "easetype", "easeInOutQuad", "looptype", "pingPong"));	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (RotateShard)
		{
			// Spins at 600 degrees per second once dropped.
			transform.Rotate(Vector3.forward, 600 * Time.deltaTime);
		}
	}
	
	public void DropShard()
	{
		RotateShard = true;
		Vector3 ToPosition = new Vector3(10, -25, 0);
		iTween.MoveTo(ParentObj, iTween.Hash("position",ToPosition, "islocal", true, "time", 2f, "easetype", "linear"));
		Destroy(this.gameObject, 2);
	}
}
