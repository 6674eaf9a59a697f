/*
 * Plays the player's sound effects by polling PlayerController, PlayerProperties, PlayerShoot and
 * CharacterController each frame and firing clips when their state changes. Start builds the audio
 * sources and fills empty clip arrays from Resources. Update first refreshes volume from
 * GlobalVar's SFXVolume, then runs the movement, health and arrow checks. The public Play methods
 * play fixed slots of the per-clip SFXClips sources.
 */
using UnityEngine;
using System.Collections;

public class SoundPlayer : MonoBehaviour {

	public AudioClip[] SFXClips;
	public AudioClip[] sfxWalk;
	public AudioClip[] sfxJump;
	public AudioClip[] sfxLand;
	public AudioClip[] sfxDraw;
	public AudioClip[] sfxFailShoot;
	public AudioClip[] sfxShoot;

	
	private AudioSource source;
	private AudioSource sourceWeapon;

	private AudioSource sourceShoot;

	
	/// <summary>
	/// These counts are the exclusive upper bounds of the Random.Range draws, so each clip array
	/// needs at least that many entries; with 21, walk indexes run from 0 to 20.
	/// </summary>
	private int numWalkClip = 21;
	private int numJumpClip = 7;
	private int numLandClip = 7;
	private int numDrawClip = 5;
	private int numFailClip = 5;
	private int numShootClip = 5;
	
	
	private int walkIndex;
	private int jumpIndex;
	private int landIndex;
	private int drawIndex;
	private int failIndex;
	private int shootIndex;
	
	private PlayerController controller;
	private PlayerProperties properties;

	/// <summary>
	/// Latches so that a jump sound plays once per stretch of CanJump being true, not every frame.
	/// </summary>
	private bool isJump;

	private GameObject globalSettings;

	private AudioSource[] AudioSrc;

	/// <summary>
	/// Starts false, so if the player is grounded on the first frame, the landing check sees a
	/// change and can play a landing clip.
	/// </summary>
	private bool isOnGround;
	private bool isRun;

	private float volume = 1f;


	/// <summary>
	/// The Iris fields hold the last values seen on PlayerProperties; comparing against them turns
	/// continuous state into one-shot sounds on rising edges.
	/// </summary>
	private int IrisHealth;

	private bool IrisHurt;

	private bool IrisDead;

	private bool ArrowPull;
	private bool ArrowRelease;
	private bool ArrowFail;

	private AudioClip Clip_1;
	private AudioSource AudioSrc_1;
	private GameObject GO_1;

	// Use this for initialization
	void Start () {
		// Two extra sources let draw and shot sounds play alongside footsteps instead of replacing
		// them.
		sourceWeapon = new AudioSource();
		sourceWeapon = gameObject.AddComponent("AudioSource") as AudioSource;

		sourceShoot = new AudioSource();
		sourceShoot = gameObject.AddComponent("AudioSource") as AudioSource;

		globalSettings = GameObject.Find("GlobalSettings");

		controller = GetComponent<PlayerController>();
		properties = GetComponent<PlayerProperties>();

		IrisHealth = GetComponent<PlayerProperties>().Health;

		AudioSrc = new AudioSource[SFXClips.Length];

		// Creates one 2D child source per SFXClips entry at half volume; slot order matters,
		// because later methods address slots 2, 4, 6, 7, 8 and 10 by number.
		for(int x=0; x<SFXClips.Length; x++){

			GameObject newGO1 = new GameObject("SoundFX");
			newGO1.transform.parent = gameObject.transform;
			AudioSrc[x] = newGO1.AddComponent("AudioSource") as AudioSource;
			AudioSrc[x].clip = SFXClips[x];
			AudioSrc[x].rolloffMode = AudioRolloffMode.Linear;
			AudioSrc[x].panLevel = 0f;
		    AudioSrc[x].volume = 0.5f;

		}

		GO_1 = new GameObject("SfxGo");
		GO_1.transform.position = gameObject.transform.position;
		GO_1.transform.parent = gameObject.transform;
		AudioSrc_1 = GO_1.AddComponent("AudioSource") as AudioSource;
		Clip_1 = Resources.Load("WorldSFX/SummonWeapon") as AudioClip;
		AudioSrc_1.clip = Clip_1;


		source = GetComponent<AudioSource>();

		// Clips supplied in the inspector take priority; only an empty array is replaced by the
		// numbered Resources clips, counting from 1.
		if(sfxWalk.Length == 0){
			sfxWalk = new AudioClip[numWalkClip];
			for(int x = 0; x < numWalkClip; x++){
				sfxWalk[x] = Resources.Load("PlayerSFX/Running/DR" + (x + 1)) as AudioClip;
			}
		}
		if(sfxJump.Length == 0){
			sfxJump = new AudioClip[numJumpClip];
			for(int x = 0; x < numJumpClip; x++){
				sfxJump[x] = Resources.Load("PlayerSFX/Jump/Jump (" + (x + 1) + ")") as AudioClip;
			}
		}
		if(sfxLand.Length == 0){
			sfxLand = new AudioClip[numLandClip];
			for(int x = 0; x < numLandClip; x++){
				sfxLand[x] = Resources.Load("PlayerSFX/Land/Land (" + (x + 1) + ")") as AudioClip;
			}
		}
		if(sfxDraw.Length == 0){
			sfxDraw = new AudioClip[numDrawClip];
			for(int x = 0; x < numDrawClip; x++){
				sfxDraw[x] = Resources.Load("PlayerSFX/Shoot/DrawArrow (" + (x + 1) + ")") as AudioClip;
			}
		}
		if(sfxShoot.Length == 0){
			sfxShoot = new AudioClip[numShootClip];
			for(int x = 0; x < numShootClip; x++){
				sfxShoot[x] = Resources.Load("PlayerSFX/Shoot/Shoot (" + (x + 1) + ")") as AudioClip;
			}
		}
		if(sfxFailShoot.Length == 0){
			sfxFailShoot = new AudioClip[numFailClip];
			for(int x = 0; x < numFailClip; x++){
				sfxFailShoot[x] = Resources.Load("PlayerSFX/Shoot/FailShoot (" + (x + 1) + ")") as AudioClip;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		// Volume is refreshed first, so any clip started this frame uses the current SFXVolume.
		UpdateVolume();

		MovementSFXUpdate();

		HealthSFXUpdate();

		ArrowSFXUpdate();
	
	
	}

	void ArrowSFXUpdate(){

		// Only a change from not aiming to aiming plays a draw clip; holding or releasing aim
		// plays nothing here.
		if(GetComponent<PlayerShoot>().Aim != ArrowPull){
			ArrowPull = GetComponent<PlayerShoot>().Aim;
			if(ArrowPull){

				drawIndex = Random.Range(0, numDrawClip);

				if(sfxDraw[drawIndex] != null && sourceWeapon != null){
					sourceWeapon.volume = volume;
					sourceWeapon.clip = sfxDraw[drawIndex];
					sourceWeapon.Play();
				}

			}
		}

	}

	void HealthSFXUpdate(){
	
		// Clearing CollectHealth here means each pickup signal yields exactly one sound.
		if(properties != null && properties.CollectHealth)
		{ 	properties.CollectHealth = false;
			PlaySFXCollectHealth();
		}

		// Both branches only resync IrisHealth; a health change plays no sound here.
		if(GetComponent<PlayerProperties>().Health != IrisHealth){
			if(GetComponent<PlayerProperties>().Health > IrisHealth){ 

				IrisHealth = GetComponent<PlayerProperties>().Health;
			}
			else if(GetComponent<PlayerProperties>().Health < IrisHealth){
			
				IrisHealth = GetComponent<PlayerProperties>().Health;
			}
		}

		if(GetComponent<PlayerProperties>().BeingAttack != IrisHurt){
			IrisHurt = GetComponent<PlayerProperties>().BeingAttack;
			if(IrisHurt){
				PlaySFXHurt();
			}

		}

		if(GetComponent<PlayerProperties>().Dead != IrisDead){
			IrisDead = GetComponent<PlayerProperties>().Dead;
			if(IrisDead){
				PlaySFXDied();
			}
		
		}

	

	
	}


	void MovementSFXUpdate( )
	{
		// Footsteps chain: a new random clip starts only after the source falls silent, and only x
		// velocity counts as moving.
		if( GetComponent<CharacterController>().velocity.x != 0 && GetComponent<PlayerController>().Grounded && source != null)
		{
			walkIndex = Random.Range(0, numWalkClip);
			if(!source.isPlaying && sfxWalk[walkIndex] != null){
				source.volume = volume;
				source.clip = sfxWalk[walkIndex];
				source.Play();
			}

		}
		
		if(controller.CanJump)
		{
			// The jump clip skips the isPlaying check, so it cuts off any footstep or landing clip
			// on the shared source.
			if(!isJump){
				isJump = true;
				jumpIndex = Random.Range(0, numJumpClip);
				if(sfxJump[jumpIndex] != null){
					source.volume = volume;
					source.clip = sfxJump[jumpIndex];
					source.Play();
				}
					
			}

		}else{
			isJump = false;
		}
		
		if(isOnGround != GetComponent<PlayerController>().Grounded){
			isOnGround = GetComponent<PlayerController>().Grounded;
			if(isOnGround){
				landIndex = Random.Range(0, numLandClip);
				// When the source is busy, the landing clip is skipped, but isOnGround still
				// updates, so that landing stays silent.
				if(!source.isPlaying && sfxLand[landIndex] != null){
					source.volume = volume;
					source.clip = sfxLand[landIndex];
					source.Play();
				}
			}				
		}
			
	
	}


	
	public void PlaySummonWeaponSFX(){
		AudioSrc_1.rolloffMode = AudioRolloffMode.Linear;
		AudioSrc_1.volume = 1.0f;
		AudioSrc_1.panLevel = 0f;
		AudioSrc_1.Play();
		}

	public void PlaySFXCollectHealth(){

		if(globalSettings != null && globalSettings.GetComponent<GlobalVar>() != null ) 
			AudioSrc[2].volume = globalSettings.GetComponent<GlobalVar>().SFXVolume;

		AudioSrc[2].Play();
	}

	public void PlaySFXCharged(){
		// Sets no volume of its own and relies on UpdateVolume having set slot 4 this frame.
		AudioSrc[4].Play();
	
	}

	public void PlaySFXShoots(){

		shootIndex = Random.Range(0, numShootClip);
		if(sfxShoot[shootIndex] != null && sourceShoot != null){
			// Stopping the weapon source ends any draw sound before the shot clip starts on its
			// own source.
			sourceWeapon.Stop();
			if(globalSettings != null && globalSettings.GetComponent<GlobalVar>() != null ) 
				sourceShoot.volume = globalSettings.GetComponent<GlobalVar>().SFXVolume;

			sourceShoot.clip = sfxShoot[shootIndex];
			sourceShoot.Play();
		}

	}

	public void PlaySFXHurt(){
		
		if(globalSettings != null && globalSettings.GetComponent<GlobalVar>() != null ) 
			AudioSrc[6].volume = globalSettings.GetComponent<GlobalVar>().SFXVolume;


		AudioSrc[6].Play();
	}

	public void PlaySFXDied(){
		
		
		if(globalSettings != null && globalSettings.GetComponent<GlobalVar>() != null ) 
			AudioSrc[7].volume = globalSettings.GetComponent<GlobalVar>().SFXVolume;

		AudioSrc[7].Play();
	}

	public void PlaySFXRespawn(){

		if(globalSettings != null && globalSettings.GetComponent<GlobalVar>() != null ) 
			AudioSrc[8].volume = globalSettings.GetComponent<GlobalVar>().SFXVolume;
		
		AudioSrc[8].PlayDelayed(1f);
	}

	public void PlaySFXWeakShot(){
		failIndex = Random.Range(0, numFailClip);
		
		if(sfxFailShoot[failIndex] != null && sourceShoot != null){
			sourceWeapon.Stop();

			if(globalSettings != null && globalSettings.GetComponent<GlobalVar>() != null ) 
				sourceShoot.volume = globalSettings.GetComponent<GlobalVar>().SFXVolume;

			sourceShoot.clip = sfxFailShoot[failIndex];
			sourceShoot.Play();
		}
	}


	public void PlaySFXSavePoint(){
		
		if(globalSettings != null && globalSettings.GetComponent<GlobalVar>() != null ) 
			AudioSrc[10].volume = globalSettings.GetComponent<GlobalVar>().SFXVolume;


		AudioSrc[10].Play();
	}


	IEnumerator Wait() {
		
		yield return new WaitForSeconds(1);
		
	}


	/// <summary>
	/// Runs every frame and writes volume onto the fixed slot sources, so SFXClips needs at least
	/// 11 entries. sourceShoot is adjusted only while it plays, because its Play methods set its
	/// volume at start.
	/// </summary>
	private void UpdateVolume(){
		
		if(globalSettings != null && globalSettings.GetComponent<GlobalVar>() != null )
			volume = globalSettings.GetComponent<GlobalVar>().SFXVolume;
			
	
		if(sourceShoot != null)
		if(sourceShoot.isPlaying)
			sourceShoot.volume = volume;

		AudioSrc[10].volume = volume;
		AudioSrc[8].volume = volume;
		AudioSrc[7].volume = volume;
		AudioSrc[6].volume = volume;
		AudioSrc[4].volume = volume;
		AudioSrc[2].volume = volume;

	
	}
}
