/*
 * Spawns a crystal and launches it along the object's up direction. While attack is set, Update
 * starts a one-second move of two units against up, and its completion calls moveback. moveback
 * moves the object back, calls Attack and clears the flag. Attack instantiates the crystal, and
 * Attack2 fires it after a one-second wait.
 */
using UnityEngine;
using System.Collections;

public class CrystalShooterCorner : MonoBehaviour {

	public GameObject			crystal;
	public bool					attack;

	public Vector3				startOffset = Vector3.zero;
	public float				shootAmount = 1.0f;
	public float				shootDuration = 1.0f;
	public float				crystalLifetime = 1.0f;
	public float				crystalDeathDuration = 0.5f;
	
	GameObject					instance;

	public bool					appear;
	public bool					disappear;
	CrystalShooterSound			soundScript;
		
	void Start() {
		// Falls back to the "Crystal" resource when no prefab is assigned in the inspector.
		if (crystal == null) {
			crystal = Resources.Load("Crystal") as GameObject;
		}
		
		soundScript = GetComponent<CrystalShooterSound>();
	}


	void moveback() {
		// Reverses the two-unit move started in Update and fires while it runs.
		iTween.MoveBy(gameObject, iTween.Hash("amount", transform.InverseTransformDirection(transform.up) * 2, "time", 1.0f));
		Attack();
		
		attack = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (attack) {
			iTween.MoveBy(gameObject, iTween.Hash("amount", transform.InverseTransformDirection(transform.up) * -2, "time", 1.0f, "oncomplete", "moveback"));
		}
	}
	
	IEnumerator Attack2() {
		yield return new WaitForSeconds(1.0f);
		
		// instance holds only the most recently spawned crystal, so this launches whichever one
		// Attack created last.
		if (instance != null) {
			if (soundScript != null) {
				soundScript.PlayShootSfx();
			}
			iTween.MoveBy(instance, transform.InverseTransformDirection(transform.up) * shootAmount, shootDuration);
			// The crystal's removal starts from this component, with shootDuration as its delay
			// and crystalDeathDuration as its fade.
			StartCoroutine(instance.GetComponent<Crystal>().DestroyCrystal(shootDuration, crystalDeathDuration));
		}
	}
	
	public void Attack() {
		// No crystal is spawned while appear is set.
		if (!appear) {
			
			if (crystal != null) {
				instance = Instantiate(crystal, transform.position + startOffset, transform.localRotation) as GameObject;
				StartCoroutine(Attack2());
			}
		}
	}

}
