/*
 * Drives a back button drawn as a GUI texture: hover swaps its texture, its size follows the
 * screen height, and iTween slides it on and off screen. OptionsPage and CreditsPage call
 * InOptionsScreen or InCreditsScreen, which record which page is open. A click or Escape then
 * calls that page's hide method. With ForPauseMenu set, Escape is ignored and a click hides every
 * PauseMenu sub-screen instead.
 */
using UnityEngine;

public class BackButon : MonoBehaviour {
	
	private Texture2D Tex2D_BackBtn1;
	private Texture2D Tex2D_BackBtn2;
	/// <summary>
	/// Set by InOptionsScreen and InCreditsScreen and cleared in GoBackPrevMenu, so a second back
	/// press after returning does nothing.
	/// </summary>
	private bool FromOptions;
	private bool FromCredits; 
	private GameObject OptionsScreen;
	private GameObject CreditsScreen;
	private GameObject PauseMenuParent;
	private GameObject ButtonSFX;
	
	private float newHeight;
	private float newWidth;
	
	private float screenHeight;
	
	private float textureHeight;
	private float textureWidth;
	private float textureAspectRatio;
	
	private float HeightRatio;
	
	private float TempHeight;
	
	public bool ForPauseMenu;

	// Use this for initialization
	void Start () 
	{
		ButtonSFX = GameObject.Find("MenuSound");
		
		Tex2D_BackBtn1 = (Texture2D)Resources.Load("MenuButtons/Back_Default", typeof(Texture2D));
		Tex2D_BackBtn2 = (Texture2D)Resources.Load("MenuButtons/Back_Selected", typeof(Texture2D));
		
		OptionsScreen = GameObject.Find("OptionsBG");
		CreditsScreen = GameObject.Find("CreditsBG");
		if(ForPauseMenu)
		{
		PauseMenuParent = GameObject.Find("PauseMenu");	
		}
		
		TempHeight = Screen.height;
		ReScaleButtons();
	}
	
	void Awake ()
	{
		// Awake runs before Start, so the authored inset is stored before ReScaleButtons first
		// changes it, and every later rescale starts from these values rather than from a shrunk
		// inset. Example: a 60-pixel-high inset gives HeightRatio 60/720, so on a 480-high screen
		// the button becomes 40 pixels high.
		textureHeight = guiTexture.pixelInset.height;
		textureWidth = guiTexture.pixelInset.width;
		
		textureAspectRatio = textureWidth / textureHeight;

		HeightRatio = textureHeight / 720;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape) && !ForPauseMenu)
		{
			GoBackPrevMenu();
		}
		
		// Rescales only when the height has changed; ReScaleButtons stores the new height in
		// screenHeight, which becomes the next height to compare against.
		if(Screen.height != TempHeight)
		{
			ReScaleButtons();
			TempHeight = screenHeight;
		}
	}
	
	void ReScaleButtons()
	{
		screenHeight = Screen.height;
		
		// Shrinks below 720; at 720 and above the button has its authored size.
		if(screenHeight < 720)
		{
			newHeight = screenHeight * HeightRatio;
			newWidth = newHeight * textureAspectRatio;
			
			guiTexture.pixelInset = new Rect(0, 0, newWidth, newHeight);
		}
		else
		{
			// At 720 and above the current x and y offsets are kept, while the shrinking branch
			// above resets them to 0, 0.
			guiTexture.pixelInset = new Rect(guiTexture.pixelInset.x, guiTexture.pixelInset.y, textureWidth, textureHeight);
		}
	}

	public void InOptionsScreen()
	{
		FromOptions = true;
		FromCredits = false;
		EnterFromLeft();
	}
	
	public void InCreditsScreen()
	{
		FromCredits = true;
		FromOptions = false;
		EnterFromBottom();
	}
	
	void OnMouseEnter() 
	{
		ButtonSFX.GetComponent<MenuSound>().MouseOverSFX();
		guiTexture.texture = Tex2D_BackBtn2;
	}
	
	void OnMouseExit() 
	{
		guiTexture.texture = Tex2D_BackBtn1;
	}
	
	void OnMouseDown() 
	{
		ButtonSFX.GetComponent<MenuSound>().BackSFX();
		GoBackPrevMenu();
	}
	
	void GoBackPrevMenu()
	{
		if(ForPauseMenu) 
		{
			PauseMenuParent.GetComponent<PauseMenu>().HideOptions();	
			PauseMenuParent.GetComponent<PauseMenu>().HideTutorial();	
			PauseMenuParent.GetComponent<PauseMenu>().HideCredits();
		}
		else
		{
			if(FromOptions)
			{
				FromOptions = false;
				OptionsScreen.GetComponent<OptionsPage>().HideOptions();
				ExitToLeft();
			}
			// No exit tween is started here because CreditsPage.VanishCredits calls ExitToBottom
			// on this button itself.
			if(FromCredits)
			{
				FromCredits = false;
				CreditsScreen.GetComponent<CreditsPage>().VanishCredits();
			}
		}
		
	}
	
	void EnterFromLeft()
	{
		// A GUITexture's x and y are in viewport units from 0 to 1, so x = -5 places the button
		// well past the left edge.
		Vector3 StartPos = new Vector3(-5f, 0.1f, 0f);
		Vector3 EndPos = new Vector3(0.1f, 0.1f, 0f);
		
		transform.position = StartPos;
		iTween.MoveTo(gameObject, EndPos, 2f); 
	}
	
	public void ExitToLeft()
	{
		Vector3 EndPos = new Vector3(-5f, 0.1f, 0f);
		
		iTween.MoveTo(gameObject, EndPos, 5f); 
	}
	
	void EnterFromBottom()
	{
		Vector3 StartPos = new Vector3(0.05f, -1f, 0f);
		Vector3 EndPos = new Vector3(0.1f, 0.1f, 0f);
		
		transform.position = StartPos;
		iTween.MoveTo(gameObject, EndPos, 5f); 
	}
	
	public void ExitToBottom()
	{
		Vector3 EndPos = new Vector3(0.1f, -1f, 0f);
		
		iTween.MoveTo(gameObject, EndPos, 5f); 
	}
}
