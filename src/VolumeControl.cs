using UnityEngine;

/// <summary>
/// Slider shared by music and effects: ControlSFX makes this instance drive effects, and
/// MusicVolume then holds the effects level.
/// </summary>
public class VolumeControl : MonoBehaviour {

    //Muisc Volume - Use this to connect to Music Volume slider
    [HideInInspector]
    public float MusicVolume = 1;

    //SFX Volume - Use this to connect to SFX Volume slider
    private float SFXVolume = 1;
    private float TempMusicVol;
    private float TempSFXVol;

    //This value should be 1/2 of the width of For Main Menu x If OptionBox.Length 150 = (OptionBoxWidth / OptionBoxLength) * 150
    public float OffsetX = 125.0f;

    //This value should be the same as the height of For Main Menu x If OptionBox.Height 65 = (OptionBoxWidth / OptionBoxHeight) * 65
    public float OffsetY = 100.0f;
   
    private GameObject MainCam;

    //GUIStyle that will be applied to the sliders
    private GUIStyle CustomSlider;
    private GUIStyle CustomThumb;

    //Variables to hold the slider bg and thumb textures
    private Texture2D Tex2D_SliderBG;
    private Texture2D Tex2D_Thumb;
    private Texture2D Tex2D_ThumbHover;

    //A color which will be used along with the GUI. The GUI will have color changed accordingly
    private Color GUIColor;

    private GameObject GlobalObject;

    //Variable to enable GUIStyle (sliders) to be drawn onscreen
    //Connect this variable to object that controls which screen the sliders appears on [Assets/Scripts/F_OptionsButtons/OptionsPage]
    private bool ShowGUI;

    public bool ForPauseMenu;

    private float newHeight;
    private float newWidth;
    private float newOffsetX;
    private float newOffsetY;
    private float screenHeight;
    private float sliderHeight;
    private float sliderWidth;
    private float textureAspectRatio;
    private float HeightRatio;
    private float OffsetHeightRatio;
    private float OffsetRatio;
    private float TempHeight;
    public bool ControlSFX;

    private GameObject globalSetting;
    private GameObject globalBgm;

    // Create the globally persisted GlobalSettings object to hold configuration settings between scenes.
	void Start () 
    {
        // Reuses GlobalSettings if a previous scene left it; otherwise creates it from Resources
        // under that exact name so later Find calls locate it.
        GlobalObject = GameObject.Find("GlobalSettings");
        if (GlobalObject == null)
        {
            globalSetting = Resources.Load("GlobalSettings") as GameObject;
            GlobalObject = Instantiate(globalSetting, Vector3.zero, Quaternion.identity) as GameObject;
            if (GlobalObject != null)
            {
                GlobalObject.name = "GlobalSettings";
            }
        }

        // BGM Handler and Player
        globalBgm = GameObject.Find("GlobalBgmPlayer");

        //Slider GUIStyle Textures
        Tex2D_SliderBG = (Texture2D)Resources.Load("OptionsButtons/SliderBar", typeof (Texture2D));
        Tex2D_Thumb = (Texture2D)Resources.Load("OptionsButtons/SliderThumb_Default", typeof(Texture2D));
        Tex2D_ThumbHover = (Texture2D)Resources.Load("OptionsButtons/SliderThumb_Hover", typeof(Texture2D));
		
        if(ForPauseMenu)
        {
            MainCam = GameObject.Find("MainCamera");
        }
        else
        {
            MainCam = GameObject.Find("Camera");
        }

        if (GlobalObject)
        {
            if (ControlSFX)
            {
                // Stored volumes are applied only in scenes with build index above 1; the first
                // two scenes keep the default of 1.
                if (Application.loadedLevel > 1)
                {
                    MusicVolume = GlobalObject.GetComponent<GlobalVar>().SFXVolume;
                    // Effects volume is applied through the global AudioListener, which scales all
                    // audio.
                    AudioListener.volume = MusicVolume;
                }
            }
            else
            {
                if (Application.loadedLevel > 1)
                {
                    MusicVolume = GlobalObject.GetComponent<GlobalVar>().BGMVolume;
                    GameObject bgmObject = GameObject.Find("GlobalBgmPlayer");
                    if (bgmObject != null && bgmObject.GetComponent<GlobalBgmPlayer>() != null)
                    {
                        bgmObject.GetComponent<GlobalBgmPlayer>().SetBgmVolume(MusicVolume);
                    }
                }
            }		
        }

        //define GUIStyle
        CustomSlider = new GUIStyle();
        CustomThumb = new GUIStyle();

        //Set GUIStyle texture accordingly
            //Set background of slider to SliderBarGUIStyle
        CustomSlider.normal.background = Tex2D_SliderBG;

            //Make CustomThumb to SliderThumbGUIStyle
        CustomThumb.normal.background = Tex2D_Thumb;
        CustomThumb.hover.background = Tex2D_ThumbHover;

            //Set the size for CustomThumb
        CustomThumb.fixedWidth = 40;
        CustomThumb.fixedHeight = 40;

            //New color variable will be used to change the color of the GUI
        GUIColor = new Color(1, 0, 0);

        TempHeight = Screen.height;
        ReScaleButtons();
	}

    /// <summary>
    /// Sizes are set in Awake so the ratios exist before Start calls ReScaleButtons.
    /// </summary>
    void Awake()
    {
        sliderHeight = 25.0f;
        sliderWidth = 300.0f;

        textureAspectRatio = sliderWidth / sliderHeight;
        // Example with the defaults: 125 / 100 gives 1.25, and 100 / 720 gives OffsetY 75 on a 540
        // pixel screen, OffsetX 93.75.
        OffsetRatio = OffsetX / OffsetY;

        HeightRatio = sliderHeight / 720.0f;
        OffsetHeightRatio = OffsetY / 720.0f;
    }

	void Update () 
    {        
	}

    void OnGUI()
    {
        GUI.color = GUIColor;

        //Show GUI for both In game pause menu and the options menu
        if (ShowGUI)
        {
            // The slider is centred with the offsets and always ranges from 0 to 1.
            TempMusicVol = GUI.HorizontalSlider(new Rect((Screen.width / 2) - OffsetX, (Screen.height / 2) - OffsetY, sliderWidth, sliderHeight), MusicVolume, 0.0f, 1.0f, CustomSlider, CustomThumb);
            // Volume targets are only updated when the slider value actually moved.
            if (TempMusicVol != MusicVolume)
            {
                MusicVolume = TempMusicVol;

                if (ControlSFX)
                {
                    if (GlobalObject != null && GlobalObject.GetComponent<GlobalVar>() != null)
                    {
                        GlobalObject.GetComponent<GlobalVar>().SFXVolume = MusicVolume;
                    }
                    // In the levels the listener follows at once, as Start sets it there.
                    if (Application.loadedLevel > 1)
                    {
                        AudioListener.volume = MusicVolume;
                    }
                }
                else if (ForPauseMenu)
                {
                    if (MainCam != null && MainCam.GetComponent<MainCamAudioSrc>() != null)
                    {
                        MainCam.GetComponent<MainCamAudioSrc>().MusicVolCtrl(MusicVolume);
                    }

                    if (GlobalObject != null && GlobalObject.GetComponent<GlobalVar>() != null)
                    {
                        GlobalObject.GetComponent<GlobalVar>().BGMVolume = MusicVolume;
                    }
                    if (globalBgm != null && globalBgm.GetComponent<GlobalBgmPlayer>() != null)
                    {
                        globalBgm.GetComponent<GlobalBgmPlayer>().SetBgmVolume(MusicVolume);
                    }
                }
                else
                {
                    // The main menu path assumes Camera has an AudioSource; there is no null check
                    // here.
                    MainCam.GetComponent<AudioSource>().volume = MusicVolume;                    
                }

                
                ChangeColor();
            }
            if (TempSFXVol != SFXVolume)
            {
                SFXVolume = TempSFXVol;
            }
        }

        if(Screen.height != TempHeight)
        {
            ReScaleButtons();
            TempHeight = screenHeight;
        }
        
    }

    void ReScaleButtons()
    {
        screenHeight = Screen.height;

        // Below 720 pixels high the slider and its offsets scale down together; the new values
        // replace OffsetX and OffsetY. At 720 and above they have their authored sizes.
        if (screenHeight < 720.0f)
        {
            newHeight = screenHeight * HeightRatio;
            newWidth = newHeight * textureAspectRatio;

            newOffsetY = screenHeight * OffsetHeightRatio;
            newOffsetX = newOffsetY * OffsetRatio;

            OffsetX = newOffsetX;
            OffsetY = newOffsetY;

            sliderHeight = newHeight;
            sliderWidth = newWidth;
        }
        else
        {
            OffsetY = 720.0f * OffsetHeightRatio;
            OffsetX = OffsetY * OffsetRatio;
            sliderHeight = 720.0f * HeightRatio;
            sliderWidth = sliderHeight * textureAspectRatio;
        }
    }

    public void DrawSliderGUI()
    {
        ShowGUI = true;
    }

    public void HideSliderGUI()
    {
        ShowGUI = false;
    }

    /// <summary>
    /// Below 0.5 blue falls from 1 at volume 0 to 0 at 0.5; above it green is set from 1 at 0.5 to
    /// 0 at 1. Starting from red, colours shift with volume.
    /// </summary>
    private void ChangeColor()
    {
        //0.5 - 1.0
        if (MusicVolume >= 0 && MusicVolume < 0.50d)
        {
            GUIColor.b = (0.5f - MusicVolume) / 0.50f;
        }
        if (MusicVolume >= 0.50d && MusicVolume <= 1)
        {
            GUIColor.g = (1.0f - MusicVolume) / 0.50f;
        }
    }

}
