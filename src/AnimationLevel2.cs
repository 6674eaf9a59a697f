/*
 * Ends the boat section once. When the boat-end trigger has fired and dialog Level2_2 has ended,
 * it returns the camera to the player focus, stops and disables the boat, and destroys both the
 * boat and this object one second later.
 */
using UnityEngine;

public class AnimationLevel2 : MonoBehaviour {
	GameObject triggerDialog;
	GameObject boat;
	GameObject dialogHandler; 
	GameObject playerFocus;
	GameObject mainCamera;

	bool activated = false;

	// Use this for initialization
	void Start () {
		triggerDialog = GameObject.Find("TriggerDialogBoatEnd");
		boat = GameObject.Find ("BoatPlatform");
		dialogHandler = GameObject.Find ("GuiDialogHandler");
		playerFocus = GameObject.Find ("PlayerFocus");
		mainCamera = GameObject.Find ("MainCamera");

	}
	
	// Update is called once per frame
	void Update () {

		// Each link in the chain is checked for null on every frame, so the handover waits until
		// all these objects exist and the dialog is over.
		if(triggerDialog != null && triggerDialog.GetComponent<TriggerDialog>() != null && triggerDialog.GetComponent<TriggerDialog>().isActivated 
		    && dialogHandler != null && dialogHandler.GetComponent<GUIDialogHandler>() != null && dialogHandler.GetComponent<GUIDialogHandler>().DialogPath == "Data/Level2_2.xml" 
		    && dialogHandler.GetComponent<GUIDialogHandler>().IsEnded  
		    && boat != null && boat.GetComponent<BoatPlatform>() != null
		    && !activated) {


			if(mainCamera != null && mainCamera.GetComponent<SmoothCamera2D>() != null) {
				mainCamera.GetComponent<SmoothCamera2D>().cameraTarget = playerFocus.transform;
			}

			boat.GetComponent<BoatPlatform>().death = true;
			boat.GetComponent<BoatPlatform>().FadeOutEyes();
			boat.GetComponent<BoatPlatform>().ActivateBoat(false);
			boat.GetComponent<BoatPlatform>().IsMove = false;
			boat.rigidbody.velocity = Vector3.zero;

			boat.collider.enabled = false;

			Destroy(this.gameObject, 1f);
			Destroy(boat, 1f);

			// Destroy is deferred by 1 s, so this flag keeps the block from running again on the
			// frames in between.
			activated = true;
		}
	}
}
