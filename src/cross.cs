/*
 * Pulses this object's alpha between 0.4 and 1 without end once startFadeInOut is called.
 */
using UnityEngine;

public class cross : MonoBehaviour
{
	// Use this for initialization
	void Start ()
		{
			
		}
		public void startFadeInOut()
		{
		
		iTween.FadeTo (gameObject, iTween.Hash ("alpha", 0.4f, "time", 1.0f, "onComplete", "fadeIn"));
		}
		
		/// <summary>
		/// iTween calls this by name on completion, and it and fadeOut keep handing off to each
		/// other.
		/// </summary>
		void fadeIn()
		{
			iTween.FadeTo(gameObject, iTween.Hash("alpha", 1.0f, "time", 1.0f, "onComplete", "fadeOut"));
		}
		void fadeOut()
		{
		
		iTween.FadeTo(gameObject, iTween.Hash("alpha", 0.4f, "time", 1.0f, "onComplete", "fadeIn"));
		}
	
	// Update is called once per frame
	void Update ()
	{

	}
}
