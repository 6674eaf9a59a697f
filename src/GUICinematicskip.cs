/*
 * Shows a skip prompt that, once getInput is set, pulses between transparent and opaque. Releasing
 * S fades a scene object named FadeScreen to opaque and fades out the global music player's
 * sources. After skipDuration seconds it loads skipLevel.
 */
using UnityEngine;
using System.Collections;

public class GUICinematicskip : MonoBehaviour
{
	public bool getInput;

    private float TRANSPARENT = 0;
    float OPAQUE = 1.0f;
    
    bool activated;
    bool started;
    public float fadeDuration = 1.0f;
    public float skipDuration = 1.0f;
    public string skipLevel = string.Empty;
    
	// Use this for initialization
	void Start ()
	{
		// A zero-time fade hides the prompt at once until input is enabled.
		iTween.FadeTo(gameObject, iTween.Hash("alpha", this.TRANSPARENT, "time", 0));
        
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(getInput)
		{
			if(!activated)
			{
				FadeAppear();	
				// activated ensures FadeAppear is called only once; after that the oncomplete
				// callbacks keep the pulse going.
				activated = true;
			}
			
			if(Input.GetKeyUp(KeyCode.S))
			{
	            // Cleared so S is read only once and the skip coroutine can't be started twice.
	            getInput = false;
	            StartCoroutine("FadeSkip");
	            
			}
		}
	}

    void FadeAppear()
    {
        // FadeAppear and FadeDisappear name each other as oncomplete, so the prompt cycles with a
        // period of two fadeDurations.
        iTween.FadeTo(gameObject, iTween.Hash("alpha", this.OPAQUE, "time", fadeDuration, "oncomplete", "FadeDisappear"));
    }
        

    void FadeDisappear()
    {
        iTween.FadeTo(gameObject, iTween.Hash("alpha", this.TRANSPARENT, "time", fadeDuration, "oncomplete", "FadeAppear"));
    }

    IEnumerator FadeSkip()
    {
        GameObject fadeScreen = GameObject.Find("FadeScreen");
        // With no FadeScreen in the scene, nothing fades and the level is not loaded.
        if(fadeScreen!= null)
        {
            iTween.FadeTo(fadeScreen, 1, this.skipDuration);

            //bgm fadeout playing
            GameObject globalBgmPlayer = GameObject.Find("GlobalBgmPlayer");
            if(globalBgmPlayer !=null && globalBgmPlayer.GetComponent<GlobalBgmPlayer>() != null)
            {
                globalBgmPlayer.GetComponent<GlobalBgmPlayer>().FadeoutSourceMain(skipDuration);
                globalBgmPlayer.GetComponent<GlobalBgmPlayer>().FadeoutSourceSecond(skipDuration);
                globalBgmPlayer.GetComponent<GlobalBgmPlayer>().FadeOutSourceEnd(skipDuration);
            }
            
            //loadlevel
            yield return new WaitForSeconds(skipDuration);
            SkipLevel();    
        }
    }
    
    void SkipLevel()
    {
		Application.LoadLevel(skipLevel);
    }	
}
