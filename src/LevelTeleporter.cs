/*
 * Ends a level when the player touches this trigger: the player is put into cinematic mode and the
 * nextLevel coroutine runs once, because activated lets only the first enter or stay event start
 * it. The coroutine flushes tracking data and plays the teleport sound on first contact. It then
 * fades the screen over the BgmHandler's fade-out duration, stops the global music looping, waits
 * that same delay and loads nextLevelName. When that name is MainMenu, it first sends three player
 * totals to analytics.
 */
using UnityEngine;
using System.Collections;

public class LevelTeleporter : MonoBehaviour {
	
	public string nextLevelName;
	public bool isMoving;
	public bool isCollide;
	
	public GameObject endOfLevel;
	
	GameObject fadeScreen;
	
	GameObject trackerPlayer;
	
	GameObject SoundWorld;
	
	GameObject bgmHandler;
	
	bool activated;
	
	/// <summary>
	/// Both the fade and the wait use this; without a BgmHandler it stays 0, so neither takes any
	/// time.
	/// </summary>
	float delay;
	
	// Use this for initialization
	void Start () {
		isMoving = true;
		fadeScreen = GameObject.Find("FadeScreen");
		trackerPlayer = GameObject.Find("TrackerPlayer");
		
		SoundWorld = GameObject.Find ("SoundWorld");
		
		bgmHandler = GameObject.Find("BgmHandler");
		if(bgmHandler != null && bgmHandler.GetComponent<BgmHandler>() != null){
			delay = bgmHandler.GetComponent<BgmHandler>().fadeOutDuration;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public IEnumerator nextLevel(){
		if(trackerPlayer != null){
			if(trackerPlayer.GetComponent<TrackPlayer>() != null){
				trackerPlayer.GetComponent<TrackPlayer>().SendData();
				trackerPlayer.GetComponent<TrackPlayer>().Reset();
			}
		}
		// The sound plays only while isCollide is still false; it is set to true just after.
		if(!isCollide){
			if(SoundWorld){
				SoundWorld.GetComponent<SoundEnvironment>().PlayTeleportSFX();	
			}
		}
		isCollide = true;
		
		iTween.FadeTo(fadeScreen, 1.0f, delay);
		

		
		
		
		if(bgmHandler != null && bgmHandler.GetComponent<BgmHandler>() != null){
			bgmHandler.GetComponent<BgmHandler>().playEndOnCue = true;	

			GameObject bgmPlayer = GameObject.Find ("GlobalBgmPlayer");
			if(bgmPlayer != null && bgmPlayer.GetComponent<GlobalBgmPlayer>() != null){
				bgmPlayer.GetComponent<GlobalBgmPlayer>().SetLoop(false);
			}
		}
		

		yield return new WaitForSeconds(delay);
		
		if(nextLevelName == "MainMenu"){
			GameObject globalObject = GameObject.Find ("Global");
			if(globalObject != null && globalObject.GetComponent<Global>() != null){
				GA.API.Design.NewEvent("Player Total Death Count", globalObject.GetComponent<Global>().TotalPlayerDeath);
				GA.API.Design.NewEvent("Player Total Jump Count", globalObject.GetComponent<Global>().TotalPlayerJump);
				GA.API.Design.NewEvent("Player Total Shoot Count", globalObject.GetComponent<Global>().TotalPlayerShoot);
			}	
		}
		
		Application.LoadLevel(nextLevelName);
	}
	
	/// <summary>
	/// The end-of-level particles stop emitting on any player contact, even after the transition
	/// has been activated.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if(endOfLevel && other.CompareTag("Player")){
			endOfLevel.particleSystem.loop = false;
			endOfLevel.particleSystem.startLifetime = 0.5f;
			endOfLevel.particleSystem.emissionRate = 0;
		}
		if(!activated){
			if(other.CompareTag("Player")){
				if(other.GetComponent<PlayerProperties>() != null){
					other.GetComponent<PlayerProperties>().CinematicMode = true;	
				}
				StartCoroutine(nextLevel());
				activated = true;	
			}
		}
	}
	
	/// <summary>
	/// Gives the same start as OnTriggerEnter for a player still inside the volume; activated keeps
	/// it to a single coroutine.
	/// </summary>
	void OnTriggerStay(Collider other){
		if(!activated){
			if(other.CompareTag("Player")){
				if(other.GetComponent<PlayerProperties>() != null){
					other.GetComponent<PlayerProperties>().CinematicMode = true;	
				}
				StartCoroutine(nextLevel());
				activated = true;	
			}
		}
	}
}
