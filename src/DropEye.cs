using UnityEngine;

public class DropEye : MonoBehaviour {

	public GameObject eye;
	
	// Use this for initialization
	void Start () 
	{
		// A zero-duration fade hides the eye at once. dropEye fades it back in and lets gravity
		// pull it.
		iTween.FadeTo(eye.gameObject, 0.0f, 0.0f);
	}
	
	
	void summonEye()
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void dropEye()
	{
		if(eye)
		{
			eye.transform.position = gameObject.transform.position;	
			iTween.FadeTo(eye.gameObject, 1.0f, 1.0f);
			eye.gameObject.rigidbody.useGravity = true;
		}
	}
}
