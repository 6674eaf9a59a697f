/*
 * Plays menu sound effects from five child audio sources, each given a clip loaded from Resources
 * in Start. Each frame it copies the effects volume from a GlobalVar component on the object named
 * GlobalSettings. Each public play method applies that volume, linear rolloff and no 3D panning
 * before it plays its source. Start must run before any play method is called, because the sources
 * are created there.
 */
using UnityEngine;

public class MenuSound : MonoBehaviour {

	
	AudioClip Clip_1;
	AudioClip Clip_2;
	AudioClip Clip_3;
	AudioClip Clip_4;
	AudioClip Clip_5;
	
	AudioSource AudioSrc_1;
	AudioSource AudioSrc_2;
	AudioSource AudioSrc_3;
	AudioSource AudioSrc_4;
	AudioSource AudioSrc_5;

	GameObject GO_1;
	GameObject GO_2;
	GameObject GO_3;
	GameObject GO_4;
	GameObject GO_5;

	GameObject globalSettings;

	/// <summary>
	/// Effects volume applied at play time. It stays 1 when no GlobalSettings object or GlobalVar
	/// component is found.
	/// </summary>
	float volume = 1;

	// Use this for initialization
	void Start () {

		globalSettings = GameObject.Find("GlobalSettings");

		// Each clip gets its own child object and AudioSource, so different effects can play over
		// each other instead of cutting each other off.
		GO_1 = new GameObject ("SfxGo");
		GO_1.transform.parent = gameObject.transform;
		AudioSrc_1 = GO_1.AddComponent ("AudioSource") as AudioSource;
		Clip_1 = Resources.Load("MenuSFX/MenuFullScreen")as AudioClip;
		AudioSrc_1.clip = Clip_1;

		GO_2 = new GameObject ("SfxGo");
		GO_2.transform.parent = gameObject.transform;
		AudioSrc_2 = GO_2.AddComponent ("AudioSource") as AudioSource;
		Clip_2 = Resources.Load("MenuSFX/MenuStart")as AudioClip;
		AudioSrc_2.clip = Clip_2;

		GO_3 = new GameObject ("SfxGo");
		GO_3.transform.parent = gameObject.transform;
		AudioSrc_3 = GO_3.AddComponent ("AudioSource") as AudioSource;
		Clip_3 = Resources.Load("MenuSFX/MenuExit")as AudioClip;
		AudioSrc_3.clip = Clip_3;

		GO_4 = new GameObject ("SfxGo");
		GO_4.transform.parent = gameObject.transform;
		AudioSrc_4 = GO_4.AddComponent ("AudioSource") as AudioSource;
		Clip_4 = Resources.Load("MenuSFX/")as AudioClip;
		AudioSrc_4.clip = Clip_4;
		
		GO_5 = new GameObject ("SfxGo");
		GO_5.transform.parent = gameObject.transform;
		AudioSrc_5 = GO_5.AddComponent ("AudioSource") as AudioSource;
		Clip_5 = Resources.Load("MenuSFX/")as AudioClip;
		AudioSrc_5.clip = Clip_5;
	}
	
	// Update is called once per frame
	void Update () {
		if(globalSettings != null && globalSettings.GetComponent<GlobalVar>() != null)
		{
			volume = globalSettings.GetComponent<GlobalVar>().SFXVolume;
		}
	}
	public void MouseOverSFX()
	{
		AudioSrc_1.rolloffMode = AudioRolloffMode.Linear;
		AudioSrc_1.volume = volume;
		// panLevel 0 plays the source as 2D, so the listener's position does not change how it
		// sounds.
		AudioSrc_1.panLevel = 0;
		AudioSrc_1.Play ();
	}
	public void MouseDownSFX()
	{
		AudioSrc_2.rolloffMode = AudioRolloffMode.Linear;
		AudioSrc_2.volume = volume;
		AudioSrc_2.panLevel = 0;
		AudioSrc_2.Play ();
	}
	/// <summary>
	/// Plays the fourth source, while BackSFX below uses the third source, which holds the MenuExit
	/// clip.
	/// </summary>
	public void StartGameSFX()
	{
		AudioSrc_4.rolloffMode = AudioRolloffMode.Linear;
		AudioSrc_4.volume = volume;
		AudioSrc_4.panLevel = 0;
		AudioSrc_4.Play ();
	}
	public void BackSFX()
	{
		AudioSrc_3.rolloffMode = AudioRolloffMode.Linear;
		AudioSrc_3.volume = volume;
		AudioSrc_3.panLevel = 0;
		AudioSrc_3.Play ();
	}
	public void ExitSFX()
	{
		AudioSrc_5.rolloffMode = AudioRolloffMode.Linear;
		AudioSrc_5.volume = volume;
		AudioSrc_5.panLevel = 0;
		AudioSrc_5.Play ();
	}
}
