/*
 * Runs a shooting sweep that spits a burst of crystals while sliding the shooter to
 * targetPosition, then slides back. Start records the home position and, with attackOnTimer,
 * schedules the first sweep. The attack and reset flags are consumed once in Update and lead to
 * AttackState and ResetState. ShootState fires maxShots crystals spread over the sweep, and its
 * move calls ResetState on completion. OnResetComplete re-arms the timer, so a timed shower
 * repeats attack and reset indefinitely.
 */
using UnityEngine;
using System.Collections;

public class CrystalShooterShower : MonoBehaviour {

	public GameObject			crystal;
	public bool					attack;
	public bool					reset;
	
	public Vector3				targetPosition = Vector3.zero;
	public Vector3				shootOffset = new Vector3(0,0,1);
	
	public float				attackDuration = 1.0f;
	public float				resetDuration = 1.0f;
	public int					maxShots = 4;
	public float				shootRate = 0.5f;
	public float				shootAmount = 25;
	public float				shootDuration = 1.0f;
	public float				crystalDeathDuration = 0.5f;
	
	GameObject					instance;
		
	/// <summary>
	/// Shots fired in the current sweep.
	/// </summary>
	int							shootCount;
	/// <summary>
	/// Time accumulated since the last shot.
	/// </summary>
	float						shootTimer;

	public bool					appear;
	public bool					disappear;
	public bool					attackOnTimer;
	public float				attackTimer = 1.0f;
	/// <summary>
	/// Home position captured in Start, which is the destination of every reset.
	/// </summary>
	Vector3						initPosition = Vector3.zero;

	CrystalShooterSound			soundScript;

	// Use this for initialization
	void Start () {
		soundScript = GetComponent<CrystalShooterSound>();
		
		initPosition = transform.position;
		
		if (crystal == null) {
			crystal = Resources.Load("Crystal") as GameObject;
		}

		if (attackOnTimer) {
			StartCoroutine("DelayAttack");
		}
	}
	
	// Update is called once per frame
	void Update () {
		// This overrides any inspector value every frame. With attackDuration 1 and maxShots 4,
		// shootRate is 0.25, so shots spread across the sweep. If maxShots is 0, float division
		// gives infinity rather than an exception.
		shootRate = attackDuration / maxShots;
		
		if (attack) {
			attack = false;
			AttackState();
		}
		
		if (reset) {
			reset = false;
			ResetState();
		}
	}
	
	public void DestroyShooter() {
		// Stops this object's iTween motions before the object is destroyed.
		iTween.Stop(gameObject);
		Destroy(gameObject);
	}
	
	void AttackState() {
		appear = true;
		// Started by name so that StopCoroutine("ShootState") in ResetState can stop it; Unity's
		// string overload only stops string-started coroutines.
		StartCoroutine("ShootState");
	}
	
	void ResetState() {
		StopCoroutine("ShootState");
		
		appear = false;
		disappear = true;
		iTween.MoveTo(gameObject, 
			iTween.Hash(
				"position", initPosition, 
				"time", resetDuration, 
				"easetype", iTween.EaseType.linear, 
				"oncomplete", "OnResetComplete"
			)
		);
		
		// This clears every crystal marked FromShower in the scene, not only this shower's, with
		// zero delay.
		GameObject[] gos = GameObject.FindGameObjectsWithTag("Enemy");
		
		foreach (GameObject go in gos) {
			if (go != null && go.GetComponent<Crystal>() != null && go.GetComponent<Crystal>().FromShower) {
				StartCoroutine(go.GetComponent<Crystal>().DestroyCrystal(0, crystalDeathDuration));
			}
		}

	}

	IEnumerator ShootState() {
		shootCount = 0;
		shootTimer = 0;
		
		// There is a one-second pause before the first shot.
		yield return new WaitForSeconds(1);
		
		if (crystal != null) {
			instance = Instantiate(crystal, transform.position + shootOffset, transform.localRotation) as GameObject;
			iTween.MoveTo(gameObject, 
				iTween.Hash(
					"position", targetPosition, 
					"time", attackDuration, 
					"easetype", iTween.EaseType.linear, 
					"oncomplete", "ResetState"
				)
			);
			// The mark lets ResetState find this crystal later by tag and component.
			instance.GetComponent<Crystal>().FromShower = true;
		}

		if (instance != null) {
			if (soundScript != null) {
				soundScript.PlayShootSfx();
			}
			iTween.MoveBy(instance, transform.InverseTransformDirection(transform.up) * shootAmount, shootDuration);
		}
		
		shootCount ++;

		// This waits frame by frame, and a shot fires on the first frame where shootTimer exceeds
		// shootRate. The spacing is therefore slightly longer than shootRate, and the reset move
		// can begin before all shots are out.
		while(shootCount < maxShots) {
			if (shootTimer > shootRate) {
				if (crystal != null) {
					instance = Instantiate(crystal, transform.position + shootOffset, transform.localRotation) as GameObject;
					instance.GetComponent<Crystal>().FromShower = true;
				}
				
				if (instance != null) {
					if (soundScript != null) {
						soundScript.PlayShootSfx();
					}
					iTween.MoveBy(instance, transform.InverseTransformDirection(transform.up) * shootAmount, shootDuration);
				}
				
				shootTimer = 0;
				shootCount ++;
			}
			else {
				shootTimer += Time.deltaTime;
			}
				
			yield return null;
		}
	}

	void OnResetComplete() {
		// This restarts the timed cycle only for timer-driven showers.
		if (attackOnTimer) {
			StartCoroutine("DelayAttack");
		}
	}

	IEnumerator DelayAttack() {
		yield return new WaitForSeconds(attackTimer);
		AttackState();
	}
}
