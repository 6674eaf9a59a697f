/*
 * A rotating tile with four positions, 0 to 3, each a quarter turn apart. iTween's RotateBy takes
 * amounts as fractions of a full turn, so 0.25 means 90 degrees. Start turns the tile from its
 * placed rotation to currentRotateId. Update recomputes isSolve every frame as currentRotateId ==
 * solutionRotateId. Switch steps the id with wrap-around, rotates to match and shakes the camera
 * when the turn ends.
 */
using UnityEngine;

public class ThreePuzzleObject : MonoBehaviour {

	public int id = 1;
	public int currentRotateId;
	public int solutionRotateId;
	public float switchDuration = 0.5f;
	public bool isSolve = false;
	
	private GameObject mainCamera;
	
	// Use this for initialization
	void Start () 
	{
		mainCamera = GameObject.Find("MainCamera");
		
		// For example, currentRotateId 2 gives 0.5 of a turn, which is 180 degrees.
		iTween.RotateBy (this.gameObject, new Vector3(0,0,currentRotateId*0.25f), switchDuration);
	}
	
	// Update is called once per frame
	void Update () 
	{	
		
		if(currentRotateId == solutionRotateId)
		{
			isSolve = true;
		}
		else
		{
			isSolve = false;
		}
	}
	
	void cameraShake()
	{
		mainCamera.GetComponent<SmoothCamera2D>().CameraShake(0.4f,0.4f,0,0.4f,0,false);
	}
	
	public void Switch(bool switchLeft = true)
	{
		// if true, turn left
		if(switchLeft)
		{
			// Wraps forward: 3 + 1 becomes 0.
			currentRotateId++;
			if(currentRotateId > 3)
			{
				currentRotateId = 0;
			}
			
			// iTween calls cameraShake by name once the quarter turn finishes.
			iTween.RotateBy (this.gameObject,iTween.Hash("amount", new Vector3(0,0,0.25f),"time", switchDuration,"easetype", iTween.EaseType.easeInExpo, "onComplete", "cameraShake"));
			                                                                     
		}
		else
		{
			// Wraps back: 0 - 1 becomes 3.
			currentRotateId--;
			if(currentRotateId < 0)
			{
				currentRotateId = 3;
			}
			
			iTween.RotateBy (this.gameObject,iTween.Hash("amount", new Vector3(0,0,-0.25f),"time", switchDuration,"easetype", iTween.EaseType.easeInExpo, "onComplete", "cameraShake"));
		}
	}
}
