using UnityEngine;

public class MagicSymbol : MonoBehaviour {

	
	[HideInInspector]
	public Transform target;
	Vector3 center;
	public Vector3 offset = Vector3.zero;
	
	public Vector3 scaleFinal = Vector3.zero;
	// Use this for initialization
	
	void Start () {
		
		// Same scale-in as the circle, but this one follows the target without spinning.
		iTween.ScaleTo(this.gameObject, scaleFinal, 0.5f);
	}
	
	// Update is called once per frame
	void Update () {
		
		center = target.position + offset;
		transform.position = center;
				
	}
	
	public void SetCenter(Transform newTarget){
		target = newTarget;	
	}
	
}
