/*
 * Holds a bee in place until the flower's Activate flag turns on, then enables its SB_Arrival
 * steering. If the player dies, LateUpdate puts the bee back at its start point and disarms it, so
 * the flower can start it again.
 */
using UnityEngine;

public class EnemyBee : MonoBehaviour 
{
    Vector3 initPos = Vector3.zero;
    public GameObject flower;
    bool activate;
    SB_Arrival arrive;
    GameObject player;
	// Use this for initialization
	void Start () 
    {
        if (flower == null)
        {
            flower = GameObject.Find("Flower");
        }
        arrive = this.GetComponent<SB_Arrival>();
        player = GameObject.Find("Player");

        //To reset the position when player dies
        initPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () 
    {
        // The activate flag stays set until LateUpdate clears it, so this block runs only once per
        // life.
        if (!activate && flower != null && flower.GetComponent<Flower>().Activate)
        {
            activate = true;
            if (arrive != null)
            {
                arrive.activate = true;
            }

        }
	}

    void LateUpdate()
    {
        if (activate)
        {
            if (player != null && player.GetComponent<PlayerProperties>().Dead)
            {
                transform.position = initPos;
                if (arrive != null)
                {
                    arrive.activate = false;
                    rigidbody.velocity = Vector3.zero;
                }
                activate = false;
            }
        }
    }
}
