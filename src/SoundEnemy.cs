/*
 * Plays an enemy's sound effects. Start loads clips from Resources and puts each AudioSource on
 * its own child object. Public PlaySound methods, called from other scripts, set volume, rolloff
 * and positional blend on their source and then play it. Update copies the effects volume from the
 * GlobalSettings object each frame, so these methods use the latest setting, and for a boss it
 * also drives a random ambient sound. The sources are private and stay null until Start has run.
 * Boss sources and clips exist only if ThisIsBoss was true when Start ran.
 */
using UnityEngine;

public class SoundEnemy : MonoBehaviour
{

	/// <summary>
	/// Start reads this to decide whether to build the boss sources. Update and PlaySoundEnemyDied
	/// read it to choose boss behaviour.
	/// </summary>
	public bool ThisIsBoss;
	/// <summary>
	/// If this is left empty in the inspector, Start fills it with five death clips from Resources.
	/// </summary>
	public AudioClip[] sfxDeath;
	public AudioClip Clip_1;
	public AudioClip Clip_2;
	public AudioClip Clip_3;
	public AudioClip Clip_4;
	public AudioClip BossDeathClip;
	public AudioClip[] BossAmbientClips;
	public AudioClip[] WeakPointHitClips;
	public AudioClip sfxStomp;
	
	private AudioSource AudioSrc_1;
	private AudioSource AudioSrc_2;
	private AudioSource AudioSrc_3;
	private AudioSource AudioSrc_4;
	private AudioSource AudioSrc_5;
	private AudioSource AudioSrc_BossAmbient;
	private GameObject GO_1;
	private GameObject GO_2;
	private GameObject GO_3;
	private GameObject GO_4;
	private GameObject GO_5;
	private GameObject BossGO;
	/// <summary>
	/// Seconds since the last ambient clip was chosen. It is reset to 0 each time one plays.
	/// </summary>
	private float BossAmbientTimer;
	bool isBossDead;
	private GameObject globalSettings;
	private int playIndex;
	/// <summary>
	/// Effects volume, copied from GlobalVar each frame. It stays at 1 while no GlobalSettings
	/// object with a GlobalVar is found.
	/// </summary>
	private float volume = 1;

	void Start()
	{
		// Only an empty array is replaced. An inspector-filled array is kept as it is, null slots
		// included, and PlaySoundEnemyDied skips those slots.
		if(sfxDeath.Length == 0)
		{
			sfxDeath = new AudioClip[5];
			sfxDeath[0] = (Resources.Load("EnemySFX/Enemy_Death_1") as AudioClip);
			sfxDeath[1] = (Resources.Load("EnemySFX/Enemy_Death_2") as AudioClip);
			sfxDeath[2] = (Resources.Load("EnemySFX/Enemy_Death_3") as AudioClip);
			sfxDeath[3] = (Resources.Load("EnemySFX/Enemy_Death_4") as AudioClip);
			sfxDeath[4] = (Resources.Load("EnemySFX/Enemy_Death_5") as AudioClip);
		}
		
		globalSettings = GameObject.Find("GlobalSettings");
		
		// Each source sits on a child placed at the enemy and parented to it, so the sound follows
		// the enemy. Separate sources also let different effects overlap instead of cutting each
		// other off.
		GO_1 = new GameObject("SfxGo");
		GO_1.transform.position = gameObject.transform.position;
		GO_1.transform.parent = gameObject.transform;
		AudioSrc_1 = GO_1.AddComponent("AudioSource") as AudioSource;
		// This overwrites any inspector value. PlaySoundEnemyIsHurt later swaps in one of
		// WeakPointHitClips.
		Clip_1 = Resources.Load("EnemySFX/EnemyWeakPointHit") as AudioClip;
		AudioSrc_1.clip = Clip_1;
		
		GO_2 = new GameObject("SfxGo");
		GO_2.transform.position = gameObject.transform.position;
		GO_2.transform.parent = gameObject.transform;
		AudioSrc_2 = GO_2.AddComponent("AudioSource") as AudioSource;
		Clip_2 = Resources.Load("EnemySFX/Enemy_Death") as AudioClip;
		AudioSrc_2.clip = Clip_2;
		
		GO_3 = new GameObject("SfxGo");
		GO_3.transform.position = gameObject.transform.position;
		GO_3.transform.parent = gameObject.transform;
		AudioSrc_3 = GO_3.AddComponent("AudioSource") as AudioSource;
		Clip_3 = Resources.Load("EnemySFX/EnemyTouch") as AudioClip;
		AudioSrc_3.clip = Clip_3;
		
		GO_4 = new GameObject("SfxGo");
		GO_4.transform.position = gameObject.transform.position;
		GO_4.transform.parent = gameObject.transform;
		AudioSrc_4 = GO_4.AddComponent("AudioSource") as AudioSource;
		Clip_4 = Resources.Load("EnemySFX/EnemyPoisonedHit") as AudioClip;
		AudioSrc_4.clip = Clip_4;

		//Load and assign the weakpoint-hit clips
		WeakPointHitClips = new AudioClip[4];
		WeakPointHitClips[0] = (Resources.Load("EnemySFX/EnemyWeakPointHit_1") as AudioClip);
		WeakPointHitClips[1] = (Resources.Load("EnemySFX/EnemyWeakPointHit_2") as AudioClip);
		WeakPointHitClips[2] = (Resources.Load("EnemySFX/EnemyWeakPointHit_3") as AudioClip);
		WeakPointHitClips[3] = (Resources.Load("EnemySFX/EnemyWeakPointHit_4") as AudioClip);

		if(ThisIsBoss)
		{
			GO_5 = new GameObject("SfxGo");
			GO_5.transform.position = gameObject.transform.position;
			GO_5.transform.parent = gameObject.transform;
			AudioSrc_5 = GO_5.AddComponent("AudioSource") as AudioSource;
			BossDeathClip = Resources.Load("EnemySFX/Boss_Death") as AudioClip;
			AudioSrc_5.clip = BossDeathClip;

			AudioSrc_BossAmbient = new AudioSource();
			BossAmbientClips = new AudioClip[5];
			BossAmbientClips[0] = Resources.Load("EnemySFX/BossAmbient_1") as AudioClip;
			BossAmbientClips[1] = Resources.Load("EnemySFX/BossAmbient_2") as AudioClip;
			BossAmbientClips[2] = Resources.Load("EnemySFX/BossAmbient_3") as AudioClip;
			BossAmbientClips[3] = Resources.Load("EnemySFX/BossAmbient_4") as AudioClip;
			BossAmbientClips[4] = Resources.Load("EnemySFX/BossAmbient_5") as AudioClip;

			BossGO = new GameObject("BossSFX");
			BossGO.transform.position = gameObject.transform.position;
			BossGO.transform.parent = gameObject.transform;
			AudioSrc_BossAmbient = BossGO.AddComponent("AudioSource") as AudioSource;
			// The ambient sound starts at once with the first clip. PlayBossAmbient replaces it
			// once more than 5 s have passed.
			AudioSrc_BossAmbient.clip = BossAmbientClips[0];
			AudioSrc_BossAmbient.rolloffMode = AudioRolloffMode.Linear;
			AudioSrc_BossAmbient.Play();
		}

		if(GetComponent<EnemyHangerBigMovement>() != null)
		{
			// This is loaded only for enemies that also carry EnemyHangerBigMovement. Otherwise
			// sfxStomp keeps its inspector value.
			sfxStomp = Resources.Load("EnemySFX/EnemyStomp") as AudioClip;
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

		if(ThisIsBoss)
		{
			PlayBossAmbient();
		}
	
	}

	public void PlayBossAmbient()
	{
		BossAmbientTimer += Time.deltaTime;
		// Range(0,5) returns 0 to 4, one index for each BossAmbientClips entry, so the same clip
		// can come up twice in a row.
		if(BossAmbientTimer > 5)
		{
			BossAmbientTimer = 0;
			int rand = Random.Range(0,5);
			AudioSrc_BossAmbient.clip = BossAmbientClips[rand];
			AudioSrc_BossAmbient.Play();
		}
	}

	//When the enemy is poisoned
	public void PlaySoundEnemyPoisoned()
	{
		// Sets the clip (the stomp shares this source), rolloff, volume and pan on every play, so
		// the current effects volume is picked up each time.
		AudioSrc_4.clip = Clip_4;
		AudioSrc_4.rolloffMode = AudioRolloffMode.Linear;
		AudioSrc_4.volume = volume;
		AudioSrc_4.panLevel = 1;
		AudioSrc_4.Play();
	}

	//Enemy appears on scene
	public void PlaySoundEnemyAppears()
	{
		// panLevel 1 makes the source fully 3D, so its loudness falls off linearly with distance
		// from the listener.
		AudioSrc_3.rolloffMode = AudioRolloffMode.Linear;
		AudioSrc_3.volume = volume;
		AudioSrc_3.panLevel = 1;
		AudioSrc_3.Play();
	}

	//Enemy ambient
	public void PlaySoundEnemyAmbient()
	{}

	//Enemy hurt (weakpoint hit)
	public void PlaySoundEnemyIsHurt()
	{
		// Range(0,4) yields 0 to 3, which matches the four clips loaded in Start.
		int rand = UnityEngine.Random.Range(0, 4);
		
		AudioSrc_1.clip = WeakPointHitClips[rand];
		AudioSrc_1.rolloffMode = AudioRolloffMode.Linear;
		AudioSrc_1.volume = volume;
		AudioSrc_1.panLevel = 1;
		// Play on a source that is already playing restarts it, so rapid hits cut off the previous
		// hit sound instead of layering.
		AudioSrc_1.Play();
	}
	
	//Enemy death
	public void PlaySoundEnemyDied()
	{
		if (ThisIsBoss)
		{
			AudioSrc_5.rolloffMode = AudioRolloffMode.Linear;
			AudioSrc_5.volume = volume;
			AudioSrc_5.panLevel = 1;
			AudioSrc_5.Play();
		}
		else
		{
			// Any of the death clips, however many the inspector gave.
			playIndex = UnityEngine.Random.Range(0,sfxDeath.Length);
			// A null slot, from a clip that failed to load or an empty inspector entry, plays
			// nothing.
			if(sfxDeath[playIndex] != null)
			{
				AudioSrc_2.clip = sfxDeath[playIndex];
				AudioSrc_2.volume = volume;
				AudioSrc_2.Play();
			}
		}
	}

	//Plays when the enemy stomps the ground
	public void PlaySoundStomp()
	{
		// The stomp reuses AudioSrc_4 and leaves sfxStomp as its clip. It sets no rolloff or pan,
		// so it keeps whatever the last poisoned call set, or the defaults.
		AudioSrc_4.clip = sfxStomp;
		AudioSrc_4.volume=volume;
		AudioSrc_4.Play();
	}
}
