/*
 * One script serves every pause-menu button, and inspector flags choose which role a given object
 * plays. Start loads a default and a hovered texture for each role and finds the PauseMenu and
 * MenuSound objects. Mouse enter and exit swap the GUITexture between the two textures. A click
 * plays a sound and then calls the matching PauseMenu method, or reloads the current scene. The
 * flags are checked one by one, so setting more than one runs every matching action.
 */
using UnityEngine;

public class PauseButtonBehaviour : MonoBehaviour {

	public bool ThisIsResumeBtn;
	public bool ThisIsRestartBtn;
	public bool ThisIsOptionsBtn;
	public bool ThisIsHowToPlayBtn;
	public bool ThisIsQuitBtn;
	public bool ThisIsCreditsBtn;
	/// <summary>
	/// In each texture pair, the name ending in 1 is the default look and the name ending in 2 is
	/// the hovered look.
	/// </summary>
	Texture2D Tex2D_ResumeBtn1;
	Texture2D Tex2D_ResumeBtn2;
	Texture2D Tex2D_RestartBtn1;
	Texture2D Tex2D_RestartBtn2;
	Texture2D Tex2D_OptionsBtn1;
	Texture2D Tex2D_OptionsBtn2;
	Texture2D Tex2D_HTP_Btn1;
	Texture2D Tex2D_HTP_Btn2;
	Texture2D Tex2D_QuitBtn1;
	Texture2D Tex2D_QuitBtn2;
	Texture2D Tex2D_CreditsBtn1;
	Texture2D Tex2D_CreditsBtn2;
	GameObject PauseMenuParent;

	/// <summary>
	/// The scene index is captured in Start, so Restart reloads the scene this button was in.
	/// </summary>
	int CurrentLevelIndex;


	GameObject ButtonSFX;
	// Use this for initialization
	void Start () {
		PauseMenuParent = GameObject.Find("PauseMenu");
		CurrentLevelIndex = Application.loadedLevel;
		Tex2D_ResumeBtn1 = (Texture2D)Resources.Load("PauseButtons/ResumeGame_Default",typeof(Texture2D));
		Tex2D_ResumeBtn2 = (Texture2D)Resources.Load("PauseButtons/ResumeGame_Hovered",typeof(Texture2D));
		Tex2D_RestartBtn1 = (Texture2D)Resources.Load("PauseButtons/RestartLevel_Default",typeof(Texture2D));
		Tex2D_RestartBtn2 = (Texture2D)Resources.Load("PauseButtons/RestartLevel_Hovered",typeof(Texture2D));
		Tex2D_OptionsBtn1 = (Texture2D)Resources.Load("PauseButtons/Options_Default",typeof(Texture2D));
		Tex2D_OptionsBtn2 = (Texture2D)Resources.Load("PauseButtons/Options_Hovered",typeof(Texture2D));
		Tex2D_HTP_Btn1 = (Texture2D)Resources.Load("PauseButtons/HTP_Default",typeof(Texture2D));
		Tex2D_HTP_Btn2 = (Texture2D)Resources.Load("PauseButtons/HTP_Hovered",typeof(Texture2D));	
		Tex2D_CreditsBtn1 = (Texture2D)Resources.Load("PauseButtons/Credits_Default", typeof(Texture2D));
		Tex2D_CreditsBtn2 = (Texture2D)Resources.Load("PauseButtons/Credits_Hovered", typeof(Texture2D));
		Tex2D_QuitBtn1 = (Texture2D)Resources.Load("PauseButtons/QuitGame_Default",typeof(Texture2D));
		Tex2D_QuitBtn2 = (Texture2D)Resources.Load("PauseButtons/QuitGame_Hovered",typeof(Texture2D));
		// Both lookups happen once. The mouse handlers use them directly, so the PauseMenu and
		// MenuSound objects must exist when Start runs.
		ButtonSFX = GameObject.Find("MenuSound");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseEnter()
	{
		// The hover sound plays for any button, even one with no role flag set.
		ButtonSFX.GetComponent<MenuSound>().MouseOverSFX();
		if(ThisIsResumeBtn)
		{
			gameObject.guiTexture.texture = Tex2D_ResumeBtn2;
		}
		if(ThisIsRestartBtn)
		{
			gameObject.guiTexture.texture = Tex2D_RestartBtn2;
		}
		if(ThisIsOptionsBtn)
		{
			gameObject.guiTexture.texture = Tex2D_OptionsBtn2;
		}
		if(ThisIsHowToPlayBtn)
		{
			gameObject.guiTexture.texture = Tex2D_HTP_Btn2;
		}
		if(ThisIsQuitBtn)
		{
			gameObject.guiTexture.texture = Tex2D_QuitBtn2;
		}
		if(ThisIsCreditsBtn)
		{
			gameObject.guiTexture.texture = Tex2D_CreditsBtn2;
		}
	}
	void OnMouseExit()
	{
		if(ThisIsResumeBtn)
		{
			gameObject.guiTexture.texture = Tex2D_ResumeBtn1;
		}
		if(ThisIsRestartBtn)
		{
			gameObject.guiTexture.texture = Tex2D_RestartBtn1;
		}
		if(ThisIsOptionsBtn)
		{
			gameObject.guiTexture.texture = Tex2D_OptionsBtn1;
		}
		if(ThisIsHowToPlayBtn)
		{
			gameObject.guiTexture.texture = Tex2D_HTP_Btn1;
		}
		if(ThisIsQuitBtn)
		{
			gameObject.guiTexture.texture = Tex2D_QuitBtn1;
		}
		if(ThisIsCreditsBtn)
		{
			gameObject.guiTexture.texture = Tex2D_CreditsBtn1;
		}
	}
	/// <summary>
	/// Closes the pause screen the same way the resume button does, but can be called from other
	/// scripts and plays no click sound.
	/// </summary>
	public void ResumeGame()
	{
		PauseMenuParent.GetComponent<PauseMenu>().HidePauseScreen();
	}
	void OnMouseDown()
	{
		ButtonSFX.GetComponent<MenuSound>().MouseDownSFX();
		if(ThisIsResumeBtn)
		{
			PauseMenuParent.GetComponent<PauseMenu>().HidePauseScreen();
		}
		if(ThisIsRestartBtn)
		{
			// Pausing sets timeScale to 0, and timeScale carries over into a newly loaded scene,
			// so it is reset to 1 first or the reloaded level would start frozen.
			Time.timeScale = 1;
			Application.LoadLevel(CurrentLevelIndex);
		}
		if(ThisIsOptionsBtn)
		{
			PauseMenuParent.GetComponent<PauseMenu>().ShowOptions();
		}
		if(ThisIsHowToPlayBtn)
		{
			PauseMenuParent.GetComponent<PauseMenu>().ShowTutorial();
		}
		if(ThisIsQuitBtn)
		{
			PauseMenuParent.GetComponent<PauseMenu>().ShowConfirmQuit();
		}
		if(ThisIsCreditsBtn)
		{
			PauseMenuParent.GetComponent<PauseMenu>().ShowCredits();
		}
	}
}
