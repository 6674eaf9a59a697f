/*
 * Runs a level cutscene as steps kept in animeNo. Once the linked puzzle is solved, it starts a
 * cinematic dialog and enables cutscene skip input. When that dialog ends, it sets the player
 * walking and slides the level teleporter to a fixed position.
 */
using UnityEngine;
using System.Collections;

public class animation_3 : MonoBehaviour {
	
	public GameObject	puzzle;
	/// <summary>
	/// Step counter: 0 waits for the puzzle, 1 waits for the dialog to end, and 2 is finished.
	/// </summary>
	public int			animeNo;
	
	public float		appearTimer		= 3.0f;
	public float		levelChangeDelay= 3.0f;
	
	private GameObject 	player;
	private GameObject	teleporter;
	private float		timer;
	private GameObject	guiDialogHandler;
	
	// Use this for initialization
	void Start ()
	{
		guiDialogHandler = GameObject.Find("GuiDialogHandler");
		
		player = GameObject.Find ("Player");
		
		teleporter = GameObject.Find("LevelTeleporter");
	}
	
	// Update is called once per frame
	void Update ()
	{
		// After the puzzle is destroyed, this reference tests false, so the check stops.
		if (puzzle)
		{
			if (puzzle.GetComponent<ThreePuzzle>().isSolve)
			{
			    GameObject trigger = GameObject.Find ("TriggerDialog");
			
			    // The animeNo == 0 guard starts the dialog only once, even though the puzzle stays
			    // solved until it is destroyed.
			    if (trigger && animeNo == 0)
			    {	
					animeNo = 1;
			        trigger.GetComponent<TriggerDialog>().cinematic = true;
			        
					trigger.GetComponent<TriggerDialog>().ActivateDialog("Data/Level3_1.xml");
					Destroy(puzzle.gameObject, 5); // quick fix for animation
					
					//get the input
					GameObject guiSkip = GameObject.Find("GuiCinematicSkip");
					if(guiSkip != null && guiSkip.GetComponent<GUICinematicskip>() != null)
					{
						guiSkip.GetComponent<GUICinematicskip>().getInput = true;
					}
				}
			}
		}
		
		// The path check makes sure the dialog that ended is this cutscene's dialog and not
		// another one.
		if (animeNo == 1 && guiDialogHandler && guiDialogHandler.GetComponent<GUIDialogHandler>().DialogPath == "Data/Level3_1.xml")
		{
		    if (guiDialogHandler.GetComponent<GUIDialogHandler>().IsEnded)
		    {
		        if (player.GetComponent<PlayerAnimation>() != null)
		        {
		            player.GetComponent<PlayerAnimation>().StartAnimateWalkContinous(true);
		            
		            GameObject focus = GameObject.Find("PlayerFocus");
		            if (focus)
		            {
		                focus.GetComponent<PlayerFocus>().Animate = true;
		            }
		        }
		    
		        GameObject lvTele = GameObject.Find("LevelTeleporter");
		        iTween.MoveTo(lvTele.gameObject, new Vector3(-220.34f,-17.76931f,0.0f), 5.0f); 
		        
		        // Moving to step 2 keeps this block from running again.
		        animeNo = 2;
		    }
		}
	}
	
	/// <summary>
	/// Waits levelChangeDelay seconds, then starts the teleporter's level change coroutine if it
	/// has a LevelTeleporter.
	/// </summary>
	IEnumerator GoToNextLevel()
	{
	    yield return new WaitForSeconds(levelChangeDelay);
	    
	    if (teleporter != null && teleporter.GetComponent<LevelTeleporter>() != null)
		{
			StartCoroutine(teleporter.GetComponent<LevelTeleporter>().nextLevel());
		}
	}
}
