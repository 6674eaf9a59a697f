/*
 * Plays world and event sound effects for a level. Start fills empty clip arrays from Resources
 * and builds several sources: one child source for each of four event clips, one child source per
 * SFXClips entry, a free-standing source for poison drops and one source on this object for rock
 * sounds. Each public Play method picks a source by field or by a fixed SFXClips index, applies
 * the volume that Update copies from GlobalVar each frame, and plays. Update also fades the first
 * door sound and runs two-second timers for the capture flags.
 */
using UnityEngine;

public class SoundEnvironment : MonoBehaviour
{	//General
	public AudioClip[] PoisonDropSFXClips;
	public AudioClip[] SFXClips;
	public AudioClip[] sfxArrowHit;
	public AudioClip[] sfxRockHit;
	public AudioClip sfxRockShake;

	/// <summary>
	/// Holds one source per SFXClips entry, in the same order. The Play methods use fixed indices
	/// up to 9, so SFXClips needs at least ten entries or those calls throw
	/// IndexOutOfRangeException.
	/// </summary>
	private AudioSource[] AudioSrc;
	private AudioSource PoisonDropAudioSrc;
	private GameObject PoisonDropSFX;
	/// <summary>
	/// Fade multiplier for AudioSrc[0]. It runs from 1 down to 0 and is applied on top of volume.
	/// </summary>
	private float DoorSFXVolume = 1;
	private GameObject Siri;

	//Clips for specific Events
	private AudioClip Clip_1;
	private AudioClip Clip_2;
	private AudioClip Clip_3;
	private AudioClip Clip_4;
	
	private AudioSource AudioSrc_1;
	private AudioSource AudioSrc_2;
	private AudioSource AudioSrc_3;
	private AudioSource AudioSrc_4;
	private GameObject GO_1;
	private GameObject GO_2;
	private GameObject GO_3;
	private GameObject GO_4;
	/// <summary>
	/// True while FadeDoorSFX is counting or fading.
	/// </summary>
	private bool isDoorSFXPlay;
	private float DoorSFXTimer;
	private float CutsceneTimer;
	private float SiriTakenTimer;
	private bool isSiriTaken;
	private bool isLevelOneCutscene;
	/// <summary>
	/// Set by PlayerTeleport and cleared nowhere in this class, so that method plays the teleport
	/// sound at most once per instance.
	/// </summary>
	private bool isPlayerTeleport;
	private GameObject globalSettings;
	private int playIndex;
	private AudioSource worldSource;
	private float volume = 1;

	void Start()
	{
		worldSource = new AudioSource();
		// Rock hit and rock shake share this one source on the object itself, so starting one cuts
		// off the other.
		worldSource = gameObject.AddComponent("AudioSource") as AudioSource;

		// Defaults are loaded only where the inspector left a field null or an array empty.
		if(sfxRockShake == null)
		{
			sfxRockShake = Resources.Load("WorldSFX/Rock_DebrisFall6") as AudioClip;
		}
		
		if(sfxRockHit.Length == 0)
		{
			sfxRockHit = new AudioClip[2];
			sfxRockHit[0] = Resources.Load("WorldSFX/Rock_Fall1") as AudioClip;
			sfxRockHit[1] = Resources.Load("WorldSFX/Rock_Fall2") as AudioClip;
		}
		
		if(sfxArrowHit.Length == 0)
		{
			sfxArrowHit = new AudioClip[5];
			sfxArrowHit[0] = Resources.Load("WorldSFX/ArrowImpact_1") as AudioClip;
			sfxArrowHit[1] = Resources.Load("WorldSFX/ArrowImpact_2") as AudioClip;
			sfxArrowHit[2] = Resources.Load("WorldSFX/ArrowImpact_3") as AudioClip;
			sfxArrowHit[3] = Resources.Load("WorldSFX/ArrowImpact_4") as AudioClip;
			sfxArrowHit[4] = Resources.Load("WorldSFX/ArrowImpact_5") as AudioClip;
		}
		
		globalSettings = GameObject.Find("GlobalSettings");
		Siri = GameObject.Find("Siri");
		// This object is not parented. PlayPoisonDropSFX moves it to each drop's position, and
		// panLevel 1 with logarithmic rolloff makes loudness depend on the listener's distance
		// from that point.
		PoisonDropSFX = new GameObject("PoisonDropSFX");
		PoisonDropAudioSrc = PoisonDropSFX.AddComponent("AudioSource") as AudioSource;
		PoisonDropAudioSrc.rolloffMode = AudioRolloffMode.Logarithmic;
		PoisonDropAudioSrc.panLevel = 1;
		AudioSrc = new AudioSource[SFXClips.Length];

		//Monster grab
		GO_1 = new GameObject("SfxGo");
		GO_1.transform.position = gameObject.transform.position;
		GO_1.transform.parent = gameObject.transform;
		AudioSrc_1 = GO_1.AddComponent("AudioSource") as AudioSource;
		Clip_1 = Resources.Load("EnemySFX/MonsterGrab") as AudioClip;
		AudioSrc_1.clip = Clip_1;

		//Monster presence
		GO_2 = new GameObject("SfxGo");
		GO_2.transform.position = gameObject.transform.position;
		GO_2.transform.parent = gameObject.transform;
		AudioSrc_2 = GO_2.AddComponent("AudioSource") as AudioSource;
		Clip_2 = Resources.Load("EnemySFX/MonsterPresence") as AudioClip;
		AudioSrc_2.clip = Clip_2;

		//Siri screaming
		GO_3 = new GameObject("SfxGo");
		GO_3.transform.position = gameObject.transform.position;
		GO_3.transform.parent = gameObject.transform;
		AudioSrc_3 = GO_3.AddComponent("AudioSource") as AudioSource;
		Clip_3 = Resources.Load("WorldSFX/SiriScream") as AudioClip;
		AudioSrc_3.clip = Clip_3;

		//Iris gasps
		GO_4 = new GameObject("SfxGo");
		GO_4.transform.position = gameObject.transform.position;
		GO_4.transform.parent = gameObject.transform;
		AudioSrc_4 = GO_4.AddComponent("AudioSource") as AudioSource;
		Clip_4 = Resources.Load("WorldSFX/IrisGaspsSaysNo") as AudioClip;
		AudioSrc_4.clip = Clip_4;

		//Loop through all other clips and assign them to audiosources
		for(int i = 0; i < SFXClips.Length; i++)
		{
			GameObject newGo = new GameObject("SoundFX");
			newGo.transform.parent = gameObject.transform;
			// Source i gets SFXClips[i]. The index-based Play methods rely on this order.
			AudioSrc[i] = newGo.AddComponent("AudioSource") as AudioSource;
			AudioSrc[i].clip = SFXClips[i];
		}
	}
	
	void Update()
	{
		if(globalSettings != null)
		{
			if(globalSettings.GetComponent<GlobalVar>() != null)
			{
		    	volume = globalSettings.GetComponent<GlobalVar>().SFXVolume;
			}
		}

		FadeDoorSFX();

		// Counts on its own timer, which each capture sound restarts, so the door fade keeps its
		// pace.
		if(isSiriTaken)
		{
			SiriTakenTimer += Time.deltaTime;
			
			if(SiriTakenTimer > 2)
			{
				isSiriTaken = false;
			}
		}

		if(Siri)
		{
			// While the capture animation runs, the flag is raised again every frame.
			// CutsceneTimer keeps its total across raisings.
			if(Siri.GetComponent<SiriAnimationScript>().CaptureAnimation == true)
			{
				isLevelOneCutscene = true;
			}
		}

		// Clears the flag once CutsceneTimer exceeds 2 s.
		if(isLevelOneCutscene)
		{
			CutsceneTimer += Time.deltaTime;
			if(CutsceneTimer>2)
			{
				isLevelOneCutscene = false;
			}
		}
	}

	#region SFX

	public void PlayerTeleport()
	{
		//so this only plays once instead of every frame while going through the portal
		if (!isPlayerTeleport)
		{
			isPlayerTeleport=true;
			PlayTeleportSFX();
		}
	}
	
	public void PlayShipAccelSFX()
	{
		AudioSrc[9].rolloffMode = AudioRolloffMode.Linear;
		AudioSrc[9].volume = volume;
		// panLevel 0 plays the source as 2D, at the same loudness wherever the listener is. All of
		// the SFXClips-index methods and the four event sounds use this.
		AudioSrc[9].panLevel = 0;
		AudioSrc[9].Play();
	}
	
	public void PlayTeleportSFX()
	{
		AudioSrc[8].rolloffMode = AudioRolloffMode.Linear;
		AudioSrc[8].volume = volume;
		AudioSrc[8].panLevel = 0;
		AudioSrc[8].Play();
	}
	
	public void PlayCubePuzzleSFX()
	{
		AudioSrc[2].rolloffMode = AudioRolloffMode.Linear;
		AudioSrc[2].volume = volume;
		AudioSrc[2].panLevel = 0;
		AudioSrc[2].Play();
	}
	
	public void PlayCaterpillarSFX()
	{
		AudioSrc[4].rolloffMode = AudioRolloffMode.Linear;
		AudioSrc[4].volume = volume;
		AudioSrc[4].panLevel = 0;
		AudioSrc[4].Play();
	}
	
	public void PlayMonsterGrabSFX()
	{
		AudioSrc_1.rolloffMode = AudioRolloffMode.Linear;
		AudioSrc_1.volume = volume;
		AudioSrc_1.panLevel = 0;
		AudioSrc_1.Play();
	}
	
	public void PlayMonsterPresenceSFX()
	{
		AudioSrc_2.rolloffMode = AudioRolloffMode.Linear;
		AudioSrc_2.volume = volume;
		AudioSrc_2.panLevel = 0;
		AudioSrc_2.Play();
	}
	
	public void PlaySiriScreamSFX()
	{
		AudioSrc_3.rolloffMode = AudioRolloffMode.Linear;
		AudioSrc_3.volume = volume;
		AudioSrc_3.panLevel = 0;
		AudioSrc_3.Play();
	}
	
	public void PlayIrisGaspsSFX()
	{
		AudioSrc_4.rolloffMode = AudioRolloffMode.Linear;
		AudioSrc_4.volume = volume;
		AudioSrc_4.panLevel = 0;
		AudioSrc_4.Play();
	}
	
	public void PlayArrowHitWall()
	{
		// Any of the arrow clips, however many there are.
		playIndex = UnityEngine.Random.Range(0, sfxArrowHit.Length);
		if(sfxArrowHit[playIndex] != null)
		{
			// Reuses source 1 and replaces the SFXClips[1] clip that Start gave it. Rolloff and
			// pan are left as they were.
			AudioSrc[1].clip = sfxArrowHit[playIndex];
			AudioSrc[1].volume = volume;
			AudioSrc[1].Play();
		}
	}
	
	public void PlayWorldAppearSFX()
	{
		AudioSrc[5].rolloffMode = AudioRolloffMode.Linear;
		AudioSrc[5].volume = volume;
		AudioSrc[5].panLevel = 0;
		AudioSrc[5].Play();
	}
	
	public void PlayDoorSFX()
	{
		AudioSrc[0].volume = volume;
		AudioSrc[0].Play();
		AudioSrc[0].rolloffMode = AudioRolloffMode.Linear;
		AudioSrc[0].panLevel = 0;
		// Resetting the timer and the fade volume restarts the 0.5 s hold and the fade for
		// AudioSrc[0].
		isDoorSFXPlay = true;
		DoorSFXTimer = 0;
		DoorSFXVolume = 1;
	}
	
	public void PlayDoorCloseSFX()
	{
		AudioSrc[6].volume = volume;
		AudioSrc[6].Play();
		AudioSrc[6].rolloffMode = AudioRolloffMode.Linear;
		AudioSrc[6].panLevel = 0;
		// The close and open sounds raise the same flag but leave DoorSFXTimer and DoorSFXVolume
		// unchanged. FadeDoorSFX only changes AudioSrc[0], so sources 6 and 7 play at full volume.
		isDoorSFXPlay = true;
	}
	
	public void PlayDoorOpenSFX()
	{
		AudioSrc[7].volume = volume;
		AudioSrc[7].Play();
		AudioSrc[7].rolloffMode = AudioRolloffMode.Linear;
		AudioSrc[7].panLevel = 0;
		isDoorSFXPlay = true;
	}

	public void PlayPoisonDropSFX(Vector3 SoundPosition)
	{
		// Range(0,2) gives 0 or 1, so PoisonDropSFXClips needs at least two inspector entries.
		// Start loads no default for it.
		int rand = UnityEngine.Random.Range(0,2);
		
		PoisonDropAudioSrc.clip = PoisonDropSFXClips[rand];
		PoisonDropAudioSrc.Play();
		PoisonDropAudioSrc.volume = volume;
		PoisonDropSFX.transform.position = SoundPosition;
	}
	
	public void PlayDoorCloseCutsceneSFX()
	{
		// Plays no clip. It only opens the two-second isSiriTaken window in Update.
		isSiriTaken = true;
		SiriTakenTimer = 0;
	}

	public void PlayRockHitSFX()
	{
		playIndex = UnityEngine.Random.Range(0,sfxRockHit.Length);
		if(sfxRockHit[playIndex] != null)
		{
			 worldSource.clip = sfxRockHit[playIndex];
			 worldSource.volume = volume;
			 worldSource.Play();
		}
	}
	
	public void PlayRockShakeSFX()
	{
		if(sfxRockShake != null)
		{
			 worldSource.clip = sfxRockShake;
			 worldSource.volume = volume;
			 worldSource.Play();
		}
	}

	/// <summary>
	/// Once the door timer passes 0.5 s, volume drops by 0.5 per second, so a full fade from 1
	/// takes about 2 s. Example: at 60 fps each frame removes about 0.0083. PlayDoorSFX restores
	/// DoorSFXVolume and DoorSFXTimer, so each of its sounds fades afresh.
	/// </summary>
	private void FadeDoorSFX()
	{
		if(isDoorSFXPlay)
		{
			DoorSFXTimer += Time.deltaTime;
			
			if(DoorSFXTimer > 0.5f)
			{
				if(DoorSFXVolume > 0)
				{
					DoorSFXVolume -= 0.5f * Time.deltaTime;
					// The fade is scaled by the effects setting. For example, DoorSFXVolume 0.5
					// with volume 0.8 gives a source volume of 0.4.
					AudioSrc[0].volume = DoorSFXVolume * volume;
				}
				else
				{
					// Reached on the first frame after DoorSFXVolume has dropped to 0 or below.
					// Stopping the source and clearing the flag halts the fade until the next door
					// sound.
					AudioSrc[0].Stop();
					isDoorSFXPlay = false;
				}
			}
		}
	}
	#endregion
}
