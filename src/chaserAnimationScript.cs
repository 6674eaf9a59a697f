/*
 * Drives the chaser level's scripted sequence, with anime as the phase that Update reads. The
 * steps are: wait for the orb trigger, play the Level12 dialog, release the wall-of-flesh chaser
 * and wait for it to be destroyed, then play Level12_1 while bringing the LevelTeleporter in
 * beside the player. Each check polls scene objects by name every frame and advances anime when
 * its condition holds; anime 5 ends the sequence.
 */
using UnityEngine;
using System.Collections;

public class chaserAnimationScript : MonoBehaviour {
	private GameObject guiDialogHandler;
	private int anime = 1;
	private bool movePortal;
	private GameObject valeriusEye;

	/// <summary>
	/// Fades valeriusEye to alpha 0 over 0 s, so it starts hidden.
	/// </summary>
	void Start () {
		guiDialogHandler = GameObject.Find ("GuiDialogHandler");
		valeriusEye = GameObject.Find("valeriusEye");
		if(valeriusEye){
			iTween.FadeTo(valeriusEye.gameObject,0,0);
		}
	}
	
	/// <summary>
	/// Started every frame in phase 1. Once the orb is active each run waits 0.2 s, so runs queued
	/// in that window also activate the chaser's eye and the dialog.
	/// </summary>
	IEnumerator checkIfOrbIsTriggered(){
		GameObject OrbTrigger_chaser = GameObject.Find("OrbTrigger_chaser");
		if(OrbTrigger_chaser.GetComponent<OrbTrigger>().isActive){
			yield return new WaitForSeconds (0.2f);
			GameObject chaser = GameObject.Find ("EnemyGhost_wall_of_flesh");
			chaser.GetComponent<EnemyGhost>().activateEye = true;
			anime = 2;
			GameObject triggerDialog = GameObject.Find ("TriggerDialog");
			triggerDialog.GetComponent<TriggerDialog>().ActivateDialog ("data/Level12.xml");
		}
	}
	
	void callWallOfFlesh(){
		GameObject chaser = GameObject.Find ("EnemyGhost_wall_of_flesh");
		chaser.GetComponent<EnemyWallChaser>().isActive = true;
	}
	/// <summary>
	/// Phase 2. After Level12 ends the player is freed and the chaser starts. If the chaser is
	/// already gone, anime stays 2.
	/// </summary>
	void checkedIfDialogEnded(){
		if(guiDialogHandler.GetComponent<GUIDialogHandler>().DialogPath == "data/Level12.xml" 
		   && guiDialogHandler.GetComponent<GUIDialogHandler>().IsEnded){
			GameObject player = GameObject.Find("Player");
			player.GetComponent<PlayerProperties>().cinematicMode = false;
			GameObject chaser = GameObject.Find ("EnemyGhost_wall_of_flesh");
			if(chaser){
				anime = 3;
				chaser.GetComponent<EnemyWallChaser>().isActive = true;
				chaser.GetComponent<EnemyWallChaser>().dialogEnded=true;
				if(valeriusEye){
					iTween.FadeTo(valeriusEye.gameObject,0,1);
				}
			}
		}
	}
	
	void checkIfChaserIsDestroyed(){
		GameObject Chaser = GameObject.Find ("EnemyGhost_wall_of_flesh");
		if(Chaser == null){
			GameObject triggerDialogEnd = GameObject.Find ("TriggerDialog_end");
			triggerDialogEnd.GetComponent<TriggerDialog>().ActivateDialog ("data/Level12_1.xml");
			anime = 4;
		}
	}
	
	/// <summary>
	/// Phase 4. The portal is placed once at the player's x and y 7, then tweened over 3 s to 5
	/// units ahead of the player. With the player at (30, 2) it starts at (30, 7, 0) and ends at
	/// (35, 2, 0).
	/// </summary>
	void checkedIfLastDialogEnded(){	
		if(guiDialogHandler.GetComponent<GUIDialogHandler>().DialogPath == "data/Level12_1.xml"){
			if(!movePortal){
				GameObject portal = GameObject.Find("LevelTeleporter");
				GameObject player = GameObject.Find ("Player");
				portal.transform.position = new Vector3(player.transform.position.x,7,0);
				movePortal = true;
				iTween.MoveTo(portal.gameObject,new Vector3(player.transform.position.x+5,player.transform.position.y,0),3);
				
			}
			if(guiDialogHandler.GetComponent<GUIDialogHandler>().IsEnded){
				GameObject player = GameObject.Find("Player");
				player.GetComponent<PlayerProperties>().cinematicMode = false;
				anime = 5;
			}
		}
	}

	void Update () {
		if(anime == 1){
			StartCoroutine(checkIfOrbIsTriggered());
		}
		if(anime == 2){
			checkedIfDialogEnded();
		}
		if(anime == 3){
			checkIfChaserIsDestroyed();
		}
		if(anime == 4){
			checkedIfLastDialogEnded();
		}
	}
}
