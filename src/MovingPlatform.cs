using UnityEngine;

/// <summary>
/// Platform that moves back and forth between its start and targetPosition and carries the player
/// standing on it.
/// </summary>
public class MovingPlatform : MonoBehaviour {
	
	public Vector3 targetPosition = Vector3.zero;
	public float moveDuration = 1.0f;
	public iTween.EaseType easeType = iTween.EaseType.easeOutSine;
	
	bool goTarget = true;
	Vector3 finalPosition = Vector3.zero;
	Vector3 initPosition = Vector3.zero;
	Vector3 moveDirection = Vector3.zero;
	Vector3 toTarget = Vector3.zero;
	Vector3 toInit = Vector3.zero;
	Vector3 oldPosition = Vector3.zero;
	Vector3 deltaPosition = Vector3.zero;
	
	float deltaAmount = 0.05f;
	float distLimit = 6.0f;
	
	Transform target;
	
	bool prevTarget;
	bool gotTarget;
	
	// Use this for initialization
	void Start () {
		// targetPosition is in world space, taken relative to where the platform is at Start.
		toTarget = targetPosition - transform.position;
		toTarget.Normalize();
		toInit = -toTarget;
		moveDirection = toTarget;
		initPosition = transform.position;
		oldPosition = transform.position;
		finalPosition = targetPosition;
		
		Move();
	}
	
	// Update is called once per frame
	void Update () {
		UpdateTargetPosition();
		CheckTargetDistance();
	}
	
	/// <summary>
	/// If no OnTriggerStay came in the last physics step after one did in the step before, the
	/// player has left and stops being carried.
	/// </summary>
	void FixedUpdate () {
		if (gotTarget) {
			prevTarget	= true;
			gotTarget	= false;
		}
		else {
			if (prevTarget) {
				prevTarget	= false;
				target		= null;
			}
		}	
	}
	
	void OnTriggerEnter(Collider other) {
		if (other.CompareTag("Player")) {
			target	= other.transform;
		}
	}
	
	void OnTriggerStay(Collider other) {
		if (other.CompareTag("Player")) {
			gotTarget	= true;
			target		= other.transform;
		}
	}
	
	/// <summary>
	/// Unity has no OnTriggerEnd message, so this never runs; leaving is found through FixedUpdate
	/// and CheckTargetDistance.
	/// </summary>
	void OnTriggerEnd(Collider other) {
		if (other.CompareTag("Player")) {
			target	= null;
		}	
	}
	
	void Move() {
		iTween.MoveTo(gameObject, 
			iTween.Hash(
				"position", finalPosition, 
				"time", moveDuration, 
				"easetype", easeType, 
				"oncomplete", "OnMoveComplete"
			)
		);	
	}
	
	void UpdateTargetPosition() {
		deltaPosition	= transform.position - oldPosition;
		
		// Movement below deltaAmount (0.05) is saved up until it gets that large, then applied to
		// the player in one step.
		if (deltaPosition.magnitude >= deltaAmount) {
			oldPosition	= transform.position;
			
			if (target != null) {
				target.position	+= deltaPosition;
			}
		}
		
		deltaPosition	= transform.position;
	}
	
	void CheckTargetDistance() {
		if (target != null) {
			// A player 6 units or more from the platform is dropped as a rider whatever the
			// trigger state.
			if (Vector3.Distance(transform.position, target.transform.position) >= distLimit) {
				target		= null;
				prevTarget	= false;
				gotTarget	= false;
			}
		}
	}
	
	/// <summary>
	/// Each finished move starts the opposite one, so the platform goes back and forth for ever.
	/// </summary>
	void OnMoveComplete() {
		if (goTarget) {
			moveDirection	= toInit;
			finalPosition	= initPosition;
			goTarget		= false;
		}
		else {
			moveDirection	= toTarget;
			finalPosition	= targetPosition;
			goTarget		= true;
		}
		
		Move();
	}
}
