/*
 * Swings the object endlessly between rotateVector and zero Euler angles, taking duration seconds
 * per leg. Each tween's oncomplete starts the opposite leg, and Start begins with the leg toward
 * rotateVector.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {
	public Vector3 rotateVector = Vector3.zero;
	public float duration = 1.0f;
	// Use this for initialization
	void Start () {
		iTween.RotateTo(gameObject, iTween.Hash("rotation", rotateVector, "time", duration, 
			"oncomplete", "RotateToOrigin"));
	}

	// Update is called once per frame
	void Update () {
	
	}
	
	void RotateToTarget()
	{
		iTween.RotateTo(gameObject, iTween.Hash("rotation", rotateVector, "time", duration, 
			"oncomplete", "RotateToOrigin"));
	}
	
	void RotateToOrigin()
	{
		iTween.RotateTo(gameObject, iTween.Hash("rotation", Vector3.zero, "time", duration, 
			"oncomplete", "RotateToTarget"));
	}
}
