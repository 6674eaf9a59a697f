/*
 * Plays the ending credits panel. It fades the panel in, scrolls it across to EndPos, and after a
 * fixed total time fades it out and loads the main menu scene. It also flags the global music
 * player if one exists.
 */
using UnityEngine;

public class EndingAnimation : MonoBehaviour 
{
	public float FadeDelay = 1f;
	public float FadeDuration = 3f;
	
	public float ScrollDelay = 3.0f;
	public float ScrollDuration = 10f;
	
	Vector3 StartPos = new Vector3(43.4f,-0.1f, 0.0f);
	Vector3 EndPos = new Vector3 (-33.0f, -0.1f, 0.0f);
	
	private Color PanelColor;
	private bool bStartEvent;
	private float fEventTimer;
	private float fEventDuration;

	private GameObject globalBgmPlayer;
	// Use this for initialization
	void Start () 
	{
		bStartEvent = true;
		// With the defaults this is 3 + 3*2 + 10 = 19 seconds. The fade-in runs from 1 to 4 s and
		// the scroll from 6 to 16 s, so the panel holds at EndPos for 3 s before fading out.
		fEventDuration = FadeDuration + ScrollDelay*2 + ScrollDuration;
		this.gameObject.transform.position = StartPos;
		
		PanelColor = Color.white;
		PanelColor.a = 0;
		this.gameObject.renderer.material.color = PanelColor;
		
		ScrollPanel();

		globalBgmPlayer = GameObject.Find("GlobalBgmPlayer");
	}
	
	// Update is called once per frame
	void Update () {
	
		if(bStartEvent == true)
		{
			fEventTimer += Time.deltaTime;
			if(fEventTimer > fEventDuration)
			{
				bStartEvent = false;
				FadeOutPanel();
			}
		}
	}
	
	void ScrollPanel()
	{
		iTween.FadeTo(this.gameObject, iTween.Hash("alpha", 1f, "time", FadeDuration, "delay", FadeDelay));
		iTween.MoveTo(this.gameObject, iTween.Hash("position", EndPos, 
												"delay", ScrollDelay + FadeDuration, 
												"easetype", "linear",
												"time", ScrollDuration));
	}
	
	void FadeOutPanel()
	{
		//After the credits panel fades out, go to menu
		iTween.FadeTo(this.gameObject,0f, FadeDuration);
		iTween.MoveTo(this.gameObject, iTween.Hash("opacity", 0f,
													"delay",1.5f,
													"oncomplete","goToMenu"));
		if(globalBgmPlayer != null)
		{
			if(globalBgmPlayer.GetComponent<GlobalBgmPlayer>() != null)
			{
				globalBgmPlayer.GetComponent<GlobalBgmPlayer>().playEndOnCue = true;	
			}
		}
	}

	/// <summary>
	/// Reached only through the oncomplete callback name in FadeOutPanel, so that string must match
	/// this method's name.
	/// </summary>
	void goToMenu()
	{
		Application.LoadLevel("MainMenu");
	}
}
