/*
 * Handles an arrow after it is fired: it is destroyed once no camera renders it, stopped and faded
 * on ground, halted by enemy bullets, and made to ignore other arrows and player objects. Other
 * scripts can shorten its life, fade it out, or mark it poisoned or stunned.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
	public enum ArrowType{
		NORMAL,
		NORMAL_STRONG
	};
	public ArrowType arrowType;
	public int damage = 1;
	[HideInInspector]
	public int goThroughCount;
	public int maxPowershotGoThrough = 4;

	public float maxlifetime = 1f;
	/// <summary>
	/// Stays at 1 s, so ground hits and DeathFade fade over 0.5 s and destroy after 1 s.
	/// </summary>
	float deathTimer = 1f;
	// for poison, stun, shock and etc
	public bool isPoisonActive;
	public bool isStunActive;
	Color ArrowColor;

	// Reference
	GameObject GroundHitSFX;

	// Use this for initialization
	void Start () 
	{
		GroundHitSFX = GameObject.Find ("SoundWorld");
	}
	
	// Update is called once per frame
	void Update () 
	{
		// isVisible is false when no camera draws the arrow, including the editor scene view, so
		// an arrow that leaves the screen is removed on that frame.
		if(!this.gameObject.renderer.isVisible)
			Destroy(gameObject);
	}

	void OnTriggerEnter(Collider other) 
	{
		if(other.CompareTag("Ground")) {
			if(GroundHitSFX)
				GroundHitSFX.GetComponent<SoundEnvironment>().PlayArrowHitWall();

			this.gameObject.rigidbody.velocity = Vector3.zero;
			iTween.FadeTo(this.gameObject, 0f, deathTimer-0.5f);
			// Disabling the collider stops further trigger events while the arrow lies fading on
			// the ground.
			this.collider.enabled = false;
			Destroy(gameObject, deathTimer);
		}
		if(other.CompareTag("Bullet") || other.CompareTag("PlayerObjects")) {
			// IgnoreCollision only affects this pair of colliders, so the arrow keeps hitting
			// everything else.
			Physics.IgnoreCollision(this.collider, other.collider);
		}
		// Matched by object name rather than tag; the arrow and the shard are both removed at
		// once.
		if(other.gameObject.name == "shard") {
			Destroy(this.gameObject);
			Destroy(other.gameObject);
		}

		if(other.CompareTag("EnemyBullet")) {
			this.gameObject.rigidbody.velocity = Vector3.zero;
			DestroyBullet(0.5f);
		}
	}

	public void SetDie(float lifetime) 
	{
		Destroy(gameObject, lifetime);
	}
	
	public void DeathFade() 
	{
		iTween.FadeTo (this.gameObject, 0f, deathTimer-0.5f);
		Destroy(gameObject, deathTimer);
	}

	/// <summary>
	/// Collision and motion stop at once, then fade and destroy share the same delay, so with the
	/// default 0.5 s the arrow is gone half a second later.
	/// </summary>
	public void DestroyBullet(float delay=0.5f) {
		this.collider.enabled = false;
		this.gameObject.rigidbody.velocity = Vector3.zero;
		iTween.FadeTo (this.gameObject.gameObject, 0, delay);
		Destroy (this.gameObject, delay);
	}

	/// <summary>
	/// Both effect setters paint the material opaque white; they differ only in which flag they
	/// set.
	/// </summary>
	public void ChangeToPoison() {
		this.ArrowColor.r = 1;
		this.ArrowColor.g = 1;
		this.ArrowColor.b =1;
		this.ArrowColor.a = 1;
		this.gameObject.renderer.material.color = this.ArrowColor;
		this.isPoisonActive = true;
	}

	public void ChangeToStun() {
		this.ArrowColor.r = 1;
		this.ArrowColor.g = 1;
		this.ArrowColor.b =1;
		this.ArrowColor.a = 1;
		this.gameObject.renderer.material.color = this.ArrowColor;
		this.isStunActive = true;
	}
}
