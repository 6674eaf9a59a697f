/*
 * Fades an eye ring in and out to mirror one ghost eye, acting only when the object is named
 * blueEyeRing (left eye) or redEyeRing (right eye). Once the animation_7 component raises that
 * side's activate flag, the ring fades in over 2 s. After that it fades out while the eye reports
 * isAppear and back in when the eye hides. Paired flags start each fade only on a state change
 * rather than every frame.
 */
using UnityEngine;

public class EyeRing : MonoBehaviour {
	
	private GameObject Animation_7;
	private GameObject leftEye;
	private GameObject rightEye;
	
	private bool activeLeftEye = false;
	private bool activeRightEye = false;
	
	private bool leftAppear = false;
	private bool leftDisAppear = false;
	private bool rightDisAppear = false;
	private bool rightAppear = false;
	
	// Use this for initialization
	void Start () {
	
		Animation_7 = GameObject.Find ("Animation_7");
		leftEye = GameObject.Find ("EnemyGhost_EyeLeft");
		rightEye = GameObject.Find ("EnemyGhost_EyeRight");
	}
	
	// Update is called once per frame
	void Update () {
	
		if(Animation_7)
		{
			// The activeLeftEye and activeRightEye latches make each activation happen only once,
			// even if animation_7 later clears its flag.
			if( (!activeLeftEye) && (Animation_7.GetComponent<animation_7>().activateLeftEyeRing)){
				activeLeftEye = true;
				if(gameObject.name == "blueEyeRing")
					iTween.FadeTo(gameObject, 1.0f, 2.0f);
			}
			if( (!activeRightEye) && (Animation_7.GetComponent<animation_7>().activateRightEyeRing)){
				activeRightEye = true;
				if(gameObject.name == "redEyeRing")
					iTween.FadeTo(gameObject, 1.0f, 2.0f);
			}
			if(activeLeftEye)
			{
				if(leftEye)
				{	
					if(gameObject.name == "blueEyeRing"){
					if(leftEye.GetComponent<EnemyGhost>().isAppear)
					{
						if(!leftAppear)
						{
							leftAppear = true;
							leftDisAppear=false;
							iTween.FadeTo(gameObject, 0.0f, 1.0f);
						}
					}
					else
					{
						if(!leftDisAppear)
						{
							leftDisAppear=true;
							leftAppear = false;
							iTween.FadeTo(gameObject, 1.0f, 1.0f);
						}
					}	
					}
				}
				else
				{
					// Once the eye object is gone, the ring fades out and destroys itself after 1
					// second.
					if(gameObject.name == "blueEyeRing"){
						iTween.FadeTo(gameObject, 0.0f, 1.0f);
						Destroy(gameObject, 1.0f);
					}
				}
			}
			
			if(activeRightEye)
			{
				if(rightEye)
				{	
					
					if(gameObject.name == "redEyeRing"){
						if(rightEye.GetComponent<EnemyGhost>().isAppear)
						{
							if(!rightAppear)
							{
								rightAppear = true;
								rightDisAppear=false;
								iTween.FadeTo(gameObject, 0.0f, 1.0f);
							}
						}
						else
						{
							if(!rightDisAppear)
							{
								rightDisAppear=true;
								rightAppear = false;
								iTween.FadeTo(gameObject, 1.0f, 1.0f);
							}
						}
					}
				}
				else
				{
					if(gameObject.name == "redEyeRing"){
						iTween.FadeTo(gameObject, 0.0f, 1.0f);
						Destroy(gameObject, 1.0f);
					}
				}
			}
		
		}
	}
}
