/*
 * Plays one random shooting sound on the attached AudioSource for each PlayShootSfx call. When the
 * inspector array is empty it falls back to CrystalShoot_1 through CrystalShoot_5 from Resources,
 * and the volume is refreshed each frame from the global SFX setting.
 */
using UnityEngine;

public class CrystalShooterSound : MonoBehaviour
{
	public AudioClip[] shootClip;
	
	private CrystalShooter shooter;
	private AudioSource source;
	private GameObject globalSettings;
	private int playIndex;
	private float volume = 1.0f;
	
	/// <summary>
	/// The number of clips loaded when the inspector leaves the array empty.
	/// </summary>
	private int length = 5;
	// Use this for initialization
	void Start ()
	{		
		if(shootClip.Length == 0)
		{
			shootClip = new AudioClip[length];
			for(int i=0 ; i < length ; i++)
			{
				shootClip[i] = Resources.Load("WorldSFX/CrystalShoot_" + (i + 1)) as AudioClip;
			}
		}
		
		source = GetComponent<AudioSource>();
		
		globalSettings = GameObject.Find("GlobalSettings");
	}
	
	void Update()
	{
		if(globalSettings != null && globalSettings.GetComponent<GlobalVar>() != null)
		{
			volume = globalSettings.GetComponent<GlobalVar>().SFXVolume;
		}
	}
	
	public void PlayShootSfx()
	{
		if(source != null)
		{
			playIndex = Random.Range(0, shootClip.Length);
			
			if(shootClip[playIndex] != null)
			{
				source.clip = shootClip[playIndex];
				source.volume = volume;
				// Play on a source that is still sounding restarts it with the new clip, so rapid
				// shots cut each other off.
				source.Play();
			}
		}	
	}
}
