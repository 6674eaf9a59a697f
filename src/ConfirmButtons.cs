/*
 * Handles the Yes and No buttons of a quit confirmation, either on the main menu or, with
 * ForPauseMenu set, in the pause menu. Hover swaps textures. Yes quits the application or returns
 * to the main menu scene. No closes the confirmation through PauseMenu or through the parent's
 * QuitSplash.
 */
using UnityEngine;

public class ConfirmButtons : MonoBehaviour {
	
	public bool ForPauseMenu;
	
	public bool ThisIsYesBtn;
	public bool ThisIsNoBtn;
	
	private string PathYesBtn1;
	private string PathYesBtn2;
	private Texture2D Tex2D_YesBtn1;
	private Texture2D Tex2D_YesBtn2;
	
	private string PathNoBtn1;
	private string PathNoBtn2;
	private Texture2D Tex2D_NoBtn1;
	private Texture2D Tex2D_NoBtn2;
	
	private GameObject MainPauseMenu;
	private GameObject ButtonSFX;
	private GameObject globalBgmPlayer;
	
	// Use this for initialization
	void Start () 
	{
		
		Tex2D_YesBtn1 = (Texture2D)Resources.Load("MenuButtons/Yes_Default", typeof(Texture2D));
		Tex2D_YesBtn2 = (Texture2D)Resources.Load("MenuButtons/Yes_Selected", typeof(Texture2D));
		
		Tex2D_NoBtn1 = (Texture2D)Resources.Load("MenuButtons/No_Default", typeof(Texture2D));
		Tex2D_NoBtn2 = (Texture2D)Resources.Load("MenuButtons/No_Selected", typeof(Texture2D));
		
		MainPauseMenu = GameObject.Find("PauseMenu");
		ButtonSFX = GameObject.Find("MenuSound");
		
		globalBgmPlayer = GameObject.Find("GlobalBgmPlayer");
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void OnMouseEnter() 
	{
		ButtonSFX.GetComponent<MenuSound>().MouseOverSFX();
		
		if(ThisIsYesBtn) 
		{
			guiTexture.texture = Tex2D_YesBtn2;
		}
		
		if(ThisIsNoBtn) 
		{
			guiTexture.texture = Tex2D_NoBtn2;
		}
	}
	
	void OnMouseExit() 
	{
		if(ThisIsYesBtn) 
		{
			guiTexture.texture = Tex2D_YesBtn1;
		}
		
		if(ThisIsNoBtn) 
		{
			guiTexture.texture = Tex2D_NoBtn1;
		}
	}
	
	void OnMouseDown() 
	{
		if(ThisIsYesBtn) 
		{
			ButtonSFX.GetComponent<MenuSound>().MouseDownSFX();
			
			if(ForPauseMenu)
			{
				// Time.timeScale persists across scene loads, so it is set back to 1 before
				// leaving; if it were still 0, time-based tweens and timers in the main menu would
				// not advance.
				Time.timeScale = 1;
				
				// These two checks let the scene run without a GlobalBgmPlayer object or
				// component.
				if(globalBgmPlayer != null)
				{
					if(globalBgmPlayer.GetComponent<GlobalBgmPlayer>() != null)
					{
						globalBgmPlayer.GetComponent<GlobalBgmPlayer>().FadeoutSourceMain(0);
						globalBgmPlayer.GetComponent<GlobalBgmPlayer>().FadeoutSourceSecond(0);
					}
				}
				Application.LoadLevel("MainMenu");
				
			}
			else
			{
				Application.Quit();	
			}
		}
		
		if(ThisIsNoBtn) 
		{
			ButtonSFX.GetComponent<MenuSound>().BackSFX();
			
			if(ForPauseMenu)
			{
				MainPauseMenu.GetComponent<PauseMenu>().HideConfirmQuit();	
			}
			else
			{
				// Requires this button to be a child of the object that holds QuitSplash.
				transform.parent.GetComponent<QuitSplash>().HideConfirmation();	
			}
		}
	}
}
