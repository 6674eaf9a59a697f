/*
 * Hides a platform until its child "Orb" reports activation. The platform then fades in and moves
 * to targetPosition over moveDuration. When the fade ends, the orb fades out and is destroyed
 * after one second.
 */
using UnityEngine;

public class PlatformShootable : MonoBehaviour {
		public Vector3 targetPosition = Vector3.zero;
		public float moveDuration = 1.0f;
		private bool isActive = false;
		private GameObject orb;
	// Use this for initialization
	void Start () {
		gameObject.renderer.material.color = new Color(1f, 1f, 1f, 0f);
		// The platform expects a child named "Orb" carrying OrbTrigger.
		Transform childTransform = transform.FindChild("Orb");
		orb = childTransform.gameObject;
	}
	
	// Update is called once per frame
	void Update () {
		if(!isActive)
		{
			if(orb.GetComponent<OrbTrigger>().isActive)
			{
				iTween.FadeTo(gameObject, iTween.Hash("alpha", 1f, "time", moveDuration, "oncomplete", "fadeChild"));
				iTween.MoveTo(gameObject, targetPosition, moveDuration);
				// Latching isActive ensures the fade and move start only once.
				isActive = true;
			}
		}
	}
	
	void fadeChild()
	{
		if (orb != null)
		{
			Destroy(orb.gameObject, 1.0f);
			// The fade and the Destroy delay both last one second, so the orb is removed as its
			// fade finishes.
			iTween.FadeTo(orb, 0, 1f);
		}
	}
}
