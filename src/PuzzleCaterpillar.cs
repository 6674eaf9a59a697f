/*
 * Holds puzzle state whose public flags DoorAnimationScript reads and clears. Start pushes maxId
 * to every CaterpillarPart under this object. SolveCheck marks the puzzle solved only when every
 * part reports solved. It then stops the moving signal, raises openGate, sets the BoxCollider
 * centre's z to 0 and cues the end music. After that, a player staying in the trigger raises
 * goNextlevel and, after about three seconds, starts the fade to the main menu.
 */
using UnityEngine;
using System.Collections;

public class PuzzleCaterpillar : MonoBehaviour {

	public bool solved = false;
	public string myLevel;
	public int duration;
	public int maxId = 8; // Max ID of my checker
	
	public bool goNextlevel;
	public bool openGate;
	
	public bool isMoving;
	public bool disappear;
	public bool closeGate;
	
	public bool playerDisappear;
	
	private bool solveResult= true; // Default result
	
	public float aduration = 1f; // Turning Animation Time
	private float nextLevelTime = 3f;
	private float nextLevelTimer;
	
	private GameObject SoundWorld;
	
	void Start ()
	{
		SoundWorld = GameObject.Find("SoundWorld");
		openGate = false;
		isMoving = true;
		goNextlevel = false;
		disappear = false;
		
		Transform[] listParts = GetComponentsInChildren<Transform>();
		
		foreach(Transform part in listParts)
		{
			if(part.GetComponent<CaterpillarPart>() != null)
			{
				// GetComponentsInChildren includes this object's own transform, so a
				// CaterpillarPart here is set too.
				part.GetComponent<CaterpillarPart>().MaxId = maxId;
			}
		}
	}
	
	void Update () 
	{
	}
	
	void OnTriggerStay (Collider other) 
	{
		if(other.tag == "Player" && solved)
		{
			SoundWorld.GetComponent<SoundEnvironment>().PlayerTeleport();
			playerDisappear = true;
			goNextlevel = true;
			
			// The timer adds up only stay frames and is never reset, so time spent in separate
			// visits counts together. At 60 fps it passes 3 seconds after about 180 frames.
			nextLevelTimer += Time.deltaTime;
			
			if(nextLevelTimer > nextLevelTime)
			{
				playerDisappear = false;
				StartCoroutine(other.GetComponent<PlayerSavePoint>().FadeToMainMenu(myLevel,2.5f));
			}
					
		}
	}
	
	/// <summary>
	/// Waits the given seconds, then raises closeGate, which DoorAnimationScript turns into the
	/// CloseDoor animation. The parameter hides the duration field.
	/// </summary>
	public IEnumerator FadeTo(float duration) 
	{
		yield return new WaitForSeconds(duration);
		closeGate = true;
	}
	
	public void SolveCheck()
	{
		if(!solved)
		{		
			// reset condition
			solveResult= true;
			
			Transform[] listParts = GetComponentsInChildren<Transform>();
			foreach(Transform part in listParts)
			{
				if(part.GetComponent<CaterpillarPart>() != null)
				{
					// One unsolved part is enough, so the loop stops there.
					if(!part.GetComponent<CaterpillarPart>().solved)
					{
						solveResult = false;
						break;
					}
				}
			}// end for
			
			// Because of the !solved guard, once this is true it is never checked or cleared
			// again.
			solved = solveResult;
				
			if(solved)
			{
				isMoving = false;
				openGate = true;
				
				BoxCollider jagged = GetComponent("BoxCollider") as BoxCollider;
				Vector3 tempLoc = jagged.center;
				// Only the z of the collider centre changes; x and y stay as they were.
				tempLoc.z = 0;
				jagged.center = tempLoc;
				
				GameObject globalBgmPlayer = GameObject.Find("GlobalBgmPlayer");
				if (globalBgmPlayer != null && globalBgmPlayer.GetComponent<GlobalBgmPlayer>() != null) {
					globalBgmPlayer.GetComponent<GlobalBgmPlayer>().playEndOnCue = true;
				}
				
			}
		}
		
		
				
	}
	
	
}
