/*
 * Runs one enemy's health, death, fade in and out, knockback and weakpoint setup. Start loads the
 * effect and orb prefabs from Resources, optionally turns off colliders, then calls ResetState.
 * ResetState records the starting health, passes enemyType to the Weakpoint children, and shows or
 * hides the enemy, its EnemyOrb eye and its weakpoints according to appearOnStart. Hits arrive
 * through deductHealth; at zero health it spawns effects, stops collision and movement, can drop
 * health orbs, and ends in DestroySelf. Appear and Disappear are guarded by isAppear, so each only
 * runs from the opposite state.
 */
using UnityEngine;

public class EnemyGhost : MonoBehaviour {

	public bool mover = false;
	public bool appearOnStart = true;
	public bool dropHealth = false;
	public bool isBoss = false;
	public bool deactivateEyeOnStart = false;
	public bool activateEye = false;
	public bool weakpointDestroy = false;
	public bool isWallFlesh = false;

	public enum EnemyType {
		BASIC,
		SWITCH_COLOR,
		SEQUENCE,
		MUNCH
	}

	public EnemyType enemyType = EnemyType.BASIC;

	public int health = 1;
	public float appearDuration = 1f;
	public float fadeDuration = 1f;
	public float knockbackDuration = 0.25f;
	public Vector3 knockbackAmount = new Vector3(0.5f, 0f, 0f);
	public bool canKnockBack = true;

	public int numHealthDrop = 1;
	public float healthDropForceMax = 60f;
	public float healthDropForceMin = 50f;
	public float StunDuration = 50f;
	
	private int initHealth;
	private GameObject orbHealthDrop;
	private GameObject orbBurst;
	private GameObject blue_glow;

	public float deathTimer = 0.05f;

	[HideInInspector]
	public bool isDead = false;

	/// <summary>
	/// Set only by deductHealth: true while health is still above zero after a hit, false once it
	/// reaches zero.
	/// </summary>
	[HideInInspector]
	public bool isBeingAttacked;
	
	public float AlphaValue = 1f;
	
	private GameObject blue_glow_Follower;

	private EnemyHangerMovement hangerHandler;
	private EnemyAnimationScript enemyAnimationScript;
	private StonerAnimationScript stonerAnimationScript;

	public Vector3 dieParticleOffset;
	public float dieParticleSize = 1f;
	private GameObject enemyDie;
	private GameObject hurt_enemy;

	[HideInInspector]
	public bool isAppear = true;

	private GameObject cameraShake;

	// Use this for initialization
	void Start() {
		cameraShake = GameObject.Find("MainCamera");
		hangerHandler = GetComponent<EnemyHangerMovement>();
		enemyAnimationScript = GetComponent<EnemyAnimationScript>();
		stonerAnimationScript = GetComponent<StonerAnimationScript>();
		
		orbHealthDrop = Resources.Load("Health_Orb") as GameObject;
		orbBurst = Resources.Load("blue_burst") as GameObject;
		blue_glow = Resources.Load("blue_glow_enemy") as GameObject;

		hurt_enemy = Resources.Load("hurt_enemy") as GameObject;

		// GetComponentsInChildren also returns this object's own Transform, so the loop checks the
		// root as well as its descendants for the Weakpoint tag.
		if(deactivateEyeOnStart)
		{
			collider.enabled = false;
			Transform[] children = gameObject.transform.GetComponentsInChildren<Transform>();
			foreach(Transform child in children)
			{
				if(child.CompareTag("Weakpoint")) {
					child.collider.enabled = false;
				}
			}
		}

		ResetState();
	}
	
	// Update is called once per frame
	void Update() {
		// This is a one-shot request that retries every frame until an EnemyOrb child exists. Once
		// the child is found, the eye is activated, this collider is turned on and the flag is
		// cleared.
		if(activateEye)
		{
			Transform eyeChild = gameObject.transform.FindChild("EnemyOrb");
			if(eyeChild) {
				eyeChild.gameObject.GetComponent<EnemyOrb>().setIsActive(true);
				activateEye = false;
				collider.enabled = true;
			}
		}

		// The flag is cleared once the child is found, even when it has no EnemyOrb component. If
		// the child is missing, the flag stays set and this check repeats every frame.
		if(deactivateEyeOnStart)
		{
			Transform eyeChild = gameObject.transform.FindChild("EnemyOrb");
			if(eyeChild) {
				if(eyeChild.gameObject.GetComponent<EnemyOrb>() != null) {
					eyeChild.gameObject.GetComponent<EnemyOrb>().setIsActive(false);
				}
				deactivateEyeOnStart = false;
			}
		}
	}

	/// <summary>
	/// Ground contact keeps the horizontal x velocity, zeroes y and z, and turns gravity off, so
	/// the enemy stays at that height.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		if(other.CompareTag("Ground")) {
			rigidbody.velocity = new Vector3(rigidbody.velocity.x, 0f, 0f);
			rigidbody.useGravity = false;
		}

		// Both branches stop further collisions between this bullet's collider and the enemy's
		// collider. A stun bullet also triggers StunEffect. The Bullet component is read without a
		// null check.
		if (other.CompareTag("Bullet"))
		{
			if(collider != null)
			{
				if(collider.enabled)
				{
					if (other.GetComponent<Bullet>().isStunActive == false)
					{
						if (other.collider.enabled)
						{
							Physics.IgnoreCollision(other.collider, collider);

						}
					}
					else {
						if(other.collider.enabled)
						{
							Physics.IgnoreCollision(other.collider, collider);
							gameObject.GetComponent<MuhsroomEffect>().StunEffect();

						}
					}

				}
			}
		}
		if(other.gameObject.CompareTag("Player")) {
			
			Transform eyeChild = gameObject.transform.FindChild("EnemyOrb");
			if(eyeChild) {
				if(eyeChild.gameObject.GetComponent<EnemyOrb>().IsActive()) {
					if(gameObject.GetComponent<EnemyAnimationScript>() == null) {
					}
				}
			}
		}


	}
	/// <summary>
	/// Example: health 3 with amount 1 gives 2 and isBeingAttacked true. Health 1 with amount 2
	/// gives -1, which is clamped to 0 and takes the death path below.
	/// </summary>
	public void deductHealth(int amount) {
		if(cameraShake)
		{
			cameraShake.GetComponent<SmoothCamera2D>().CameraShake(0.1f, 0.1f, 0f, 0.1f, 0f, false);
		}
		health -= amount;
		if (health > 0)
		{
			isBeingAttacked = true;
		}
		else
		{
			isBeingAttacked = false;
		}
		if(GetComponent<SoundEnemy>() != null)
		{
			GetComponent<SoundEnemy>().PlaySoundEnemyIsHurt();
		}
		if(health <= 0) {
			health = 0;

			// The death particle spawns at transform.position plus dieParticleOffset, and its
			// scale is multiplied by dieParticleSize.
			if(hurt_enemy)
			{
				enemyDie = Instantiate(hurt_enemy, dieParticleOffset + transform.position, Quaternion.identity) as GameObject;
				enemyDie.gameObject.transform.localScale *= dieParticleSize;
			}

			if(collider != null) {
				collider.enabled = false;
			}
			if(rigidbody) {
				rigidbody.velocity = Vector3.zero;
			}

			// Clearing the tag means CompareTag checks for the enemy's old tag no longer match
			// this object.
			tag = "Untagged";

			if(GetComponent<SoundEnemy>() != null)
			{
				GetComponent<SoundEnemy>().PlaySoundEnemyDied();
			}
			if(GetComponent<SoundEnemy>() != null)
			{
				GetComponent<SoundEnemy>().PlaySoundEnemyDied();
			}
			if(mover && GetComponent<EnemyGroundMover>() != null) {
				GetComponent<EnemyGroundMover>().SetState(EnemyGroundMover.EnemyState.moveStop);
			}

			CharacterController charCon = GetComponent<CharacterController>();
			if(charCon) {
				Destroy(charCon);
			}

			Transform eyeChild = gameObject.transform.FindChild("EnemyOrb");
			// The burst sits half the object's y scale below its position. For example, y 4 with
			// scale y 2 puts the burst at y 3.
			Vector3 orbBurstPosition = transform.position;
			orbBurstPosition.y -= (transform.localScale.y / 2f);
			Instantiate(orbBurst, orbBurstPosition, Quaternion.identity);

			if(eyeChild != null) {
				// Health orbs drop only when an EnemyOrb child exists and dropHealth is set. They
				// spawn at the eye's x and y with z forced to 0. Each orb gets its own upward
				// force drawn between healthDropForceMin and healthDropForceMax (50 to 60 by
				// default), and its isActive is set to false.
				Vector3 healthOrbOffset = eyeChild.position;
				healthOrbOffset = new Vector3(healthOrbOffset.x, healthOrbOffset.y, 0f);
				if(dropHealth) {
					for(int i = 0; i < numHealthDrop; i++) {
						GameObject orbHealth = Instantiate(orbHealthDrop, healthOrbOffset, Quaternion.identity) as GameObject;
						orbHealth.rigidbody.useGravity = true;
						finalHealthPush = Vector3.up;
						randForce = Random.Range(healthDropForceMin, healthDropForceMax);
						finalHealthPush *= randForce;
						orbHealth.rigidbody.AddForce(finalHealthPush);
						orbHealth.GetComponent<OrbHealthDrop>().isActive = false;
					}
				}
			}


			DestroySelf();
		}
	}

	/// <summary>
	/// Bosses are marked dead and lose their eye but are neither faded nor destroyed here. Any
	/// other enemy starts its fade and is destroyed after deathTimer seconds.
	/// </summary>
	public void DestroySelf() {
		Transform eyeChild = gameObject.transform.FindChild("EnemyOrb");
		isDead = true;

		if (rigidbody != null)
		{
			rigidbody.velocity = Vector3.zero;
		}

		if(hangerHandler) {
			hangerHandler.isDead = isDead;
		}

		if(eyeChild != null && eyeChild.gameObject != null) {
			Destroy(eyeChild.gameObject);
		}
		if(!isBoss) {
			Disappear();
			Destroy(gameObject, deathTimer);
		}
	}

	/// <summary>
	/// Restores the value captured in ResetState and restarts the weakpoint sequence at 1.
	/// </summary>
	public void ResetHealth() {
		health = initHealth;
		currentSequenceCount = 1;
	}

	private int currentSequenceCount = 1;
	/// <summary>
	/// Weakpoints must be hit in order 1, 2, 3 and so on. Example: current 1 and input 1 returns
	/// true and moves current to 2. If input 3 then arrives instead of 2, every weakpoint is
	/// reactivated and faded back in, the count returns to 1, health returns to initHealth, and the
	/// method returns false.
	/// </summary>
	public bool CheckWeakpointSequence(int sequenceCount) {
		if(sequenceCount == currentSequenceCount) {
			currentSequenceCount++;
			return true;
		}
		else {
			Transform[] children = gameObject.transform.GetComponentsInChildren<Transform>();
			foreach(Transform child in children)
			{
				if(child.CompareTag("Weakpoint")) {
					child.GetComponent<EnemyWeakpoint>().SetActivate(true);
					iTween.FadeTo(child.gameObject, 1f, 0.5f);
				}
			}
			currentSequenceCount = 1;
			health = initHealth;
		}
		return false;
	}

	/// <summary>
	/// When an animation script is present, a 0-to-1 ValueTo drives UpdateFromValue; otherwise
	/// FadeTo fades the object directly. isAppear is set as soon as the tween starts, not when it
	/// ends.
	/// </summary>
	public void Appear() {
		if(!isAppear) {
			if(cameraShake)
			{
				cameraShake.GetComponent<SmoothCamera2D>().CameraShake(0.05f, 0.05f, 0f, 0.4f, 0f, false);
			}
			if(enemyAnimationScript) {
				iTween.ValueTo(gameObject, iTween.Hash(
					"from", 0f,
					"to", 1f ,
					"onupdate", "UpdateFromValue",
					"time", appearDuration));
			}
			else if(stonerAnimationScript != null) {
				iTween.ValueTo(gameObject, iTween.Hash(
					"from", 0f,
					"to", 1f ,
					"onupdate", "UpdateFromValue",
					"time", appearDuration));
			}
			else {
				iTween.FadeTo(gameObject, 1f, appearDuration);
			}
			isAppear = true;
		}
	}
	/// <summary>
	/// Passes false to the eye's setIsActive; it does nothing if there is no EnemyOrb child.
	/// </summary>
	public void AppearEyes() {
		Transform eyeChild = gameObject.transform.FindChild("EnemyOrb");
		if(eyeChild) {
			eyeChild.gameObject.GetComponent<EnemyOrb>().setIsActive(false);
		}
	}
	public void AppearWeakpoints() {
		Transform[] children = transform.GetComponentsInChildren<Transform>();
		foreach(Transform child in children)
		{
			if(child.CompareTag("Weakpoint"))
			{
				child.GetComponent<EnemyWeakpoint>().AppearOnStart(true);
				child.GetComponent<EnemyWeakpoint>().SetActivate(true);
			}
		}
	}
	/// <summary>
	/// Mirrors Appear, tweening from 1 to 0 over fadeDuration, and clears isAppear at the start of
	/// the fade.
	/// </summary>
	public void Disappear() {
		if(isAppear) {
			if(enemyAnimationScript) {
				iTween.ValueTo(gameObject, iTween.Hash(
					"from", 1f,
					"to", 0f ,
					"onupdate", "UpdateFromValue",
					"time", fadeDuration));
			}
			else if(stonerAnimationScript != null) {
				iTween.ValueTo(gameObject, iTween.Hash(
					"from", 1f,
					"to", 0f ,
					"onupdate", "UpdateFromValue",
					"time", fadeDuration));
			}
			else {
				iTween.FadeTo(gameObject, 0f, fadeDuration);
			}
			isAppear = false;
		}
	}
	/// <summary>
	/// The second tween waits knockbackDuration before moving back by the same amount, so the net
	/// displacement is zero. With the defaults, the enemy moves 0.5 along x over 0.25 s, then
	/// returns over the next 0.25 s.
	/// </summary>
	public void Knockback(Vector3 dir) {
		if(dir.x < 0f)
		{
			iTween.MoveAdd(gameObject, -knockbackAmount, knockbackDuration);
			iTween.MoveAdd(gameObject, iTween.Hash("amount", knockbackAmount, "time", knockbackDuration, "delay", knockbackDuration));
		}
		else
		{
			iTween.MoveAdd(gameObject, knockbackAmount, knockbackDuration);
			iTween.MoveAdd(gameObject, iTween.Hash("amount", -knockbackAmount, "time", knockbackDuration, "delay", knockbackDuration));
		}
	}
	
	/// <summary>
	/// iTween calls this by name through the onupdate key, so renaming it breaks the fades. When
	/// both animation scripts exist, enemyAnimationScript takes precedence.
	/// </summary>
	void UpdateFromValue(float newValue)  {
		if(enemyAnimationScript != null) {
			if(enemyAnimationScript.skeletonAnimation) {
				enemyAnimationScript.skeletonAnimation.skeleton.A = newValue;
			}
		}
		
		else if(stonerAnimationScript != null) {
			if(stonerAnimationScript.skeletonAnimation) {
				stonerAnimationScript.skeletonAnimation.skeleton.A = newValue;
			}
		}
		
	}
	
	public void ResetState() {
		// Forcing isAppear to true makes the following Disappear actually start its fade-out, so
		// every reset begins from the hidden state.
		isAppear = true;
		Disappear();

		// Captures health as it stands at this call, so calling ResetState after damage records
		// the reduced value.
		initHealth = health;
		// The MUNCH type gets no SetType call. Only the BASIC branch checks that EnemyWeakpoint is
		// present.
		if(enemyType == EnemyType.BASIC) {
			Transform[] children = gameObject.transform.GetComponentsInChildren<Transform>();
			foreach(Transform child in children) {
				if(child.CompareTag("Weakpoint")) {
					if(child.GetComponent<EnemyWeakpoint>() != null) {
						child.GetComponent<EnemyWeakpoint>().SetType(enemyType);
					}
				}
			}
		}

		else if(enemyType == EnemyType.SWITCH_COLOR) {
			Transform[] children = gameObject.transform.GetComponentsInChildren<Transform>();
			foreach(Transform child in children)
			{
				if(child.CompareTag("Weakpoint")) {
					child.GetComponent<EnemyWeakpoint>().SetType(enemyType);
				}
			}
		}

		else if(enemyType == EnemyType.SEQUENCE) {
			Transform[] children = gameObject.transform.GetComponentsInChildren<Transform>();
			foreach(Transform child in children)
			{
				if(child.CompareTag("Weakpoint")) {
					child.GetComponent<EnemyWeakpoint>().SetType(enemyType);
				}
			}
		}
				
		if(appearOnStart) {
			// isAppear is false at this point after the earlier Disappear, so Appear starts a
			// fade-in from 0.
			Appear();
			isAppear = true;
			Transform eyeChild = gameObject.transform.FindChild("EnemyOrb");
			if(eyeChild) {
				eyeChild.gameObject.GetComponent<EnemyOrb>().setIsActive(false);
			}
			Transform[] children = gameObject.transform.GetComponentsInChildren<Transform>();
			foreach(Transform child in children)
			{
				if(child.CompareTag("Weakpoint"))
				{
					child.GetComponent<EnemyWeakpoint>().AppearOnStart(true);
					child.GetComponent<EnemyWeakpoint>().SetActivate(true);
					child.collider.enabled = true;
				}
			}
		}
		else {
			// This call changes nothing, because the earlier Disappear already cleared isAppear.
			Disappear();
			isAppear = false;
			Transform eyeChild = gameObject.transform.FindChild("EnemyOrb");
			if(eyeChild) {
				eyeChild.gameObject.GetComponent<EnemyOrb>().setIsActive(true);
			}
			Transform[] children = gameObject.transform.GetComponentsInChildren<Transform>();
			foreach(Transform child in children)
			{
				if(child.CompareTag("Weakpoint"))
				{
					child.GetComponent<EnemyWeakpoint>().AppearOnStart(false);
					child.collider.enabled = false;
				}
			}
		}

		// The flag stays set when there is no EnemyOrb child, and Update then keeps retrying.
		if(deactivateEyeOnStart) {

			Transform eyeChild = gameObject.transform.FindChild("EnemyOrb");
			if(eyeChild) {
				eyeChild.gameObject.GetComponent<EnemyOrb>().setIsActive(false);
				deactivateEyeOnStart = false;
			}
		}
	}

	/// <summary>
	/// Keeps the eye's active state and this collider in step; does nothing if there is no EnemyOrb
	/// child.
	/// </summary>
	public void SetActivateEye(bool activate = true)
	{
		Transform eyeChild = gameObject.transform.FindChild("EnemyOrb");
		if(eyeChild) {
			eyeChild.gameObject.GetComponent<EnemyOrb>().setIsActive(activate);
			collider.enabled = activate;
		}
	}
	
	/// <summary>
	/// Scratch values, rewritten for each orb in the health-drop loop.
	/// </summary>
	private float randForce = 1f;
	private Vector3 finalHealthPush = Vector3.zero;
}
