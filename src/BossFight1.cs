/*
 * Runs a scripted boss fight as a per-frame state machine. Update watches which dialog file the
 * dialog handler reports, together with the phase counter animeNo, and starts the next step when a
 * dialog ends. Timed sequences run as coroutines that switch cameras, fade props, toggle particles
 * and raise the public flags, and three of them set animeNo themselves. The fight runs first
 * dialog, eye animation and full-form reveal, second dialog, crystal strike with neck sway, third
 * dialog, then the rescue, which ends by starting the next level. Scene objects are looked up by
 * name or tag, so those names must exist in the scene.
 */
using UnityEngine;
using System.Collections;

public class BossFight1 : MonoBehaviour {
	private bool dialog1Active = true;
	public float eyeAnimationDuration = 5;
	private GameObject guiDialogHandler;
	private float eyeAnimationTimer;
	private GameObject camera;
	public float inBetweenCrystalShoot = 6;
	public float firstAttackTime = 5;
	public float secondAttackTime = 5;
	public float waitCrystalTime = 5;
	public float waitLargeCrystalTime = 8;
	private float firstAttackTimer;
	private float secondAttackTimer;
	private float waitCrystalTimer;
	private float waitLargeCrystalTimer;
	/// <summary>
	/// Phase counter read by Update. It is 2 during the second dialog, 3 for one frame to launch
	/// the strike, 4 while the strike plays, 5 during the third dialog and 6 once the rescue has
	/// started; the attack coroutines also set 5 and 7.
	/// </summary>
	private int animeNo = 1;
	private bool plus = true;
	private GameObject smallCrystal;
	public int repeatMax = 3;
	/// <summary>
	/// Each largeCrystalAttack run lowers this by one. At zero or below, Update starts IrisRescue
	/// once and skips the whole phase machine from then on.
	/// </summary>
	public int maxSlash = 3;
	private float fullFormTime = 4.0f;
	private int countRepeatMax;
	private bool ValeriusStop = false;
	private bool largeCrystalTurn = false;
	private GameObject slash;
	private bool stopEverything;
	public bool revealFullForm = false;
	public bool attack       = false;
	public bool beingAttacked = false;
	public bool talk         = false;
	public bool notTalk      = false;
	public bool ismoving    = false;	
	public bool RoshielyaAppear = false;
	public bool RoshielyaSave = false;
	public bool RoshielyaDisappear = false;
	
	public Vector3 RoshielyaPosOffSet;
	
	private GameObject player;
	private bool bFullForm = false;
	private float fullFormTimer = 0;
	public GameObject Crystal;
	private bool bRoshielyaSave;
	
	public bool mishaPortalAppear;
	public bool mishaPortalDisappear;
	private bool istrespassingLair;
	
	private bool isMoveNeck;
	private float neckTimer = 0;

	private GameObject black_crystal_1;
	private GameObject black_crystal_2;
	private bool appearBlackCrystal = false;
	// Use this for initialization
	void Start () {
		ismoving = true;
		player = GameObject.Find("Player");
		guiDialogHandler = GameObject.Find ("GuiDialogHandler");
		camera = GameObject.Find("MainCamera");
		countRepeatMax = repeatMax;
		slash = Resources.Load ("slash") as GameObject;
		black_crystal_1 = Resources.Load ("black_crystal_1") as GameObject;
		black_crystal_2 = Resources.Load ("black_crystal_2") as GameObject;
		// Fading to alpha 0 over 0 seconds hides the crystal at once, until appearCrystal calls
		// setAppear on it.
		if(Crystal != null)	
			iTween.FadeTo(Crystal.gameObject, 0.0f, 0.0f);
		
		GameObject Crystal_backup = GameObject.Find ("Crystal_backup2");
		if(Crystal_backup == null) {
			print("no Crystal_backup2");
			return;
		}
		Crystal_backup.GetComponent<crystal_Cinematic>().setDisappear();
		 
	}
	
	
	/// <summary>
	/// Fires the CrystalShooter1 group, then CrystalShooter2, then CrystalShooter1 again, waiting
	/// inBetweenCrystalShoot seconds after each volley. With the default of 6, the volleys come at
	/// 0, 6 and 12 seconds and animeNo becomes 5 at 18 seconds.
	/// </summary>
	IEnumerator smallCrystalAttack()
	{
		GameObject Valerius = GameObject.Find("Valerius");
		iTweenEvent.GetEvent(Valerius.gameObject, "ValeriusMove").Play(); 
		
		GameObject[] Cry_1;
		Cry_1 = GameObject.FindGameObjectsWithTag ("CrystalShooter1");
		foreach (GameObject cry in Cry_1) {
			cry.GetComponent<CrystalShooter> ().attack = true;
		}
		
		yield return new WaitForSeconds (inBetweenCrystalShoot);
		GameObject[] Cry_2;
		Cry_2 = GameObject.FindGameObjectsWithTag ("CrystalShooter2");
		foreach (GameObject cry2 in Cry_2) {
			cry2.GetComponent<CrystalShooter> ().attack = true;
		}
		
		yield return new WaitForSeconds (inBetweenCrystalShoot);
		Cry_1 = GameObject.FindGameObjectsWithTag ("CrystalShooter1");
		foreach (GameObject cry in Cry_1) {
			cry.GetComponent<CrystalShooter> ().attack = true;
		}
		
		yield return new WaitForSeconds (inBetweenCrystalShoot);
		
		animeNo = 5;
		
	}
	
	/// <summary>
	/// Starts shower 2 after 3 seconds and shower 1 twelve seconds later. It then spawns a slash at
	/// the player and uses up one maxSlash, and 11.5 seconds after that it resets countRepeatMax
	/// and sets animeNo to 7. With maxSlash at 3, the third run brings it to 0, which makes Update
	/// start IrisRescue.
	/// </summary>
	IEnumerator largeCrystalAttack()
	{
		print ("call large crystal attack");
		yield return new WaitForSeconds (3.0f);
		
		GameObject shower = GameObject.Find("CrystalShooterShower2");
		if(!shower.GetComponent<CrystalShooterShower>().attack) 
			shower.GetComponent<CrystalShooterShower>().attack = true;
			
		//Valerius attack
		yield return new WaitForSeconds(12.0f);
		
		GameObject shower1 = GameObject.Find("CrystalShooterShower1");
		if(!shower1.GetComponent<CrystalShooterShower>().attack) 
			shower1.GetComponent<CrystalShooterShower>().attack = true;
			
		GameObject player = GameObject.Find ("Player");
		player.GetComponent<PlayerProperties>().cinematicMode = true;		
		
		Instantiate(slash,player.transform.position,Quaternion.identity);
		maxSlash--;
		
		//Misha attack
		yield return new WaitForSeconds(0.5f);
		player.GetComponent<PlayerProperties>().cinematicMode = true;
		
		yield return new WaitForSeconds(1.0f);
		
		countRepeatMax = repeatMax;
		yield return new WaitForSeconds(10);
		animeNo = 7;
	}	
	
	/// <summary>
	/// Each camera trigger is moved onto the player before it is activated, so the view frames the
	/// player's spot. The player disappears after 1 s. The backup crystal starts a 1 s move 1.5 s
	/// later and is hidden halfway through that move, and the next level begins 2 s after that.
	/// </summary>
	IEnumerator IrisRescue()
	{
		GameObject CameraTrigger_ending = GameObject.Find ("CameraTrigger_ending");
		if(CameraTrigger_ending) {
			CameraTrigger_ending.transform.position = player.transform.position;;
			CameraTrigger_ending.GetComponent<CameraTrigger>().activateCamera();
		}
		
		GameObject Roshielya = GameObject.Find ("Roshielya");
		Roshielya.GetComponent<RoshielyaMove>().isMoving = true;
		
		yield return new WaitForSeconds(1f);
		player.GetComponent<PlayerAnimation>().Disappear();
		
		GameObject CameraTrigger_ending2 = GameObject.Find ("CameraTrigger_ending2");
		if(CameraTrigger_ending2) {
			CameraTrigger_ending2.transform.position = player.transform.position;;
			CameraTrigger_ending2.GetComponent<CameraTrigger>().activateCamera();
		}
		
		RoshielyaDisappear = true;
		mishaPortalDisappear = true;
		
		// cross move
		GameObject cross = GameObject.Find ("cross");
		iTween.FadeTo(cross.gameObject, 0.0f,0.2f); 
		
		GameObject crossParticle = GameObject.Find ("crossParticle");
		crossParticle.GetComponent<ParticleSystem>().Stop();
		
		GameObject Crystal_backup = GameObject.Find ("Crystal_backup2");
		Crystal_backup.GetComponent<crystal_Cinematic>().setAppear();
		
		yield return new WaitForSeconds(1.5f);
		attack = true;
		iTween.MoveTo(Crystal_backup.gameObject, new Vector3(-252f, -8.9f, 0), 1f);
		
		yield return new WaitForSeconds(0.5f);
		Crystal_backup.GetComponent<crystal_Cinematic>().setDisappear();

		yield return new WaitForSeconds(2.0f);
		
		GameObject LevelTeleporter = GameObject.Find ("LevelTeleporter");
		// StartCoroutine on this component binds the teleporter's coroutine to this object, so
		// disabling or destroying it stops the level change.
		StartCoroutine(LevelTeleporter.GetComponent<LevelTeleporter> (). nextLevel ());
	}
	
	/// <summary>
	/// Timeline from its start: crystal attack at 0.5 s, player marked as attacked and frozen at
	/// 0.7 s, blood and neck sway at 1.2 s, crystal hidden at 1.7 s, camera switch at 2.7 s, third
	/// dialog and cross fade-in at 3.7 s, portal flag at 4.7 s.
	/// </summary>
	IEnumerator attackCrystalToIris()
	{
		if(!appearBlackCrystal)
		{
			StartCoroutine(appearCrystal());
			appearBlackCrystal=true;
		}
		yield return new WaitForSeconds(0f);
			
		yield return new WaitForSeconds(0.5f);
		Crystal.GetComponent<crystal_Cinematic>().setAttack();
		
		yield return new WaitForSeconds(0.2f);
		GameObject blood_particle = GameObject.Find ("blood_particle");
		
		player.GetComponent<PlayerAnimation>().setIsBeingAttacked(true);
		player.GetComponent<PlayerController>().RestrictMovement = true;
		
		yield return new WaitForSeconds(0.5f);
		blood_particle.GetComponent<ParticleSystem>().Play();
		
		isMoveNeck = true;
		
		yield return new WaitForSeconds(0.5f);
		Crystal.GetComponent<crystal_Cinematic>().setDisappear();
		
		yield return new WaitForSeconds(1.0f);
		GameObject CameraTrigger_SiriCome = GameObject.Find ("CameraTrigger_SiriCome");
		CameraTrigger_SiriCome.GetComponent<CameraTrigger>().activateCamera();
		
		yield return new WaitForSeconds(1.0f);
		
		foreach (GameObject TriggerDialog in GameObject.FindGameObjectsWithTag ("Dialog")) 
		{
			// Only the trigger flagged dialog3 acts. Setting animeNo to 5 hands control to
			// Update's third-dialog branch, which compares against this same lowercase path.
			if (TriggerDialog.GetComponent<TriggerDialog> ().dialog3) {
				TriggerDialog.GetComponent<TriggerDialog> ().cinematic = true;
				TriggerDialog.GetComponent<TriggerDialog> ().ActivateDialog("data/Level5_3.xml");
				animeNo = 5;	
				talk = true;
			}
		}
		
		// cross move
		GameObject cross = GameObject.Find ("cross");
		iTween.FadeTo(cross.gameObject, 1f,1f);
		GameObject brightBg = GameObject.Find ("brightBg");
		iTween.FadeTo(brightBg.gameObject, 1f,1f);
		GameObject crossParticle = GameObject.Find ("crossParticle");
		crossParticle.GetComponent<ParticleSystem>().Play();
		
		yield return new WaitForSeconds(1f);
		 cross.GetComponent<cross>().startFadeInOut();
		 mishaPortalAppear = true;
	}
	IEnumerator appearCrystal()
	{
		GameObject Crystalpos = GameObject.Find ("Crystal");
		Instantiate (black_crystal_1, new Vector3(-256.17f,-13.62f,0), Quaternion.identity);
		yield return new WaitForSeconds(0.3f);
		Instantiate (black_crystal_2, new Vector3(-256.17f,-13.62f,0), Quaternion.identity);
		
		yield return new WaitForSeconds(0.5f);
		Crystal.GetComponent<crystal_Cinematic>().setAppear();	
	}
	
	/// <summary>
	/// Puts Roshielya at the player plus RoshielyaPosOffSet, then raises RoshielyaAppear 0.5 s
	/// later and mishaPortalDisappear 2.5 s after that.
	/// </summary>
	IEnumerator trespassingLair()
	{
		GameObject Roshielya = GameObject.Find ("Roshielya");
		Roshielya.transform.position = player.transform.position+ RoshielyaPosOffSet;
		
		yield return new WaitForSeconds(0.5f);
		RoshielyaAppear = true;
		yield return new WaitForSeconds(2.5f);
		
		mishaPortalDisappear = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		//Head neck sway
		if(isMoveNeck){
			// neckTimer moves 20 units per second and turns around once it passes 20 or drops
			// below 0. The check comes before the step, so it overshoots by up to one frame's step
			// (about 0.33 at 60 fps), and a full swing takes roughly 2 seconds.
			if(plus) {
				if(neckTimer > 20)
					plus = false;
				neckTimer += Time.deltaTime*20;
			}
			else {
				if(neckTimer < 0)
					plus = true;
				neckTimer += -(Time.deltaTime*20);
			}
			
			if(player) {
				player.GetComponent<PlayerAnimation>().moveNeck(neckTimer);
				
			}
		}
		if(maxSlash <= 0 )
		{
			if(!stopEverything)
			{
				StartCoroutine(IrisRescue());
				stopEverything = true;
			}
		}
		else
		{
			// While the handler shows Level5_1, movement stays locked and the skip control takes
			// input. After that dialog ends, the eye animation runs for eyeAnimationDuration, the
			// full form is revealed once and held for fullFormTime, and then the second dialog
			// starts: 5 + 4 = 9 seconds with the defaults.
			if(dialog1Active && guiDialogHandler.GetComponent<GUIDialogHandler>().DialogPath == "data/Level5_1.xml" )
			{	
				talk = true;
				
				GameObject GuiCinematicSkip = GameObject.Find ("GuiCinematicSkip");
				if(GuiCinematicSkip != null && GuiCinematicSkip.GetComponent<GUICinematicskip>() != null)
				{
					GuiCinematicSkip.GetComponent<GUICinematicskip>().getInput = true;
				}
				
				player.GetComponent<PlayerController>().RestrictMovement = true;
				
				if(guiDialogHandler.GetComponent<GUIDialogHandler>().IsEnded)
				{
					if(talk)
					{
						notTalk = true;
						talk = false;
						
						GameObject valeriusEye = GameObject.Find ("ValeriusEye");
							valeriusEye.GetComponent<ValeriusEye_Movement>().GiveEye(eyeAnimationDuration);
					}
					if(eyeAnimationTimer > eyeAnimationDuration)
					{
						if(!bFullForm)
						{
							revealFullForm = true;
							bFullForm = true;
						}
						if(fullFormTimer < fullFormTime)
						{
							fullFormTimer += Time.deltaTime;
						}
						else
						{
						foreach (GameObject TriggerDialog in GameObject.FindGameObjectsWithTag ("Dialog")) 
							{
								if (TriggerDialog.GetComponent<TriggerDialog> ().dialog2) {
									TriggerDialog.GetComponent<TriggerDialog> ().cinematic = true;
									// This path uses capital Data/, and the phase-2 check below
									// uses the same spelling. The string comparison is
									// case-sensitive, so the two must change together.
									TriggerDialog.GetComponent<TriggerDialog> ().ActivateDialog("Data/Level5_2.xml");
									animeNo = 2;	
									talk = true;
								}
							}
						}
					}
					else
					{
						eyeAnimationTimer += Time.deltaTime;
					}
				}
			}
			if(animeNo == 2 && guiDialogHandler.GetComponent<GUIDialogHandler>().DialogPath == "Data/Level5_2.xml")
			{
				int dialogNo =guiDialogHandler.GetComponent<GUIDialogHandler>().DialogLength - guiDialogHandler.GetComponent<GUIDialogHandler>().CurDialogLength;
				
				// When the second dialog ends, the fighting camera takes over, player control
				// returns, and phase 3 launches the strike.
				if(guiDialogHandler.GetComponent<GUIDialogHandler>().IsEnded)
				{
					GameObject CameraTrigger_fighting = GameObject.Find ("CameraTrigger_fighting");
					CameraTrigger_fighting.GetComponent<CameraTrigger>().activateCamera();
					
	        		animeNo = 3;
					player.GetComponent<PlayerProperties>().CinematicMode = false;
					if(talk)
					{
						notTalk = true;
						talk = false;
					}
				}
			}
			
			if(animeNo == 3)
			{
				StartCoroutine (attackCrystalToIris ());
				animeNo = 4;
			}
			if(animeNo == 5 && guiDialogHandler.GetComponent<GUIDialogHandler>().DialogPath == "data/Level5_3.xml" )
			{	
				talk=true;
				// dialogNum is DialogLength minus CurDialogLength. The cues below fire when it
				// equals 7 and 1, each guarded by its own flag so that it runs only once.
				int dialogNum =guiDialogHandler.GetComponent<GUIDialogHandler>().DialogLength - guiDialogHandler.GetComponent<GUIDialogHandler>().CurDialogLength;  
				if((dialogNum == 7) && !istrespassingLair)
				{
						istrespassingLair = true;
						StartCoroutine (trespassingLair ());
				}
				
				if((dialogNum == 1) && !bRoshielyaSave)
				{
						GameObject MishaPortal = GameObject.Find("MishaPortal");
						MishaPortal.transform.position = new Vector3(MishaPortal.transform.position.x-18,MishaPortal.transform.position.y,MishaPortal.transform.position.z);
						mishaPortalAppear = true;
						bRoshielyaSave = true;
						RoshielyaSave = true;
				}
				// The end of the third dialog starts the rescue, and animeNo 6 matches none of the
				// branches, so the rescue is not started again from here.
				if(guiDialogHandler.GetComponent<GUIDialogHandler>().IsEnded)
				{
					StartCoroutine(IrisRescue());
					animeNo = 6;
				}
			}
		}
	}
}
