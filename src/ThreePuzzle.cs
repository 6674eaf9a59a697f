/*
 * Checks every frame until all children named "ThreePuzzleObject" report isSolve, then runs the
 * solved effects. These fade out the puzzle background, fire the OrbTrigger and switch the music
 * to the second track. isSolve stays true afterwards, so the check stops even if the tiles are
 * turned away again.
 */
using UnityEngine;

public class ThreePuzzle : MonoBehaviour {

	public bool isSolve = false;
	public bool puzzleSolved = false;
	public float delay = 2f;
	
	private bool moveUp = false;
	
	private bool canSolve = true;
	
	private GameObject mainCamera;
	
	// Use this for initialization
	void Start () 
	{
		mainCamera = GameObject.Find("MainCamera");
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!isSolve)
		{
			// canSolve starts true on each check. If no child has the exact name, it stays true
			// and the puzzle counts as solved on the first frame.
			canSolve = true;
			
			Transform[] listParts = GetComponentsInChildren<Transform>();
			foreach(Transform part in listParts)
			{
				if(part.name == "ThreePuzzleObject")
				{
					if(!part.GetComponent<ThreePuzzleObject>().isSolve)
					{
						canSolve = false;
						break;
					}
				}
			}// end for
			
			isSolve = canSolve;
			if(isSolve)
			{
				solved();
			}
		}
	}
	
	void solved()
	{
		puzzleSolved = true;
		// moveUp makes the scene effects run only once.
		if(!moveUp)
		{
			moveUp  = true;
			
			GameObject bgObject = GameObject.Find("Ground_bg_puzzle");
			if (bgObject)
				iTween.FadeTo(bgObject.gameObject, iTween.Hash("alpha", 0f, "time", 2f, "delay", 1f));
			
			GameObject trigger = GameObject.Find("OrbTrigger");
			
			if(trigger)
				trigger.GetComponent<OrbTrigger>().setTrigger();
			
			GameObject globalBgmPlayer = GameObject.Find("GlobalBgmPlayer");
			if (globalBgmPlayer != null && globalBgmPlayer.GetComponent<GlobalBgmPlayer>() != null) {
				// Whichever track is playing is faded out with an argument of 0 before the second
				// track starts. If neither is playing, the second simply starts.
				if (globalBgmPlayer.GetComponent<GlobalBgmPlayer>().SourceMain.isPlaying) {
					globalBgmPlayer.GetComponent<GlobalBgmPlayer>().FadeoutSourceMain(0f);
				} else if (globalBgmPlayer.GetComponent<GlobalBgmPlayer>().SourceSecond.isPlaying) {
					globalBgmPlayer.GetComponent<GlobalBgmPlayer>().FadeoutSourceSecond(0f);
				}
				globalBgmPlayer.GetComponent<GlobalBgmPlayer>().PlayBgmSecond();
			}
		}
	}
}
