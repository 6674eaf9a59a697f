/*
 * Plays a scripted cutscene. Start runs a timed opening, and Update advances the scene whenever
 * the shared GUIDialogHandler reports a known dialog path as ended. Start finds the actors by
 * scene name and switches the player into cinematic mode. On a coroutine it then starts the
 * player, lays Roshielya down, stands the player up, opens dialog 8_1 and stands Siri up. Later,
 * the end of 8_1 starts the walk, 8_2 shows the portal and opens 8_3, 8_3 plays Roshielya's
 * temporary death and opens 8_4, and 8_4 moves the teleporter.
 */
using UnityEngine;
using System.Collections;

public class AnimationLevel11 : MonoBehaviour {
	GameObject focus;
	GameObject player;
	GameObject dialogHandler;
	GameObject triggerDialog_8_1;
	GameObject triggerDialog_8_3;
	GameObject triggerDialog_8_4;
	GameObject teleporter;
	GameObject misha;
	GameObject siri;
	GameObject mishaportal;
	GameObject mishatomb;

	GUIDialogHandler			dialogScript;
	PlayerAnimation				playerAnimation;
	RoshielyaAnimationScript	mishaAnimation;
	SiriAnimationScript			siriAnimation;
	MishaPortalAnimation		portalAnimation;
	MishaTombAnimation			tombAnimation;

	/// <summary>
	/// Seconds between the end of dialog 8_2 and the opening of dialog 8_3; delayAnimation8_4 does
	/// the same between 8_3 and 8_4.
	/// </summary>
	public float delayAnimation8_3 = 3f;
	public float delayAnimation8_4 = 3f;

	// Use this for initialization
	IEnumerator Start () {
		// Get Ref Object
		teleporter = GameObject.Find ("LevelTeleporter");
		triggerDialog_8_1 = GameObject.Find("TriggerDialog_8_1");
		triggerDialog_8_3 = GameObject.Find("TriggerDialog_8_3");
		triggerDialog_8_4 = GameObject.Find("TriggerDialog_8_4");
		focus = GameObject.Find("PlayerFocus");
		player = GameObject.Find ("Player");
		misha = GameObject.Find ("Roshielya");
		siri = GameObject.Find ("Siri");
		mishaportal = GameObject.Find ("WeaponPortal");
		mishatomb = GameObject.Find ("MishaTomb");
		
		dialogHandler = GameObject.Find ("GuiDialogHandler");
		if (dialogHandler != null) {
			dialogScript = dialogHandler.GetComponent<GUIDialogHandler>();
		}
	
		// Without an object named Player the whole timeline is skipped and the animation script
		// fields stay unassigned.
		if(player != null) {
			if(player.GetComponent<PlayerProperties>() != null) {
				player.GetComponent<PlayerProperties>().CinematicMode = true;
			}

			// Get Player Script
			playerAnimation = player.GetComponent<PlayerAnimation>();
			mishaAnimation = misha.GetComponent<RoshielyaAnimationScript>();
			siriAnimation = siri.GetComponent<SiriAnimationScript>();
			portalAnimation = mishaportal.GetComponent<MishaPortalAnimation>();
			tombAnimation = mishatomb.GetComponent<MishaTombAnimation>();
				
			if(playerAnimation != null) {
				// The waits add up: the player starts at 0.25 s, stands at 1.75 s, dialog 8_1
				// opens at 2.75 s and Siri stands at 13.25 s after the scene starts.
				yield return new WaitForSeconds(0.25f);
				playerAnimation.playStart();
				mishaAnimation.DyingOnGround();

				// Player get input
				GameObject skipCinematic = GameObject.Find("GuiCinematicSkip");
				if(skipCinematic != null && skipCinematic.GetComponent<GUICinematicskip>() != null) {
					skipCinematic.GetComponent<GUICinematicskip>().getInput = true;
				}

				yield return new WaitForSeconds(1.5f);
				playerAnimation.StandUp();

				yield return new WaitForSeconds(1f);
				if(triggerDialog_8_1 != null && triggerDialog_8_1.GetComponent<TriggerDialog>() != null) {
					// The trigger is asked to open its own dialogPath, so which dialog plays is
					// set on the trigger object rather than here.
					triggerDialog_8_1.GetComponent<TriggerDialog>().ActivateDialog(triggerDialog_8_1.GetComponent<TriggerDialog>().dialogPath);
				}

				yield return new WaitForSeconds(10.5f);
				siriAnimation.StandUp();
			}
		}
	}

	// Update is called once per frame
	void Update () {
		if (dialogScript != null) {
			// Update polls every frame and IsEnded stays true, so each branch must clear
			// DialogPath or it would run again on the next frame.
			if(dialogScript.DialogPath == "Data/Level8_1.xml" && dialogScript.IsEnded) {
				// Reset dialog path
				dialogScript.DialogPath = string.Empty;
				
				if(playerAnimation != null) {
					if(focus != null && focus.GetComponent<PlayerFocus>() != null) {
						focus.GetComponent<PlayerFocus>().Animate = true;
					}
					playerAnimation.StartAnimateWalkContinous(true);
				}
			}

			if(dialogScript.DialogPath == "Data/Level8_2.xml" && dialogScript.IsEnded) {
				// DialogPath is left alone here because StartAnimation8_3 clears it before its
				// first yield, and StartCoroutine runs a coroutine up to that yield at once;
				// StartAnimation8_4 does the same for the branch below.
				StartCoroutine(StartAnimation8_3(delayAnimation8_3));
			}

			if(dialogScript.DialogPath == "Data/Level8_3.xml" && dialogScript.IsEnded) {
				StartCoroutine(StartAnimation8_4(delayAnimation8_4));
			}

			if(dialogScript.DialogPath == "Data/Level8_4.xml" && dialogScript.IsEnded) {
				dialogScript.DialogPath = string.Empty;

				// Move teleporter to next level
				GameObject lvlTeleporter = GameObject.Find ("LevelTeleporter");
				// iTween moves the teleporter to a fixed world position over 4 seconds, and
				// passing false stops the player's continuous walk started by the 8_1 and 8_3
				// branches.
				iTween.MoveTo(lvlTeleporter.gameObject, new Vector3(-251.1415f, -19.04314f, 0f), 4f);
				playerAnimation.StartAnimateWalkContinous(false);
			}
		}
	}

	IEnumerator DisappearPortal(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		portalAnimation.PortalDisappear();
	}

	IEnumerator FadeAway(float waitTime) {
		yield return new WaitForSeconds(waitTime);
	}

	IEnumerator AppearTomb(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		tombAnimation.MishaTempDeath();
	}

	IEnumerator StartAnimation8_3(float delay = 1f) {

		dialogScript.DialogPath = string.Empty;
		portalAnimation.PortalAppear ();
		// The portal timer runs on its own coroutine, so with the default delay of 3 s dialog 8_3
		// opens at 3 s and the portal goes at 8 s, each on its own clock.
		StartCoroutine (DisappearPortal (8f)); // misha disappear from portal after 8 sec

		yield return new WaitForSeconds(delay);
		if(triggerDialog_8_3 != null && triggerDialog_8_3.GetComponent<TriggerDialog>() != null) {
			triggerDialog_8_3.GetComponent<TriggerDialog>().ActivateDialog(triggerDialog_8_3.GetComponent<TriggerDialog>().dialogPath);
		}
	}

	IEnumerator StartAnimation8_4(float delay = 1f) {
		dialogScript.DialogPath = string.Empty;

		// The player is already walking when the tomb appears 1.5 s later, and dialog 8_4 follows
		// after delay, 3 s by default.
		mishaAnimation.TempDeath ();

		playerAnimation.StartAnimateWalkContinous (true);		// make player walk

		StartCoroutine (AppearTomb (1.5f)); //show tomb after 1.5s

		yield return new WaitForSeconds(delay);
		if(triggerDialog_8_4 != null && triggerDialog_8_4.GetComponent<TriggerDialog>() != null) {
			triggerDialog_8_4.GetComponent<TriggerDialog>().ActivateDialog(triggerDialog_8_4.GetComponent<TriggerDialog>().dialogPath);
		}
	}
}
