/*
 * Fades a scene object named blackscreen to transparent at start. On the first key press it fades
 * that object back to opaque and, after fadeDuration seconds, loads levelToGo.
 */
using UnityEngine;
using System.Collections;

public class FadeINOUT : MonoBehaviour
{
	GameObject blackscreen;
	bool activated;
	public string levelToGo = string.Empty;
	public float fadeDuration = 1.0f;
	
	void Start()
	{
		 blackscreen = GameObject.Find ("blackscreen");
		iTween.FadeTo(blackscreen,0,1);		
	}
	
	void Update ()
	{
		if(Input.anyKeyDown && !activated)
		{
			// Set before the coroutine starts, so later key presses can't start it again.
			activated = true;
			StartCoroutine("FadeToNextLevel");
		}
	}

	IEnumerator FadeToNextLevel()
	{
		iTween.FadeTo(blackscreen,1,fadeDuration);
		yield return new WaitForSeconds(fadeDuration);
		gotoLevel();
	}
	
	void gotoLevel()
	{
		Application.LoadLevel(levelToGo);
	}
}
