/*
 * When a "Bullet"-tagged collider enters, destroys the bullet and starts an iTween ScaleBy; Update
 * then destroys the stone once its x scale falls below 0.01.
 */
using UnityEngine;

public class Stone : MonoBehaviour {
	
	private bool b_scale;
	/// <summary>
	/// With the default zero amount, the stone shrinks away and is destroyed; an amount of 0.5
	/// starting from x 1 stops at 0.5, so the stone remains.
	/// </summary>
	public Vector3 scale = Vector3.zero;
	public float time = 1.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if(b_scale)
		{
			if(transform.localScale.x < 0.01f)
				Destroy(gameObject);
		}
	}


	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Bullet"))
		{
			Destroy(other.gameObject);
			iTween.ScaleBy(gameObject, iTween.Hash("amount", scale, "time", time));
			b_scale = true;
		}
	}

}
