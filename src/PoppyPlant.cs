using UnityEngine;

/// <summary>
/// Plant that moves to targetPosition once when first hit by a bullet.
/// </summary>
public class PoppyPlant : MonoBehaviour {
	public Vector3 targetPosition = Vector3.zero;
	public float moveDuration = 1.0f;
	bool activate;
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other) {
		if(!activate && other.CompareTag("Bullet"))
		{
			// The bullet is removed half a second after the hit.
			other.GetComponent<Bullet>().DestroyBullet(0.5f);
			
			iTween.MoveTo(gameObject, targetPosition, moveDuration);
			
			// Later bullets pass by; the plant activates once only.
			activate = true;
		}
	}
}
