/*
 * Plays the intro logo sequence on a fixed iTween timeline set up in Start. The black screen
 * fades, and the first logo is moved far off screen at 3 seconds. The circle spins 200 degrees
 * over 20 seconds, and the team logo moves away at 6 seconds, asking for goToMenu, which loads
 * scene 1, when that move completes.
 */
using UnityEngine;

public class LevelTransition : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		GameObject digipen = GameObject.Find("digipenLogo");
		GameObject black = GameObject.Find("blackscreen");
		GameObject circle = GameObject.Find("teamLogo_circle");
		GameObject logo = GameObject.Find("teamLogo");
		
		
		Vector3 moveAway = new Vector3(1000f,1000f,1000f);
		
		Vector3 rotateBy = new Vector3(0f, 0f, 200f);
		
		
		iTween.FadeTo(black,0,1.0f);
		iTween.FadeFrom(black, iTween.Hash("alpha",1.5,"time",1.0f,"delay",2));
		
		iTween.MoveTo(digipen, iTween.Hash("position", moveAway, "delay", 3));
		iTween.FadeTo(black, iTween.Hash("alpha", 0 ,"time",1.5f,"delay", 3));
		iTween.FadeFrom(black, iTween.Hash("alpha",1,"time",1.5f,"delay",5));
		
		iTween.RotateAdd(circle, iTween.Hash("amount", rotateBy, "time", 20));
		iTween.MoveTo(logo, iTween.Hash("position", moveAway, "delay", 6, "oncomplete", "goToMenu"));
		
	}
	
	void goToMenu(){
		Application.LoadLevel(1);	
	}
	
	// Update is called once per frame
	void Update () {
		 
		
		
	}
}
