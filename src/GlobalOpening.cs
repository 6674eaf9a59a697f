/*
 * Keeps its object across scene loads and plays its AudioSource after startdelay seconds. An
 * iTween AudioTo set up in Start fades the source to the volume field over one second, starting
 * fadeOutDelay seconds later.
 */
using UnityEngine;
using System.Collections;
	
public class GlobalOpening : MonoBehaviour
{ 
	public float startdelay;
	AudioSource audioSrc;
	/// <summary>
	/// Never assigned, so it stays 0 and is the fade's target volume.
	/// </summary>
	float volume;
    public float fadeOutDelay = 10.0f;
    float fadeOutDuration = 1.0f;
    float pitch = 1.0f;
	// Use this for initialization
	void Start ()
	{
        DontDestroyOnLoad(gameObject);
        audioSrc = GetComponent<AudioSource>();

        iTween.AudioTo(gameObject,
            iTween.Hash("audiosource",gameObject.GetComponent<AudioSource>(),
            "volume", this.volume,
            "pitch", this.pitch,
            "time",fadeOutDuration,
            "delay",fadeOutDelay));
            
		// Started by name, so PlayLogoBgm can be stopped by name.
		StartCoroutine("PlayLogoBgm");
	}

	// Update is called once per frame
	void Update ()
	{
	}

	IEnumerator PlayLogoBgm()
	{
		yield return new WaitForSeconds(startdelay);
		
		if(audioSrc != null)
		{
		    audioSrc.Play();
		}
	}
}
