using UnityEngine;

public class CircleLogo : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		// ReverseRotation is meant to be 1 or -1 to choose the spin direction.
		Vector3 RotationVector = new Vector3(0f, 0f, RotationSpeed) * ReverseRotation;
		
		// A long duration keeps the logo turning through the menu.
		float RotationDuration = 1000;
		
		iTween.RotateBy(gameObject, RotationVector, RotationDuration);
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public int ReverseRotation = 1;
	public int RotationSpeed = 10;
}
