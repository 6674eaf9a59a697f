/*
 * Keeps a 2D camera easing after a target, by default the PlayerFocus object. Update records the
 * target's position, and LateUpdate, which runs after all Update calls, moves the camera toward it
 * axis by axis with SmoothDamp, leaving z alone. CameraShake shakes the camera with iTween. It can
 * also freeze the player in cinematic mode for the length of the shake and release it in the
 * completion callback.
 */
using UnityEngine;

public class SmoothCamera2D : MonoBehaviour
{
	public Transform cameraTarget;
	public GameObject player;
	public float smoothTime = 0.1F;
	public float turnSmoothTime = 1F;
	public float lerpTime = 0.5F;
	public float lerpMaxSpeed = 0.1F;
	public bool cameraFollowHeight = false;
	public float cameraHeight = 2.5F;
	public float ySpeedup = 2;
	
	public bool cameraFollowX = true;
	public bool cameraFollowY = true;
	
	/// <summary>
	/// Holds each axis's SmoothDamp speed between frames, which the damping needs to keep the
	/// motion smooth.
	/// </summary>
	private Vector2 velocity;
	private Vector3 newPosition;
	private bool isInCinematic = false;
	
	void Start()
	{
		if(player == null)
		{
			player = GameObject.Find("Player");
		}
		
		if(cameraTarget == null)
		{
			GameObject playerFocus = GameObject.Find("PlayerFocus");
			if(playerFocus != null)
			{
				cameraTarget = playerFocus.transform;
			}
		}
	}
	
	void Update()
	{
		if(cameraTarget != null)
		{
			// Without a target, newPosition stays at the origin and the camera eases toward it.
			newPosition = cameraTarget.position;
		}
	}
	
	void LateUpdate ()
	{
		//camera position to player position
		FollowTarget();
	}
	
	public void FollowTarget()
	{
		if(cameraFollowX)
		{
			float camX = Mathf.SmoothDamp(transform.position.x, newPosition.x, ref velocity.x, smoothTime);
			transform.position = new Vector3(camX, transform.position.y, transform.position.z);			
		}
		
		if(cameraFollowY)
		{
			// Y uses smoothTime times ySpeedup, which is 0.2 s with the defaults against 0.1 s for
			// x.
			float camY = Mathf.SmoothDamp(transform.position.y, newPosition.y, ref velocity.y, smoothTime * ySpeedup);
			transform.position = new Vector3(transform.position.x, camY, transform.position.z);
		}		
		
		//Maintain camera height when camera is not following y axis.
		if(!cameraFollowY && cameraFollowHeight)
		{
			camera.transform.position = new Vector3(camera.transform.position.x, cameraHeight, camera.transform.position.z);
		}
	}
	
	public void CameraShake(float x, float y, float z, float duration, float delay, bool enableMovement = true)
	{	
		if(!enableMovement)
		{			
			Vector3 vec = new Vector3(x, y, z);
			iTween.ShakePosition(this.gameObject, iTween.Hash("amount", vec, "time", duration, "delay", delay));
		}
		
		if(enableMovement)
		{
			GameObject playerObject = GameObject.Find("Player");
			
			// Only a shake that turns cinematic mode on also turns it off at the end. If the mode
			// was already on, whatever set it stays in charge.
			if(player.GetComponent<PlayerProperties>().CinematicMode == false)
			{
				player.GetComponent<PlayerProperties>().CinematicMode = true;
				playerObject.GetComponent<PlayerAnimation>().ResetPlayerAnimation();
				playerObject.GetComponent<PlayerAnimation>().AnimMainState.SetAnimation("Idle", true);
				
				Vector3 vec = new Vector3(x, y, z);
				// iTween calls unrestrictMovement by name when the shake ends.
				iTween.ShakePosition(this.gameObject, iTween.Hash("amount", vec, "time", duration, "delay", delay, "oncomplete", "unrestrictMovement"));
			}else{
				Vector3 vec = new Vector3(x, y, z);
				iTween.ShakePosition(this.gameObject, iTween.Hash("amount", vec, "time", duration, "delay", delay));
			}
		}
	}
	
	private void unrestrictMovement()
	{
		if(isInCinematic == false)
		{
			if(player.GetComponent<PlayerProperties>() != null)
			{
				player.GetComponent<PlayerProperties>().CinematicMode = false;
			}
			
			float h = Input.GetAxis("Horizontal");
			// A held horizontal input resumes the walk animation, since the shake left the player
			// in Idle.
			if(Mathf.Abs(h) > 0)
			{
				if(player.GetComponent<PlayerAnimation>() != null)
				{
					player.GetComponent<PlayerAnimation>().AnimMainState.SetAnimation("Walk", true);
				}
			}
		}
	}
}
