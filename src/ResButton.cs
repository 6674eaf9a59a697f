/*
 * Runs one GUITexture button on the options page. Its role comes from whichever public flags are
 * set in the Inspector: a preset resolution (960x564, 1280x720 or 1366x768), or a fullscreen on or
 * off switch. Start loads default, hovered and selected textures for every role from Resources.
 * Mouse events swap the textures, and a click applies the setting to Screen and reports it to the
 * parent's OptionsPage through SetResVar and SelectOption. The public CheckSelected and
 * Enable/Disable methods let other code clear the selected look and record which mode is current,
 * and the button resizes itself whenever the screen height changes.
 */
using UnityEngine;

public class ResButton : MonoBehaviour {

    //Button types
    public bool SmallResBtn;
    public bool MediumResBtn;
    public bool LargeResBtn;
    public bool FullScreen_ON_Btn;
    public bool FullScreen_OFF_Btn;

    //Boolean variables
    private bool SmallResSet;
    /// <summary>
    /// These three flags mark the current resolution, and each Enable*Res method leaves exactly one
    /// of them true. While its flag is true, a button's texture is left alone by hover, exit and
    /// CheckSelected.
    /// </summary>
    private bool MediumResSet;
    private bool LargeResSet;

    //Texture2D for Resolution Selection
        //Small Resolution Texture
    private Texture2D Tex2D_SmallResBtn1;
    private Texture2D Tex2D_SmallResBtn2;
    private Texture2D Tex2D_SmallResBtn3;
        //Medium Resolution Texture
    private Texture2D Tex2D_MediumResBtn1;
    private Texture2D Tex2D_MediumResBtn2;
    private Texture2D Tex2D_MediumResBtn3;
        //Large Resolution Texture
    private Texture2D Tex2D_LargeResBtn1;
    private Texture2D Tex2D_LargeResBtn2;
    private Texture2D Tex2D_LargeResBtn3;

    //Texture2D for Full screen buttons
        //On Texture Buttons
    private Texture2D Tex2D_FS_OnBtn1;
    private Texture2D Tex2D_FS_OnBtn2;
    private Texture2D Tex2D_FS_OnBtn3;
        //Off Texture Buttons
    private Texture2D Tex2D_FS_OffBtn1;
    private Texture2D Tex2D_FS_OffBtn2;
    private Texture2D Tex2D_FS_OffBtn3;

    //Boolean variables
    private bool FullScreenEnabled;

    private Resolution CurrentScreenResolution;

    /// <summary>
    /// This is set on every click. CheckSelected clears it when it restores a default texture, and
    /// while it is false CheckSelected does nothing.
    /// </summary>
    private bool OptionEnabled;

    /// <summary>
    /// These hold scratch and cached values for ReScaleButtons. textureWidth and textureHeight keep
    /// the authored pixelInset size read in Awake.
    /// </summary>
    private float newHeight;
    private float newWidth;
    private float screenHeight;
    private float textureHeight;
    private float textureWidth;
    private float textureAspectRatio;
    private float HeightRatio;
    /// <summary>
    /// This is the screen height last handled. Update rescales when Screen.height differs from it.
    /// </summary>
    private float TempHeight;

	// Use this for initialization
	void Start () {
        //Textures
        Tex2D_SmallResBtn1 = (Texture2D)Resources.Load("OptionsButtons/960x564_Default", typeof (Texture2D));
        // The suffixes 1, 2 and 3 load the Default, Hovered and Selected assets for each role.
        Tex2D_SmallResBtn2 = (Texture2D)Resources.Load("OptionsButtons/960x564_Hovered", typeof (Texture2D));
        Tex2D_SmallResBtn3 = (Texture2D)Resources.Load("OptionsButtons/960x564_Selected", typeof (Texture2D));

        Tex2D_MediumResBtn1 = (Texture2D)Resources.Load("OptionsButtons/1280x720_Default", typeof (Texture2D));
        Tex2D_MediumResBtn2 = (Texture2D)Resources.Load("OptionsButtons/1280x720_Hovered", typeof (Texture2D));
        Tex2D_MediumResBtn3 = (Texture2D)Resources.Load("OptionsButtons/1280x720_Selected", typeof (Texture2D));

        Tex2D_LargeResBtn1 = (Texture2D)Resources.Load("OptionsButtons/1366x768_Default", typeof (Texture2D));
        Tex2D_LargeResBtn2 = (Texture2D)Resources.Load("OptionsButtons/1366x768_Hovered", typeof (Texture2D));
        Tex2D_LargeResBtn3 = (Texture2D)Resources.Load("OptionsButtons/1366x768_Selected", typeof (Texture2D));

        Tex2D_FS_OnBtn1 = (Texture2D)Resources.Load("OptionsButtons/On_Default", typeof(Texture2D));
        Tex2D_FS_OnBtn2 = (Texture2D)Resources.Load("OptionsButtons/On_Hovered", typeof(Texture2D));
        Tex2D_FS_OnBtn3 = (Texture2D)Resources.Load("OptionsButtons/On_Selected", typeof(Texture2D));

        Tex2D_FS_OffBtn1 = (Texture2D)Resources.Load("OptionsButtons/Off_Default", typeof(Texture2D));
        Tex2D_FS_OffBtn2 = (Texture2D)Resources.Load("OptionsButtons/Off_Hovered", typeof(Texture2D));
        Tex2D_FS_OffBtn3 = (Texture2D)Resources.Load("OptionsButtons/Off_Selected", typeof(Texture2D));


        // Mirroring the current mode lets hover and click pick the right branch before any
        // EnableFullscreen or DisableFullscreen call.
        if (Screen.fullScreen)
        {
            FullScreenEnabled = true;
        }
        else
        {
            FullScreenEnabled = false;
        }

        CurrentScreenResolution = Screen.currentResolution;

        // Seeding the height here keeps Update from rescaling again on the first frame.
        TempHeight = Screen.height;

        ReScaleButtons();

	}

    /// <summary>
    /// Awake runs before Start, so the authored inset size and the ratios are ready when Start
    /// first calls ReScaleButtons. HeightRatio is the button height as a share of a 720-pixel-high
    /// screen.
    /// </summary>
    void Awake()
    {
        textureHeight = guiTexture.pixelInset.height;
        textureWidth = guiTexture.pixelInset.width;

        // For example, a 200x60 inset gives an aspect of about 3.33 and a HeightRatio of 60/720,
        // about 0.083.
        textureAspectRatio = textureWidth / textureHeight;
        HeightRatio = textureHeight / 720.0f;
    }

	// Update is called once per frame
	void Update () {
        if(Screen.height != TempHeight)
        {
            ReScaleButtons();
            // ReScaleButtons has just copied Screen.height into screenHeight, so this records the
            // height that was handled.
            TempHeight = screenHeight;
        }
	}

    void ReScaleButtons()
    {
        screenHeight = Screen.height;

        // Buttons are shrunk below 720 pixels high; at 720 and above they have their authored size.
        if (screenHeight < 720.0f)
        {
            // With the 200x60 example, a 540-pixel-high screen gives a height of 45 and a width of
            // 150, which keeps the authored aspect.
            newHeight = screenHeight * HeightRatio;
            newWidth = newHeight * textureAspectRatio;
            // This branch resets the inset position to 0,0; the other branch keeps the current x
            // and y.
            guiTexture.pixelInset = new Rect(0, 0, newWidth, newHeight);
        }
        else
        {
            guiTexture.pixelInset = new Rect(guiTexture.pixelInset.x, guiTexture.pixelInset.y, textureWidth, textureHeight);
        }
    }

    void GetScreenInfo()
    {
        if (FullScreenEnabled && FullScreen_ON_Btn)
        {
            guiTexture.texture = Tex2D_FS_OnBtn3;
        }

        if (!FullScreenEnabled && FullScreen_OFF_Btn)
        {
            guiTexture.texture = Tex2D_FS_OffBtn3;
        }

        if (CurrentScreenResolution.width < 1280 && SmallResBtn)
        {
            guiTexture.texture = Tex2D_SmallResBtn3;
            transform.parent.GetComponent<OptionsPage>().SetResVar(1);
        }

        if (CurrentScreenResolution.width == 1280 && MediumResBtn)
        {
            guiTexture.texture = Tex2D_MediumResBtn3;
            transform.parent.GetComponent<OptionsPage>().SetResVar(2);
        }

        if (CurrentScreenResolution.width == 1366 && LargeResBtn)
        {
            guiTexture.texture = Tex2D_LargeResBtn3;
            transform.parent.GetComponent<OptionsPage>().SetResVar(3);
        }
    }

    /// <summary>
    /// Shows the hovered texture only on buttons that are not current: resolution buttons whose Set
    /// flag is false, the On button while windowed and the Off button while fullscreen.
    /// </summary>
    void OnMouseEnter()
    {
        //Resolution Buttons
        if(SmallResBtn && !SmallResSet)
        {
            guiTexture.texture = Tex2D_SmallResBtn2;
        }

        if(MediumResBtn && !MediumResSet)
        {
            guiTexture.texture = Tex2D_MediumResBtn2;
        }

        if(LargeResBtn && !LargeResSet)
        {
            guiTexture.texture = Tex2D_LargeResBtn2;
        }

        //Full Screen Buttons
        if(FullScreen_ON_Btn && !FullScreenEnabled)
        {
            guiTexture.texture = Tex2D_FS_OnBtn2;
        }

        if(FullScreen_OFF_Btn && FullScreenEnabled)
        {
            guiTexture.texture = Tex2D_FS_OffBtn2;
        }
    }

    /// <summary>
    /// Uses the same conditions as OnMouseEnter to restore the default texture, so a current button
    /// keeps its selected look.
    /// </summary>
    void OnMouseExit()
    {
        if (SmallResBtn && !SmallResSet)
        {
            guiTexture.texture = Tex2D_SmallResBtn1;
        }

        if (MediumResBtn && !MediumResSet)
        {
            guiTexture.texture = Tex2D_MediumResBtn1;
        }

        if (LargeResBtn && !LargeResSet)
        {
            guiTexture.texture = Tex2D_LargeResBtn1;
        }

        //Full Screen Buttons
        if (FullScreen_ON_Btn && !FullScreenEnabled)
        {
            guiTexture.texture = Tex2D_FS_OnBtn1;
        }

        if (FullScreen_OFF_Btn && FullScreenEnabled)
        {
            guiTexture.texture = Tex2D_FS_OffBtn1;
        }
    }

    /// <summary>
    /// Resolution buttons apply their size on every click and pass the tracked fullscreen flag. The
    /// fullscreen buttons act only when they would change the mode. SetResVar receives 1 to 3 for
    /// the resolutions, 4 for on and 5 for off.
    /// </summary>
    void OnMouseDown()
    {
        if (SmallResBtn)
        {
            //960x564
            if (FullScreenEnabled)
            {
                Screen.SetResolution(960, 564, true);
            }
            else
            {
                Screen.SetResolution(960, 564, false);
            }
            guiTexture.texture = Tex2D_SmallResBtn3;
            transform.parent.GetComponent<OptionsPage>().SetResVar(1);
        }

        if (MediumResBtn)
        {
            //720p
            if (FullScreenEnabled)
            {
                Screen.SetResolution(1280, 720, true);
            }
            else
            {
                Screen.SetResolution(1280, 720, false);
            }
            guiTexture.texture = Tex2D_MediumResBtn3;
            transform.parent.GetComponent<OptionsPage>().SetResVar(2);
        }

        if (LargeResBtn)
        {
            //1366x768
            if (FullScreenEnabled)
            {
                Screen.SetResolution(1366, 768, true);
            }
            else
            {
                Screen.SetResolution(1366, 768, false);
            }
            guiTexture.texture = Tex2D_LargeResBtn3;
            transform.parent.GetComponent<OptionsPage>().SetResVar(3);
        }

        if (FullScreen_ON_Btn && !FullScreenEnabled)
        {
            guiTexture.texture = Tex2D_FS_OnBtn3;
            transform.parent.GetComponent<OptionsPage>().SetResVar(4);
            // FullScreenEnabled is not changed here; only Start, EnableFullscreen and
            // DisableFullscreen change it.
            Screen.fullScreen = true;
        }

        if (FullScreen_OFF_Btn && FullScreenEnabled)
        {
            guiTexture.texture = Tex2D_FS_OffBtn3;
            transform.parent.GetComponent<OptionsPage>().SetResVar(5);
            Screen.fullScreen = false;
        }
        
        // This runs on every click, including a fullscreen click whose condition did not match.
        OptionEnabled = true;
        transform.parent.GetComponent<OptionsPage>().SelectOption();
    }

    /// <summary>
    /// Restores the default texture on a clicked button that is still not recorded as current, then
    /// clears OptionEnabled so later calls skip it.
    /// </summary>
    public void CheckSelected()
    {
        if (OptionEnabled)
        {
            if (SmallResBtn & !SmallResSet)
            {
                guiTexture.texture = Tex2D_SmallResBtn1;
                OptionEnabled = false;
            }

            if (MediumResBtn && !MediumResSet)
            {
                guiTexture.texture = Tex2D_MediumResBtn1;
                OptionEnabled = false;
            }

            if (LargeResBtn && !LargeResSet)
            {
                guiTexture.texture = Tex2D_LargeResBtn1;
                OptionEnabled = false;
            }

            //Full Screen Buttons
            if (FullScreen_ON_Btn && !FullScreenEnabled)
            {
                guiTexture.texture = Tex2D_FS_OnBtn1;
                OptionEnabled = false;
            }

            if (FullScreen_OFF_Btn && FullScreenEnabled)
            {
                guiTexture.texture = Tex2D_FS_OffBtn1;
                OptionEnabled = false;

            }
        }
    }

    /// <summary>
    /// Setting one resolution flag clears the other two, so those buttons get their hover and reset
    /// behaviour back.
    /// </summary>
    public void EnableSmallRes()
    {
        SmallResSet = true;
        MediumResSet = false;
        LargeResSet = false;
    }

    public void EnableMediumRes()
    {
        SmallResSet = false;
        MediumResSet = true;
        LargeResSet = false;
    }

    public void EnableLargeRes()
    {
        SmallResSet = false;
        MediumResSet = false;
        LargeResSet = true;
    }

    /// <summary>
    /// These methods only record the mode; OnMouseDown makes the actual Screen change.
    /// </summary>
    public void EnableFullscreen()
    {
        FullScreenEnabled = true;
    }

    public void DisableFullscreen()
    {
        FullScreenEnabled = false;
    }

}
