/*
 * Shows a dialog box of speaker names and lines loaded from XML through DialogContainer, drawn
 * with immediate-mode GUI. Setting Activate to true reloads the dialog and puts the player's
 * PlayerProperties into cinematic mode. In cinematic mode it also starts a coroutine that advances
 * lines by each entry's duration; otherwise a Next button advances one line per click. After the
 * last line, the handler clears its text, sets ended, resets the index and deactivates itself.
 * Cinematic must be set before Activate, because loading and timing both read it.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using System.Xml.Serialization;

public class GUIDialogHandler : MonoBehaviour
{
	public GUISkin guiSkin;

	public Vector2 boxTopLeftPosition = new Vector2(10,10);
	public int boxWidth = 100;
	public int boxHeight = 90;
	
	public Vector2 textNameTopLeftPosition = new Vector2(50,50);
	public int textNameWidth = 100;
	public int textNameHeight = 90;
	
	public Vector2 textTopLeftPosition = new Vector2(50,50);
	public int textWidth = 100;
	public int textHeight = 90;
	
	public Vector2 buttonNextTopLeftPosition = new Vector2(10,10);
	public int buttonNextWidth = 100;
	public int buttonNextHeight = 90;

    /// <summary>
    /// Seconds each line stays up in cinematic mode; overwritten from each entry's duration as
    /// lines load.
    /// </summary>
    public float textDuration = 5.0f;
    
	public string DialogPath
	{
		get
		{
			return dialogPath;
		}
		set
		{
			dialogPath = value;
		}
	}
	
	public bool IrisTalk;
	public bool SiriTalk;
	
	/// <summary>
	/// Relative to Application.dataPath. Outside the editor the first five characters are dropped,
	/// so Data/DialogTest.xml becomes DialogTest.xml.
	/// </summary>
	private string dialogPath = "Data/DialogTest.xml";
	private string textString = "Hello World\nI've got 2 lines...";
	private string textName = "default";
	
    GameObject GUI_DialogSkinTexture;
    GameObject Gui_DialogSkinTextureObj;
    GameObject player;
    public bool activate;
	private int dialogLength;
	/// <summary>
	/// Index of the entry on screen, from 0 to dialogLength-1.
	/// </summary>
	private int curDialogLength;
	private Dialog[] dialogs;
	
	private bool ended;
	
	
	/// <summary>
	/// Reference resolution for ResizeGUI: inspector layout values are given in 1280x720 pixels and
	/// scaled to the real screen.
	/// </summary>
	int optimalWidth = 1280;
	int optimalHeight = 720;
	
	public bool Activate
	{
		get
		{
			return activate;
		}
		set
		{
			activate = value;
			// Only setting true does anything more; setting false just clears the flag.
			if(activate)
			{
				ended = false;
				LoadDialog();
				// player is found in Start, so this setter needs Start to have run first; the
				// timer starts only when PlayerProperties is present.
				if(player.GetComponent<PlayerProperties>() != null)
				{
					player.GetComponent<PlayerProperties>().CinematicMode = true;
					if(cinematic)
					{
						StartCoroutine("StartDialogTimer");
					}
				}
			}
		}
	}
	
	public bool IsEnded
	{
		get
		{
			return ended;
		}
		set
		{
			this.ended = value;
		}
	}
	
	public int CurDialogLength
	{
		get
		{
			return curDialogLength;
		}
	}
	
	public int DialogLength
	{
		get
		{
			return dialogLength;
		}
	}
	
	public string TextName
	{
		get
		{
			return textName;
		}
	}
	
    float redTimer;
    float redTime = 1;
    /// <summary>
    /// Flips every redTime seconds in Update.
    /// </summary>
    bool red;
    /// <summary>
    /// Set true on each Next click; only the Click setter clears it.
    /// </summary>
    bool click;
    public bool Click
    {
        set
        {
            click = value;
        }
        get
        {
            return click;
        }
    }
    
    bool cinematic;
    public bool Cinematic
    {
        get
        {
            return cinematic;
        }
        set
        {
            cinematic = value;
        }
    }
    
	// Use this for initialization
	void Start ()
	{
        player = GameObject.Find("Player");

        GUI_DialogSkinTexture = Resources.Load("GUI_dialog_skin") as GameObject;

        // The skin texture is instantiated once, from the GUI_dialog_skin resource.
        if(Gui_DialogSkinTextureObj == null)
        {
            Gui_DialogSkinTextureObj = Instantiate(GUI_DialogSkinTexture,GUI_DialogSkinTexture.transform.position,Quaternion.identity) as GameObject;
    	    Gui_DialogSkinTextureObj.GetComponent<GUITexture>().color = new Vector4(1,1,1,1);
        }
	}
	
	// Update is called once per frame
	void Update ()
	{
        redTimer += Time.deltaTime;
		
		if(redTimer > redTime)
		{
            if(red)
            {
                red = false;
            }
            else
            {
                red = true;         
            }
            redTimer = 0;
        }
	}
	
	//function just to draw the GUI text.
	void OnGUI ()
	{
		// Sets the skin texture to transparent on every GUI event, whether or not a dialog is
		// active.
		Gui_DialogSkinTextureObj.GetComponent<GUITexture>().color = new Vector4(0,0,0,0);
		if(activate)
		{		
		    if(Gui_DialogSkinTextureObj.GetComponent<GUITexture>().color.a==0)
		    {
		        //fadeOut
				Gui_DialogSkinTextureObj.GetComponent<GUITexture>().color = new Vector4(0,0,0,0);
		    }
		
			// In cinematic mode no Next button is drawn here, so lines advance only through
			// StartDialogTimer.
			if(!cinematic && GUI.Button(ResizeGUI(new Rect(buttonNextTopLeftPosition.x,buttonNextTopLeftPosition.y,buttonNextWidth,buttonNextHeight)), " "))
			{
				click = true;
				// Advances while a later entry exists; e.g. with 3 entries, clicks move the index
				// 0→1→2 and the third click ends the dialog.
				if(curDialogLength < dialogLength-1)
				{
					curDialogLength++;
					textString = dialogs[curDialogLength].description;
					textName = dialogs[curDialogLength].name;
					TalkChecker();
				}
				else
				{
				    ended = true;
				    
				    textString = string.Empty;
				    textName = "default";
				    curDialogLength = 0;
				    activate = false;
				    Gui_DialogSkinTextureObj.GetComponent<GUITexture>().color = new Vector4(1,1,1,1);
				}
			}
			
			GUI.skin = guiSkin;
			
			GUI.Box (ResizeGUI(new Rect(boxTopLeftPosition.x,boxTopLeftPosition.y,boxWidth,boxHeight)), string.Empty, "box");

            // In these four named levels, the Next button rectangle is drawn again, even in
            // cinematic mode, and its result is not used.
            if(Application.loadedLevelName == "Alpha_Level2" || Application.loadedLevelName == "Alpha_Level5" || Application.loadedLevelName == "Alpha_Level10" || Application.loadedLevelName == "Alpha_Level12")
            {
			    if(textName != null)
			        GUI.Button(ResizeGUI(new Rect(buttonNextTopLeftPosition.x,buttonNextTopLeftPosition.y,buttonNextWidth,buttonNextHeight)), " ");
		    }
		
			
			if(textString != null)
			{
                
                GUI.contentColor = Color.white;

                GUI.Label(ResizeGUI(new Rect(textTopLeftPosition.x,textTopLeftPosition.y,textWidth,textHeight)), textString);
			}
            
            if(textName != null)
            {
                // Known speaker names get their own label color; any other name, including
                // "default", is drawn white.
                if(textName == "Iris") {
                    GUI.contentColor = new Vector4(72.0f/255,209.0f/255,204.0f/255,1);
                }
                else if(textName == "Siri") {
                    GUI.contentColor = new Vector4(238.0f/255,162.0f/255,173.0f/255,1);
                }
                else if(textName == "Valerius") {
                    GUI.contentColor = new Vector4(191.0f/255,62.0f/255,255.0f/255,1);
                }
                else if(textName == "Misha") {
                    GUI.contentColor = new Vector4(255.0f/255,215.0f/255,0.0f/255,1);
                }
                else if(textName == "Ayga") {
                    GUI.contentColor = new Vector4(238.0f/255,207.0f/255,161.0f/255,1);
                }
                else {
                    GUI.contentColor = Color.white;
                }
			    GUI.Label(ResizeGUI(new Rect(textNameTopLeftPosition.x,textNameTopLeftPosition.y,textNameWidth,textNameHeight)), textName);
            }
		}
	}
	
	public void LoadDialog()
	{
		if(Application.isEditor)
		{
			DialogContainer dialog= DialogContainer.Load(Path.Combine(Application.dataPath, dialogPath));

			dialogs = dialog.Dialogs;
			
			dialogLength = dialog.Dialogs.Length;
			curDialogLength = 0;
			// Index 0 is read directly, so a file with no entries throws here.
			textName = dialogs[curDialogLength].name;
			textString = dialogs[curDialogLength].description;
			
			// Only in cinematic mode does the first line call TalkChecker and set textDuration; in
			// click mode the first speaker's flag is not raised.
			if(cinematic)
			{
                TalkChecker();
				textDuration = dialogs[curDialogLength].duration;
			}
		}
		else
		{
			if(Application.isPlaying)
			{
				string pathName = dialogPath.Substring(5);
				
				DialogContainer dialog= DialogContainer.Load(Path.Combine(Application.dataPath, pathName));
		
				dialogs = dialog.Dialogs;
				
				dialogLength = dialog.Dialogs.Length;
				curDialogLength = 0;
				textString = dialogs[curDialogLength].description;
				textName = dialogs[curDialogLength].name;	
				
				if(cinematic)
				{
				    TalkChecker();
					textDuration = dialogs[curDialogLength].duration;
				}
			}
		}
		
	}
    
	/// <summary>
	/// Scales a rect from the 1280x720 layout to the current screen; e.g. x 640 and width 128 on a
	/// 1920-wide screen give x 960 and width 192.
	/// </summary>
	Rect ResizeGUI(Rect _rect)
	{
		float FinalWidth =_rect.width / optimalWidth;
		float rectWidth = FinalWidth * Screen.width;
		float FinalHeight =_rect.height / optimalHeight;
		float rectHeight= FinalHeight * Screen.height;
		
		float rectX = _rect.x/optimalWidth * Screen.width;
		float rectY = _rect.y/optimalHeight * Screen.height;
		
		return new Rect(rectX, rectY, rectWidth, rectHeight);
	}

    /// <summary>
    /// Waits each entry's duration before moving on, and the last entry also gets its full time.
    /// With 2 entries: wait for entry 0, show entry 1, wait for entry 1, the index becomes 2 and
    /// the loop exits.
    /// </summary>
    IEnumerator StartDialogTimer()
    {
        while(curDialogLength <= dialogLength-1)
        {
            yield return new WaitForSeconds(textDuration);
            curDialogLength++;
            if(curDialogLength < dialogs.Length)
            {
                textString = dialogs[curDialogLength].description;
                textName = dialogs[curDialogLength].name;
                textDuration = dialogs[curDialogLength].duration;
                TalkChecker();
            }
        }
        ended = true;
        
        textString = string.Empty;
        textName = "default";
        curDialogLength = 0;
        activate = false;
        // Ending by timer leaves the skin texture white with zero alpha, whereas the click path
        // sets alpha 1.
        Gui_DialogSkinTextureObj.GetComponent<GUITexture>().color = new Vector4(1,1,1,0);

    }
    
    /// <summary>
    /// Only ever sets IrisTalk and SiriTalk to true; nothing here clears them.
    /// </summary>
    void TalkChecker()
    {
        if(textName == "Iris")
        {
            IrisTalk = true;
        }
        
        if(textName == "Siri")
        {
            SiriTalk = true;
        }
    }
}
