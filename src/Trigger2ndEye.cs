/*
 * Starts the arena when the player enters this trigger: every tagged pillar closes and every
 * tagged leg activates, once. If the player dies while the boss lives, activate clears, so the
 * next entry starts it again.
 */
using UnityEngine;

public class Trigger2ndEye : MonoBehaviour 
{
    bool activate;
    GameObject[] pillarList;
    GameObject[] legList;
    GameObject player;
	// Use this for initialization
	void Start () 
    {
        // Both lists are gathered once, and each entry must carry the matching component.
        pillarList = GameObject.FindGameObjectsWithTag("Pillar");
        legList = GameObject.FindGameObjectsWithTag("Leg");
        player = GameObject.Find("Player");
	}
	
	// Update is called once per frame
	void Update () 
    {
	    if(activate && player != null && player.GetComponent<PlayerProperties>() != null && player.GetComponent<PlayerProperties>().Dead)
        {
            GameObject enemy = GameObject.Find("Enemy2ndEye");
            if (enemy != null && !enemy.GetComponent<Enemy2ndEye>().Dead)
            {
                activate = false;
            }
        }
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && !activate)
        {
            activate = true;
            foreach (GameObject pillar in pillarList)
                pillar.GetComponent<Pillar2ndEye>().Close();
            foreach (GameObject leg in legList)
                leg.GetComponent<Leg2ndEye>().Activate = true;
        }
    }
}
