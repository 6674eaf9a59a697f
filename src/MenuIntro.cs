/*
 * Runs the main menu intro. The logo circles, word and vignette scale down from enlarged sizes,
 * and the button group starts invisible. After IntroDuration the buttons slide in. OptionsPage and
 * CreditsPage also call RevealButtons and HideButtons when their screens close or open.
 */
using UnityEngine;

public class MenuIntro : MonoBehaviour {
	private float IntroTimer;
	
	private GameObject CircleBig;
	private GameObject CircleSmall;
	private GameObject WordIris;
	private GameObject Vignette;
	
	private GameObject buttons;
	
	public float IntroDuration = 2f;
	
	private bool TimerSwitch = true;
	private bool bShowBtns;
	
	// Use this for initialization
	void Start () {
		buttons = GameObject.Find("Buttons");
		iTween.FadeTo(buttons, 0f, 0.1f);
		
		CircleBig = GameObject.Find("CircleBig");
		CircleSmall = GameObject.Find("CircleSmall");
		WordIris = GameObject.Find("IrisWord");
		
		Vignette = GameObject.Find("Moving");
		
		Vector3 InitVectorVigette = new Vector3(32f, 19f, 1f);
		Vector3 InitVector = new Vector3(16f, 16f, 1f);
		
		iTween.ScaleFrom(CircleBig, InitVector, 4f);
		iTween.ScaleFrom(CircleSmall, InitVector, 3f);
		iTween.ScaleFrom(WordIris, InitVector, 3f);
		
		iTween.ScaleFrom(Vignette, InitVectorVigette, 3f);
		
	}

	// Update is called once per frame
	void Update () 
	{
		IntroTimer += Time.deltaTime;
		
		// TimerSwitch makes the reveal happen only once; IntroTimer keeps counting afterwards but
		// is no longer read.
		if(TimerSwitch == true && IntroTimer > IntroDuration)
		{
			bShowBtns = true;
			TimerSwitch = false;
		}
		
		if(bShowBtns == true)
		{
			bShowBtns = false;
			RevealButtons();
		}
	}
	
	public void RevealButtons()
	{
		Vector3 EndPos = new Vector3(-0.03f, -0.03f, 0);
		iTween.MoveTo(buttons, EndPos, 2f);
		// The buttons fade to half opacity, not full, whenever they are revealed.
		iTween.FadeTo(buttons, 0.5f, 2f);
	}
	
	public void HideButtons()
	{
		Vector3 EndPos = new Vector3(-0.03f, -1f, 0);
		iTween.MoveTo(buttons, EndPos, 2f);
		iTween.FadeTo(buttons, 0f, 1f);
	}
}
