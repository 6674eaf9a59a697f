/*
 * Plays a click sound through the MainCamera object's AudioSource each time the dialog on this
 * object raises its Click flag. A default menu click is loaded when none is assigned.
 */
using UnityEngine;

public class DialogsfxScript : MonoBehaviour
{
	public AudioClip clickClip;
	
	private GUIDialogHandler dialog;
	private AudioSource audioSrc;
	
	// Use this for initialization
	void Start()
	{
		dialog = GetComponent<GUIDialogHandler>();
		
		GameObject mainCamera = GameObject.Find("MainCamera");
		if(mainCamera != null)
		{
			audioSrc = mainCamera.GetComponent<AudioSource>();
		}
		
		if(clickClip == null)
		{
			clickClip = Resources.Load("MenuSFX/Menu_Click02") as AudioClip;
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		if(dialog != null && dialog.Click)
		{
			// Cleared first so each click plays only once.
			dialog.Click = false;
			if(audioSrc != null && clickClip != null)
			{
				audioSrc.clip = clickClip;
				audioSrc.Play();
			}
		}
	}
}
