/*
 * Pauses and resumes the game on Escape and shows its sub-pages by moving scene objects into or
 * out of view. Start finds each panel by name. Each Show/Hide pair swaps one sub-page with the
 * main button group. HidePauseScreen restores time and sends every panel back through
 * HideEverything. Setting Time.timeScale to 0 is what pauses the game, and the PauseGame flag
 * tracks this so that Escape toggles correctly even after a button has closed the screen.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour {

	public bool PauseGame;
	GameObject MainCam;
	/// <summary>
	/// Camera x and y at the moment of pausing, used to centre the background on the current view.
	/// </summary>
	float CamXPos;
	float CamYPos;
	GameObject PauseBG;
	GameObject TutorialPage;
	GameObject OptionsBG;
	GameObject PauseWord;
	GameObject BackBtn;
	GameObject SettingsButtons;
	GameObject PauseButtons;
	GameObject ConfirmBtns;
	GameObject ConfirmText;
	GameObject Credits;
	GameObject HealthBarObj;

	GameObject player;
	PlayerProperties playerProperties;

	// Use this for initialization
	void Start ()
	{
		MainCam = GameObject.Find("MainCamera");
		TutorialPage = GameObject.Find("HTPScreen");
		OptionsBG = GameObject.Find("OptionsBG");
		SettingsButtons = GameObject.Find("SettingsBtn");
		BackBtn = GameObject.Find("BackButton");
		PauseBG = GameObject.Find("PauseMenuBG");
		PauseWord = GameObject.Find("PausedTitle");
		PauseButtons = GameObject.Find("PauseMenuBtns");
		ConfirmBtns = GameObject.Find("ConfirmQuit");
		ConfirmText = GameObject.Find("ConfirmText");
		Credits = GameObject.Find("Credits");

		player = GameObject.Find("Player");
		if(player != null)
		{
			playerProperties = player.GetComponent<PlayerProperties>();
		}

	}
	
	// Update is called once per frame
	void Update ()
	{
		// Escape works only if a PlayerProperties component was found in Start and the player is
		// not in cinematic mode, so a scene without a Player object cannot be paused this way.
		if(playerProperties != null && playerProperties.cinematicMode == false && Input.GetKeyDown(KeyCode.Escape))
		{
			PauseGame = !PauseGame;
			if(PauseGame)
			{
				ShowPauseScreen();
			}
			else
			{
				HidePauseScreen();
			}
		}
	}

	public void ShowPauseScreen()
	{
		Time.timeScale = 0;
		CamXPos = MainCam.transform.position.x;
		CamYPos = MainCam.transform.position.y;
		// The background is centred on the camera's current x and y, and the button group is moved
		// back to the origin.
		PauseBG.transform.position = new Vector3(CamXPos,CamYPos,-6);
		PauseButtons.transform.position = new Vector3(0,0,0);
	}
	public void HidePauseScreen()
	{
		// The flag is cleared here as well, so after a button resumes the game, the next Escape
		// press pauses again instead of doing nothing.
		PauseGame = false;
		Time.timeScale = 1;
		PauseBG.transform.position = new Vector3(0,-35,-2);
		PauseButtons.transform.position = new Vector3(0,-1,0);
		HideEverything();
	}
	public void ShowCredits()
	{
		// The Hide methods and HideEverything must send each page to the same hidden position, for
		// example (10,0,10) for Credits, so a page looks the same however it was closed.
		Credits.transform.localPosition = new Vector3(0,1,0);
		HideBtns();
	}
	public void HideCredits()
	{
		Credits.transform.localPosition = new Vector3(10,0,10);
		ShowBtns();
	}
	public void ShowTutorial()
	{
		TutorialPage.transform.localPosition = new Vector3(0,1,0);
		HideBtns();
	}
	public void HideTutorial()
	{
		TutorialPage.transform.localPosition = new Vector3(0,0,10);
		ShowBtns();
	}
	public void ShowOptions()
	{
		OptionsBG.transform.localPosition = new Vector3(0,2,0);
		SettingsButtons.transform.position = new Vector3(0,0,0);
		SettingsButtons.GetComponent<OptionsPage>().ShowVolumeSlider();
		HideBtns();
	}
	public void HideOptions()
	{
		OptionsBG.transform.localPosition = new Vector3(10,0,0);
		SettingsButtons.transform.position = new Vector3(0,-1,0);
		SettingsButtons.GetComponent<OptionsPage>().HideVolumeSlider();
		ShowBtns();
	}
	void ShowBtns()
	{
		BackBtn.transform.position = new Vector3(0,-2,0);
		PauseButtons.transform.position = new Vector3(0,0,0);
		PauseWord.transform.localPosition = new Vector3(0,1,-2.5f);
	}
	/// <summary>
	/// Moves the button group and title out of view and brings the back button in. Every page's
	/// Show method calls this after placing its page, and ShowBtns reverses it.
	/// </summary>
	void HideBtns()
	{
		BackBtn.transform.position = new Vector3(0.1f,1.1f,0);
		PauseButtons.transform.position = new Vector3(0,-1,0);
		PauseWord.transform.localPosition = new Vector3(0,1,-7);
	}
	/// <summary>
	/// Unlike the other pages, the quit confirmation hides the buttons and title but leaves the
	/// back button where it is.
	/// </summary>
	public void ShowConfirmQuit()
	{
		ConfirmBtns.GetComponent<QuitSplash>().ConfirmQuitInPause();
		ConfirmText.transform.localPosition = new Vector3(0,1,-1);
		PauseButtons.transform.position = new Vector3(0,-1,0);
		PauseWord.transform.localPosition = new Vector3(0,1,-7);
	}
	public void HideConfirmQuit()
	{
		ConfirmBtns.GetComponent<QuitSplash>().HideConfirmInPause();
		ConfirmText.transform.localPosition = new Vector3(10,0,0);
		PauseButtons.transform.position = new Vector3(0,0,0);
		PauseWord.transform.localPosition = new Vector3(0,1,-2.5f);
	}
	/// <summary>
	/// Sends every sub-page to its hidden position, so closing the pause screen from any page
	/// leaves nothing visible at the next pause.
	/// </summary>
	void HideEverything()
	{
		BackBtn.transform.position = new Vector3(0,-2,0);
		TutorialPage.transform.localPosition =new Vector3(0,0,10);
		OptionsBG.transform.localPosition = new Vector3(10,0,0);
		Credits.transform.localPosition = new Vector3(10,0,10);
		SettingsButtons.transform.position = new Vector3(0,-1,0);
		SettingsButtons.GetComponent<OptionsPage>().HideVolumeSlider();
		PauseWord.transform.localPosition = new Vector3(0,1,-2.5f);
		ConfirmBtns.GetComponent<QuitSplash>().HideConfirmInPause();
		ConfirmText.transform.localPosition = new Vector3(10,0,0);
	}
}
