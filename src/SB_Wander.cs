/*
 * Makes the rigidbody wander. Each Update adds a force made of a point circleDistance ahead along
 * the velocity plus a circleRadius-long offset at wanderAngle, then caps speed at maxSpeed; the
 * angle drifts a little each frame, so the heading bends smoothly.
 */
using UnityEngine;

public class SB_Wander : MonoBehaviour {
	public float circleDistance = 1;
	public float circleRadius = 1;
	public float angleChange = 1;
	public float maxSpeed = 1;
	public float wanderAngle =1;
	
	private Vector3 circleCenter = Vector3.zero;
	private Vector3 displacement = Vector3.zero;
	private Vector3 wanderForce = Vector3.zero;

	private Vector3 steer = Vector3.zero;

	void Start() {
	
	}
	
	void Update() {
		
		steer = Wander();
		rigidbody.velocity = Truncate( rigidbody.velocity + steer, maxSpeed);

	}
	
	Vector3 Wander() {
		
		// With zero velocity, the normalized center is zero, so only the displacement pushes, and
		// that starts the body moving.
		circleCenter = rigidbody.velocity;
		circleCenter.Normalize();
		circleCenter = circleCenter * circleDistance;
		
		displacement = new Vector3(0, 1, 0);
		displacement = displacement * circleRadius;
		
		SetAngle(ref displacement, wanderAngle);
		
		// The drift is between -0.5 and 0.5 times angleChange.
		wanderAngle += Random.Range(0f, 1f)*angleChange - (angleChange * 0.5f);
		
		wanderForce = circleCenter + displacement;
		

		
		return wanderForce;
		
	}
	
	Vector3 Truncate(Vector3 newVector, float max) {
		
		float newMag;
		
		float magnitude = Vector3.Magnitude(newVector);
		
		newMag = max / magnitude;
		
		newMag = (newMag < 1.0f ) ? newMag : 1.0f;
		
		return newVector * newMag;		
		
	}
	
	/// <summary>
	/// Rewrites only x and y, keeping the length and reading value as radians, so z is left as it
	/// was.
	/// </summary>
	void SetAngle(ref Vector3 vector, float value){

		float len = vector.magnitude;
		
		vector.x = Mathf.Cos(value) * len;
		vector.y = Mathf.Sin(value) * len;
		

	}
	
	
}
