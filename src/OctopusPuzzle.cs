/*
 * Checks that child OctopusLeg objects are shot in id order 1..solutionId while the puzzle is
 * active. CheckId advances curId on each correct id, and the puzzle is solved once curId passes
 * solutionId. Solving opens every object tagged "Pillar" and plays the solve sound. A wrong id, or
 * the player's death before the puzzle is solved, resets all legs and restarts the count at 1.
 */
using UnityEngine;

public class OctopusPuzzle : MonoBehaviour
{
	/// <summary>
	/// Length of the sequence. With 4, ids 1, 2, 3, 4 must be hit in turn; the fourth hit makes
	/// curId 5, which is greater than 4, so the puzzle is solved.
	/// </summary>
	public int solutionId = 4;

	private int curId = 1;
	private bool solve = false;
	private bool activate = false;
	
	private GameObject player;
	
	private GameObject OctopusTrigger;

	/// <summary>
	/// Write-only. Setting it to true also restarts the count at 1.
	/// </summary>
	public bool Activate
	{
		set
		{
			activate = value;
			if(activate)
			{
				curId = 1;
			}
		}
	}
	
	public bool Solve
	{
		get
		{
			return solve;
		}
	}
	
	// Use this for initialization
	void Start()
	{
		player = GameObject.Find("Player");
	}

	// Update is called once per frame
	void Update()
	{
		if(player != null)
		{
			if(player.GetComponent<PlayerProperties>().Dead)
			{
				// Once the puzzle is solved, a death no longer deactivates it or resets the legs.
				if(!solve)
				{
					activate = false;
					foreach (Transform child in transform)
					{
						// Every direct child must carry an OctopusLeg, or GetComponent returns
						// null here.
						child.GetComponent<OctopusLeg>().Reset();
					}
					
					curId = 1;
				}
			}
		}
	}

	public bool CheckId(int id)
	{
		if(activate)
		{
			if(id == curId)
			{
				// correct
				curId++;
				// solve is never set back to false in this class.
				if(curId > solutionId)
				{
					// completed
					solve = true;
					
					// remove pillar
					GameObject[] pillar = GameObject.FindGameObjectsWithTag("Pillar");
					foreach(GameObject p in pillar)
					{
						p.GetComponent<OctopusPillar>().Activate(false);
					}
					
					if(GetComponent<SoundOctopusPuzzle>() != null){
						GetComponent<SoundOctopusPuzzle>().PlaySfxSolve();
					}
				}
				return true;
			}
			else
			{
				// wrong
				foreach (Transform child in transform)
				{
					// Reset moves back only the legs already hit correctly, so progress is visibly
					// undone.
					child.GetComponent<OctopusLeg>().Reset();
				}
				
				curId = 1;
				return false;
			}
		}
		else
		{
			return false;
		}
	}
}
