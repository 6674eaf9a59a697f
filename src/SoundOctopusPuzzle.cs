/*
 * Plays the puzzle's hit, solve, fail and close sounds on one shared AudioSource. A random hit
 * clip is picked from the inspector array or from four enemy weak-point hits loaded from
 * Resources. Each Play method ignores the request while the source is already sounding, so sounds
 * are dropped rather than queued or cut off. The volume tracks the global SFX setting each frame.
 */
using UnityEngine;

public class SoundOctopusPuzzle : MonoBehaviour
{
	public AudioClip[] sfxHit;
	public AudioClip sfxSolve;
	public AudioClip sfxFail;
	public AudioClip sfxClose;
	
	private GameObject globalSetting;
	private AudioSource source;
	private int playIndex;
	private float volume = 1.0f;
	// Use this for initialization
	void Start ()
	{
		if(sfxHit.Length == 0)
		{
			sfxHit = new AudioClip[4];
			sfxHit[0] = Resources.Load("EnemySFX/EnemyWeakpointHit_1") as AudioClip;
			sfxHit[1] = Resources.Load("EnemySFX/EnemyWeakpointHit_2") as AudioClip;
			sfxHit[2] = Resources.Load("EnemySFX/EnemyWeakpointHit_3") as AudioClip;
			sfxHit[3] = Resources.Load("EnemySFX/EnemyWeakpointHit_4") as AudioClip;
		}
	
		source = GetComponent<AudioSource>();
		
		globalSetting = GameObject.Find("GlobalSettings");
	}
	
	void Update()
	{
		if(globalSetting != null && globalSetting.GetComponent<GlobalVar>() != null)
		{
			volume = globalSetting.GetComponent<GlobalVar>().SFXVolume;
		}
	}
	
	public void PlaySfxClose()
	{
		if(sfxClose != null && source != null)
		{
			if(source.isPlaying == false)
			{
				source.volume = volume;
				source.clip = sfxClose;
				source.Play();
			}
		}
	}
	
	public void PlaySfxHit()
	{
		// The index is drawn even when the call is then dropped. With the fallback set it runs 0
		// to 3.
		playIndex = Random.Range(0, sfxHit.Length);
		if(sfxHit[playIndex] != null && source != null)
		{			
			if(source.isPlaying == false)
			{
				source.clip = sfxHit[playIndex];
				source.volume = volume;
				source.Play();
			}
		}
	}
	
	public void PlaySfxSolve()
	{
		if(sfxSolve != null && source != null)
		{
			if(source.isPlaying == false)
			{
				source.volume = volume;
				source.clip = sfxSolve;
				source.Play();
			}
		}
	}
	
	public void PlaySfxFail()
	{
		if(sfxFail != null && source != null)
		{
			if(source.isPlaying == false)
			{
				source.volume = volume;
				source.clip = sfxFail;
				source.Play();
			}
		}
	}
}
