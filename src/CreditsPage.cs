/*
 * Scrolls the credits upward on request and restores the main menu afterwards. ScrollCredits hides
 * the splash group and menu buttons, brings the back button in from the bottom and starts a linear
 * tween named ScrollTween. The scroll ends when the back button calls VanishCredits, or when
 * Update sees the credits rise past CreditsEndPosY. VanishCredits reverses the fades and moves.
 */
using UnityEngine;
using System.Collections;

public class CreditsPage : MonoBehaviour {
	
	public float ScrollSpeed = 50f;
	public float CreditsEndPosY = 11f;
	public float OriginalPosY = 11f;
	
	private GameObject SplashGrp;
	private GameObject Vignette;
	private GameObject BackBtn;
	
	private GameObject MenuGameObj;
	
	// Use this for initialization
	void Start () 
	{
		//To overcome pausemenu from not responding after animating credits tween
		Time.timeScale = 1;
		
		MenuGameObj = GameObject.Find("DarkenBG");
		
		SplashGrp = GameObject.Find("Move");
		Vignette = GameObject.Find("Moving");
		BackBtn = GameObject.Find("BackButton");
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(transform.position.y > CreditsEndPosY)
		{
			// When OriginalPosY is not above CreditsEndPosY, resetting first stops this branch
			// from firing again on the next frame.
			ResetToOriginalPos();
			VanishCredits();
		}
	}
	
	void ResetToOriginalPos()
	{
		Vector3 vOriginalPos = new Vector3(0f, OriginalPosY, 0f);
		transform.position  = vOriginalPos;
	}
	
	IEnumerator DelayStopTween()
	{
		yield return new WaitForSeconds(1f);
	}
	
	public void ScrollCredits()
	{
		iTween.StopByName(gameObject, "ScrollTween");
		StartCoroutine(DelayStopTween());
		ResetToOriginalPos();
		
		Vector3 HideBGEndPos = new Vector3(0f, 10f, 0f);
		Vector3 ShowCreditsEndPos = new Vector3(0f, 12f, 0f);
		
		iTween.FadeTo(gameObject, 1.0f, 0.5f);

		iTween.FadeTo(Vignette, 0f, 2f);
		
		iTween.MoveTo(SplashGrp, HideBGEndPos, 5f);
		SplashGrp.GetComponent<MenuIntro>().HideButtons();
		BackBtn.GetComponent<BackButon>().InCreditsScreen();
		
		// ScrollSpeed is used as the tween time in seconds, so a larger value scrolls more slowly;
		// with the default, the move to y = 12 takes 50 seconds.
		iTween.MoveTo(gameObject, iTween.Hash("name", "ScrollTween" ,"easetype", "linear", "position", ShowCreditsEndPos, "time", ScrollSpeed));
		
		Vector3 DarkenMenuObjectPOS = new Vector3(0f, 0f, -1f);
		
		MenuGameObj.transform.position = DarkenMenuObjectPOS;
		
		iTween.FadeTo(MenuGameObj, 0.2f, 1f);
	}

	public void VanishCredits()
	{
		iTween.StopByName(gameObject, "ScrollTween");
		iTween.FadeTo(gameObject, 0f, 1.0f);
		
		Vector3 BGendPos = new Vector3(0f, 0.3f, 0f);
		
		iTween.FadeTo(Vignette, 1f, 2f);
		iTween.MoveTo(SplashGrp, BGendPos, 5f);
		SplashGrp.GetComponent<MenuIntro>().RevealButtons();
		BackBtn.GetComponent<BackButon>().ExitToBottom();
	}
}
