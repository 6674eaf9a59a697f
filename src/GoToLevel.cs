using UnityEngine;

public class GoToLevel : MonoBehaviour
{
	public string levelToGo = string.Empty;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// This loads on any key in the first frame, with no guard, so a held key can trigger it as
		// soon as the scene starts.
		if(Input.anyKeyDown)
		{
			Application.LoadLevel(levelToGo);
		}
	}
}
