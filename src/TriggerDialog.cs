/*
 * Hands a dialog path to the scene's GuiDialogHandler when the player walks in. When marked as the
 * last dialog, it takes the player out of cinematic mode once the handler reports the dialog
 * ended.
 */
using UnityEngine;

/// <summary>
/// Starts its dialog on the player's first entry that opens it; the activate flag blocks repeats.
/// </summary>
public class TriggerDialog : MonoBehaviour {

	private bool activate = false;
	public string dialogPath = string.Empty;
	public bool dialog1 = false;
	public bool dialog2 = false;
	public bool dialog3 = false;
	public bool dialog4 = false;
	public bool lastDialog = false;
	public bool cinematic;
	private bool activeLastDialog;

	private GameObject playerFocus;

	void Start () {
		playerFocus = GameObject.Find("PlayerFocus");
	}
	
	public bool isActivated {
		get{ 
			return this.activate;
		}
	}

	/// <summary>
	/// Runs each frame while lastDialog is set, so CinematicMode keeps being cleared for as long as
	/// IsEnded holds.
	/// </summary>
	void Update () {
		if(lastDialog){
			GameObject dialogHandler = GameObject.Find("GuiDialogHandler");
			if(dialogHandler.GetComponent<GUIDialogHandler>().IsEnded){
				GameObject player = GameObject.Find("Player");
				player.GetComponent<PlayerProperties>().CinematicMode = false;
			}
		}
	}
	
	/// <summary>
	/// Does nothing when no handler is found or one is already running. Path and Cinematic are set
	/// before Activate, so the handler starts with them. activeLastDialog is only ever set true, so
	/// after one accepted request the trigger stays spent.
	/// </summary>
	public void ActivateDialog(string path)
	{
		GameObject dialogHandler = GameObject.Find("GuiDialogHandler");
		if(dialogHandler != null && !dialogHandler.GetComponent<GUIDialogHandler>().Activate)
		{
			dialogHandler.GetComponent<GUIDialogHandler>().DialogPath = path;
			this.activeLastDialog = true;
			if(cinematic){
				dialogHandler.GetComponent<GUIDialogHandler>().Cinematic = true;
			}else{
				dialogHandler.GetComponent<GUIDialogHandler>().Cinematic = false;
			}
			dialogHandler.GetComponent<GUIDialogHandler>().Activate = true;
		}
	}

	void OnTriggerEnter(Collider other) {
		if(other.CompareTag("Player") && !activate)
		{
			activate = true;
			if(playerFocus != null && playerFocus.GetComponent(typeof(PlayerFocus)) != null){
				playerFocus.GetComponent<PlayerFocus>().ResetPosition();
			}
			this.ActivateDialog(this.dialogPath);
			// A request dropped for a running dialog leaves the trigger armed for the next entry.
			activate = activeLastDialog;
		}
	}
}
