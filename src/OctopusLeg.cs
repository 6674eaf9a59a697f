/*
 * Makes one leg of the octopus puzzle bob up and down by rigidbody velocity until a bullet hits
 * it. On a hit, the leg asks its parent's OctopusPuzzle whether its id is the next one in the
 * order. A correct hit freezes the leg and marks it dead. A wrong hit sets isBeingAttacked and
 * plays the fail sound, and CheckId has by then called Reset on every leg. Reset tweens only
 * solved legs back to their start, and ResetComplete makes them hittable again.
 */
using UnityEngine;

public class OctopusLeg : MonoBehaviour
{
	public int id = 1;
	public float animateOffsetY = 0;
	
	private GameObject parent = null;
	/// <summary>
	/// True from a correct hit until ResetComplete. While true, the leg stops bobbing and ignores
	/// bullets.
	/// </summary>
	private bool solve = false;
	
	public bool isMoving = false;
	
	// move properties
	public Vector3 moveAmount = Vector3.zero;
	public float moveDuration = 1f;	

	// animation
	public float resetDurationMin = 0.5f;
	public float resetDurationMax = 1f;
	public float animateSpeed = 1f;
	private bool animateUp = true;
	private float resetDuration = 1f;

	private Vector3 initPos = Vector3.zero;
	private Vector3 animatePosUp = Vector3.zero;
	private Vector3 animatePosDown = Vector3.zero;

	public bool isAppear = true;
	public bool isDead = false;
	
	public bool isBeingAttacked = false;
	// Use this for initialization
	void Start()
	{
		isMoving = true;
		parent = transform.parent.gameObject;
		initPos = transform.position;
		// Bob bounds are the start height plus and minus animateOffsetY. For example, y = 5 with
		// an offset of 0.5 gives 5.5 and 4.5.
		animatePosUp = new Vector3(transform.position.x, transform.position.y + animateOffsetY, transform.position.z);
		animatePosDown = new Vector3(transform.position.x, transform.position.y - animateOffsetY, transform.position.z);
	}

	// Update is called once per frame
	void Update()
	{
		if(!solve)
		{	
			if(animateUp)
			{
				// Velocity is rewritten every frame and only flips after a bound is crossed, so
				// the leg overshoots each bound by up to one frame's travel.
				rigidbody.velocity = Vector3.up * animateSpeed;
			}
			else
			{
				rigidbody.velocity = Vector3.down * animateSpeed;
			}
			
			if(animateUp)
			{
				if(transform.position.y > animatePosUp.y)
				{
					animateUp = false;
				}
			}
			else
			{
				if(transform.position.y < animatePosDown.y)
				{
					animateUp = true;
				}
			}
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(!solve && other.CompareTag("Bullet"))
		{
			// The bullet is removed on right and wrong hits alike. CheckId also advances or resets
			// the puzzle's counter, and it returns false while the puzzle is inactive, so such a
			// hit counts as wrong.
			other.GetComponent<Bullet>().DestroyBullet(0.5f);
			// check ordering
			if(parent.GetComponent<OctopusPuzzle>().CheckId(id))
			{
				// correct id
				collider.enabled = false;
				// Setting solve and turning off the collider keep later bullets from reaching
				// CheckId again.
				solve = true;
				isDead = true;
				rigidbody.velocity = Vector3.zero;
				
				if ((parent != null) && (parent.GetComponent<SoundOctopusPuzzle>() != null)){
					parent.GetComponent<SoundOctopusPuzzle>().PlaySfxHit();
				}
			}
			else
			{
				// wrong id
				isBeingAttacked = true;
				
				if ((parent != null) && (parent.GetComponent<SoundOctopusPuzzle>() != null)){
					parent.GetComponent<SoundOctopusPuzzle>().PlaySfxFail();
				}
			}
			
		}
	}

	/// <summary>
	/// Only solved legs move back; legs that were never hit keep bobbing where they are.
	/// </summary>
	public void Reset()
	{
		if(solve)
		{
			// A random return time per leg, for example between 0.5 and 1 second, so the legs
			// settle at different moments. iTween calls ResetComplete by name when the move ends.
			resetDuration = Random.Range(resetDurationMin, resetDurationMax);
			iTween.MoveTo(gameObject, 
					iTween.Hash("position", initPos, "time", resetDuration,
						"oncomplete", "ResetComplete"));
		}
	}
	private void ResetComplete()
	{
		// Turning the collider back on is what lets bullets reach this leg again.
		isAppear = true;
		solve = false;
		collider.enabled = true;
	}

}
