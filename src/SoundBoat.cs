/*
 * Plays a random ship acceleration sound on the attached AudioSource for each PlaySfxHit call. It
 * uses the inspector clips or five fallback clips loaded from Resources, at the global SFX volume
 * read each frame.
 */
using UnityEngine;

public class SoundBoat : MonoBehaviour
{
	public AudioClip[] sfxHit;
	
	private AudioSource source;
	private int length;
	private int playIndex;
	private GameObject globalSettings;
	private float volume = 1.0f;
	// Use this for initialization
	void Start ()
	{
		globalSettings = GameObject.Find("GlobalSettings");
		
		source = GetComponent<AudioSource>();
		
		if(sfxHit.Length == 0)
		{
			sfxHit = new AudioClip[5];
			sfxHit[0] = Resources.Load("WorldSFX/shipAccel_1") as AudioClip;
			sfxHit[1] = Resources.Load("WorldSFX/shipAccel_2") as AudioClip;
			sfxHit[2] = Resources.Load("WorldSFX/shipAccel_3") as AudioClip;
			sfxHit[3] = Resources.Load("WorldSFX/shipAccel_4") as AudioClip;
			sfxHit[4] = Resources.Load("WorldSFX/shipAccel_5") as AudioClip;
		}
		
		length = sfxHit.Length;
	}
	
	void Update()
	{
		if(globalSettings != null && globalSettings.GetComponent<GlobalVar>() != null)
		{
			volume = globalSettings.GetComponent<GlobalVar>().SFXVolume;
		}
	}
	
	public void PlaySfxHit()
	{
		if(source != null)
		{	
			// length is fixed in Start, so indices run 0 to 4 for the fallback set. A null entry
			// from a missing resource just skips the call.
			playIndex = Random.Range(0, length);			
			if(sfxHit[playIndex] != null)
			{
				source.volume = volume;
				source.clip = sfxHit[playIndex];
				source.Play();
			}
		}	
	}
}
