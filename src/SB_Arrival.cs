/*
 * Steers this rigidbody toward the object named "Player" plus targetOffset, braking inside
 * slowRadius. Each Update blends the current velocity toward a desired velocity and caps it at
 * maxVelocity with Truncate; debug rays and a gizmo sphere show the vectors and the braking zone.
 */
using UnityEngine;

public class SB_Arrival : MonoBehaviour {
		
	public bool activate;
	public Vector3 targetOffset;
	
	private GameObject player;
	private Vector3 desiredVelocity;
	private Vector3 steerVelocity;
	private Vector3 initialPosition;
	private float distance;
	
	public bool isDrawRay = true;
	public bool gizmoToggle = true;
	
	public float maxVelocity = 5.0f;
	public float steerAmount = 2.0f;
	public float slowRadius = 2.0f;
	
	// Use this for initialization
	void Start () {
		player = GameObject.Find("Player");
		initialPosition = transform.position;
	}
	
	// Update is called once per frame
	void Update () {

		DrawRay();		
		
		if(activate && player != null){
			
			// Inside slowRadius, speed falls linearly with distance: with slowRadius 2, distance 1
			// and maxVelocity 5, the desired speed is 2.5, and it reaches 0 at the target.
			desiredVelocity = player.transform.position +targetOffset - transform.position;
			distance = desiredVelocity.magnitude;
			desiredVelocity.Normalize();		
			
			if(distance < slowRadius){
				desiredVelocity = desiredVelocity.normalized * maxVelocity * (distance / slowRadius);
			}else{
				desiredVelocity = desiredVelocity.normalized * maxVelocity ;
			}
			
			steerVelocity = desiredVelocity - rigidbody.velocity;
			// Starting from rest with a desired velocity of (5,0,0) and steerAmount 2, steer is
			// (10,0,0); the sum passes the cap, and Truncate cuts it back to (5,0,0).
			steerVelocity *= steerAmount;
			
			Vector3 newVelocity = rigidbody.velocity + steerVelocity;
			
			rigidbody.velocity = Truncate(newVelocity, maxVelocity);
			
		}
		
	}
	
	void OnTriggerEnter(Collider other) {
		
	}	
	
	Vector3 Truncate(Vector3 newVector, float max) {
		
		float newMag;
		
		float magnitude = Vector3.Magnitude(newVector);
		
		// A zero-length input gives an infinite ratio, which clamps to 1, so a zero vector comes
		// back as zero.
		newMag = max / magnitude;
		
		newMag = (newMag < 1.0f ) ? newMag : 1.0f;
		
		return newVector * newMag;		
		
	}
	
	
	void DrawRay(){
		if(isDrawRay){
			Debug.DrawRay(transform.position, desiredVelocity * 2, Color.white);
			Debug.DrawRay(transform.position, rigidbody.velocity.normalized, Color.green);
			Debug.DrawRay(transform.position, steerVelocity * 10,  Color.blue);
			
		}

	}
	
	
	void OnDrawGizmos() {
	
		if(gizmoToggle){
			Gizmos.color = Color.red;
				if(player)
			Gizmos.DrawWireSphere(player.transform.position + targetOffset, slowRadius);
		}
		
	}
	
}
