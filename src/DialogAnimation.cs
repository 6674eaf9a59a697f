using UnityEngine;

public class DialogAnimation : MonoBehaviour {
	Vector3 target;
	public float MoveAmount = 5f;
	public float fadeLength = 1f;

	// Use this for initialization
	void Start () 
	{
		// The target is fixed at start, so moving the object later does not change where the text
		// goes.
		target = new Vector3(transform.position.x, transform.position.y + MoveAmount, transform.position.z);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void MoveText() {
		iTween.MoveTo(this.gameObject, target, fadeLength);
	}
}
