using UnityEngine;

/// <summary>
/// Kills the player and fades back to the save point the first time TriggerPlayer sees them.
/// </summary>
public class RestartToLastCheckpoint : MonoBehaviour {
	
	private GameObject player;
	
	private bool activated = false;
	private TriggerPlayer triggerPlayer;
	
	// Use this for initialization
	void Start () {
		triggerPlayer = GetComponent<TriggerPlayer>();
		player = GameObject.Find("Player");
	}
	
	// Update is called once per frame
	void Update () {
		if(!activated && triggerPlayer != null && triggerPlayer.detectPlayer)
		{
			if(player != null && player.GetComponent<PlayerSavePoint>() != null)
			{
				if(player.GetComponent<PlayerProperties>() != null)
				{
					// Marking dead first lets the puzzles reset their state.
					player.GetComponent<PlayerProperties>().Dead = true;
				}
				StartCoroutine(player.GetComponent<PlayerSavePoint>().FadeToSavePoint());
				// Set once so the fade is not restarted every frame.
				activated = true;				
			}
		}
	}
}
