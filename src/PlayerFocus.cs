using UnityEngine;
using System.Collections;

/// <summary>
/// The point the camera follows: the player's position plus offset, every frame, unless Animate
/// hands the focus to a script, which then moves it itself.
/// </summary>
public class PlayerFocus : MonoBehaviour {
	
	public Vector3 offset = Vector3.zero;
	
	private Vector3 startOffset;
	private GameObject player;
	private bool animate;
	
	public bool Animate {
		get {
			return animate;
		}
		set {
			animate = value;
		}
	}
	
	void Start () {
		startOffset = offset;
		player = GameObject.Find("Player");
		ResetPosition();
	}
	
	// The player moves in Update, so the focus follows it afterwards.
	void LateUpdate () {
		if(!animate) {
			ResetPosition();
		}
	}
	
	public void ResetOffset() {
		offset = startOffset;
	}
	
	public void ResetPosition() {
		if(player != null) {
			transform.position = player.transform.position + offset;
		}
	}
	
	/// <summary>
	/// Holds the focus still for the duration of a scripted walk, then follows the player again.
	/// </summary>
	public IEnumerator AnimateWalk(float duration) {
		animate = true;
		yield return new WaitForSeconds(duration);
		animate = false;
	}
	
	/// <summary>
	/// Takes the focus from the player and moves it by amount over time seconds; when it arrives,
	/// callback is sent to target. The focus stays there until Animate is cleared.
	/// </summary>
	public void MoveByCode(Vector3 amount, float time, GameObject target, string callback) {
		animate = true;
		iTween.MoveBy(gameObject, iTween.Hash("amount", amount, "time", time, "easetype", iTween.EaseType.easeInOutQuad,
			"oncomplete", callback, "oncompletetarget", target));
	}
}
