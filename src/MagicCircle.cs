/*
 * Grows to scaleFinal over half a second, then each frame spins by rotAmount and sits at target
 * plus offset; SetCenter must supply target before the first Update.
 */
using UnityEngine;

public class MagicCircle : MonoBehaviour {

	public Vector3 rotAmount = new Vector3(0, 0, 1);
	
	[HideInInspector]
	public Transform target;
	Vector3 center;
	public Vector3 offset = Vector3.zero;
	
	public Vector3 scaleFinal = Vector3.zero;
	// Use this for initialization
	
	void Start () {
		
		iTween.ScaleTo(this.gameObject, scaleFinal, 0.5f);
	}
	
	// Update is called once per frame
	void Update () {
		
		iTween.RotateAdd (this.gameObject, rotAmount, 0);
		
		center = target.position + offset;
		transform.position = center;
				
	}
	
	public void SetCenter(Transform newTarget){
		target = newTarget;	
	}
	
}
