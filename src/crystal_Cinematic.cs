/*
 * Lets other code fade this object in or out, hide it at once, or send it to a fixed point.
 */
using UnityEngine;

public class crystal_Cinematic : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void setAppear()
	{
		iTween.FadeTo(gameObject, 1f, 0.5f);
	}
	
	public void setAttack()
	{
		// Starts after a 0.2 second delay and takes one second.
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(-253.2f, -16f, 0f), "time", 1f, "delay", 0.2f));
	}
	
	public void setDisappear()
	{
		iTween.FadeTo(gameObject, 0f, 0.5f);
	}
	
	public void setDisappearImmediately()
	{
		iTween.FadeTo(gameObject, 0f, 0f);
	}
}
