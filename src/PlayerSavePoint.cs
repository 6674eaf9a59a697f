using UnityEngine;
using System.Collections;

/// <summary>
/// Keeps the position of the last save point the hero touched and brings the hero back there
/// behind the "FadeScreen" after a death. Until a save point is touched, the start position is the
/// save position.
/// </summary>
public class PlayerSavePoint : MonoBehaviour {
	
	private const int MAX_HEALTH = 10;
	
	private float fadeDuration = 1.0f;
	
	private Vector3 curSavePos;
	private bool boatSaveActivate;
	private bool fadingToSavePoint;
	private bool fadingToMainMenu;
	
	public Vector3 CurSavePos {
		get {
			return curSavePos;
		}
	}
	
	/// <summary>
	/// True when the last save was made while a boat was carrying the hero, so the boat comes back
	/// at the save position too.
	/// </summary>
	public bool BoatSaveActivate {
		get {
			return boatSaveActivate;
		}
	}
	
	void Start () {
		curSavePos = transform.position;
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.GetComponent<SavePoint_Collider>() != null) {
			curSavePos = new Vector3(other.transform.position.x, other.transform.position.y, transform.position.z);
			boatSaveActivate = false;
			foreach(BoatPlatform boat in FindObjectsOfType(typeof(BoatPlatform))) {
				if(boat.Activate) {
					boatSaveActivate = true;
				}
			}
			if(GetComponent<SoundPlayer>() != null) {
				GetComponent<SoundPlayer>().PlaySFXSavePoint();
			}
		}
	}
	
	/// <summary>
	/// Fades out, puts the hero at the save position with full health, clears Dead and fades back
	/// in. A second call while one runs does nothing.
	/// </summary>
	public IEnumerator FadeToSavePoint() {
		if(fadingToSavePoint) {
			yield break;
		}
		fadingToSavePoint = true;
		
		GameObject fadeScreen = GameObject.Find("FadeScreen");
		if(fadeScreen != null) {
			iTween.FadeTo(fadeScreen, 1.0f, fadeDuration);
		}
		yield return new WaitForSeconds(fadeDuration);
		
		transform.position = curSavePos;
		PlayerProperties playerProperties = GetComponent<PlayerProperties>();
		if(playerProperties != null) {
			playerProperties.health = MAX_HEALTH;
			playerProperties.Dead = false;
		}
		if(GetComponent<SoundPlayer>() != null) {
			GetComponent<SoundPlayer>().PlaySFXRespawn();
		}
		fadingToSavePoint = false;
		
		if(fadeScreen != null) {
			iTween.FadeTo(fadeScreen, 0.0f, fadeDuration);
		}
		yield return new WaitForSeconds(fadeDuration);
	}
	
	/// <summary>
	/// Fades out over time seconds, then loads the level. A second call while one runs does
	/// nothing.
	/// </summary>
	public IEnumerator FadeToMainMenu(string level, float time) {
		if(fadingToMainMenu) {
			yield break;
		}
		fadingToMainMenu = true;
		
		GameObject fadeScreen = GameObject.Find("FadeScreen");
		if(fadeScreen != null) {
			iTween.FadeTo(fadeScreen, 1.0f, time);
		}
		yield return new WaitForSeconds(time);
		
		Application.LoadLevel(level);
	}
}
