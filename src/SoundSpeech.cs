/*
 * Plays character speech sounds while a GUIDialogHandler on the same object shows dialogue. Start
 * creates one child AudioSource per speaker and loads that speaker's clips from Resources. Update
 * watches the handler's Activate and IsEnded flags and calls PlaySpeechSFX on each rising edge.
 * PlaySpeechSFX picks the speaker by TextName, plays a random clip and stops some of the other
 * speakers' sources.
 */
using UnityEngine;

public class SoundSpeech : MonoBehaviour {


	private AudioClip[] IrisSpeechClips;
	private AudioSource IrisAudioSrc;
	
	private GameObject IrisSpeechGO;

	private AudioClip SiriCryClip;
	private AudioClip[] SiriSpeechClips;
	private AudioSource SiriAudioSrc;
	
	private GameObject SiriSpeechGO;


	private AudioClip ValeriusLaughClip;
	private AudioClip[] ValeriusSpeechClips;
	private AudioSource ValeriusAudioSrc;
	
	private GameObject ValeriusSpeechGO;





	private AudioClip[] BoatSpeechClips;
	private AudioSource BoatAudioSrc;
	
	private GameObject BoatSpeechGO;



	private bool isDialogActivated;
	private bool isDialogEnded;

	private GameObject globalSettings;
	private float volume = 1f;

	// Use this for initialization
	void Start () {

		// If GlobalSettings or its GlobalVar is missing, volume keeps its default of 1.
		globalSettings = GameObject.Find("GlobalSettings");


		IrisSpeechInitialize();
		SiriSpeechInitialize();
		ValeriusSpeechInitialize();
		BoatSpeechInitialize();


	}

	void BoatSpeechInitialize(){
		
		BoatSpeechClips = new AudioClip[4];
		BoatAudioSrc = new AudioSource();
		BoatSpeechGO = new GameObject("BoatSpeech");
		BoatSpeechGO.transform.position = gameObject.transform.position;
		BoatSpeechGO.transform.parent = gameObject.transform;
		BoatAudioSrc = BoatSpeechGO.AddComponent("AudioSource") as AudioSource;

		
		// Resource names are numbered from 1, so slot 0 holds BoatSpeech1; a missing resource
		// leaves that slot null.
		for(int x=0; x<4; x++){
			int index1 = x+1;
			string res1 = "DialogueSFX/BoatSpeech/BoatSpeech" + index1;
			BoatSpeechClips[x] = Resources.Load(res1) as AudioClip;
			
		}
		
		BoatAudioSrc.clip = BoatSpeechClips[0];
		BoatAudioSrc.rolloffMode = AudioRolloffMode.Linear;
		BoatAudioSrc.panLevel = 0f;
		BoatAudioSrc.volume = 1f;
		
		
		
	}



	void IrisSpeechInitialize(){
		
		IrisSpeechClips = new AudioClip[10];
		IrisAudioSrc = new AudioSource();
		// Each speaker gets its own child source at this position, so different voices can sound
		// at once unless a branch stops them.
		IrisSpeechGO = new GameObject("IrisSpeech");
		IrisSpeechGO.transform.position = gameObject.transform.position;
		IrisSpeechGO.transform.parent = gameObject.transform;
		IrisAudioSrc = IrisSpeechGO.AddComponent("AudioSource") as AudioSource;

		
		for(int x=0; x<10; x++){
			int index1 = x+1;
			string res1 = "DialogueSFX/IrisSpeech/WomanBlah" + index1;
			IrisSpeechClips[x] = Resources.Load(res1) as AudioClip;
			
		}
		
		IrisAudioSrc.clip = IrisSpeechClips[0];
		IrisAudioSrc.rolloffMode = AudioRolloffMode.Linear;
		IrisAudioSrc.panLevel = 0f;
		IrisAudioSrc.volume = 1f;



	}
	
	void SiriSpeechInitialize(){
		
		// The crying clip is loaded apart from the numbered set and plays only in Siri's special
		// case below.
		SiriCryClip = new AudioClip();
		SiriCryClip = Resources.Load("DialogueSFX/SiriSpeech/SiriCrying") as AudioClip;
		
		SiriSpeechClips = new AudioClip[10];
		SiriAudioSrc = new AudioSource();
		SiriSpeechGO = new GameObject("SiriSpeech");
		SiriSpeechGO.transform.position = gameObject.transform.position;
		SiriSpeechGO.transform.parent = gameObject.transform;
		SiriAudioSrc = SiriSpeechGO.AddComponent("AudioSource") as AudioSource;

		
		for(int x=0; x<10; x++){
			int index1 = x+1;
			string res1 = "DialogueSFX/SiriSpeech/TwinBlah" + index1;
			SiriSpeechClips[x] = Resources.Load(res1) as AudioClip;
			
		}
		
		SiriAudioSrc.clip = SiriSpeechClips[0];
		SiriAudioSrc.rolloffMode = AudioRolloffMode.Linear;
		SiriAudioSrc.panLevel = 0f;
		SiriAudioSrc.volume = 1f;
		
		
	}
	
	
	void ValeriusSpeechInitialize(){

		
		ValeriusLaughClip = new AudioClip();
		ValeriusLaughClip = Resources.Load("DialogueSFX/EvilSpeech/SpecterLaugh") as AudioClip;
		
		ValeriusSpeechClips = new AudioClip[10];
		ValeriusAudioSrc = new AudioSource();
		ValeriusSpeechGO = new GameObject("ValeriusSpeech");
		ValeriusSpeechGO.transform.position = gameObject.transform.position;
		ValeriusSpeechGO.transform.parent = gameObject.transform;
		ValeriusAudioSrc = ValeriusSpeechGO.AddComponent("AudioSource") as AudioSource;

		
		for(int x=0; x<10; x++){
			int index1 = x+1;
			string res1 = "DialogueSFX/EvilSpeech/SpecterBlah" + index1;
			ValeriusSpeechClips[x] = Resources.Load(res1) as AudioClip;
			
		}
		
		ValeriusAudioSrc.clip = ValeriusSpeechClips[0];
		ValeriusAudioSrc.rolloffMode = AudioRolloffMode.Linear;
		ValeriusAudioSrc.panLevel = 0f;
		ValeriusAudioSrc.volume = 1f;
		
		
		
	}
	
	
	
	
	
	
	
	// Update is called once per frame
	void Update () {


		// Read every frame so that the next clip picks up setting changes; the value is applied
		// only when a clip starts, not to one already playing.
		if(globalSettings != null && globalSettings.GetComponent<GlobalVar>() != null )
			volume = globalSettings.GetComponent<GlobalVar>().SFXVolume;


		// Activation plays a line; deactivation stops only the Iris and Siri sources, so Valerius
		// and Boat clips play to their end.
		if(GetComponent<GUIDialogHandler>().Activate != isDialogActivated){
			isDialogActivated = GetComponent<GUIDialogHandler>().Activate;
			if(GetComponent<GUIDialogHandler>().Activate){
				PlaySpeechSFX();
			}
			else if(!GetComponent<GUIDialogHandler>().Activate){
				if(IrisAudioSrc.isPlaying){
					IrisAudioSrc.Stop();
					}

				if(SiriAudioSrc.isPlaying){
					SiriAudioSrc.Stop();
				}
			}

	
		}

		// IsEnded turning true also triggers a clip, through the same speaker selection.
		if(GetComponent<GUIDialogHandler>().IsEnded != isDialogEnded){
			isDialogEnded = GetComponent<GUIDialogHandler>().IsEnded;
			if(GetComponent<GUIDialogHandler>().IsEnded){
				PlaySpeechSFX();
			}
			
			
		}

	}
	
	public void PlaySpeechSFX(){
	
		// Speaker names must match these strings exactly; any other TextName plays nothing.
		if(GetComponent<GUIDialogHandler>().TextName == "Iris")
		{
			// Integer Random.Range excludes its upper bound, giving indexes 0 to 9 for the ten
			// loaded clips.
			int index1 = Random.Range(0, 10);
			
			IrisAudioSrc.volume = volume;
			IrisAudioSrc.clip = IrisSpeechClips[index1];
			IrisAudioSrc.Play();
			
			// An Iris line stops Siri and Valerius but not the Boat source.
			if(SiriAudioSrc.isPlaying){
				SiriAudioSrc.Stop();
			}
			
			if(ValeriusAudioSrc.isPlaying){
				ValeriusAudioSrc.Stop();
			}
		}
		else if(GetComponent<GUIDialogHandler>().TextName == "Siri")
		{
			int index1 = Random.Range(0, 10);
			
			// When DialogLength is 1 and CurDialogLength is 0, the crying clip plays instead of a
			// random line, and in that case Iris is not stopped.
			if(GetComponent<GUIDialogHandler>().DialogLength == 1 && GetComponent<GUIDialogHandler>().CurDialogLength == 0){
					
				SiriAudioSrc.volume = volume;
				SiriAudioSrc.clip = SiriCryClip;
				SiriAudioSrc.Play();
				
			}else{
				
				if(IrisAudioSrc.isPlaying){
					IrisAudioSrc.Stop();
				}
				
				SiriAudioSrc.volume = volume;
				SiriAudioSrc.clip = SiriSpeechClips[index1];
				SiriAudioSrc.Play();
				
			}
			
		}
		else if(GetComponent<GUIDialogHandler>().TextName == "Valerius")
		{

			int index1 = Random.Range(0, 10);
			
			// The laugh clip replaces a random line when DialogLength is 9 and CurDialogLength is
			// 0; otherwise Iris is silenced before a Valerius line.
			if(GetComponent<GUIDialogHandler>().DialogLength == 9 && GetComponent<GUIDialogHandler>().CurDialogLength == 0){
				
				ValeriusAudioSrc.volume = volume;
				ValeriusAudioSrc.clip = ValeriusLaughClip;
				ValeriusAudioSrc.Play();
				
			}else{
				
				if(IrisAudioSrc.isPlaying){
					IrisAudioSrc.Stop();
				}
				
				ValeriusAudioSrc.volume = volume;
				ValeriusAudioSrc.clip = ValeriusSpeechClips[index1];
				ValeriusAudioSrc.Play();
				
			}

		}
		else if(GetComponent<GUIDialogHandler>().TextName == "The Boat"){
			// The boat has only four clips, so its draw runs from 0 to 3.
			int index1 = Random.Range(0, 4);


			if(IrisAudioSrc.isPlaying){
				IrisAudioSrc.Stop();
			}
			

			BoatAudioSrc.volume = volume;
			BoatAudioSrc.clip = BoatSpeechClips[index1];
			BoatAudioSrc.Play();


			
		}

	}


	

}
