using UnityEngine;
using System.Collections;

/// <summary>
/// Walks the hero's CharacterController by the Horizontal axis and jumps on Jump, with gravity.
/// Input is held while RestrictMovement or cinematic mode holds the player, and scripted walks move
/// it all the same; a dead player does not move.
/// </summary>
public class PlayerController : MonoBehaviour {
	
	private float walkSpeed = 8.0f;
	private float jumpSpeed = 15.0f;
	private float gravity = 40.0f;
	
	private CharacterController controller;
	private PlayerProperties playerProperties;
	
	private Vector3 moveDirection = Vector3.zero;
	
	private bool grounded;
	private bool canJump;
	private bool restrictMovement;
	
	private bool animateWalk;
	private bool animateWalkContinous;
	private bool animateWalkRight = true;
	
	public bool Grounded {
		get {
			return grounded;
		}
	}
	
	/// <summary>
	/// True from the take-off until the player lands again.
	/// </summary>
	public bool CanJump {
		get {
			return canJump;
		}
	}
	
	public bool RestrictMovement {
		get {
			return restrictMovement;
		}
		set {
			restrictMovement = value;
		}
	}
	
	void Start () {
		controller = GetComponent<CharacterController>();
		playerProperties = GetComponent<PlayerProperties>();
	}
	
	void Update () {
		// Nothing moves while the game is paused.
		if(Time.deltaTime <= 0) {
			return;
		}
		
		// A dead player stays where it died until the respawn moves it.
		if(playerProperties != null && playerProperties.Dead) {
			moveDirection = Vector3.zero;
			canJump = false;
			controller.Move(Vector3.zero);
			grounded = false;
			return;
		}
		
		bool cinematic = playerProperties != null && playerProperties.CinematicMode;
		bool held = restrictMovement || cinematic;
		
		// A continuous scripted walk lasts as long as the cinematic that started it.
		if(animateWalkContinous && !cinematic) {
			animateWalkContinous = false;
		}
		
		float horizontal = 0;
		if(animateWalk || animateWalkContinous) {
			horizontal = animateWalkRight ? 1 : -1;
		}
		else if(!held) {
			horizontal = Input.GetAxis("Horizontal");
		}
		moveDirection.x = horizontal * walkSpeed;
		
		if(grounded && !held && Input.GetButtonDown("Jump")) {
			moveDirection.y = jumpSpeed;
			canJump = true;
			GameObject globalObject = GameObject.Find("Global");
			if(globalObject != null && globalObject.GetComponent<Global>() != null) {
				globalObject.GetComponent<Global>().TotalPlayerJump++;
			}
		}
		
		moveDirection.y -= gravity * Time.deltaTime;
		
		CollisionFlags flags = controller.Move(moveDirection * Time.deltaTime);
		grounded = (flags & CollisionFlags.Below) != 0;
		
		if(grounded) {
			// Landing ends the jump.
			moveDirection.y = 0;
			canJump = false;
		}
		else if((flags & CollisionFlags.Above) != 0 && moveDirection.y > 0) {
			moveDirection.y = 0;
		}
	}
	
	public IEnumerator AnimateWalk(float duration, bool moveRight) {
		animateWalkRight = moveRight;
		animateWalk = true;
		yield return new WaitForSeconds(duration);
		animateWalk = false;
	}
	
	public void StartAnimateWalkContinous(bool moveRight) {
		animateWalkRight = moveRight;
		animateWalkContinous = true;
	}
	
	public void StopAnimateWalkContinous() {
		animateWalkContinous = false;
	}
}
