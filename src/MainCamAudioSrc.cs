/*
 * Crossfades between a looping background track and a looping boss track on two child AudioSources
 * created in Start. ChangeToBossMusic or ChangeToBGM starts the incoming source and sets a flag.
 * Each Update then raises the incoming volume toward MaxVolume and lowers the outgoing one by
 * FadeSpeed per second. Once the outgoing volume is no longer above 0, that source stops and the
 * flag clears.
 */
using UnityEngine;

public class MainCamAudioSrc : MonoBehaviour {

	public AudioClip BossMusicClip;
	public AudioClip BGMClip;
	
	AudioSource BossMusicAudioSrc;
	AudioSource BGMAudioSrc;
	
	public float FadeSpeed = 0.5f; //speed at which to fade out audio
	/// <summary>
	/// Tracked volumes for the fades; the sources' volumes are set from these, so the direct volume
	/// writes in MusicVolCtrl are overwritten by the next fade step.
	/// </summary>
	float AudioVolumeBossMusic;
	float AudioVolumeBGM = 0.65f;
	float MaxVolume = 0.65f; //set to same values ^
	
	bool TransitionToBGM;
	bool TransitionToBoss;
	
	
	// Use this for initialization
	void Start () {
	
		GameObject BossMusicObj = new GameObject("BossMusic");
		GameObject BGMObj = new GameObject("BGM");
		
		BossMusicObj.transform.parent = this.gameObject.transform;
		BGMObj.transform.parent = this.gameObject.transform;
		
		BossMusicAudioSrc = BossMusicObj.AddComponent(typeof(AudioSource)) as AudioSource;
		BossMusicAudioSrc.clip = BossMusicClip;
		BossMusicAudioSrc.panLevel = 0.0f;
		BossMusicAudioSrc.loop = true;
		BossMusicAudioSrc.volume = 0; //start volume at 0 
		
		BGMAudioSrc = BGMObj.AddComponent(typeof(AudioSource)) as AudioSource;
		BGMAudioSrc.clip = BGMClip; 
		BGMAudioSrc.panLevel = 0.0f;
		BGMAudioSrc.playOnAwake = true;
		BGMAudioSrc.loop = true;
		BGMAudioSrc.volume = AudioVolumeBGM;
		BGMAudioSrc.Play();
		
	}
	
	
		
	
	
	// Update is called once per frame
	void Update () {
		
		if(TransitionToBoss)
		{
			FadeToBossMusic();	
		}
		
		if(TransitionToBGM)
		{
			FadeToBGM();
		}
		
	}
	
	
	void FadeToBossMusic() {
		print ("FadeToBossMusic");
		//music volume lerp
		if( AudioVolumeBossMusic < MaxVolume){
			// From 0 at FadeSpeed 0.5, the boss track reaches 0.65 in about 1.3 seconds, the same
			// time the background takes to fall to 0, which ends the transition.
			AudioVolumeBossMusic += Time.deltaTime * FadeSpeed;
			BossMusicAudioSrc.volume = AudioVolumeBossMusic;
			
		}
		
		//BGM volume lerp
		if(AudioVolumeBGM > 0){
			AudioVolumeBGM -= FadeSpeed * Time.deltaTime;
			BGMAudioSrc.volume = AudioVolumeBGM;
		}
		else
		{
			TransitionToBoss = false;
			BGMAudioSrc.Stop(); 
		}
		
		
	}
	
	void FadeToBGM() {
		
		//bgm volume lerp
		if( AudioVolumeBGM < MaxVolume ){
			AudioVolumeBGM += FadeSpeed * Time.deltaTime;
			BGMAudioSrc.volume = AudioVolumeBGM;
			
		}
		
		//music volume lerp
		if(AudioVolumeBossMusic > 0)
		{
			AudioVolumeBossMusic -= FadeSpeed * Time.deltaTime;
			BossMusicAudioSrc.volume = AudioVolumeBossMusic;
		}
		else
		{
			TransitionToBGM = false;
			BossMusicAudioSrc.Stop(); 
		}
		
	}
	
	
	public void ChangeToBossMusic()
	{
		BossMusicAudioSrc.Play();
		TransitionToBoss = true;
		TransitionToBGM = false;
			
	}
	
	public void ChangeToBGM()
	{
		BGMAudioSrc.Play();
		TransitionToBGM = true;
		TransitionToBoss = false;
			
	}
	
	public void MusicVolCtrl( float vol )
	{
		BGMAudioSrc.volume = vol;
		// MaxVolume caps later fade-ins only; the tracked volumes keep their old values.
		MaxVolume = vol;
		BossMusicAudioSrc.volume = vol;
	}
	
}
