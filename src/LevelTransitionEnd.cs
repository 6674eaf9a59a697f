using UnityEngine;

public class LevelTransitionEnd : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GameObject black = GameObject.Find ("blackscreen");
		
		
		Vector3 moveAway = new Vector3(1000f,1000f,1000f);
		
		Vector3 rotateBy = new Vector3(0f, 0f, 200f);
		
	}
	
	/// <summary>
	/// Loads scene index 1 when called by name.
	/// </summary>
	void goToMenu(){
		Application.LoadLevel(1);	
	}
	
	// Update is called once per frame
	void Update () {
		 
		
		
	}
}
