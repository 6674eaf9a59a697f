/*
 * Sets up the scene's music. Start finds the persistent GlobalBgmPlayer object by name, or
 * instantiates it from a Resources prefab, then hands it this scene's three clips and end
 * interval. It silences any loop tracks still playing, waits startDelay seconds, cuts an end cue
 * that is still sounding and, if playStart is set, starts the main track. After that, Update turns
 * one-shot bool flags, set in the inspector or by other scripts, into calls on the shared player.
 * Every call is guarded by a null check on the player script, so with no player found the flags
 * are only cleared.
 */
using UnityEngine;
using System.Collections;

public class BgmHandler : MonoBehaviour
{	
	public AudioClip bgmMain;
	public AudioClip bgmSecond;
	public AudioClip bgmEnd;
	public float startDelay;
	public bool playStart;
	public bool playMain;
	public bool playSecond;	
	public bool playEnd;
	public bool playEndOnCue;
	public bool stopMain;
	public bool stopSecond;	
	
	private GameObject globalBgmPlayer;
	private GlobalBgmPlayer globalBgmPlayerScript;
	public float fadeOutDuration = 1.0f;
	public float bgmEndTimeInterval = 2.0f;
	
	// Use this for initialization
	IEnumerator Start ()
    {      
		globalBgmPlayer = GameObject.Find("GlobalBgmPlayer");
		
		if(globalBgmPlayer == null)
		{
			GameObject bgmPlayer = Resources.Load("GlobalBgmPlayer") as GameObject;
			
			if(bgmPlayer != null)
			{
				globalBgmPlayer = GameObject.Instantiate(bgmPlayer, Vector3.zero, Quaternion.identity) as GameObject;
				// Renamed so the Find above matches this object when the next scene's handler
				// looks for it.
				globalBgmPlayer.name = "GlobalBgmPlayer";
			}
		}
		
		if(globalBgmPlayer != null && globalBgmPlayer.GetComponent<GlobalBgmPlayer>() != null)
		{
			globalBgmPlayerScript = globalBgmPlayer.GetComponent<GlobalBgmPlayer>();
		}	
		
		if(globalBgmPlayerScript != null)
		{
			globalBgmPlayerScript.bgmMain = bgmMain;
			globalBgmPlayerScript.bgmSecond = bgmSecond;
			globalBgmPlayerScript.bgmEnd = bgmEnd;
			globalBgmPlayerScript.bgmEndTimeInterval = bgmEndTimeInterval;
			globalBgmPlayerScript.SetLoop(true);
		}
		
		if(globalBgmPlayerScript != null)
		{
			if(globalBgmPlayerScript.SourceMain != null && globalBgmPlayerScript.SourceMain.isPlaying == true)
			{
				// A zero-length fade stops a track carried over from an earlier scene before this
				// scene's music starts.
				globalBgmPlayerScript.FadeoutSourceMain(0);
			}
			if(globalBgmPlayerScript.SourceSecond != null && globalBgmPlayerScript.SourceSecond.isPlaying == true)
			{
				globalBgmPlayerScript.FadeoutSourceSecond(0);
			}
		}

		yield return new WaitForSeconds(startDelay);
		
		if(globalBgmPlayerScript != null && globalBgmPlayerScript.SourceEnd != null && globalBgmPlayerScript.SourceEnd.isPlaying == true)
		{
			globalBgmPlayerScript.FadeOutSourceEnd(0);
			// ResetEnd also cancels an end cue that was still armed and restarts the player's end
			// timer.
			globalBgmPlayerScript.ResetEnd();
		}
		
		if (playStart)
        {
			playStart = false;
			
			if(globalBgmPlayerScript != null)
			{
				globalBgmPlayerScript.PlayBgmMain();
			}
        }
		
		yield break;
    }
	
	// Update is called once per frame
	void Update ()
	{		
		// Only the first set flag in this chain is served per frame, and the rest stay set for
		// later frames. Setting playMain and stopMain together plays main now and fades it on the
		// next frame.
		if (playMain)
		{
			playMain = false;
			
			if(globalBgmPlayerScript != null)
			{
				globalBgmPlayerScript.PlayBgmMain();
			}
		}
		else if (playSecond)
		{
			playSecond = false;
			
			if(globalBgmPlayerScript != null)
			{
				globalBgmPlayerScript.PlayBgmSecond();
			}
		}
		else if (playEnd)
		{
			playEnd = false;
			
			if(globalBgmPlayerScript != null)
			{
				globalBgmPlayerScript.PlaySourceEnd();
			}
		}
		else if (playEndOnCue)
		{
			playEndOnCue = false;
			
			if(globalBgmPlayerScript != null)
			{				
				// With an end clip, the player waits until its timer reaches bgmEndTimeInterval,
				// then fades both loops and plays the end clip. Without one, the loops just fade.
				if(globalBgmPlayerScript.bgmEnd != null)
				{
					globalBgmPlayerScript.playEndOnCue = true;
					globalBgmPlayerScript.FadeOutDuration = fadeOutDuration;
				}
				else if(globalBgmPlayerScript.bgmEnd == null)
				{
					globalBgmPlayerScript.FadeoutSourceMain(fadeOutDuration);
					globalBgmPlayerScript.FadeoutSourceSecond(fadeOutDuration);
				}
			}
		}
		else if (stopMain)
		{
			stopMain = false;
			
			if(globalBgmPlayerScript != null)
			{
				globalBgmPlayerScript.FadeoutSourceMain(fadeOutDuration);
			}
		}
		else if (stopSecond)
		{
			stopSecond = false;
			
			if(globalBgmPlayerScript != null)
			{
				globalBgmPlayerScript.FadeoutSourceSecond(fadeOutDuration);
			}
		}
	}
}
