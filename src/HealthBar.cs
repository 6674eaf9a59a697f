/*
 * Shows the player's health as five hearts that follow the main camera. Each frame, Update
 * compares the cached HealthNum with PlayerProperties.health. On a change, MonitorHealthStatus
 * recomputes which hearts are out, and then HealthDotFades or HealthDotReappears runs iTween fades
 * on them. The thresholds split a fixed StartHealth into fifths, and at one fifth or less the
 * heart symbol blinks until the next status check.
 */
using UnityEngine;
using System.Collections;

public class HealthBar : MonoBehaviour
{
	GameObject PlayerObject;
	GameObject Heart1;
	GameObject Heart2;
	GameObject Heart3;
	GameObject Heart4;
	GameObject Heart5;
	GameObject HealthSymbol;
	int HealthNum;
	
	/// <summary>
	/// Fixed at 10, not read from the player; integer division gives thresholds 8, 6, 4 and 2.
	/// </summary>
	int StartHealth = 10;
	int FourFifthHealth;
	int ThreeFifthHealth;
	int TwoFifthHealth;
	int OneFifthHealth;
	
	/// <summary>
	/// True means that heart should be faded out; heart 5 goes out first and heart 1 last.
	/// </summary>
	bool bHeartIsOut1 = false;
	bool bHeartIsOut2 = false;
	bool bHeartIsOut3 = false;
	bool bHeartIsOut4 = false;
	bool bHeartIsOut5 = false;
	
	Vector3 PlayerPos;
	
	bool HealthUp = false;
	bool HealthDown = false;
	
	bool AnimateBlink = false;
	
	GameObject MainCam;
	float CamXPos;
	float CamYPos;
	
	// Use this for initialization
	void Start ()
	{
		MainCam = GameObject.Find("MainCamera");
		Heart1 = GameObject.Find("Heart1");
		Heart2 = GameObject.Find("Heart2");
		Heart3 = GameObject.Find("Heart3");
		Heart4 = GameObject.Find("Heart4");
		Heart5 = GameObject.Find("Heart5");
		
		HealthSymbol = GameObject.Find("HeartShape");
		
		PlayerObject = GameObject.Find("Player");
		HealthNum = PlayerObject.GetComponent<PlayerProperties>().health;
		
		FourFifthHealth = StartHealth/5 * 4;
		ThreeFifthHealth = StartHealth/5 * 3;
		TwoFifthHealth = StartHealth/5 * 2;
		OneFifthHealth = StartHealth/5;	
		
		AnimateBlink = false;
	
		// Both requests start true, so the next Update shows the first status check.
		HealthUp = true;
		HealthDown = true;
	
		MonitorHealthStatus();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Work happens only when health changes; a steady value starts no new tweens.
		if (HealthNum > PlayerObject.GetComponent<PlayerProperties>().health)
		{
			HealthNum = PlayerObject.GetComponent<PlayerProperties>().health;
			HealthDown = true;
			MonitorHealthStatus();
		}
		
		if (HealthNum < PlayerObject.GetComponent<PlayerProperties>().health)
		{
			HealthNum = PlayerObject.GetComponent<PlayerProperties>().health;
			HealthUp = true;
			MonitorHealthStatus();
		}
		
		// Each call fades every heart marked out, including hearts that had already faded.
		if (HealthDown == true)
		{
			HealthDotFades();
		}
		
		if (HealthUp == true)
		{
			HealthDotReappears();
		}
		
		FollowCamera();
	}
	
	void FollowCamera()
	{
		CamXPos = MainCam.transform.position.x;
		CamYPos =  MainCam.transform.position.y;
		
		// Sits 8 units above the camera centre at z -5.
		transform.position = new Vector3(CamXPos, CamYPos + 8.0f, -5.0f);
	}
	
	public void FadeOutHeart(GameObject GO)
	{
		iTween.FadeTo(GO, 0, 1.0f);
		Vector3 ToPosition = new Vector3(0.0f, 0.5f, 0.0f);
		// The heart rises 0.5 units in local space while fading over one second.
		iTween.MoveTo(GO, iTween.Hash("name", "popUp", "islocal", true, "easetype", "easeOutBack", "position", ToPosition, "time", 1.0f));
	}
	
	public void FadeInHeart(GameObject GO)
	{
		Vector3 ToPosition = new Vector3(0.0f, 0.0f, 0.0f);
		iTween.MoveTo(GO, iTween.Hash("name", "restore", "islocal", true, "easetype", "easeOutBack", "position", ToPosition, "time", 0.5f));
		iTween.FadeTo(GO, 1, 1.0f);
	}

	public void MonitorHealthStatus()
	{
		// Stopping the blink first means it restarts only if health is still in the lowest band.
		StopHeartBlink();
		
		//checker to run equation
		if(HealthNum > FourFifthHealth)
		{
			//health setting
			bHeartIsOut5 = false;
			bHeartIsOut4 = false;
			bHeartIsOut3 = false;
			bHeartIsOut2 = false;
			bHeartIsOut1 = false;
		}
		// The bands are ranges such as (6, 8]; e.g. health 5 falls in (4, 6], so hearts 5 and 4
		// are out.
		if (HealthNum > ThreeFifthHealth && HealthNum <= FourFifthHealth) 
		{
			//health setting
			bHeartIsOut5 = true;
			bHeartIsOut4 = false;
			bHeartIsOut3 = false;
			bHeartIsOut2 = false;
			bHeartIsOut1 = false;
		}
		if (HealthNum > TwoFifthHealth && HealthNum <= ThreeFifthHealth) 
		{
			//health setting
			bHeartIsOut5 = true;
			bHeartIsOut4 = true;
			bHeartIsOut3 = false;
			bHeartIsOut2 = false;
			bHeartIsOut1 = false;
		}
		if (HealthNum > OneFifthHealth && HealthNum <= TwoFifthHealth) 
		{
			//health setting
			bHeartIsOut5 = true;
			bHeartIsOut4 = true;
			bHeartIsOut3 = true;
			bHeartIsOut2 = false;
			bHeartIsOut1 = false;
		}
		// For health in (0, 2], only heart 1 stays in and the symbol starts blinking.
		if (HealthNum > 0 && HealthNum <= OneFifthHealth) 
		{
			//health setting
			bHeartIsOut5 = true;
			bHeartIsOut4 = true;
			bHeartIsOut3 = true;
			bHeartIsOut2 = true;
			bHeartIsOut1 = false;
			BlinkHealthLow();
		}
		// At zero or below, all five hearts are out and no blink is started.
		if (HealthNum <= 0) 
		{
			//health setting
			bHeartIsOut5 = true;
			bHeartIsOut4 = true;
			bHeartIsOut3 = true;
			bHeartIsOut2 = true;
			bHeartIsOut1 = true;
		}
	}
	
	public void HealthDotFades()
	{
		HealthDown = false;
		if (bHeartIsOut1 == true)
		{
			FadeOutHeart(Heart1);
		}
		
		if (bHeartIsOut2 == true)
		{
			FadeOutHeart(Heart2);
		}		
		
		if (bHeartIsOut3 == true)
		{
			FadeOutHeart(Heart3);
		}
		
		if (bHeartIsOut4 == true)
		{
			FadeOutHeart(Heart4);
		}
		
		if (bHeartIsOut5 == true)
		{
			FadeOutHeart(Heart5);
		}
	}
	
	public void HealthDotReappears()
	{
		HealthUp = false;
		if (bHeartIsOut1 == false)
		{
			FadeInHeart(Heart1);
		}
		
		if (bHeartIsOut2 == false)
		{
			FadeInHeart(Heart2);
		}		
		
		if (bHeartIsOut3 == false)
		{
			FadeInHeart(Heart3);
		}
		
		if (bHeartIsOut4 == false)
		{
			FadeInHeart(Heart4);
		}
		
		if (bHeartIsOut5 == false)
		{
			FadeInHeart(Heart5);
		}
	}
	
	public void FollowPlayer()
	{
		// Places the bar at offset (0, -2, -2) from the player rather than following the camera.
		PlayerPos = PlayerObject.transform.position + new Vector3(0.0f,-2.0f,-2.0f);
		transform.position = PlayerPos;
	}
	
	public void BlinkHealthLow()
	{
		// Ping-pong fade of the heart symbol to alpha 0 and back in half-second legs, looping
		// until stopped.
		iTween.FadeTo(HealthSymbol, iTween.Hash("name", "blinkheart", "easetype", "easeInOutQuad", "alpha", 0, "time", 0.5f, "looptype", "pingpong"));
		AnimateBlink = true;
	}
	
	IEnumerator DelayTween()
	{
		yield return new WaitForSeconds(1);
		
	}
	
	public void StopHeartBlink()
	{
		if (AnimateBlink == true)
		{
			AnimateBlink = false;
			// The blink is a FadeTo on HealthSymbol.
			iTween.Stop(HealthSymbol, "FadeTo");
 			StartCoroutine(DelayTween());
			
		}
		// Always restores the symbol to full alpha over 0.1 seconds, whether or not it was
		// blinking.
		iTween.FadeTo(HealthSymbol, 1, 0.1f);
	}
}
