using UnityEngine;

public class deathTimer : MonoBehaviour 
{
	public float deathTime = 4f;
		
	// Use this for initialization
	void Start ()
	{
		// Inspector values replace the default, but changes made after Start are ignored.
		Destroy(gameObject, deathTime);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
