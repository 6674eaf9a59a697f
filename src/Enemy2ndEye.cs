/*
 * Tracks life for the boss that its weak points damage through the Health setter. When health
 * reaches zero or below, it marks the boss dead, switches off Leg2ndEye on its direct children and
 * reopens every pillar found in Start.
 */
using UnityEngine;

public class Enemy2ndEye : MonoBehaviour 
{
    public int health;
	GameObject[] pillarList;
    private bool dead;
	// Use this for initialization
	void Start () 
    {
        pillarList = GameObject.FindGameObjectsWithTag("Pillar");
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    public bool Dead
    {
        get
        {
            return dead;
        }
        set
        {
            dead = value;
        }
    }

    public int Health
    {
        get
        {
            return health;
        }
        set
        {
            health = value;
            if (health <= 0)
            {
                dead = true;

                print(this.gameObject.name + " dead");
                // Only direct children are searched, and setting Activate false makes each leg
                // lift away.
                foreach (Transform child in transform)
                    if (child.GetComponent<Leg2ndEye>() != null)
                        child.GetComponent<Leg2ndEye>().Activate = false;

                if(pillarList != null)
                {
                    foreach(GameObject pillar in pillarList)
                    {
                        if (pillar != null)
                            pillar.GetComponent<Pillar2ndEye>().Open();
                    }
                }
            }
        }
    }
}
