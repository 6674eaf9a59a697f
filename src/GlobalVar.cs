using UnityEngine;

public class GlobalVar : MonoBehaviour 
{
	[Range(0.0F, 1.0F)]
	public float BGMVolume = 1f;
	[Range(0.0F, 1.0F)]
	public float SFXVolume = 1f;
	// Use this for initialization
	void Start () {
	
		// Volumes reset to full when the object starts; ButtonLogic writes the menu slider values
		// before the first level loads.
		BGMVolume = 1f;
		SFXVolume = 1f;
		
		// Kept across scene loads so the volumes reach later levels.
		DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
