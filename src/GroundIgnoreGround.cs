using UnityEngine;

public class GroundIgnoreGround : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	void OnTriggerEnter (Collider other)
	{
		// Only colliders tagged Ground are ignored. Collision with every other tag stays
		// unchanged.
		if(other.CompareTag("Ground"))
		{
			Physics.IgnoreCollision(this.collider,other.collider);
		}
	}
}
