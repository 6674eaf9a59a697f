/*
 * Loads scenes from keyboard shortcuts while either Shift is held: the digit keys, minus and F1
 * each load a named scene, and F9 reloads the current one.
 */
using UnityEngine;

public class CheatCodes : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// GetKeyUp is true only on the frame a key is released, so each press loads once; the
		// else-if chain means only the first matching key in this order counts.
		if ((Input.GetKey(KeyCode.RightShift) || Input.GetKey(KeyCode.LeftShift))) {
			if (Input.GetKeyUp (KeyCode.Alpha1)) {
				Application.LoadLevel ("Alpha_Level1");
			}
			else if (Input.GetKeyUp (KeyCode.Alpha2)) {
				Application.LoadLevel ("Alpha_Level2");				
			}
			else if (Input.GetKeyUp (KeyCode.Alpha3)) {
				Application.LoadLevel ("Alpha_Level3");				
			}
			else if (Input.GetKeyUp (KeyCode.Alpha4)) {
				// Digit order does not follow scene-name order here: Alpha4 loads Alpha_Level5 and
				// Alpha7 loads Alpha_Level9, so check each branch before changing one.
				Application.LoadLevel ("Alpha_Level5");				
			}
			else if (Input.GetKeyUp (KeyCode.Alpha5)) {
				Application.LoadLevel ("Alpha_Level8");				
			}
			else if (Input.GetKeyUp (KeyCode.Alpha6)) {
				Application.LoadLevel ("Alpha_Level11");				
			}
			else if (Input.GetKeyUp (KeyCode.Alpha7)) {
				Application.LoadLevel ("Alpha_Level9");				
			}
			else if (Input.GetKeyUp (KeyCode.Alpha8)) {
				Application.LoadLevel ("Alpha_Level12");				
			}
			else if (Input.GetKeyUp (KeyCode.Alpha9)) {
				Application.LoadLevel ("Alpha_Level10");				
			}
			else if (Input.GetKeyUp (KeyCode.Alpha0)) {
				Application.LoadLevel ("Alpha_Level13");				
			}
			else if (Input.GetKeyUp (KeyCode.Minus)) {
				Application.LoadLevel ("ending");				
			}
			else if (Input.GetKeyUp (KeyCode.F9)) {
				// loadedLevel is the build index of the current scene, so this restarts it.
				Application.LoadLevel (Application.loadedLevel);
			}
			else if(Input.GetKeyUp(KeyCode.F1)) {  //loading the start menu
				Application.LoadLevel("MainMenu");
			}
		}
	}
}
