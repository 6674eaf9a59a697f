/*
 * Drives the main menu buttons. One component serves Start, Options, Credits or Quit, depending on
 * which ThisIs flag is set in the inspector. It loads default and selected textures for all four,
 * swaps them on hover and plays menu sounds through the MenuSound object. A click hands off to
 * OptionsPage, CreditsPage or QuitSplash, or loads a scene. Button size follows screen height in
 * the same way as the back button, using the inset captured in Awake.
 */
using UnityEngine;

public class ButtonLogic : MonoBehaviour {
	
	public bool ThisIsStartBtn;
	public bool ThisIsOptionsBtn;
	public bool ThisIsCreditsBtn;
	public bool ThisIsQuitBtn;
	
	private Texture2D Tex2D_StartBtn1;
	private Texture2D Tex2D_StartBtn2;
	
	private Texture2D Tex2D_OptionsBtn1;
	private Texture2D Tex2D_OptionsBtn2;
	
	private Texture2D Tex2D_CreditsBtn1;
	private Texture2D Tex2D_CreditsBtn2;
	
	private Texture2D Tex2D_QuitBtn1;
	private Texture2D Tex2D_QuitBtn2;
	
	private GameObject OptionsScreen;
	private GameObject CreditsScreen;
	private GameObject ConfirmText;
	
	private float newHeight;
	private float newWidth;
	
	private float screenHeight;
	private float screenWidth;
	
	private float textureHeight;
	private float textureWidth;
	
	private float screenAspectRatio;
	private float textureAspectRatio;
	
	private float HeightRatio;
	private float WidthRatio;
	
	private float TempHeight;
	
	/// <summary>
	/// Scene loaded by the Start button; Application.LoadLevel needs it to be a scene included in
	/// the build.
	/// </summary>
	public string startLevelName = string.Empty;
	private GameObject GlobalObject;
	private GameObject LastSFXVolume;
	private GameObject LastBGMVolume;
	
	private GameObject ButtonSFX;
	
	// Use this for initialization
	void Start () 
	{
		Tex2D_StartBtn1 = (Texture2D)Resources.Load("MenuButtons/Start_Default", typeof(Texture2D));
		Tex2D_StartBtn2 = (Texture2D)Resources.Load("MenuButtons/Start_Selected", typeof(Texture2D));
		
		Tex2D_OptionsBtn1 = (Texture2D)Resources.Load("MenuButtons/Options_Default", typeof(Texture2D));
		Tex2D_OptionsBtn2 = (Texture2D)Resources.Load("MenuButtons/Options_Selected", typeof(Texture2D));
		
		Tex2D_CreditsBtn1 = (Texture2D)Resources.Load("MenuButtons/Credits_Default", typeof(Texture2D));
		Tex2D_CreditsBtn2 = (Texture2D)Resources.Load("MenuButtons/Credits_Selected", typeof(Texture2D));
		
		Tex2D_QuitBtn1 = (Texture2D)Resources.Load("MenuButtons/QuitGame_Default", typeof(Texture2D));
		Tex2D_QuitBtn2 = (Texture2D)Resources.Load("MenuButtons/QuitGame_Selected", typeof(Texture2D));
		
		OptionsScreen = GameObject.Find("OptionsBG");
		CreditsScreen = GameObject.Find("CreditsBG");
		ConfirmText = GameObject.Find("ConfirmQuitText");
		GlobalObject = GameObject.Find("GlobalSettings");
		
		LastSFXVolume = GameObject.Find("SFXSlider");
		LastBGMVolume = GameObject.Find("MusicSlider");
		ButtonSFX = GameObject.Find("MenuSound");
		
		TempHeight = Screen.height;
		ReScaleButtons();
	}
	
	void Awake ()
	{		
		// Awake runs before Start, so ReScaleButtons always scales from the authored inset stored
		// here rather than from one it has already shrunk.
		textureHeight = guiTexture.pixelInset.height;
		textureWidth = guiTexture.pixelInset.width;
		
		textureAspectRatio = textureWidth / textureHeight;

		HeightRatio = textureHeight / 720;
		WidthRatio = textureWidth / 1280;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Screen.height != TempHeight)
		{
			ReScaleButtons();
			TempHeight = screenHeight;
		}
	}
	
	void ReScaleButtons()
	{
		screenHeight = Screen.height;
		screenWidth = Screen.width;
		screenAspectRatio = screenWidth / screenHeight;
	
		// Below 720 pixels the button keeps its proportions, e.g. a 100x50 inset on a 360-high
		// screen becomes 50x25; at 720 and above it has its authored size.
		if(screenHeight < 720)
		{
			newHeight = screenHeight * HeightRatio;
			newWidth = newHeight * textureAspectRatio;
		
			guiTexture.pixelInset = new Rect(0, 0, newWidth, newHeight);
		}
		else
		{
			// At 720 and above the current offsets are kept, while the shrinking branch above
			// places the inset at 0, 0.
			guiTexture.pixelInset = new Rect(guiTexture.pixelInset.x, guiTexture.pixelInset.y, textureWidth, textureHeight);
		}
		
	}
	
	void OnMouseEnter() 
	{
		ButtonSFX.GetComponent<MenuSound>().MouseOverSFX();
		
		// The flags are tested independently, so if more than one is set, the last matching
		// texture (Quit) is the one left on the button.
		if(ThisIsStartBtn) 
		{
			guiTexture.texture = Tex2D_StartBtn2;
		}
		
		if(ThisIsOptionsBtn)
		{
			guiTexture.texture = Tex2D_OptionsBtn2;
		}
		
		if(ThisIsCreditsBtn)
		{
			guiTexture.texture = Tex2D_CreditsBtn2;
		}
		
		if(ThisIsQuitBtn)
		{
			guiTexture.texture = Tex2D_QuitBtn2;
		}
	}
	
	void OnMouseExit() 
	{
		if(ThisIsStartBtn) 
		{
			guiTexture.texture = Tex2D_StartBtn1;
		}
		
		if(ThisIsOptionsBtn)
		{
			guiTexture.texture = Tex2D_OptionsBtn1;
		}
		
		if(ThisIsCreditsBtn)
		{
			guiTexture.texture = Tex2D_CreditsBtn1;
		}
		
		if(ThisIsQuitBtn)
		{
			guiTexture.texture = Tex2D_QuitBtn1;
		}
	}
	
	void OnMouseDown() 
	{
		ButtonSFX.GetComponent<MenuSound>().MouseDownSFX();
		
		// Every flag that is set triggers its own action, in the order Start, Options, Credits,
		// Quit; a scene load requested by Start takes effect after the frame, so the later checks
		// still run in this call.
		if(ThisIsStartBtn) 
		{
			//Pass the value of Volume Control
			GlobalObject.GetComponent<GlobalVar>().SFXVolume = LastSFXVolume.GetComponent<VolumeControl>().MusicVolume;
			GlobalObject.GetComponent<GlobalVar>().BGMVolume = LastBGMVolume.GetComponent<VolumeControl>().MusicVolume;
			
			// Both volumes are written into GlobalVar before the load; GlobalVar's object is kept
			// across scenes by DontDestroyOnLoad, so the values reach the next scene.
			Application.LoadLevel(startLevelName);
		}
		
		if(ThisIsOptionsBtn)
		{
			OptionsScreen.GetComponent<OptionsPage>().ShowOptions();
		}
		
		if(ThisIsCreditsBtn)
		{
			CreditsScreen.GetComponent<CreditsPage>().ScrollCredits();
		}
		
		if(ThisIsQuitBtn)
		{
			// QuitSplash only shows the confirmation; the quit itself happens in ConfirmButtons
			// when Yes is clicked.
			ConfirmText.GetComponent<QuitSplash>().SplashConfirmation();
		}
	}
}
