/*
 * Runs the boss fight against Valerius as a phase machine. Update reads animeNo each frame and
 * calls the check for the current phase, and each check moves animeNo on when its condition is
 * met: 0 is the opening dialog, 1 the left eye, 11 the middle dialog, 2 the mini boss and right
 * eye, 3 and 4 the dying dialog, and 5 is no longer handled by Update. Scene objects are found by
 * name or tag and changed through iTween moves and shakes, whose onComplete callbacks, given by
 * method name, carry the later steps. A side loop in Update starts callShowerAttack whenever the
 * left eye reports a destroyed weak point, gated by aWeakPointDefeated and its timer. One-shot
 * bool fields keep each crystal drop, summon and ground collapse from running twice, even though
 * several checks are retried every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class animation_7 : MonoBehaviour {
	public bool ismoving = true;
	/// <summary>
	/// Resting point of Valerius. Start hides him at y -50 with this point's x and z,
	/// checkFirstDialog tweens him up to it, and moveUp and moveDown settle him 5 units above it
	/// once isDefeated is set.
	/// </summary>
	public Vector3 ValeriusInitPos;

	private GameObject guiDialogHandler;
	private GameObject Valerius;
	private GameObject player;
	private GameObject leftEye;
	private GameObject rightEye;
	/// <summary>
	/// Seconds each crystal shower runs before the next drop step. The cooldown in Update is twice
	/// this plus 10, so 8 + 8 + 10 = 26 s.
	/// </summary>
	private float showerTime = 8.0f;
	/// <summary>
	/// Phase read by Update. 11 sits between 1 and 2: checkifFirstEyeDestroyed enters it and
	/// summonMiniBoss leaves it.
	/// </summary>
	private int animeNo=0;
	public bool shieldDestroyed = false;
	public bool beforedeath = false;
	public bool death =false;
	public bool attack=false;
	public bool notTalk =false;
	public bool talk = false;
	public bool beingattack = false;
	public bool activateDyingCamera = false;
	public bool fullForm ;
	/// <summary>
	/// Read by moveUp and moveDown. While it is true they park Valerius at ValeriusInitPos plus 5
	/// on y instead of continuing the 8-unit float loop.
	/// </summary>
	private bool isDefeated = false;
	private GameObject groundCenter;
	private GameObject groundCenterPlatform;
	/// <summary>
	/// Ensures shieldDestroyed is raised only once, even if other code later clears the public
	/// flag.
	/// </summary>
	private bool localShieldDestroyed = false;
    /// <summary>
    /// True while a shower sequence runs or cools down. It blocks a new callShowerAttack until
    /// Update's timer reaches 26 s, or until the sequence clears it early.
    /// </summary>
    private bool aWeakPointDefeated;
	private GameObject minibossFight;
	private bool miniBossDefeated;
	/// <summary>
	/// Rises by one in every Update frame in which the left eye's weakpointDestroy flag is set.
	/// </summary>
	private int healthPoint = 0;

    private float showerTimer = 0;
	private bool bDropMiddleGround;
	private bool sideCrystalDrop;
	private bool bsummonMiniBoss;
	/// <summary>
	/// dropEndCrystal uses these two flags to pick Crystal_end1 on its first call and Crystal_end2
	/// on its second. checkMiddleDialogEnded skips its own move of Crystal_end2 when the second
	/// flag is already set.
	/// </summary>
	private bool dropEndCrystal1;
	private bool dropEndCrystal2;
	/// <summary>
	/// Set after the first shower sequence reaches its second shower, so later sequences skip the
	/// crystal drops and ground removal.
	/// </summary>
	private bool firstTimeDrop;
	private GameObject soundWorld;

	private GameObject  levelTeleporter;

	public bool activateLeftEyeRing;
	public bool activateRightEyeRing;

	public bool FullForm{
		get{ return fullForm;}
		set { fullForm = value;}
	}

	void Start () {
		// Particle prefab for checkifSecondEyeDestroyed. The guard there skips the effect if this
		// load finds nothing.
		hurt_enemy = Resources.Load("hurt_enemy") as GameObject;

		guiDialogHandler = GameObject.Find ("GuiDialogHandler");
		// Only flying ghosts that carry followValeriusEnemy get setPosition; others are left as
		// they are.
		foreach(GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy")){ 
			if(enemy.gameObject.name == "EnemyGhost_Fly"){
				if(enemy.GetComponent<followValeriusEnemy>() != null){
					enemy.GetComponent<followValeriusEnemy>().setPosition();
				}
			}
		}

		Valerius = GameObject.Find ("Valerius");
		Valerius.transform.position = new Vector3(ValeriusInitPos.x,-50,ValeriusInitPos.z);
		player = GameObject.FindGameObjectWithTag ("Player");
		leftEye = GameObject.Find ("EnemyGhost_EyeLeft");
		rightEye = GameObject.Find ("EnemyGhost_EyeRight");	
		groundCenter = GameObject.Find("Ground_center");
		groundCenterPlatform = GameObject.Find("Ground_center_bossFight");

		if (Valerius == null) {
			print ("Valerius is not found");	
		}
		ismoving = true;
		fullForm = true;
		
		// Lowers stationary spikes by 10 units at once (time 0). summonMiniBoss raises them by the
		// same 10, so the two moves must stay matched.
		foreach(GameObject spike in GameObject.FindGameObjectsWithTag("Spike")){
			if(spike.gameObject.name == "SpikeStationary")
			{
				iTween.MoveBy(spike.gameObject,new Vector3(0,-10,0),0);
			}
		}

		soundWorld = GameObject.Find ("SoundWorld");
		levelTeleporter = GameObject.Find("LevelTeleporter");

	}

	/// <summary>
	/// iTween calls this when an end crystal's 2 s shake ends. Each call moves the next unmoved
	/// crystal 50 units on y over 3 s, first Crystal_end1 and then Crystal_end2, and does nothing
	/// after both. The callback carries no argument naming the crystal, so both shakes in
	/// callShowerAttack rely on this order.
	/// </summary>
	void dropEndCrystal(){

		if(!dropEndCrystal1){
			dropEndCrystal1 = true;
			GameObject crystalend = GameObject.Find ("Crystal_end1");
			iTween.MoveBy(crystalend.gameObject,new Vector3(0,50,0),3);
		}
		else if(!dropEndCrystal2){
			GameObject crystalend = GameObject.Find ("Crystal_end2");
			iTween.MoveBy(crystalend.gameObject,new Vector3(0,50,0),3);
			dropEndCrystal2 = true;
		}

	}

	/// <summary>
	/// Turns on the first shower and waits showerTime. The first time, it also drops Crystal_end1
	/// and removes Ground_end1. If the left eye still exists it turns on the second shower, and the
	/// first time it drops Crystal_end2 and Ground_end2. If the eye is gone by then,
	/// aWeakPointDefeated is cleared at once instead of waiting for the 26 s timer.
	/// </summary>
	public IEnumerator callShowerAttack(){
        aWeakPointDefeated = true;

		GameObject shower = GameObject.Find ("CrystalShooterShower1");
		if(!shower.GetComponent<CrystalShooterShower>().attack){
			shower.GetComponent<CrystalShooterShower>().attack = true;
		}

		yield return new WaitForSeconds(showerTime);

		if(!firstTimeDrop){
			GameObject Crystal_end1 = GameObject.Find ("Crystal_end1");
			if(Crystal_end1){
				iTween.ShakePosition(Crystal_end1.gameObject,iTween.Hash("amount",new Vector3(1.0f,1.0f,1.0f),"time",2.0f,
				                                                         "onCompleteTarget",gameObject,"onComplete","dropEndCrystal"));
				if(soundWorld != null && soundWorld.GetComponent<SoundEnvironment>() != null){
					soundWorld.GetComponent<SoundEnvironment>().PlayRockShakeSFX();
				}
			}

			// The shake lasts 2 s and its callback starts the crystal move. After 2.4 s the ground
			// breaks about 0.4 s into that move.
			yield return new WaitForSeconds(2.4f);
			
			GameObject StoneParticle_end1 = GameObject.Find ("StoneParticle_end1");
			StoneParticle_end1.GetComponent<ParticleSystem>().Play();
			
			GameObject Ground_end1 = GameObject.Find ("Ground_end1");
			Destroy (Ground_end1.gameObject);
			if(soundWorld != null && soundWorld.GetComponent<SoundEnvironment>() != null){
				soundWorld.GetComponent<SoundEnvironment>().PlayRockHitSFX();
			}
			yield return new WaitForSeconds(3);
		}

		if(leftEye){
			GameObject shower2 = GameObject.Find ("CrystalShooterShower2");
			if(!shower2.GetComponent<CrystalShooterShower>().attack){
				shower2.GetComponent<CrystalShooterShower>().attack = true;
			}
			if(!firstTimeDrop){
				yield return new WaitForSeconds(showerTime);

				GameObject Crystal_end2 = GameObject.Find ("Crystal_end2");
				if(Crystal_end2){
					iTween.ShakePosition(Crystal_end2.gameObject,iTween.Hash("amount",new Vector3(1.0f,1.0f,1.0f),"time",2.0f,
					                                                         "onCompleteTarget",gameObject,"onComplete","dropEndCrystal"));
					if(soundWorld != null && soundWorld.GetComponent<SoundEnvironment>() != null){
						soundWorld.GetComponent<SoundEnvironment>().PlayRockShakeSFX();
					}
				}
				yield return new WaitForSeconds(2.4f);
				
				GameObject StoneParticle_end2 = GameObject.Find ("StoneParticle_end2");
				StoneParticle_end2.GetComponent<ParticleSystem>().Play();
				
				GameObject Ground_end2 = GameObject.Find ("Ground_end2");
				if(Ground_end2){
					Destroy(Ground_end2.gameObject);
				}
				if(soundWorld != null && soundWorld.GetComponent<SoundEnvironment>() != null){
					soundWorld.GetComponent<SoundEnvironment>().PlayRockHitSFX();
				}
			}
			firstTimeDrop = true;
		}
		else{
			aWeakPointDefeated = false;
		}
	}

	
	/// <summary>
	/// Phase 4. Once the Level7_2 dialog has ended, it clears the handler's DialogPath so this
	/// match cannot pass again, marks death, moves to phase 5 and starts the teleporter's nextLevel
	/// coroutine when one is present.
	/// </summary>
	void checkifDyingDialogEnded(){
		if(guiDialogHandler.GetComponent<GUIDialogHandler>().DialogPath == "data/Level7_2.xml" 
		   && guiDialogHandler.GetComponent<GUIDialogHandler>().IsEnded){
			guiDialogHandler.GetComponent<GUIDialogHandler>().DialogPath = string.Empty;
			beforedeath = false;
			death = true;
			animeNo = 5;

			if(levelTeleporter != null && levelTeleporter.GetComponent<LevelTeleporter>() != null){
				StartCoroutine(levelTeleporter.GetComponent<LevelTeleporter>().nextLevel());
			}
		}
	}
	
	/// <summary>
	/// Runs in phase 3, and also when activateDyingCamera is set. Every Dialog-tagged object must
	/// carry a TriggerDialog. If none has dialog2, animeNo stays 3 and Update calls this again next
	/// frame, turning on the camera each time.
	/// </summary>
	void activateDyingDialog(){	
		GameObject DyingCamera = GameObject.Find ("CameraTrigger_dying");
		DyingCamera.GetComponent<CameraTrigger>().activateCamera ();
		foreach(GameObject g in GameObject.FindGameObjectsWithTag("Dialog")){
			if(g.GetComponent<TriggerDialog>().dialog2){
	   			g.GetComponent<TriggerDialog>().ActivateDialog("data/Level7_2.xml");
				talk = true;
				animeNo = 4;
	
			}
		}


	}

	/// <summary>
	/// Unity reports a destroyed object as null, so this passes once the right eye is gone. The
	/// hurt particle appears at dieParticleOffset from this object: an offset of (0,2,0) with this
	/// object at (10,0,0) gives (10,2,0). Its scale is then multiplied by dieParticleSize.
	/// isDefeated parks Valerius at the end of his current float leg.
	/// </summary>
	void checkifSecondEyeDestroyed(){
		if(rightEye == null){
			beforedeath = true;
			isDefeated = true;
			animeNo = 3;

			if(hurt_enemy){
				GameObject hurtEnemyParticle = Instantiate(hurt_enemy, dieParticleOffset +transform.position, Quaternion.identity) as GameObject;
				hurtEnemyParticle.gameObject.transform.localScale *=dieParticleSize;
			}

			//remove Flying Enemy
			foreach(GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy")){
				if(enemy.gameObject.name == "EnemyGhost_Fly"){
					enemy.GetComponent<EnemyGhost>().DestroySelf();
				}
			}
			
			//remove EnemyStickToGround
			GameObject enemyStickToGround = GameObject.Find("EnemyStickToGround");
			// Assumes EnemyStickToGround is still in the scene at this point.
			Destroy(enemyStickToGround.gameObject);

			GameObject bgmHandler = GameObject.Find ("BgmHandler");
			if(bgmHandler != null && bgmHandler.GetComponent<BgmHandler>() != null){
				bgmHandler.GetComponent<BgmHandler>().playEndOnCue = true;
			}
		}
		
	}
	
	/// <summary>
	/// iTween calls this once for each shaken Crystal_2. The flag makes only the first call move
	/// all of them, so each crystal moves once.
	/// </summary>
	void dropSideCrystal(){
		if(!sideCrystalDrop){
			sideCrystalDrop = true;
			foreach(GameObject crystal2 in GameObject.FindGameObjectsWithTag("CrystalShooter2")){
				if(crystal2.name == "Crystal_2"){
					iTween.MoveBy(crystal2.gameObject,new Vector3(0,50,0),3);
				}
			}
		}
	}
	
	/// <summary>
	/// Started once from checkMiddleDialogEnded. It shakes the Crystal_2 crystals, which are
	/// destroyed 10 s later, then breaks Ground_2 after 2.5 s and raises the spikes lowered in
	/// Start. After 3 more seconds it brings the mini boss in and enters phase 2, about 5.5 s after
	/// it began.
	/// </summary>
	IEnumerator summonMiniBoss(){
		
		foreach(GameObject crystal2 in GameObject.FindGameObjectsWithTag("CrystalShooter2")){
			if(crystal2.name == "Crystal_2"){
				
				iTween.ShakePosition(crystal2.gameObject,iTween.Hash("amount",new Vector3(1.0f,1.0f,1.0f),"time",2.0f,
				                                                        "onCompleteTarget",gameObject,"onComplete","dropSideCrystal"));
				if(crystal2){
					Destroy(crystal2.gameObject,10);
				}
				if(soundWorld != null && soundWorld.GetComponent<SoundEnvironment>() != null){
					soundWorld.GetComponent<SoundEnvironment>().PlayRockShakeSFX();
				}
			}
		}
		
		yield return new WaitForSeconds(2.5f);
		
		// Ground_2 and StoneParticle share the exclam tag and are told apart by name.
		foreach(GameObject Ground2 in GameObject.FindGameObjectsWithTag("exclam")){
			if(Ground2.name == "Ground_2"){	
				if(soundWorld != null && soundWorld.GetComponent<SoundEnvironment>() != null){
					soundWorld.GetComponent<SoundEnvironment>().PlayRockHitSFX();
				}
				Destroy(Ground2.gameObject);
			}
			if(Ground2.name == "StoneParticle"){	
				Ground2.GetComponent<ParticleSystem>().Play();
			}
		}
		
		
		foreach(GameObject spike in GameObject.FindGameObjectsWithTag("Spike")){
			if(spike.gameObject.name == "SpikeStationary")
			{
				iTween.MoveBy(spike.gameObject,new Vector3(0,10,0),0);
			}
		}
		
		yield return new WaitForSeconds(3.0f);
		GameObject hangerMiniBoss = GameObject.Find ("EnemyGhostHanger_Big_miniBoss");
		Vector3 miniBossPos = new Vector3(-243, -3.5f,0);
		iTween.MoveTo(hangerMiniBoss.gameObject,miniBossPos,1);
		hangerMiniBoss.GetComponent<EnemyHangerBigMovement>().InitPosition = miniBossPos;

		if(Valerius != null && Valerius.GetComponent<SoundVaerius>() != null){
			Valerius.GetComponent<SoundVaerius>().PlaySfxAppear();
		}
		
		animeNo = 2;
	}
	
	/// <summary>
	/// Update starts this every frame in phase 11 until summonMiniBoss sets animeNo to 2. Each run
	/// whose check passes frees the player and sends Valerius to y 7, but bsummonMiniBoss lets only
	/// the first run start the summon and the Crystal_end2 drop.
	/// </summary>
	IEnumerator checkMiddleDialogEnded(){
		if(guiDialogHandler.GetComponent<GUIDialogHandler>().DialogPath == "data/Level7_3.xml" && guiDialogHandler.GetComponent<GUIDialogHandler>().IsEnded){
			player.GetComponent<PlayerProperties>().cinematicMode = false;
			notTalk = true;
			isDefeated = false;
			iTween.MoveTo(Valerius.gameObject, iTween.Hash("y", 7.0f, "time",5.0f));
			if(!bsummonMiniBoss){
				bsummonMiniBoss = true;
				StartCoroutine(summonMiniBoss());



				// Skipped when the shower sequence has already moved Crystal_end2. Setting
				// dropEndCrystal2 below likewise stops dropEndCrystal from moving it again.
				if(!dropEndCrystal2){
					yield return new WaitForSeconds(1.0f);
					
					GameObject Crystal_end2 = GameObject.Find ("Crystal_end2");
					if(Crystal_end2){
						iTween.ShakePosition(Crystal_end2.gameObject,iTween.Hash("amount",new Vector3(1.0f,1.0f,1.0f),"time",2.0f));
						if(soundWorld != null && soundWorld.GetComponent<SoundEnvironment>() != null){
							soundWorld.GetComponent<SoundEnvironment>().PlayRockShakeSFX();
						}
					}
					// This wait covers the 2 s shake. The crystal is then destroyed 2 s into its 3
					// s move.
					yield return new WaitForSeconds(2.1f);
					iTween.MoveBy(Crystal_end2.gameObject,new Vector3(0,50,0),3);
					if(Crystal_end2){
						Destroy(Crystal_end2.gameObject,2);
					}
					dropEndCrystal2 = true;
					
					yield return new WaitForSeconds(0.3f);
					
					GameObject StoneParticle_end2 = GameObject.Find ("StoneParticle_end2");
					StoneParticle_end2.GetComponent<ParticleSystem>().Play();
					
					GameObject Ground_end2 = GameObject.Find ("Ground_end2");
					if(Ground_end2 != null){
						Destroy(Ground_end2);
					}
					if(soundWorld != null && soundWorld.GetComponent<SoundEnvironment>() != null){
						soundWorld.GetComponent<SoundEnvironment>().PlayRockHitSFX();
					}
				}			
			}
		}
	}
	
	/// <summary>
	/// Update starts this every frame while animeNo is 1. Until the wait ends, several copies can
	/// queue; only the first to end its wait opens the dialog, as it moves animeNo on to 11.
	/// </summary>
	IEnumerator checkifFirstEyeDestroyed(){
		// Unity reports a destroyed object as null, so this passes once the left eye is destroyed.
		if(leftEye == null){
			GameObject CrystalShooterShower1 = GameObject.Find("CrystalShooterShower1");
			if(CrystalShooterShower1 != null && CrystalShooterShower1.GetComponent<CrystalShooterShower>() != null){
				CrystalShooterShower1.GetComponent<CrystalShooterShower>().DestroyShooter();
			}
			GameObject CrystalShooterShower2 = GameObject.Find("CrystalShooterShower2");
			if(CrystalShooterShower2 != null && CrystalShooterShower2.GetComponent<CrystalShooterShower>() != null){
				CrystalShooterShower2.GetComponent<CrystalShooterShower>().DestroyShooter();
			}
			if(!localShieldDestroyed ){
				shieldDestroyed = true;
				localShieldDestroyed = true;
			}
			
			yield return new WaitForSeconds(1.0f);
				
			foreach(GameObject g in GameObject.FindGameObjectsWithTag("Dialog")){
				if(animeNo == 1 && g.GetComponent<TriggerDialog>().dialog4){
					g.GetComponent<TriggerDialog>().ActivateDialog("data/Level7_3.xml");
					GameObject player = GameObject.Find ("Player");
					player.GetComponent<PlayerProperties>().CinematicMode = false;
					talk = true;
					isDefeated =true; 
					animeNo = 11;
					break;
				}
			}		
		}
	}
	
	/// <summary>
	/// moveUp and moveDown call each other through onComplete, floating Valerius 8 units up and
	/// down at 3 s per leg. Once isDefeated is true, the next call instead moves him to
	/// ValeriusInitPos plus 5 on y and ends the loop, which only floatUpAndDown restarts.
	/// </summary>
	void moveUp(){
		if(isDefeated){
			iTween.MoveTo(Valerius.gameObject,iTween.Hash("position", ValeriusInitPos + new Vector3(0f,5f,0f), "time", 3f,"easeType", iTween.EaseType.linear));
			
		}else{
			iTween.MoveBy(Valerius.gameObject, iTween.Hash("amount", new Vector3(0f,8.0f,0f), "time", 3f,
			                                               "onCompleteTarget", gameObject, "onComplete", "moveDown","easeType", iTween.EaseType.linear));
		}
  	}
	void moveDown(){
		if(isDefeated){
			iTween.MoveTo(Valerius.gameObject,iTween.Hash("position", ValeriusInitPos + new Vector3(0f,5f,0f), "time", 3f,"easeType", iTween.EaseType.linear));
		}else{
			iTween.MoveBy(Valerius.gameObject, iTween.Hash("amount", new Vector3(0f,-8.0f,0f), "time", 3f,
			                                               "onCompleteTarget", gameObject, "onComplete", "moveUp","easeType", iTween.EaseType.linear));
		}
  	}

	/// <summary>
	/// Both callers start this with Valerius at, or heading to, ValeriusInitPos, so the float spans
	/// from there to 8 units higher.
	/// </summary>
	void floatUpAndDown(){
		iTween.MoveBy(Valerius.gameObject, iTween.Hash("amount", new Vector3(0f,8.0f,0f), "time", 3f,
		                                               "onCompleteTarget", gameObject, "onComplete", "moveDown","easeType", iTween.EaseType.linear));
	}
	/// <summary>
	/// Phase 0. When TriggerDialog_1 fires, talk limits the intro (a 2 s move to ValeriusInitPos,
	/// the BGM switch and the appear sound) to one run. When Level7_1 ends, the player is freed,
	/// Valerius starts floating, the start camera runs and the left eye becomes the first target.
	/// </summary>
	void checkFirstDialog(){
		GameObject triggerDialog = GameObject.Find ("TriggerDialog_1");
		if(triggerDialog.GetComponent<TriggerDialog>().isActivated && !talk){
			talk = true;
			iTween.MoveTo(Valerius.gameObject,ValeriusInitPos,2f);

			//Play BGM
			GameObject globalBgmPlayer = GameObject.Find("GlobalBgmPlayer");
			// Only one playing source is faded, main before second, before the second BGM starts.
			if(globalBgmPlayer != null && globalBgmPlayer.GetComponent<GlobalBgmPlayer>() != null){
				if(globalBgmPlayer.GetComponent<GlobalBgmPlayer>().SourceMain.isPlaying){
					globalBgmPlayer.GetComponent<GlobalBgmPlayer>().FadeoutSourceMain(0.0f);
				}else if(globalBgmPlayer.GetComponent<GlobalBgmPlayer>().SourceSecond.isPlaying){
					globalBgmPlayer.GetComponent<GlobalBgmPlayer>().FadeoutSourceSecond(0.0f);
				}
				globalBgmPlayer.GetComponent<GlobalBgmPlayer>().PlayBgmSecond();
			}
			if(Valerius != null && Valerius.GetComponent<SoundVaerius>() != null){
				Valerius.GetComponent<SoundVaerius>().PlaySfxAppear();
			}
		}
		
		if(guiDialogHandler.GetComponent<GUIDialogHandler>().DialogPath == "data/Level7_1.xml" && guiDialogHandler.GetComponent<GUIDialogHandler>().IsEnded){
			player.GetComponent<PlayerProperties>().cinematicMode = false;
			notTalk = true;
			floatUpAndDown();
			animeNo = 1;
			GameObject cameratrigger = GameObject.Find ("CameraTrigger_start");
			cameratrigger.GetComponent<CameraTrigger>().activateCamera();
			leftEye.GetComponent<EnemyGhost>().SetActivateEye(true);
			activateLeftEyeRing = true;
		}
		
	}

	/// <summary>
	/// Phase 2. Once the mini boss object is gone, miniBossDefeated keeps the Crystal_last shake to
	/// one run. The shake's callback, dropLastCrystal, continues the sequence, and Crystal_last is
	/// destroyed 7 s after the shake starts.
	/// </summary>
	void checkifMiniBossDefeated(){
		if(!miniBossDefeated){
			GameObject minibossFight = GameObject.Find("EnemyGhostHanger_Big_miniBoss");
			if(minibossFight == null){
				miniBossDefeated = true;
				foreach(GameObject crystalLast in GameObject.FindGameObjectsWithTag("CrystalShooter1")){
					if(crystalLast.name == "Crystal_last"){
						
						iTween.ShakePosition(crystalLast.gameObject,iTween.Hash("amount",new Vector3(1.0f,1.0f,1.0f),"time",2.0f,
						                                                        "onCompleteTarget",gameObject,"onComplete","dropLastCrystal"));
						if(crystalLast){
							Destroy(crystalLast.gameObject,7);
						}
						if(soundWorld != null && soundWorld.GetComponent<SoundEnvironment>() != null){
							soundWorld.GetComponent<SoundEnvironment>().PlayRockShakeSFX();
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Runs only once. After 0.5 s it breaks Ground_center, lowers the boss platform to y -20 over
	/// 2 s and returns Valerius to ValeriusInitPos, where his float restarts. Three seconds later
	/// it enables the right eye, the one checkifSecondEyeDestroyed watches, along with the eye of
	/// each flying ghost.
	/// </summary>
	IEnumerator dropMiddleGround(){
		if(!bDropMiddleGround){
			bDropMiddleGround = true;
			yield return new WaitForSeconds(0.5f);
			
			
			if(soundWorld != null && soundWorld.GetComponent<SoundEnvironment>() != null){
				soundWorld.GetComponent<SoundEnvironment>().PlayRockHitSFX();
			}
			GameObject Ground_center = GameObject.Find ("Ground_center");
			Destroy (Ground_center.gameObject);
			
			GameObject StoneParticle_2 = GameObject.Find ("StoneParticle_2");
			StoneParticle_2.GetComponent<ParticleSystem>().Play();
			
			GameObject Ground_center_bossFight = GameObject.Find ("Ground_center_bossFight");
			iTween.MoveTo(Ground_center_bossFight.gameObject, iTween.Hash("y",-20f,"time",2.0f,"easetype",iTween.EaseType.linear));
			iTween.MoveTo(Valerius.gameObject, iTween.Hash("position",ValeriusInitPos,"time",2.0f,"onCompleteTarget",gameObject,"onComplete","floatUpAndDown"));	
			yield return new WaitForSeconds(3);
			rightEye.GetComponent<EnemyGhost>().SetActivateEye(true);
			activateRightEyeRing = true;
			
			foreach(GameObject enemy1 in GameObject.FindGameObjectsWithTag("Enemy")){
				if(enemy1.gameObject.name == "EnemyGhost_Fly"){
					enemy1.GetComponent<EnemyGhost>().activateEye =true;  
					enemy1.GetComponent<EnemyGhost>().SetActivateEye(true); 
				}
			}		
		}
	}
	
	
	/// <summary>
	/// Called once per shaken Crystal_last. The flag in dropMiddleGround keeps the ground collapse
	/// to one run.
	/// </summary>
	void dropLastCrystal(){
		foreach(GameObject crystalLast in GameObject.FindGameObjectsWithTag("CrystalShooter1")){
			if(crystalLast.name == "Crystal_last"){
				
				iTween.MoveBy(crystalLast.gameObject,new Vector3(0,50,0),3);
			}
		}
		StartCoroutine(dropMiddleGround());
	}
	
	// Update is called once per frame
	void Update () {
		
		// The phases are checked in order within one frame, so a check that changes animeNo can
		// let a later block run in the same frame. For example, a move from 2 to 3 runs
		// activateDyingDialog immediately.
		if(animeNo==0) {
			checkFirstDialog();
		}
		
		if(animeNo == 1){
			StartCoroutine(checkifFirstEyeDestroyed());
		}
		if(animeNo == 11){
			StartCoroutine(checkMiddleDialogEnded());
		}
		if(animeNo == 2){
			checkifMiniBossDefeated();
			checkifSecondEyeDestroyed();
		}
		if(animeNo == 3){
			activateDyingDialog();
		}
		if(animeNo ==4){
			checkifDyingDialogEnded();
		}
		// Lets other code request the dying dialog outside phase 3. The flag is cleared so each
		// request runs once.
		if(activateDyingCamera){
			activateDyingDialog();
			activateDyingCamera = false;
		}
		
		
		
		
		// showerTimer sums frame times and clears aWeakPointDefeated at 26 s, letting a new weak
		// point hit start another sequence.
		if(aWeakPointDefeated){
			if(showerTimer >= showerTime + showerTime + 10){
				aWeakPointDefeated = false;
				showerTimer = 0;
			}
			else{
				showerTimer += Time.deltaTime;
			}
		}

		// weakpointDestroy is cleared only when a sequence starts. A hit during the cooldown
		// therefore stays pending and starts a sequence once aWeakPointDefeated clears.
		if(leftEye && leftEye.GetComponent<EnemyGhost>().weakpointDestroy){
			healthPoint += 1;
			if(!aWeakPointDefeated){
				StartCoroutine(callShowerAttack());
				leftEye.GetComponent<EnemyGhost>().weakpointDestroy = false;
			}
		}
	}


	private GameObject hurt_enemy;
	public Vector3 dieParticleOffset;
	public float dieParticleSize;

}
