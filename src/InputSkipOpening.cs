using UnityEngine;
using System.Collections;

public class InputSkipOpening : MonoBehaviour
{
	bool isDetect;
	public float inputDelay = 3.0f;
	
	// Use this for initialization
	void Start ()
	{
		StartCoroutine("EnableDetectInput");
	}

	// Update is called once per frame
	void Update ()
	{
		if(isDetect)
		{
			if(Input.anyKeyDown)
			{
				Application.LoadLevel("MainMenu");
			}
		}
	}

	IEnumerator EnableDetectInput()
	{
		// Input is ignored for inputDelay seconds, so early key presses cannot skip the opening.
		yield return new WaitForSeconds(inputDelay);
		isDetect = true;
	}
}
