/*
 * Drives a rigidbody around the rectangle of a ground object, one edge at a time. Each frame it
 * recomputes the rectangle's corners from the ground's position and scale. It moves to the next
 * edge once the object passes the corner at the end of its current edge, then sets the velocity
 * along that edge at moveSpeed. antiClockwise picks the direction of travel, and Cooldown makes
 * the object passable and half transparent for a while.
 */
using UnityEngine;
using System.Collections;

public class EnemyStickToGround : MonoBehaviour {

	public enum EdgeState
	{
		EDGE_TOP,
		EDGE_BOTTOM,
		EDGE_LEFT,
		EDGE_RIGHT
	};
	
	public GameObject ground;
	public EdgeState edgeState;

	public float moveSpeed = 1;
	public Vector3 moveDirection = Vector3.zero;
	public bool antiClockwise = true;
	public float cooldownDuration = 1;
	
	/// <summary>
	/// Corners are pushed out by a quarter of this object's scale, so ground at x 0 with scale 4
	/// and an enemy of scale 2 gives x bounds of -2.5 and 2.5.
	/// </summary>
	private Vector3 topLeft;
	private Vector3 bottomRight;
	private bool canHit = true;
	
	void Start () 
	{
		if(ground)
		{
		    topLeft.x = ground.transform.position.x - (ground.transform.localScale.x / 2) - (transform.localScale.x / 4);
		    topLeft.y = ground.transform.position.y + (ground.transform.localScale.y / 2) + (transform.localScale.y / 4);
		    topLeft.z = ground.transform.position.z;
    		    
		    bottomRight.x = ground.transform.position.x + (ground.transform.localScale.x / 2) + (transform.localScale.x / 4);
		    bottomRight.y = ground.transform.position.y - (ground.transform.localScale.y / 2) - (transform.localScale.y / 4);
		    bottomRight.z = ground.transform.position.z;
		}
	}
	
	void Update () 
	{
		// Recomputing every frame follows a ground that moves or rescales, and with no ground the
		// corners keep their last values.
		if(ground)
		{
		    topLeft.x = ground.transform.position.x - (ground.transform.localScale.x / 2) - (transform.localScale.x / 4);
		    topLeft.y = ground.transform.position.y + (ground.transform.localScale.y / 2) + (transform.localScale.y / 4);
		    topLeft.z = ground.transform.position.z;
		    
		    bottomRight.x = ground.transform.position.x + (ground.transform.localScale.x / 2) + (transform.localScale.x / 4);
		    bottomRight.y = ground.transform.position.y - (ground.transform.localScale.y / 2) - (transform.localScale.y / 4);
		    bottomRight.z = ground.transform.position.z;
		}
		
		switch(edgeState)
		{
			// Anticlockwise the loop is top going left, left going down, bottom going right and
			// right going up, and clockwise runs it in reverse. Only the coordinate along the
			// current edge is tested.
			case EdgeState.EDGE_TOP:
				if(antiClockwise)
				{
					if (transform.position.x < topLeft.x)
						edgeState = EdgeState.EDGE_LEFT;
				}
				
				else
				{
					if (transform.position.x > bottomRight.x)
						edgeState = EdgeState.EDGE_RIGHT;
				}	
			break;
			
			case EdgeState.EDGE_BOTTOM:
				if(antiClockwise)
				{
					if (transform.position.x > bottomRight.x)
						edgeState = EdgeState.EDGE_RIGHT;
				}
				
				else
				{
					if (transform.position.x < topLeft.x)
						edgeState = EdgeState.EDGE_LEFT;
				}	
			break;

			case EdgeState.EDGE_LEFT:
				if(antiClockwise)
				{
					if (transform.position.y < bottomRight.y)
						edgeState = EdgeState.EDGE_BOTTOM;
				}
				
				else
				{
					if (transform.position.y > topLeft.y)
						edgeState = EdgeState.EDGE_TOP;
				}	
			break;
			
			case EdgeState.EDGE_RIGHT:
				if(antiClockwise)
				{
					if (transform.position.y > topLeft.y)
						edgeState = EdgeState.EDGE_TOP;
				}
				
				else
				{
					if (transform.position.y < bottomRight.y)
						edgeState = EdgeState.EDGE_BOTTOM;
				}	
			break;	
		}
		
		switch(edgeState)
		{
			case EdgeState.EDGE_TOP:
				if(antiClockwise)
				{
					moveDirection = Vector3.left;
				}
				
				else
				{
					moveDirection = Vector3.right;
				}
			break;
			
			case EdgeState.EDGE_BOTTOM:
				if(antiClockwise)
				{
					moveDirection = Vector3.right;
				}
				
				else
				{
					moveDirection = Vector3.left;
				}
			break;

			case EdgeState.EDGE_LEFT:
				if(antiClockwise)
				{
					moveDirection = Vector3.down;
				}
				
				else
				{
					moveDirection = Vector3.up;
				}
			break;
			
			case EdgeState.EDGE_RIGHT:
				if(antiClockwise)
				{
					moveDirection = Vector3.up;
				}
				
				else
				{
					moveDirection = Vector3.down;
				}
			break;
		}
		
		// Position is never snapped onto the edge, so each turn begins after the object has passed
		// the corner bound.
		rigidbody.velocity = moveDirection * moveSpeed;
	
	}
	
	/// <summary>
	/// It must be started with StartCoroutine. It clears canHit and the collider and sets alpha to
	/// 0.5 for cooldownDuration seconds, then restores both and full alpha.
	/// </summary>
	public IEnumerator Cooldown()
	{
		canHit = false;
		collider.enabled = false;
		renderer.material.color = new Vector4(1, 1, 1, 0.5f);
		yield return new WaitForSeconds(cooldownDuration);	
		canHit = true;
		collider.enabled = true;
		renderer.material.color = new Vector4(1, 1, 1, 1);
	}
}
