/*
 * Plays a random caterpillar sound on this object's AudioSource whenever PlaySfx is called. It
 * uses the inspector clips or, when none are set, five clips loaded from Resources, and the volume
 * follows the global SFX setting each frame.
 */
using UnityEngine;

public class CaterpillarSfx : MonoBehaviour
{
	public AudioClip[] clip;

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
		
		if(clip.Length == 0)
		{
			clip = new AudioClip[5];
			clip[0] = Resources.Load("WorldSFX/CaterpillarSFX_1") as AudioClip;
			clip[1] = Resources.Load("WorldSFX/CaterpillarSFX_2") as AudioClip;
			clip[2] = Resources.Load("WorldSFX/CaterpillarSFX_3") as AudioClip;
			clip[3] = Resources.Load("WorldSFX/CaterpillarSFX_4") as AudioClip;
			clip[4] = Resources.Load("WorldSFX/CaterpillarSFX_5") as AudioClip;
		}
		
		// Cached once. Random.Range with int bounds excludes the upper one, so indices run 0 to
		// length - 1, for example 0 to 4 for the fallback set.
		length = clip.Length;
	}
	
	void Update()
	{
		if(globalSettings != null && globalSettings.GetComponent<GlobalVar>() != null)
		{
			volume = globalSettings.GetComponent<GlobalVar>().SFXVolume;
		}
	}
	
	public void PlaySfx()
	{
		if(source != null)
		{	
			playIndex = Random.Range(0, length);			
			// A missing resource leaves a null entry, and picking it skips the sound.
			if(clip[playIndex] != null)
			{
				source.volume = volume;
				source.clip = clip[playIndex];
				source.Play();
			}
		}	
	}
}
