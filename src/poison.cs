using UnityEngine;

public class poison : MonoBehaviour {
	
	public GameObject greenParticle;
	private GameObject PoisonDropSFXObj;
	private GameObject SoundLibrary;
	
	private AudioSource PoisonDropAudioSrc; // reference to posion drop audio
	
	private bool isShard = true;

	// Use this for initialization
	void Start () {
		// if this drop is not shard
		if(greenParticle == null){
			greenParticle = Resources.Load("greenParticle") as GameObject;
			isShard = false;
		}
		
		// create object that holds sound
		PoisonDropSFXObj = new GameObject("PoisonSoundFX");
		PoisonDropSFXObj.transform.position = this.gameObject.transform.position;
		
		// create audio source that holds sound
		PoisonDropAudioSrc = PoisonDropSFXObj.AddComponent("AudioSource") as AudioSource;
		PoisonDropAudioSrc.rolloffMode = AudioRolloffMode.Logarithmic;
		PoisonDropAudioSrc.panLevel = 1f;
		PoisonDropAudioSrc.volume = 1f;
		
		//Get random sound from Sound Library
		SoundLibrary = GameObject.Find("SoundWorld");
	}
	// check collision with ground or mushroom
	void OnTriggerEnter (Collider other) {
		if(other.collider.CompareTag("Ground")||other.collider.CompareTag("Mushroom")){
			
			// create a particle when hit ground or mushroom
			GameObject particleEffect = Instantiate(greenParticle, transform.position, Quaternion.identity) as GameObject;	
			
			// play sound effect		
			this.PlayPoisonDropSFX();
			
			Destroy(this.PoisonDropSFXObj, 2.0f);
			
			Destroy(particleEffect.gameObject, 3f);
			Destroy(this.gameObject);
		}
		
		// sheild poison is destroyed if hit the bullet
		if(other.collider.CompareTag("Bullet") && isShard)
		{
			// create a particle when hit bullet
			GameObject particleEffect = Instantiate(greenParticle, transform.position, Quaternion.identity) as GameObject;
			
			// play sound effect		
			this.PlayPoisonDropSFX();
			
			Destroy(this.PoisonDropSFXObj, 2.0f);
			
			Destroy(particleEffect.gameObject, 3f);
			Destroy(this.gameObject);
			
			Destroy(other.gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void PlayPoisonDropSFX()
	{
		//pick a random sound from array of clips
		int RandomClipIndex = Random.Range(0,2);
		
		if(SoundLibrary)
		{
			PoisonDropAudioSrc.clip = SoundLibrary.GetComponent<SoundEnvironment>().PoisonDropSFXClips[RandomClipIndex];
			PoisonDropAudioSrc.Play();
		}
	}
}
