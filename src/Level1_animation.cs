/*
 * Drives the first level's scripted sequence as a numbered step machine held in animeNo, advanced
 * from Update only while enableAnimation is set. Most steps wait for GUIDialogHandler to report
 * that a given dialog file has ended, then trigger scenery, camera, player and NPC effects and
 * move to the next step. Timers gate the capture and door steps. iTween completion callbacks
 * (EnableNextAnimation, run) and a PlayerFocus move callback (DragAnimation) feed back into the
 * same sequence, and the later steps start the Level1_3 and Level1_4 dialogs themselves.
 */
using UnityEngine;
public class Level1_animation : MonoBehaviour {
	
	/// <summary>
	/// Current step: 1 before the background fade, 2 waiting on the second dialog, 3 the capture
	/// delay, 4 while the focus moves to the door, 5 the door wait, 6 and 7 the last dialog, 8
	/// done; other values match no block.
	/// </summary>
	int animeNo = 1;
	public bool enableAnimation;
	
	int oldAnimeNo;
	/// <summary>
	/// Seconds counted in step 3 before the focus moves; reset each time it passes 3.
	/// </summary>
	float captureTimer, captureTimeMax = 3f;
	
	/// <summary>
	/// Seconds counted in step 5; the end of the Level1_3 dialog is only accepted after 5 seconds.
	/// </summary>
	float doorTimer, doorTimeMax = 5f;
	
	GameObject guiDialogHandler;
	bool changeBGAnimation;
	
	/// <summary>
	/// Direction of the neck swing: true while the angle rises.
	/// </summary>
	bool plus = true;
	
	/// <summary>
	/// After the final dialog ends, cineTimer counts seconds: past 2 the camera goes back to its
	/// original trigger, past 3 cinematic mode ends.
	/// </summary>
	float cineTime = 3f, cineTimer, cameraResetZoom = 2f;
	
	bool isMoveNeck;
	float neckRotation;
	
	GameObject player;
	
	bool Isrunning;
	public bool enableSummon;
	public bool enableChanting;
	public bool isFading;
	
	public bool grassFade;
	
	bool offCine;
	bool switchedBgm;
	
	GameObject MainCamera;
	// Use this for initialization
	void Start () {
		MainCamera = GameObject.Find("MainCamera");
		guiDialogHandler = GameObject.Find("GuiDialogHandler");
		
		player = GameObject.Find ("Player");
		
	}
	
	/// <summary>
	/// Fades level1_bg_1 to transparent over 5 seconds and calls EnableNextAnimation when done,
	/// shaking the camera meanwhile; if the background is missing, this path never starts the
	/// Level1_2 dialog.
	/// </summary>
	void FadeLeveloneBG(){
		GameObject bg1 = GameObject.Find("level1_bg_1");
		if(bg1){
			iTween.FadeTo(bg1.gameObject, iTween.Hash("alpha", 0.0f, "time", 5.0f, "onCompleteTarget", this.gameObject, "oncomplete", "EnableNextAnimation" ));
			if(MainCamera){
				isFading = true;
				grassFade = true;
				MainCamera.GetComponent<SmoothCamera2D>().CameraShake(0.1f, 0.1f,0f, 4f, 0,true);
			}	
			changeBGAnimation = true;
		} else {
			print ("level 1 bg donest not exist");	
		}
	}
	
	/// <summary>
	/// Starts the Level1_2 dialog on each Dialog-tagged object flagged dialog2; every object tagged
	/// Dialog must carry a TriggerDialog.
	/// </summary>
	void EnableNextAnimation(){
		foreach(GameObject obj in GameObject.FindGameObjectsWithTag("Dialog")){
			if(obj.GetComponent<TriggerDialog>().dialog2) {
				obj.GetComponent<TriggerDialog>().ActivateDialog("Data/Level1_2.xml");	
				animeNo = 2;
			}
		}
	}
	
	
	void EnableFinalAnimation(){
		foreach(GameObject obj in GameObject.FindGameObjectsWithTag("Dialog")){
			if(obj.GetComponent<TriggerDialog>().dialog3) {
				obj.GetComponent<TriggerDialog>().ActivateDialog("Data/Level1_3.xml");
			}
		}
	}
	
	void EnableDialogAnimation(){
		foreach(GameObject obj in GameObject.FindGameObjectsWithTag("Dialog")){
			if(obj.GetComponent<TriggerDialog>().dialog4) {
				obj.GetComponent<TriggerDialog>().ActivateDialog("Data/Level1_4.xml");
			}
		}
	}
	
	/// <summary>
	/// iTween callback after the second exclamation mark fades; starts the player's continuous walk
	/// when step 2 has set Isrunning.
	/// </summary>
	void run(){
		if(Isrunning){
			GameObject theplayer = GameObject.Find ("Player");
			if(theplayer){
				theplayer.GetComponent<PlayerAnimation>().StartAnimateWalkContinous(true);
			}
			
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Runs every frame once step 7's dialog has ended; the camera trigger is re-activated
		// every frame between 2 and 3 seconds, until step 8 stops this block.
		if(offCine && animeNo == 7){
			cineTimer += Time.deltaTime;
			if(cineTimer > cameraResetZoom){
				GameObject camCenterTrigger = GameObject.Find ("CameraTrigger_to_orginal");
				if(camCenterTrigger){
					camCenterTrigger.GetComponent<CameraTrigger>().activateCamera();	
				}
			}
			if(cineTimer > cineTime){
				player.GetComponent<PlayerProperties>().CinematicMode = false;
				animeNo = 8;
			}
				
		}
		// Swings the neck up at 30 degrees per second until past 50, then down at 40 per second
		// until below 0; the check comes before the change, so the angle overshoots by one frame's
		// step, about 0.5 degrees at 60 frames per second.
		if(isMoveNeck){
			GameObject thePlayer2 = GameObject.Find("Player");
			if(plus){
				if(neckRotation > 50){
					plus = false;
				}
				neckRotation += Time.deltaTime * 30;
			} else if(!plus){
				if(neckRotation < 0){
					plus = true;
				}
				neckRotation += -(Time.deltaTime * 40);
			}
			
			if(thePlayer2){
				thePlayer2.GetComponent<PlayerAnimation>().moveNeck(neckRotation);
			} else {
				print ("player not here");	
			}
		}
		
		
		if(enableAnimation){
			// Clearing IsEnded consumes the end of dialog 0, so this camera and walk start fires
			// once per ending.
			if(guiDialogHandler.GetComponent<GUIDialogHandler>().DialogPath == "Data/Level1_0.xml" && guiDialogHandler.GetComponent<GUIDialogHandler>().IsEnded){
				guiDialogHandler.GetComponent<GUIDialogHandler>().IsEnded = false;
				GameObject camTriggerWalking = GameObject.Find ("CameraTrigger_walking");
				if(camTriggerWalking){
					camTriggerWalking.GetComponent<CameraTrigger>().activateCamera();	
				}
				if(player.GetComponent<PlayerProperties>() != null){
					GameObject playerFocus = GameObject.Find("PlayerFocus");
					if(playerFocus && playerFocus.GetComponent<PlayerFocus>() != null){
						playerFocus.GetComponent<PlayerFocus>().Animate = true;
					}
					player.GetComponent<PlayerAnimation>().StartAnimateWalkContinous(true);
				}
			}
		
			// Step 1 ends with the Level1_1 dialog: the snow is removed, the background fade
			// starts and the neck swing begins.
			if(animeNo == 1 && guiDialogHandler && guiDialogHandler.GetComponent<GUIDialogHandler>().DialogPath == "Data/Level1_1.xml" && guiDialogHandler.GetComponent<GUIDialogHandler>().IsEnded){
			
				GameObject snow = GameObject.Find("snow");
				if(snow){
					Destroy(snow);
				}
				FadeLeveloneBG();
				// Moving to 2 here keeps this block from repeating; EnableNextAnimation sets 2
				// again when the fade ends.
				animeNo = 2;
				isMoveNeck = true;
			}
		
		
			// Step 2 waits for the Level1_2 dialog started by EnableNextAnimation; if Siri is
			// missing, the step stays at 2 and is retried every frame.
			if(animeNo == 2 && guiDialogHandler && guiDialogHandler.GetComponent<GUIDialogHandler>().DialogPath == "Data/Level1_2.xml" && guiDialogHandler.GetComponent<GUIDialogHandler>().IsEnded){
				GameObject siri = GameObject.Find("Siri");
			
				if(siri){
					siri.GetComponent<SiriAnimationScript>().CaptureAnimation = true;
					animeNo = 3;
				
					GameObject exclamMark1 = GameObject.Find("Exclam_Mark");
				
					if(exclamMark1){
						iTween.FadeTo(exclamMark1.gameObject, 1f, .05f);
						iTween.PunchRotation(exclamMark1.gameObject, new Vector3(0, 0, 90f), .5f);
						iTween.FadeTo(exclamMark1.gameObject, iTween.Hash("alpha", 0.0f, "time", .2f, "delay", .5f));
					}
				
					GameObject exclamMark2 = GameObject.Find("Exclam_Mark2");
				
					if(exclamMark2){
						iTween.FadeTo(exclamMark2.gameObject, 1f, .05f);
						iTween.PunchRotation(exclamMark2.gameObject, new Vector3(0, 0, 90f), .5f);
						// Only the second mark calls run, so the walk starts after both marks have
						// faded out.
						iTween.FadeTo(exclamMark2.gameObject, iTween.Hash("alpha", 0.0f, "time", .2f, "delay", .5f, "onCompleteTarget", this.gameObject, "onComplete", "run"));
						
					}
					
					Isrunning = true;
					isMoveNeck = false;
					// The neck is frozen at 10 degrees once the swing stops.
					neckRotation = 10;
					GameObject thePlayer3 = GameObject.Find("Player");
					if(thePlayer3){
						thePlayer3.GetComponent<PlayerAnimation>().moveNeck(neckRotation);
					}
				} else{
					print("siri obj not found");
				}
			}
		
			// doorTimer keeps counting while the dialog runs; step 6 starts once the 5 seconds
			// have passed and the Level1_3 dialog has ended.
			if(animeNo == 5 && guiDialogHandler){
				doorTimer += Time.deltaTime;
				if(doorTimer > doorTimeMax && guiDialogHandler.GetComponent<GUIDialogHandler>().DialogPath == "Data/Level1_3.xml" && guiDialogHandler.GetComponent<GUIDialogHandler>().IsEnded){
					animeNo = 6;	
					GameObject playerFocus = GameObject.Find("PlayerFocus");
					if(playerFocus){
						playerFocus.GetComponent<PlayerFocus>().Animate = true;	
					}
					
				}
			}
			
			// Steps 6 and 7 follow in the same frame: the final dialog is started once and the
			// step moves on at once.
			if(animeNo == 6){
				EnableDialogAnimation();
				animeNo = 7;
			}
		
		
			if(animeNo == 7 && guiDialogHandler && guiDialogHandler.GetComponent<GUIDialogHandler>().DialogPath == "Data/Level1_4.xml"){
				// Lines left in the final dialog; chanting starts when one remains, for example
				// with a length of 6 and a current line of 5.
				int lenRemain = guiDialogHandler.GetComponent<GUIDialogHandler>().DialogLength - guiDialogHandler.GetComponent<GUIDialogHandler>().CurDialogLength;
			
			
				if(lenRemain == 1 && !enableChanting){
					enableChanting = true;
					player.GetComponent<PlayerAnimation>().StartChantAnimation();
				}
			
				if(guiDialogHandler.GetComponent<GUIDialogHandler>().IsEnded){
				
					// IsEnded stays true here, so this block runs every frame until step 8; the
					// flags keep the summon and the switch to the second track from restarting.
					if(!enableSummon){
						enableSummon = true;
						player.GetComponent<PlayerAnimation>().StartSummonAnimation();
					}
				
					GameObject playerFocus = GameObject.Find("PlayerFocus");
				
					if(playerFocus){
						playerFocus.GetComponent<PlayerFocus>().Animate = false;	
					}
				
					GameObject blockPlayer = GameObject.Find("blockPlayer");
				
					if(blockPlayer){
						Destroy(blockPlayer);
					}
				
					GameObject tut1 = GameObject.Find("Tut_1");
				
					if(tut1){
						iTween.FadeTo(tut1.gameObject, 1f, 1f);
					}
				
					if(player.GetComponent<PlayerProperties>() != null){
						offCine = true;
					}
				
					GameObject globalBgm = GameObject.Find("GlobalBgmPlayer");
					// switchedBgm makes the track change happen once: whichever source is playing
					// is faded out with zero duration, with the main one checked first, and then
					// the second track plays.
					if(!switchedBgm && globalBgm != null && globalBgm.GetComponent<GlobalBgmPlayer>() != null){
						switchedBgm = true;
						if(globalBgm.GetComponent<GlobalBgmPlayer>().SourceMain.isPlaying){
							globalBgm.GetComponent<GlobalBgmPlayer>().FadeoutSourceMain(0.0f);
						} else if(globalBgm.GetComponent<GlobalBgmPlayer>().SourceSecond.isPlaying){
							globalBgm.GetComponent<GlobalBgmPlayer>().FadeoutSourceSecond(0.0f);
						}
						globalBgm.GetComponent<GlobalBgmPlayer>().PlayBgmSecond();	
					}
				
				}
			}
		
		
			// Step 3: after more than 3 seconds, the focus is sent to the door and DragAnimation
			// runs when it arrives; without PlayerFocus the timer still resets, so the step
			// retries every 3 seconds.
			if(animeNo == 3){
				captureTimer += Time.deltaTime;
				if(captureTimer > captureTimeMax){
					GameObject playerFocus = GameObject.Find("PlayerFocus");
					if(playerFocus){
						playerFocus.GetComponent<PlayerFocus>().Animate = false;
						playerFocus.GetComponent<PlayerFocus>().MoveByCode(new Vector3(-103f, 9.34f,0f), 5.0f, gameObject, "DragAnimation");
						animeNo = 4;	
					}
					captureTimer = 0;
				}
				
			}
		
		}
	}
	
	/// <summary>
	/// Called when the focus reaches the door: starts the door cut scene and the Level1_3 dialog
	/// and moves to step 5; without a door, the step stays at 4.
	/// </summary>
	public void DragAnimation(){
		GameObject door = GameObject.Find("door");
			
		if(door){
			door.GetComponent<DoorAnimationScript>().CutScene = true;
			EnableFinalAnimation();
			animeNo = 5;
		} else {
			print ("door not found");
		}
	}
	
	/// <summary>
	/// While the sequence is still at step 1, the player entering this trigger puts Siri into her
	/// holding animation.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if(other.CompareTag("Player")){
			if(animeNo == 1){
				GameObject siri = GameObject.Find("Siri");
			
				if(siri){
					siri.GetComponent<SiriAnimationScript>().HoldingAnimation = true;	
				} else{
					print("siri obj not found");
				}
			}
		}
	}
	
	void OnTriggerExit(Collider other){
		
	}
}
