/*
 * A four-direction version of BoatPlatform: it moves left, right, up or down, depending on the
 * SwitchType handed over by a shot BoatSwitchAdvance. It carries its rider the same way. The
 * switch children stay hidden until a player boards. Boarding locks the player's movement and
 * tweens the player onto the deck. Reaching the object named BoatPlatformAdvanceArrive unlocks the
 * player, tweens the boat onto that marker and hides the switches. An enemy hit or the player's
 * death returns the boat to its start position and gives the player control back.
 */
using UnityEngine;

public class BoatPlatformAdvance : MonoBehaviour {
	
	private GameObject leftSwitch;
	private GameObject rightSwitch;
	private GameObject upSwitch;
	private GameObject downSwitch;
	private GameObject platformDummy;
	private GameObject player;
	private GameObject camera;
	private GameObject boatFocus;
	private GameObject playerFocus;
	private Transform target;
	
	private bool isMove;
	private bool activate;
	private bool arrive;
	/// <summary>
	/// Direction from the last shot switch, and Move branches on it. It defaults to LEFTSWITCH, the
	/// enum's first member, but a switch always sets it together with IsMove.
	/// </summary>
	private BoatSwitchAdvance.SwitchType switchType;
	private bool prevTarget;
	private bool gotTarget;
	
	public Vector3 moveVelocity = Vector3.zero;
	/// <summary>
	/// Added to the boat's position at boarding time to get the spot where the player is tweened.
	/// For example, a boat at (10,2,0) gives (10,2.5,0).
	/// </summary>
	public Vector3 playerOffset = new Vector3(0.0f, 0.5f, 0.0f);
	
	public float speedUpDuration = 1.0f;
	public float constantVel = 2.0f;
	public float maxDistancePlayer = 5.0f;
	public float playerEnterDuration = 1.0f;
	public float arriveDuration = 4.0f;
	
	private float distancePlayer;
	private float myTime;
	public float MyTime
	{
		set
		{
			if(value >= 0.0f)
				myTime = value;
		}
	}
	
	private bool moveEnable;
	private bool death;
	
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
	
	public bool Activate
	{
		get
		{
			return activate;
		}
	}
	
	public BoatSwitchAdvance.SwitchType SwitchType
	{
		set{switchType = value;}
		get{return switchType;}
	}
	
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
		
		upSwitch = transform.FindChild("BoatUpSwitch").gameObject;
		if(upSwitch == null)
		{
			Debug.Log("Boat Up Switch missing");
		}
		
		downSwitch = transform.FindChild("BoatDownSwitch").gameObject;
		if(downSwitch == null)
		{
			Debug.Log("Boat Down Switch missing");
		}
		
		// GetComponentsInChildren also returns the boat's own transform. Every BoatSwitchAdvance
		// found is deactivated, which disables its collider and makes it transparent, so it cannot
		// be shot before anyone boards.
		Transform[] transforms = gameObject.transform.GetComponentsInChildren<Transform>();
			foreach(Transform child in transforms){
				if((child != null) && (child.gameObject.GetComponent<BoatSwitchAdvance>() != null))
				{
					child.gameObject.GetComponent<BoatSwitchAdvance>().Activate = false;
				}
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
		// Unlike BoatPlatform, the boat always goes back to initPosition. Clearing arrive lets the
		// arrival happen again on the next ride. Like the boarding check, this runs every frame
		// while Dead is true.
		if(player != null && player.GetComponent<PlayerProperties>().Dead)
		{
			transform.position = initPosition;
			
			// A rider gets control back for the respawn.
			if(activate)
				player.GetComponent<PlayerController>().RestrictMovement = false;
			target = null;
			activate = false;
			isMove = false;
			rigidbody.velocity = Vector3.zero;
			oldPosition = transform.position;
			rigidbody.velocity = Vector3.zero;
			moveEnable = false;
			arrive = false;
			ActivateBoat(true);
		}
		if(isMove)
		{
			Move();
		}
	}
	
	void FixedUpdate () {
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
			// Unlike BoatPlatform, only the camera goes back to the player focus. The boat stays
			// active and keeps moving. This repeats every physics step while the player is out of
			// range.
			if(distancePlayer > maxDistancePlayer)
			{
				if(camera != null && playerFocus != null)
				{
					camera.GetComponent<SmoothCamera2D>().cameraTarget = playerFocus.transform;
					if(boatFocus != null)
						boatFocus.transform.position = transform.position;
				}
			}
		}
	}
	
	void OnTriggerEnter(Collider other){
		
		// Arrival happens once a ride; the return on death clears it. It gives control back to the
		// player, eases the boat onto the marker over arriveDuration, still carrying its rider, stops
		// it there (StopMove), and hides the switches again.
		if(!arrive)
		{
			if(other.name == "BoatPlatformAdvanceArrive")
			{
				arrive = true;
				if(player != null)
				{
					player.GetComponent<PlayerController>().RestrictMovement = false;
					// iTween sends the StopMove message to this game object when the tween ends.
					// The tween only starts if a player was found.
					iTween.MoveTo(gameObject, iTween.Hash("position", other.transform.position, "time", arriveDuration, "oncomplete", "StopMove"));
				}
				
				// Deactivated switches have their colliders off, so no bullet can give the boat a
				// new direction after it arrives.
				Transform[] transforms = gameObject.transform.GetComponentsInChildren<Transform>();
				foreach(Transform child in transforms){
					if((child != null) && (child.gameObject.GetComponent<BoatSwitchAdvance>() != null))
					{
						child.gameObject.GetComponent<BoatSwitchAdvance>().Activate = false;
					}
				}
			}
		}
		
		if(!activate)
		{
			if(other.CompareTag("Player"))
			{
				target = other.transform;
				activate = true;
				moveEnable = true;
				if(camera != null && boatFocus != null)
					camera.GetComponent<SmoothCamera2D>().cameraTarget = boatFocus.transform;
				
				if(player != null)
				{
					// The player's own movement is locked until arrival, a crash or death unlocks
					// it. The target position is worked out once, at boarding, and does not follow
					// the boat afterwards.
					player.GetComponent<PlayerController>().RestrictMovement = true;
					Vector3 enterPos = transform.position + playerOffset;
					iTween.MoveTo(player, enterPos, playerEnterDuration);
					
				}
				
				// Makes every switch visible and lets bullets hit it.
				Transform[] transforms = gameObject.transform.GetComponentsInChildren<Transform>();
				foreach(Transform child in transforms){
					if((child != null) && (child.gameObject.GetComponent<BoatSwitchAdvance>() != null))
					{
						child.gameObject.GetComponent<BoatSwitchAdvance>().Activate = true;
					}
				}
			}
		}
		
		// Same crash handling as BoatPlatform, and it also unlocks the player. The switches keep
		// their state, but a hit on them does nothing while activate is false.
		if(other.CompareTag("Enemy") && activate)
		{
			var platformCrash = Instantiate(platformDummy, transform.position, Quaternion.identity) as GameObject;
			Destroy (platformCrash, 5.0f);
			
			target = null;
			activate = false;
			isMove = false;
			rigidbody.velocity = Vector3.zero;
			if(player != null)
				player.GetComponent<PlayerController>().RestrictMovement = false;
			moveEnable = false;
			death = true;
			collider.enabled = false;
			transform.position = initPosition;
		}
	}
	
	/// <summary>
	/// Unlike BoatPlatform, staying inside the trigger does not reactivate the boat. Only
	/// OnTriggerEnter sets activate here.
	/// </summary>
	void OnTriggerStay(Collider other){
		if(other.CompareTag("Player"))
		{
			target = other.transform;
			gotTarget = true;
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
	/// Called by name as the arrival tween's oncomplete. Clearing isMove stops Update from calling
	/// Move.
	/// </summary>
	void StopMove()
	{
		isMove = false;
		rigidbody.velocity = Vector3.zero;
	}
	
	/// <summary>
	/// Changes only the flags and the collider. The switches are shown or hidden by boarding,
	/// arrival and Start.
	/// </summary>
	public void ActivateBoat(bool active)
	{
		if(active == true)
		{
			death = false;
			isMove = false;
			collider.enabled = true;
		}
		else
		{
			death = true;
			collider.enabled = false;
		}
	}
	
	
	/// <summary>
	/// Uses the same ramp as BoatPlatform: along x for left and right, and along y for up and down,
	/// starting from moveVelocity.y. For example, with moveVelocity.y 1, constantVel 2 and myTime
	/// 0.5, the boat rises at 1.5. Left and down use negated values.
	/// </summary>
	private void Move()
	{
		if (switchType == BoatSwitchAdvance.SwitchType.RIGHTSWITCH)
		{
			
			if(myTime < 1.0f)
			{
				myTime += Time.deltaTime * speedUpDuration;
			}
			
			rigidbody.velocity = new Vector3(Mathf.Lerp(moveVelocity.x, constantVel, myTime), 0.0f, 0.0f);
			
			deltaPosition = transform.position - oldPosition;
			if (Vector3.Magnitude(deltaPosition) >= 0.05f)
			{
				oldPosition = transform.position;
				if (target != null)
					target.position += deltaPosition;
			}
		}
		else if(switchType == BoatSwitchAdvance.SwitchType.LEFTSWITCH)
		{
			if(myTime < 1.0f)
			{
				myTime += Time.deltaTime* speedUpDuration;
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
		else if(switchType == BoatSwitchAdvance.SwitchType.UPSWITCH)
		{
			
			if(myTime < 1.0f)
			{
				myTime += Time.deltaTime * speedUpDuration;
			}
			
			rigidbody.velocity = new Vector3(0.0f, Mathf.Lerp(moveVelocity.y, constantVel, myTime), 0.0f);
			
			deltaPosition = transform.position - oldPosition;
			print (Vector3.Magnitude(deltaPosition));
			
			
			// Moving up uses a 0.01 threshold instead of 0.05, so the rider is shifted in finer
			// steps.
			if (Vector3.Magnitude(deltaPosition) >= 0.01f)
			{
				oldPosition = transform.position;
				if (target != null)
					target.position += deltaPosition;
			}
		}
		else if(switchType == BoatSwitchAdvance.SwitchType.DOWNSWITCH)
		{
			
			if(myTime < 1.0f)
			{
				myTime += Time.deltaTime* speedUpDuration;
			}
			
			rigidbody.velocity = new Vector3(0.0f, Mathf.Lerp(-moveVelocity.y, -constantVel, myTime), 0.0f);
			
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
