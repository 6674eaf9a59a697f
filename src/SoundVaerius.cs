/*
 * Plays the appear and death sounds on the attached AudioSource, loading them from Resources when
 * the inspector leaves them empty. The volume follows the global SFX setting each frame.
 */
using UnityEngine;

public class SoundVaerius : MonoBehaviour 
{
	public AudioClip sfxAppear;
	public AudioClip sfxDeath;
	
	private AudioSource source;
	private GameObject globalSetting;
	private float volume = 1.0f;
	// Use this for initialization
	void Start () 
	{	
		source = GetComponent<AudioSource>();
	
		if(sfxAppear == null)
		{
			sfxAppear = Resources.Load("WorldSFX/Valerius_Appear") as AudioClip;
		}		
		
		if(sfxDeath == null)
		{
			sfxDeath = Resources.Load("WorldSFX/FinalBossShriekEnd") as AudioClip;
		}
			
		globalSetting = GameObject.Find("GlobalSettings");		
	}
	
	void Update()
	{
		if(globalSetting != null && globalSetting.GetComponent<GlobalVar>() != null)
		{
			volume = globalSetting.GetComponent<GlobalVar>().SFXVolume;
		}
	}
	
	public void PlaySfxAppear()
	{
		if(sfxAppear != null && source != null)
		{			
			// While either sound is playing a new request is ignored, so a death sound called
			// during the appear sound is lost.
			if(source.isPlaying == false)
			{
				source.volume = volume;
				source.clip = sfxAppear;
				source.Play();
			}
		}
	}
	
	public void PlaySfxDeath()
	{
		if(sfxDeath != null && source != null)
		{			
			if(source.isPlaying == false)
			{
				source.volume = volume;
				source.clip = sfxDeath;
				source.Play();
			}
		}
	}
}
