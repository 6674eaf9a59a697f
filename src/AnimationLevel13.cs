/*
 * Drives a cutscene that walks the player in and then advances through dialogs 9_2, 9_3 and 9_4 as
 * the GUIDialogHandler reports each one ended. Start caches the actors by scene name, waits
 * startDelay, then sets cinematic mode, turns on the focus animation and starts the player
 * walking. Update flips Siri one way while 9_2 is shown and the other way while 9_3 is shown. The
 * end of 9_2 revives Roshielya from the tomb and opens 9_3 after 6 s, the end of 9_3 plays
 * chanting and summoning before 9_4, and the end of 9_4 starts the teleporter's nextLevel
 * coroutine.
 */
using UnityEngine;
using System.Collections;

public class AnimationLevel13 : MonoBehaviour {
	GameObject focus;
	GameObject player;
	GameObject dialogHandler;
	GameObject mishaTomb;
	GameObject siri;
	GameObject misha;
	GameObject triggerDialog_9_2;
	GameObject triggerDialog_9_3;
	GameObject triggerDialog_9_4;
	GameObject teleporter;

	PlayerAnimation			playerAnimation;
	MishaTombAnimation		tombAnimation;
	GUIDialogHandler		dialogScript;
	SiriAnimationScript		siriAnimation;
	RoshielyaAnimationScript mishaAnimation;
	public float	startDelay = 1f;
	/// <summary>
	/// Guards the chant sequence so it starts at most once; Start resets it to false whatever the
	/// inspector set.
	/// </summary>
	public bool		enableChanting;

	// Use this for initialization
	IEnumerator Start () {
		enableChanting = false;
		focus = GameObject.Find("PlayerFocus");
		teleporter = GameObject.Find("LevelTeleporter");
		player = GameObject.Find ("Player");
		siri = GameObject.Find ("Siri");
		misha = GameObject.Find ("Roshielya");

		if (siri != null) {
			siriAnimation = siri.GetComponent<SiriAnimationScript>();
		}
		if (misha != null) {
			mishaAnimation = misha.GetComponent<RoshielyaAnimationScript>();
		}
		if (player != null) {
			playerAnimation = player.GetComponent<PlayerAnimation>();
		}

		dialogHandler = GameObject.Find ("GuiDialogHandler");
		if (dialogHandler != null) {
			dialogScript = dialogHandler.GetComponent<GUIDialogHandler>();
		}
		mishaTomb = GameObject.Find ("MishaTomb");
		if (mishaTomb != null) {
			tombAnimation = mishaTomb.GetComponent<MishaTombAnimation>();
		}
		triggerDialog_9_2 = GameObject.Find ("TriggerDialog_9_2");
		triggerDialog_9_3 = GameObject.Find ("TriggerDialog_9_3");
		triggerDialog_9_4 = GameObject.Find ("TriggerDialog_9_4");

		// References are gathered before this wait, so Update can react to dialogs during it; the
		// walking only begins after startDelay seconds.
		yield return new WaitForSeconds(startDelay);
		
		if(player != null && player.GetComponent<PlayerProperties>() != null) {
			player.GetComponent<PlayerProperties>().cinematicMode = true;
		}
		
		if(focus != null && focus.GetComponent<PlayerFocus>() != null) {
			focus.GetComponent<PlayerFocus>().Animate = true;
		}
		
		if(playerAnimation != null) {
			playerAnimation.StartAnimateWalkContinous(true);
		}

	}

	/// <summary>
	/// Chant at 0 s, summon at 1 s, then dialog 9_4 opens 3 s after the 9_3 dialog ended.
	/// </summary>
	IEnumerator playChanting() {
		player.GetComponent<PlayerAnimation> ().StartChantAnimation ();
		yield return new WaitForSeconds (1f);
		player.GetComponent<PlayerAnimation> ().StartSummonAnimation ();
		yield return new WaitForSeconds (2f);
		if(triggerDialog_9_4 != null && triggerDialog_9_4.GetComponent<TriggerDialog>() != null) {
			triggerDialog_9_4.GetComponent<TriggerDialog>().ActivateDialog(triggerDialog_9_4.GetComponent<TriggerDialog>().dialogPath);
		}
	}

	void Update () {
		if (dialogScript != null) {
			if(dialogScript.DialogPath == "Data/Level9_2.xml") {
				// Set on every frame while 9_2 is current, not once, so Siri keeps this facing for
				// the whole dialog.
				siriAnimation.skeletonAnimation.skeleton.FlipX = false;
				if(dialogScript.IsEnded) {
					dialogScript.DialogPath = string.Empty;
					if(tombAnimation != null) {
						tombAnimation.RevivalofMisha();

						StartCoroutine(MishaReappear (1f)); // 1s after tomb appear
					}
					if(triggerDialog_9_3 != null) {
						
						// Dialog 9_3 opens once Delay has waited out the 6 s.
						StartCoroutine (Delay(6f));
					}
				}
			}
			if(dialogScript.DialogPath == "Data/Level9_3.xml"){
				siriAnimation.skeletonAnimation.skeleton.FlipX = true;
				if(dialogScript.IsEnded) {
					dialogScript.DialogPath = string.Empty;
					
					// player is tested through UnityEngine.Object's bool conversion, which is
					// false for a destroyed object as well as null.
					if(player && !enableChanting) {
						enableChanting = true;
						StartCoroutine(this.playChanting());
					}
				}
			}

			if(dialogScript.DialogPath == "Data/Level9_4.xml" && dialogScript.IsEnded) {
				dialogScript.DialogPath = string.Empty;
				
				if(teleporter != null && teleporter.GetComponent<LevelTeleporter>() != null) {
					// nextLevel is an iterator, so it must be started as a coroutine; calling it
					// directly would not run its body.
					StartCoroutine(teleporter.GetComponent<LevelTeleporter> ().nextLevel ());
				} 
			}
		}
	}

	IEnumerator MishaReappear(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		mishaAnimation.AppearReal();
	}

	IEnumerator Delay(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		if(triggerDialog_9_3.GetComponent<TriggerDialog>() != null) {
			triggerDialog_9_3.GetComponent<TriggerDialog>().ActivateDialog(triggerDialog_9_3.GetComponent<TriggerDialog>().dialogPath);
		}
	}
}
