/*
 * Tweens skeleton.A with iTween on key presses: F runs it from its current value to 0 and G runs
 * it to 1, each over fadeDuration seconds.
 */
using UnityEngine;

public class EnemySpineFade : MonoBehaviour {

	private SkeletonAnimation skeletonAnimation;
	public float fadeDuration = 1;

	// Use this for initialization
	void Start () {
		skeletonAnimation = this.GetComponent<SkeletonAnimation>();
	}
	
	// Update is called once per frame
	void Update () {
	
		if (Input.GetKeyDown (KeyCode.F))
	 	{
			iTween.ValueTo(gameObject, iTween.Hash( "from", skeletonAnimation.skeleton.A, "to", 0.0f, "onupdate", "UpdateFromValue", "time", fadeDuration));
		}

		if (Input.GetKeyDown (KeyCode.G))
	 	{
			iTween.ValueTo(gameObject, iTween.Hash( "from", skeletonAnimation.skeleton.A, "to", 1.0f, "onupdate", "UpdateFromValue", "time", fadeDuration));
		}
	}

	/// <summary>
	/// iTween calls this by name on each tween step through the onupdate entry and passes the
	/// interpolated value.
	/// </summary>
	private void UpdateFromValue(float newValue) {
		
		skeletonAnimation.skeleton.A = newValue;
	}
}
