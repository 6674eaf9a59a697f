/*
 * Closes a pillar by tweening it by moveAmount when activated, and moves it back to its start when
 * deactivated, with a camera shake on reopening. The close flag makes each direction run once per
 * change, so repeated calls in the same state do nothing. While the player is dead, the pillar
 * deactivates itself every frame. It also turns off a BoatPlatform that it collides with.
 */
using UnityEngine;

public class OctopusPillar : MonoBehaviour
{
	private GameObject player;
	// move properties
	public Vector3 moveAmount = Vector3.zero;
	public float moveDuration = 1f;	
	
	private Vector3 initPosition = Vector3.zero;
	private Vector3 targetPos = Vector3.zero;
	
	private bool close = false;
	
	// Use this for initialization
	void Start()
	{
		player = GameObject.Find("Player");
		initPosition = transform.position;
		// Both end points are fixed at Start from the starting position.
		targetPos = transform.position + moveAmount;
	}

	void Update()
	{
		if(player != null)
		{
			// Called every frame while the player is dead, but close limits it to one reopening.
			if(player.GetComponent<PlayerProperties>().Dead)
			{
				Activate(false);
			}
		}
	}
	
	public void Activate(bool active)
	{
		if(active)
		{
			if(!close)
			{
				close = true;
				// Stopping the running tween keeps the new move from fighting a half-finished one.
				iTween.Stop(gameObject);
				iTween.MoveTo(gameObject, targetPos, moveDuration);
			}
		}
		else
		{
			if(close)
			{
				iTween.Stop(gameObject);
				iTween.MoveTo(gameObject, initPosition, moveDuration);
				GameObject camera = GameObject.Find("MainCamera");
				
				camera.GetComponent<SmoothCamera2D>().CameraShake(0.1f,0.1f,0,1.5f,0,true);
				
				close = false;
			}
		}
	}
	
	void OnCollisionEnter (Collision other){
		if (other.gameObject.name == "BoatPlatform")
			other.gameObject.GetComponent<BoatPlatform>().ActivateBoat(false);
	}
}
