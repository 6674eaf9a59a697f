/*
 * Slides the options panel in and out and forwards commands to the controls under it. ShowOptions
 * moves the splash group aside, hides the menu buttons and starts a timer. Two seconds later, when
 * the 2-second move has finished, Update draws the volume sliders. HideOptions hides the sliders,
 * stops the timer and reverses the moves. Resolution choices go to every ResButton under this
 * object.
 */
using UnityEngine;

public class OptionsPage : MonoBehaviour {
	
	private float GUIDuration = 2f;
	
	private GameObject SplashGrp;
	private GameObject Vignette;
	private GameObject BackBtn;
	
	private float GUITimer;
	private bool ActivateTimer = false;
	
	private GUITexture[] OptionBtns;
	
	private Component[] VolSliders;
	
	// Use this for initialization
	void Start () 
	{
		SplashGrp = GameObject.Find("Move");
		Vignette = GameObject.Find("Moving");
		BackBtn = GameObject.Find("BackButton");
	}
	
	void Awake()
	{
		// GetComponentsInChildren includes this object itself, and SelectOption and SetResVar call
		// ResButton on each result, so every object here with a GUITexture needs a ResButton.
		OptionBtns = gameObject.GetComponentsInChildren<GUITexture>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(ActivateTimer == true)
		{
			GUITimer += Time.deltaTime;
		}
		
		if(GUITimer > GUIDuration)
		{
			ShowVolumeSlider();
			GUITimer = 0f;
			ActivateTimer = false;
		}
	}
	public void ShowOptions()
	{
		ActivateTimer = true;
		
		Vector3 BGendPos = new Vector3(10f, 0.3f, 0f);
		Vector3 OptionsEndPos = new Vector3(1f, -0.5f, 0f);
		
		iTween.FadeTo(Vignette, 0f, 1f);
		iTween.MoveTo(SplashGrp, BGendPos, 2f);
		SplashGrp.GetComponent<MenuIntro>().HideButtons();
		
		iTween.MoveTo(gameObject, OptionsEndPos, 2f);
	
		BackBtn.GetComponent<BackButon>().InOptionsScreen();
	}
	
	public void ShowVolumeSlider()
	{
		VolSliders = this.GetComponentsInChildren<VolumeControl>();
		
		foreach(VolumeControl VC in VolSliders)
		{
			VC.DrawSliderGUI();
		}
	}
	
	public void HideVolumeSlider()
	{
		VolSliders = this.GetComponentsInChildren<VolumeControl>();
		
		foreach(VolumeControl VC in VolSliders)
		{
			VC.HideSliderGUI();
		}
	}
	
	public void HideOptions()
	{
		HideVolumeSlider();
		// Clearing the timer here keeps the sliders from appearing if the page is closed within
		// two seconds of opening.
		GUITimer = 0f;
		ActivateTimer = false;
		
		Vector3 BGendPos = new Vector3(0f, 0.3f, 0f);
		Vector3 OptionsEndPos = new Vector3(-16f, -0.5f, 0f);
		
		iTween.FadeTo(Vignette, 1f, 2f);
		iTween.MoveTo(SplashGrp, BGendPos, 3f);
		SplashGrp.GetComponent<MenuIntro>().RevealButtons();
		
		iTween.MoveTo(gameObject, OptionsEndPos, 3f);
	}
	
	public void SelectOption()
	{
		foreach(GUITexture GT in OptionBtns)
		{
			GT.GetComponent<ResButton>().CheckSelected();
		}
	}
	
	/// <summary>
	/// Values 1 to 5 select small, medium and large resolution, fullscreen on and fullscreen off;
	/// any other value does nothing.
	/// </summary>
	public void SetResVar(int res)
	{
		if(res == 1)
		{
			foreach(GUITexture GT in OptionBtns)
			{
				GT.GetComponent<ResButton>().EnableSmallRes();
			}
		}
		
		if(res == 2)
		{
			foreach(GUITexture GT in OptionBtns)
			{
				GT.GetComponent<ResButton>().EnableMediumRes();
			}
		}
		
		if(res == 3)
		{
			foreach(GUITexture GT in OptionBtns)
			{
				GT.GetComponent<ResButton>().EnableLargeRes();
			}
		}
		
		if(res == 4)
		{
			foreach(GUITexture GT in OptionBtns)
			{
				GT.GetComponent<ResButton>().EnableFullscreen();
			}
		}
		
		if(res == 5)
		{
			foreach(GUITexture GT in OptionBtns)
			{
				GT.GetComponent<ResButton>().DisableFullscreen();
			}
		}
	}
}
