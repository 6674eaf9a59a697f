using UnityEngine;
using System.Collections;

/// <summary>
/// The hero's health, hits, death and cinematic mode. Health runs from 10 (five hearts of two) down
/// to 0; a hit opens a window of BeingAttackDuration seconds in which further damage is ignored.
/// </summary>
public class PlayerProperties : MonoBehaviour {
	
	public int health = MAX_HEALTH;
	public bool cinematicMode;
	
	private const int MAX_HEALTH = 10;
	// One orb gives back one heart.
	private const int HEALTH_DROP_VALUE = 2;
	
	private float beingAttackDuration = 1.0f;
	private bool beingAttack;
	private bool dead;
	private bool collectHealth;
	
	private PlayerAnimation playerAnimation;
	private PlayerShoot playerShoot;
	
	public int Health {
		get {
			return health;
		}
	}
	
	/// <summary>
	/// Writing cinematicMode directly only changes the value. The property also hands a change on:
	/// turning on resets the pose and clears any aim, turning off lets the animation follow input
	/// again.
	/// </summary>
	public bool CinematicMode {
		get {
			return cinematicMode;
		}
		set {
			if(cinematicMode == value) {
				return;
			}
			cinematicMode = value;
			if(cinematicMode) {
				if(playerAnimation != null) {
					playerAnimation.CinematicMode();
				}
				if(playerShoot != null) {
					playerShoot.CinematicMode();
				}
			}
			else {
				if(playerAnimation != null) {
					playerAnimation.UnRestrictMovement();
				}
			}
		}
	}
	
	/// <summary>
	/// Each death counts into Global.TotalPlayerDeath; the respawn clears it.
	/// </summary>
	public bool Dead {
		get {
			return dead;
		}
		set {
			if(value && !dead) {
				GameObject globalObject = GameObject.Find("Global");
				if(globalObject != null && globalObject.GetComponent<Global>() != null) {
					globalObject.GetComponent<Global>().TotalPlayerDeath++;
				}
			}
			dead = value;
		}
	}
	
	public bool BeingAttack {
		get {
			return beingAttack;
		}
	}
	
	public float BeingAttackDuration {
		get {
			return beingAttackDuration;
		}
	}
	
	public bool CollectHealth {
		get {
			return collectHealth;
		}
		set {
			collectHealth = value;
		}
	}
	
	void Awake () {
		playerAnimation = GetComponent<PlayerAnimation>();
		playerShoot = GetComponent<PlayerShoot>();
	}
	
	public void TakeDamage(int damage) {
		if(dead || beingAttack) {
			return;
		}
		health -= damage;
		if(health < 0) {
			health = 0;
		}
		StartCoroutine(BeingAttackWindow());
		if(health <= 0) {
			Die();
		}
	}
	
	public void Die() {
		if(dead) {
			return;
		}
		health = 0;
		Dead = true;
		PlayerSavePoint savePoint = GetComponent<PlayerSavePoint>();
		if(savePoint != null) {
			StartCoroutine(savePoint.FadeToSavePoint());
		}
	}
	
	/// <summary>
	/// A scripted walk is a cinematic: input and aiming stop, but the walk that PlayerAnimation has
	/// just started is kept, so the pose is not reset to idle as the CinematicMode setter would.
	/// </summary>
	public void StartAnimateWalkContinous() {
		if(!cinematicMode) {
			cinematicMode = true;
			if(playerShoot != null) {
				playerShoot.CinematicMode();
			}
		}
	}
	
	void OnTriggerEnter(Collider other) {
		if(!dead && other.CompareTag("HealthDrop") && other.GetComponent<OrbHealthDrop>() != null) {
			health += HEALTH_DROP_VALUE;
			if(health > MAX_HEALTH) {
				health = MAX_HEALTH;
			}
			collectHealth = true;
			other.GetComponent<OrbHealthDrop>().PlaceHealth();
		}
	}
	
	IEnumerator BeingAttackWindow() {
		beingAttack = true;
		yield return new WaitForSeconds(beingAttackDuration);
		beingAttack = false;
	}
}
