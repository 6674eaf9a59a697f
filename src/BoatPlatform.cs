/*
 * Moves a rideable boat sideways when one of its two child switches is shot, and carries the
 * player along with it. A player entering the trigger activates the boat and points the camera at
 * the boat focus. BoatSwitch then sets MyTime, IsMove and MoveRight, and Update calls Move every
 * frame. FixedUpdate releases the rider once trigger-stay contacts stop, and stops the boat when
 * the player is farther than maxDistancePlayer. An enemy hit sends the boat back to its start
 * position, and the player's death sends it to the start or to the save point.
 */
using UnityEngine;

public class BoatPlatform : MonoBehaviour {
	
	private GameObject leftSwitch;
	private GameObject rightSwitch;
	private GameObject platformDummy;
	private GameObject player;
	private GameObject camera;
	private GameObject boatFocus;
	private GameObject playerFocus;
	private Transform target;
	
	private bool isMove;
	private bool activate;
	private bool prevTarget;
	private bool gotTarget;
	
	public Vector3 moveVelocity = Vector3.zero;
	public Vector3 spawnOffset = Vector3.zero;
	public float speedUpDuration = 1.0f;
	public float constantVel = 2.0f;
	
	public float maxDistancePlayer = 5.0f;
	
	public bool moveEnable;
	public bool death;
	
	private float distancePlayer;
	/// <summary>
	/// Blend factor for the Lerp in Move. It rises by Time.deltaTime * speedUpDuration while it is
	/// below 1. The setter ignores negative values, and BoatSwitch sets it to 0 on every hit.
	/// </summary>
	private float myTime;
	public float MyTime
	{
		set
		{
			if(value >= 0.0f)
				myTime = value;
		}
	}
	
	private bool moveRight = true;
	public bool IsMove
	{
		get
		{
			return isMove;
		}
		set
		{
			isMove = value;
		}
	}
	
	public bool MoveRight
	{
		get
		{
			return moveRight;
		}
		set
		{
			moveRight = value;
		}
	}
	
	public bool Activate
	{
		get
		{
			return activate;
		}
	}
	
	/// <summary>
	/// Position at which the rider was last shifted. Move measures the boat's travel from here.
	/// </summary>
	private Vector3 oldPosition = Vector3.zero;
	private Vector3 deltaPosition = Vector3.zero;
	private Vector3 initPosition = Vector3.zero;
	
	// Use this for initialization
	void Start () {
		leftSwitch =  transform.FindChild("BoatLeftSwitch").gameObject;
		if(leftSwitch == null)
		{
			Debug.Log("Boat Left Switch missing");
		}
		
		rightSwitch = transform.FindChild("BoatRightSwitch").gameObject;
		if(rightSwitch == null)
		{
			Debug.Log("Boat Right Switch missing");
		}
		
		player = GameObject.Find("Player");
		platformDummy = Resources.Load<GameObject>("BoatPlatformDummy");
		oldPosition = transform.position;
		initPosition = transform.position;
		
		camera = GameObject.Find("MainCamera");
		boatFocus = GameObject.Find("BoatFocus");
		playerFocus = GameObject.Find("PlayerFocus");
	}
	
	// Update is called once per frame
	void Update () {
		// This check runs every frame while Dead stays true, so the boat is stopped and placed
		// again each frame. It goes to the save position plus spawnOffset if BoatSaveActivate is
		// set, or to initPosition otherwise. Without a PlayerSavePoint the boat stops but stays
		// where it is.
		if(player != null && player.GetComponent<PlayerProperties>().Dead)
		{
			target = null;
			activate = false;
			isMove = false;
			rigidbody.velocity = Vector3.zero;
			oldPosition = transform.position;
			rigidbody.velocity = Vector3.zero;
			moveEnable = false;
			if(player.GetComponent<PlayerSavePoint>() != null)
			{
				if(player.GetComponent<PlayerSavePoint>().BoatSaveActivate)
				{
					transform.position = player.GetComponent<PlayerSavePoint>().CurSavePos + spawnOffset;
					ActivateBoat(true);
				}
				else
				{
					transform.position = initPosition;
					ActivateBoat(true);
				}
			}
		}
		if(isMove)
		{
			Move();
		}
	}
	
	void FixedUpdate () {
		// OnTriggerStay sets gotTarget during physics steps. If a step passes without a stay
		// contact after one had been seen, the rider is released.
		if(gotTarget)
		{
			prevTarget = true;
			gotTarget = false;
		}
		else if(prevTarget)
		{
			prevTarget = false;
			moveEnable = false;
			target = null;
		}
		
		if(activate)
		{
			distancePlayer = Vector3.Distance(transform.position, player.transform.position);
			// The player got too far away, so the boat deactivates and stops, and the camera goes
			// back to the player focus. boatFocus is parked at the boat's position.
			if(distancePlayer > maxDistancePlayer)
			{
				activate = false;
				isMove = false;
				if(player != null && player.GetComponent<PlayerSavePoint>() != null && player.GetComponent<PlayerSavePoint>().BoatSaveActivate)
				{
				}
				if(camera != null && playerFocus != null)
				{
					camera.GetComponent<SmoothCamera2D>().cameraTarget = playerFocus.transform;
					rigidbody.velocity = Vector3.zero;
					boatFocus.transform.position = transform.position;
				}
				
			}
		}
	}
	
	void OnTriggerEnter(Collider other){
		// Only a player who enters while the boat is inactive becomes the rider and takes the
		// camera. Further enters while the boat is active change nothing here.
		if(!activate)
		{
			if(other.CompareTag("Player"))
			{
				target = other.transform;
				activate = true;
				moveEnable = true;
				if(camera != null && boatFocus != null)
					camera.GetComponent<SmoothCamera2D>().cameraTarget = boatFocus.transform;
			}
		}
		// Hitting an enemy while ridden leaves a crash dummy for 5 seconds and sends the boat back
		// to its start, stopped. The collider stays off until ActivateBoat(true).
		if(other.CompareTag("Enemy") && activate)
		{
			var platformCrash = Instantiate(platformDummy, transform.position, Quaternion.identity) as GameObject;
			Destroy (platformCrash, 5.0f);
			
			target = null;
			activate = false;
			isMove = false;
			rigidbody.velocity = Vector3.zero;
			moveEnable = false;
			death = true;
			collider.enabled = false;
			transform.position = initPosition;
		}
	}
	
	/// <summary>
	/// Runs every physics step that the player stays inside the trigger. It sets activate again, so
	/// a boat stopped by the distance check becomes active again while the player is still inside.
	/// </summary>
	void OnTriggerStay(Collider other){
		if(other.CompareTag("Player"))
		{
			target = other.transform;
			gotTarget = true;
			activate = true;
		}
	}
	
	void OnTriggerEnd(Collider other){
		if(other.CompareTag("Player"))
		{
			target = null;
			activate = false;
			isMove = false;
			rigidbody.velocity = Vector3.zero;
		}
	}
	
	/// <summary>
	/// true clears death and isMove, enables the collider and shows both switches. false marks the
	/// boat dead, disables the collider and hides the switches.
	/// </summary>
	public void ActivateBoat(bool active)
	{
		if(active == true)
		{
			death = false;
			isMove = false;
			collider.enabled = true;
			leftSwitch.SetActive(true);
			rightSwitch.SetActive(true);
		}
		else
		{
			death = true;
			collider.enabled = false;
			leftSwitch.SetActive(false);
			rightSwitch.SetActive(false);
		}
	}
	
	/// <summary>
	/// Fades both switches to zero alpha over one second with iTween, skipping any switch that is
	/// missing.
	/// </summary>
	public void FadeOutEyes()
	{
		if(leftSwitch != null)
			iTween.FadeTo(leftSwitch,0.0f, 1.0f);
		if(rightSwitch != null)
			iTween.FadeTo(rightSwitch,0.0f, 1.0f);
	}
	
	/// <summary>
	/// Speeds the boat from moveVelocity.x up to constantVel along x, with y and z held at 0. The
	/// left branch mirrors this with negated values. For example, with moveVelocity.x 0,
	/// constantVel 2 and speedUpDuration 1, after 0.5 s myTime is 0.5 and the velocity is 1, and
	/// after 1 s it is 2.
	/// </summary>
	private void Move()
	{
		if (moveRight)
		{
			
			if(myTime < 1.0f)
			{
				myTime += Time.deltaTime * speedUpDuration;
			}
			
			// Mathf.Lerp clamps myTime to 1, so an overshoot such as 1.01 still gives exactly
			// constantVel.
			rigidbody.velocity = new Vector3(Mathf.Lerp(moveVelocity.x, constantVel, myTime), 0.0f, 0.0f);
			
			deltaPosition = transform.position - oldPosition;
			// The rider moves only once the boat has travelled at least 0.05 units since
			// oldPosition. Then the rider gets the whole accumulated delta, so small frame steps
			// add up instead of being lost.
			if (Vector3.Magnitude(deltaPosition) >= 0.05f)
			{
				oldPosition = transform.position;
				if (target != null)
					target.position += deltaPosition;
			}
		}
		else
		{
			if(myTime < 1.0f)
			{
				myTime += Time.deltaTime * speedUpDuration;
			}
			
			rigidbody.velocity = new Vector3(Mathf.Lerp(-moveVelocity.x, -constantVel, myTime), 0.0f, 0.0f);
			
			deltaPosition = transform.position - oldPosition;
			if (Vector3.Magnitude(deltaPosition) >= 0.05f)
			{
				oldPosition = transform.position;
				if (target != null)
					target.position += deltaPosition;
			}
		}
		deltaPosition = transform.position;
	}
}
