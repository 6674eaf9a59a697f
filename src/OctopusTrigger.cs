/*
 * A trigger volume that starts the octopus puzzle when the player enters it. It closes every
 * pillar tagged "Pillar", activates the puzzle (which restarts its count) and plays the close
 * sound. It then turns off its own collider so it fires once. If the player dies while the puzzle
 * is unsolved, it re-arms by turning the collider back on, so entering again after respawn
 * restarts the puzzle.
 */
using UnityEngine;

public class OctopusTrigger : MonoBehaviour
{
	private bool activate = false;
	private GameObject player;

	private GameObject octopusPuzzle;
	
	// Use this for initialization
	void Start()
	{
		player = GameObject.Find("Player");
		octopusPuzzle = GameObject.Find("OctopusPuzzle");
	}

	// Update is called once per frame
	void Update()
	{
		// activate limits the re-arming to once per death, not once per dead frame.
		if(player != null && player.GetComponent<PlayerProperties>().Dead && activate)
		{
			GameObject puzzle = GameObject.Find("OctopusPuzzle");
			if(puzzle!= null && !puzzle.GetComponent<OctopusPuzzle>().Solve)
			{
				activate = false;
				collider.enabled = true;
			}
		}
	}

	void OnTriggerEnter (Collider other)
	{
		if(other.CompareTag("Player"))
		{
			if(!activate)
			{
				activate = true;
				
				// activate pillars
				GameObject[] pillar = GameObject.FindGameObjectsWithTag("Pillar");
				foreach(GameObject p in pillar)
				{
					p.GetComponent<OctopusPillar>().Activate(true);
				}
				
				GameObject puzzle = GameObject.Find("OctopusPuzzle");
				puzzle.GetComponent<OctopusPuzzle>().Activate = true;
				
				collider.enabled = false;
				
				if ((puzzle != null) && (puzzle.GetComponent<SoundOctopusPuzzle>() != null)){
						puzzle.GetComponent<SoundOctopusPuzzle>().PlaySfxClose();
				}
			}
			
		}
	}

}
