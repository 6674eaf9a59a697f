/*
 * Drives a quit-confirmation splash. Start finds the Yes and No buttons and the MenuIntro group by
 * name; outside the pause menu it also finds the darkening backdrop and puts everything into its
 * hidden state. SplashConfirmation and HideConfirmation animate between the hidden and shown
 * states with iTween. The pause-menu pair only slides the object between x 0 and x -1.
 */
using UnityEngine;

public class QuitSplash : MonoBehaviour {

    public bool ForPauseMenu;

    private GameObject YesBtn;
    private GameObject NoBtn;

    private GameObject MenuGameObj;
    private GameObject SplashGroup;

    void Start()
    {
        YesBtn = GameObject.Find("YesButton");
        NoBtn = GameObject.Find("NoButton");
        SplashGroup = GameObject.Find("Move");

        // In pause-menu use no backdrop is looked up and ResetText does not run, so the object
        // keeps its scene placement and scale.
        if (!ForPauseMenu)
        {
            MenuGameObj = GameObject.Find("DarkenBG");
            ResetText();
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ConfirmQuitInPause()
    {       
        transform.position = new Vector3(0, 0, 0);
    }

    public void HideConfirmInPause()
    {
        transform.position = new Vector3(-1, 0, 0);
    }

    public void SplashConfirmation()
    {
        SplashGroup.GetComponent<MenuIntro>().HideButtons();
        Vector3 MenuPosition = new Vector3(0, 0, -1);
        MenuGameObj.transform.position = MenuPosition;
        iTween.FadeTo(MenuGameObj, 1, 1);


        Vector3 position = new Vector3(0, 0, -2);
        transform.position = position;
        Vector3 textScale = new Vector3(5, 0.3f, 1);
        // The buttons' fades below start after a 2-second delay, the same as this scale-in time,
        // so they appear only once the splash has finished growing.
        iTween.ScaleTo(this.gameObject, iTween.Hash("easetype", "easeOutBack", "scale", textScale, "time", 2.00f));

        iTween.FadeTo(YesBtn, iTween.Hash("delay", 2.00f, "easetype", "linear", "alpha", 0.50f, "time", 1.00f));
        iTween.FadeTo(NoBtn, iTween.Hash("delay", 2.00f, "easetype", "linear", "alpha", 0.50f, "time", 1.00f));
        
    }

    public void HideConfirmation()
    {
        SplashGroup.GetComponent<MenuIntro>().RevealButtons();
        Vector3 HiddenPos = new Vector3(12, -4, -2);
        Vector3 HiddenScaleText = new Vector3(1, 0.125f, 1);      

        iTween.FadeTo(YesBtn, 0, 0.50f);
        iTween.FadeTo(NoBtn, 0, 0.50f);
        iTween.FadeTo(MenuGameObj, iTween.Hash("delay", 0.50f, "easetype", "linear", "alpha", 0.0f, "time", 1.00f));

        iTween.ScaleTo(this.gameObject, iTween.Hash("delay", 0.50f, "easetype", "linear", "scale", HiddenScaleText, "time", 1.00f));
        // A time of 0 makes the move instant. The 1.5-second delay is the 0.5-second wait plus the
        // 1-second shrink, so the splash jumps off-screen only after it has shrunk.
        iTween.MoveTo(this.gameObject, iTween.Hash("delay", 1.50f, "position", HiddenPos, "time", 0.00f));
    }

    void ResetText()
    {
        Vector3 HiddenPosBG = new Vector3(16, -9, -1);
        Vector3 HiddenScaleText = new Vector3(1, 0.125f, 1);
        transform.localScale = HiddenScaleText;

        Vector3 HiddenPos = new Vector3(12, -4, -2);
        transform.position = HiddenPos;


        iTween.FadeTo(YesBtn, 0, 0.10f);
        iTween.FadeTo(NoBtn, 0, 0.10f);

        if(MenuGameObj)
        {
            MenuGameObj.transform.position = HiddenPosBG;
            iTween.FadeTo(MenuGameObj, 0, 0.10f);
        }

       
    }
}
