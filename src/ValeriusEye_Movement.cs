/*
 * Shows an eye object once. It starts invisible, and on the first GiveEye call it jumps to the
 * player, fades in, flies back to its start and fades out.
 */
using UnityEngine;

public class ValeriusEye_Movement : MonoBehaviour 
{
	bool giveEye = false;
	Vector3 initPos;
	
	// Use this for initialization
	void Start () 
	{	
		initPos = transform.position;
		
		iTween.FadeTo(gameObject, 0.0f, 0.0f);
	}
	
	public void GiveEye(float eyeAnimationDuration)
	{
		if(!giveEye)
		{
			GameObject player = GameObject.Find("Player");
		
			transform.position = player.transform.position;
			
			iTween.FadeTo(gameObject, 1.0f, 0.2f);
		
			iTween.FadeTo(gameObject, 
						iTween.Hash("alpha", 0.0f, 
									"time", 1.0f,
									"delay", eyeAnimationDuration));
		
			// Movement ends half a second before the fade-out starts; for example, a duration of 2
			// moves it for 1.5 seconds.
			iTween.MoveTo(gameObject, initPos, eyeAnimationDuration - 0.5f);
		
			giveEye = true;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{	
	}
}
