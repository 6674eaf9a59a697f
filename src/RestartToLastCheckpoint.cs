using UnityEngine;

/// <summary>
/// Kills the player and fades back to the save point each time TriggerPlayer sees them.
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
				// Set until the player is back, so the fade is not restarted every frame while it runs.
				activated = true;				
			}
		}
		else if(activated && !player.GetComponent<PlayerProperties>().Dead)
		{
			// Back at the save point: the next fall is seen afresh.
			activated = false;
			triggerPlayer.detectPlayer = false;
		}
	}
}
