/*
 * Chases the object named "Player" with the same arrival steering, but only while isActive is
 * true. When the player's PlayerProperties reports death, it stops, returns to the position
 * recorded in Start, resets an EnemyGhost if one is present and zeroes velocity. While inactive,
 * it switches itself back on once that EnemyGhost reports isAppear.
 */
using UnityEngine;

public class SB_Seek : MonoBehaviour {

	public bool isActive;
	public Vector3 targetOffset;
	
	private GameObject player;
	private Vector3 desiredVelocity;
	private Vector3 steerVelocity;
	/// <summary>
	/// Never assigned; steering goes to the player's position plus targetOffset, and only the gizmo
	/// reads this.
	/// </summary>
	private Vector3 finalOffset;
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
		// Captured once, so every reset after a player death returns to the spawn point, not to
		// the last chase position.
		initialPosition = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		
		DrawRay();		
		
		if(isActive)
		{
		
			if(player)
			{
				// The player object must carry PlayerProperties; the check runs every active
				// frame, so a death during the chase resets the enemy on the next frame.
				if(player.GetComponent<PlayerProperties>().Dead)
				{
					isActive = false;
					transform.position = initialPosition;
					if(GetComponent<EnemyGhost>() != null)
						GetComponent<EnemyGhost>().ResetState();
					rigidbody.velocity = Vector3.zero;
				}
				else if(!player.GetComponent<PlayerProperties>().Dead){
			
					desiredVelocity = player.transform.position + targetOffset - transform.position;
					distance = desiredVelocity.magnitude;
					desiredVelocity.Normalize();		

					if(distance < slowRadius){
						desiredVelocity = desiredVelocity.normalized * maxVelocity * (distance / slowRadius);
					}else{
						desiredVelocity = desiredVelocity.normalized * maxVelocity;
					}

					steerVelocity = desiredVelocity - rigidbody.velocity;
					steerVelocity *= steerAmount;

					Vector3 newVelocity = rigidbody.velocity + steerVelocity;

					rigidbody.velocity = Truncate(newVelocity, maxVelocity);

				}
			}
		}
		else // Is not activate
		{
			// Without an EnemyGhost, the component stays inactive until isActive is set to true by
			// other means, such as the inspector.
			if(GetComponent<EnemyGhost>() != null && GetComponent<EnemyGhost>().isAppear)
			{
				isActive = true;
			}
		}
		
	}
	
	void OnTriggerEnter(Collider other) {
		
	}
	
	
	/// <summary>
	/// Scales the vector down to length max when it is longer and returns it unchanged otherwise:
	/// (6,8,0) with max 5 gives a ratio of 0.5 and becomes (3,4,0).
	/// </summary>
	Vector3 Truncate(Vector3 newVector, float max) {
		
		float newMag;
		
		float magnitude = Vector3.Magnitude(newVector);
		
		newMag = max / magnitude;
		
		newMag = (newMag < 1.0f ) ? newMag : 1.0f;
		
		return newVector * newMag;		
		
	}
	
	
	void DrawRay(){
		if(isDrawRay){
			Debug.DrawRay(transform.position, desiredVelocity * 2, Color.white);
			Debug.DrawRay(transform.position, rigidbody.velocity,  Color.green);
			Debug.DrawRay(transform.position, steerVelocity*5 ,  Color.blue);
			
		}
		
	}
	
	
	void OnDrawGizmos() {
		
		if(gizmoToggle){
			Gizmos.color = Color.red;
			if(player)
				Gizmos.DrawWireSphere(player.transform.position + finalOffset, slowRadius);
		}
		
	}
}
