/*
 * A bullet target that turns the ThreePuzzleObject tiles under the same parent whose id equals
 * switchID, in the shiftLeft direction. A hit shakes the camera, removes the bullet, turns the
 * tiles and plays the cube puzzle sound. CoolDown dims the switch and turns off its collider for
 * the tile's switchDuration, so it can't be hit again until the turn has had time to finish.
 */
using UnityEngine;
using System.Collections;

public class ThreePuzzleSwitch : MonoBehaviour {
	
	public int switchID = 1;
	public bool shiftLeft = true;
	
	public float fadeAmount = 0.5f;
	/// <summary>
	/// Full alpha, restored when the cooldown ends.
	/// </summary>
	private const float OPACITY = 1f;
	
	private GameObject mainCamera;
	private GameObject SoundWorld;
	public float fadeTime = 0.5f;
	
	// Use this for initialization
	void Start () 
	{
		mainCamera = GameObject.Find("MainCamera");
		SoundWorld = GameObject.Find("SoundWorld");
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Bullet"))
		{
			// shake camera
			mainCamera.GetComponent<SmoothCamera2D>().CameraShake(0.1f,0.1f,0,0.6f,0,false);
			other.GetComponent<Bullet>().DestroyBullet(0.5f);
			
			// The search runs from the parent down through all descendants, this switch included.
			// Only the exact name "ThreePuzzleObject" is matched.
			Transform[] listParts = transform.parent.transform.GetComponentsInChildren<Transform>();
			
			foreach(Transform puzzlePart in listParts)
			{
				if(puzzlePart.name == "ThreePuzzleObject")
				{
					if(puzzlePart.GetComponent<ThreePuzzleObject>().id == switchID)
					{
						puzzlePart.GetComponent<ThreePuzzleObject>().Switch(shiftLeft);
						
						// If several tiles share the id, each starts its own cooldown.
						StartCoroutine(CoolDown(puzzlePart.GetComponent<ThreePuzzleObject>().switchDuration));
					}
				}
			}
			
			if(SoundWorld)
			{
				SoundWorld.GetComponent<SoundEnvironment>().PlayCubePuzzleSFX();
			}
		}
	}
	
	IEnumerator CoolDown(float shiftDuration)
	{
		// The fades take fadeTime, but the collider stays off for the whole shiftDuration.
		iTween.FadeTo (this.gameObject, fadeAmount, fadeTime);
		collider.enabled = false;
		yield return new WaitForSeconds(shiftDuration);
		iTween.FadeTo (this.gameObject, OPACITY, fadeTime);
		collider.enabled = true;
	}
}
