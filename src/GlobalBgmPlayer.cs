/*
 * Persistent music player kept across scene loads, holding three AudioSources on one object. The
 * source already on the object and a second added one carry looping tracks, and a third,
 * non-looping source plays an end cue. BgmHandler fills in the clips and calls the Play and
 * Fadeout methods. A new track goes to whichever loop source is free, which lets an old track fade
 * on one source while the next starts on the other. Fades are iTween volume tweens whose
 * completion callbacks stop the source. A timer runs while a loop plays and wraps every
 * bgmEndTimeInterval seconds, so an armed end cue starts on that beat.
 */
using UnityEngine;

public class GlobalBgmPlayer : MonoBehaviour
{
	[HideInInspector]
	public AudioClip bgmMain;
	[HideInInspector]
	public AudioClip bgmSecond;
	[HideInInspector]
	public AudioClip bgmEnd;
	
	private AudioSource sourceMain;
	private AudioSource sourceSecond;
	private AudioSource sourceEnd;
	private GameObject globalSettings;
	private float timer;
	private bool isPlay;
	[HideInInspector]
	public bool playEndOnCue;
	private float fadeOutDuration;
	[HideInInspector]
	public float bgmEndTimeInterval = 2.0f;

	private float volume = 1.0f;

	public float FadeOutDuration
	{
		get{ return fadeOutDuration;}
		set{ fadeOutDuration = value;}
	}
	
	public AudioSource SourceMain
	{
		get{ return sourceMain;}
	}
	
	public AudioSource SourceSecond
	{
		get{ return sourceSecond;}
	}
	
	public AudioSource SourceEnd
	{
		get{ return sourceEnd;}
	}
		
	// Use this for initialization
	void Start ()
	{		
		DontDestroyOnLoad(gameObject);
		
		sourceMain = GetComponent<AudioSource>();
		sourceSecond = gameObject.AddComponent<AudioSource>();  
		if(sourceSecond != null)
		{
			sourceSecond.playOnAwake = false;
		}
		sourceEnd = gameObject.AddComponent<AudioSource>();  
		if(sourceEnd != null)
		{
			sourceEnd.playOnAwake = false;
		}
		globalSettings = GameObject.Find("GlobalSettings");
		
		if(globalSettings != null && globalSettings.GetComponent<GlobalVar>() != null)
		{
			volume = globalSettings.GetComponent<GlobalVar>().BGMVolume;
		}
		
		if(sourceMain != null)
		{
			sourceMain.loop = true;
		}
		
		if(sourceSecond != null)
		{
			sourceSecond.loop = true;
		}
		
		if(sourceEnd != null)
		{
			sourceEnd.loop = false;
		}
	}
	
	void Update()
	{
		// The sources take the saved music volume only when it changes, so a fade runs on.
		if(globalSettings != null && globalSettings.GetComponent<GlobalVar>() != null && volume != globalSettings.GetComponent<GlobalVar>().BGMVolume)
		{
			volume = globalSettings.GetComponent<GlobalVar>().BGMVolume;
			
			if(sourceMain != null)
			{
				sourceMain.volume = volume;
			}
			if(sourceSecond != null)
			{
				sourceSecond.volume = volume;
			}
		}
		
		if(isPlay)
		{
			// The timer only advances while a loop source plays, so an end cue armed with no music
			// playing waits until a track starts.
			timer += Time.deltaTime;
		}
			
		// This check runs before the wrap below, so the frame that crosses the interval fires the
		// cue. With an interval of 2 and a track started at 0 s, a cue armed at 3.1 s fires near 4
		// s, when the timer wraps again.
		if (playEndOnCue && timer >= bgmEndTimeInterval)
		{
			playEndOnCue = false;
			
			FadeoutSourceMain(fadeOutDuration);
			FadeoutSourceSecond(fadeOutDuration);
			
			PlaySourceEnd();
		}
		
		if(timer > bgmEndTimeInterval)
		{
			timer = 0;
		}
	}
	
	public void FadeoutSourceMain(float fadeOutDuration = 0.0f)
	{
		if(sourceMain.isPlaying == true)
		{
			// The named oncomplete method is called when the volume reaches 0 and stops the
			// source. The next Play call restores the volume.
			iTween.AudioTo(this.gameObject, iTween.Hash("audiosource", this.sourceMain, "volume", 0f, "time", fadeOutDuration, "oncomplete", "OnFadeoutSourceMainComplete"));
		}
	}
	
	public void FadeoutSourceSecond(float fadeOutDuration = 0.0f)
	{
		if(sourceSecond.isPlaying == true)
		{
			iTween.AudioTo(this.gameObject, iTween.Hash("audiosource", this.sourceSecond, "volume", 0f, "time", fadeOutDuration,"oncomplete", "OnFadeoutSourceSecondComplete"));
		}
	}
	
	public void FadeOutSourceEnd(float fadeOutDuration = 0.0f)
	{
		if(sourceEnd.isPlaying == true)
		{
			iTween.AudioTo(this.gameObject, iTween.Hash("audiosource", this.sourceEnd, "volume", 0f, "time", fadeOutDuration, "oncomplete", "OnFadeoutSourceEndComplete"));
		}
	}

	public void PlayBgmMain()
	{
		if(bgmMain != null && sourceMain != null)
		{
			// Main takes the track when it is free, otherwise second does, and with both busy the
			// call does nothing. Starting either one resets the end timer.
			if(sourceMain.isPlaying == false)
			{
				sourceMain.clip = bgmMain;
				sourceMain.volume = volume;
				sourceMain.Play();
				isPlay = true;
				timer = 0;
			}
			else if(sourceMain.isPlaying == true)
			{
				if(sourceSecond != null && sourceSecond.isPlaying == false)
				{
					sourceSecond.clip = bgmMain;
					sourceSecond.volume = volume;
					sourceSecond.Play();
					isPlay = true;
					timer = 0;
				}
			}
		}
	}
	
	public void PlayBgmSecond()
	{
		//Put second music on sourceMain when it is valid.
		if(bgmSecond != null && sourceMain != null)
		{
			if(sourceMain.isPlaying == false)
			{
				sourceMain.clip = bgmSecond;
				sourceMain.volume = volume;
				sourceMain.Play();
				isPlay = true;
				timer = 0;
			}
			else if(sourceMain.isPlaying == true)
			{
				if(sourceSecond != null && sourceSecond.isPlaying == false)
				{
					sourceSecond.clip = bgmSecond;
					sourceSecond.volume = volume;
					sourceSecond.Play();
					isPlay = true;
					timer = 0;
				}
			}
		}
	}
	
	public void PlaySourceEnd()
	{		
		if(sourceEnd != null && bgmEnd != null)
		{
			sourceEnd.clip = bgmEnd;
			// An end cue that is already sounding is left to play on rather than restarted.
			if(sourceEnd.isPlaying == false)
			{
				sourceEnd.volume = volume;
				sourceEnd.Play();
			}
		}
	}
	
	void OnFadeoutSourceMainComplete()
	{
		sourceMain.Stop();
		
		// isPlay is cleared only when neither loop source is playing, which freezes the end timer.
		if(sourceSecond != null && sourceSecond.isPlaying == false)
		{
			isPlay = false;
		}
	}
	
	void OnFadeoutSourceSecondComplete()
	{
		sourceSecond.Stop();
		
		if(sourceMain != null && sourceMain.isPlaying == false)
		{
			isPlay = false;
		}
	}
	
	void OnFadeoutSourceEndComplete()
	{
		sourceEnd.Stop();
	}
	
	public void SetBgmVolume(float newVolume)
	{
		// Only the loop sources change, and the end source keeps its level. If this value differs
		// from the saved BGMVolume, the next Update sets the saved value back.
		volume = newVolume;
		
		if(sourceMain != null)
		{
			sourceMain.volume = volume;
		}
		
		if(sourceSecond != null)
		{
			sourceSecond.volume = volume;
		}
	}
	
	public void SetLoop(bool loop = true)
	{
		if(sourceMain != null)
		{
			sourceMain.loop = loop;
		}
		
		if(sourceSecond != null)
		{
			sourceSecond.loop = loop;
		}
	}
	
	public void ResetEnd()
	{
		playEndOnCue = false;
		timer = 0;
	}
}
