/*
 * A one-shot orb. The first bullet that enters it shakes the main camera, plays a world-appear
 * sound, fades the orb out over 1 second, destroys it after 1.5 seconds, and removes the bullet.
 */
using UnityEngine;

public class OrbTrigger : MonoBehaviour
{
	[HideInInspector]public bool isActive;
	private GameObject CaveAppearSFX;

	// Use this for initialization
	void Start ()
	{
		CaveAppearSFX = GameObject.Find("SoundWorld");
		if(gameObject.tag == "EnemyOrb")
		{
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	public void setTrigger()
	{
		if(CaveAppearSFX)
		{
			CaveAppearSFX.GetComponent<SoundEnvironment>().PlayWorldAppearSFX();
		}
		// This is set before the fade, so bullets that arrive during the 1.5 s delay are ignored.
		isActive = true;
		iTween.FadeTo(gameObject,0,1);
		Destroy(gameObject,1.5f);
	}
	void OnTriggerEnter(Collider other)
	{
		if(!isActive && other.CompareTag("Bullet"))
		{
			GameObject MainCamera = GameObject.Find("MainCamera");
			if(MainCamera)
			{
				MainCamera.GetComponent<SmoothCamera2D>().CameraShake(0.05f,0.05f,0,0.4f,0,false);
			}
			setTrigger();
			other.GetComponent<Bullet>().DestroyBullet(0.5f);
		}
	}
}
