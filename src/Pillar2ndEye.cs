/*
 * Moves a pillar by closeAmount when Close is called and by the negative amount on Open. close
 * becomes true only after the closing tween ends. While closed, a player death with the boss alive
 * reopens the pillar.
 */
using UnityEngine;

public class Pillar2ndEye : MonoBehaviour 
{
    bool close;
    GameObject player;
    public Vector3 closeAmount = Vector3.zero;
    public float closeDuration = 1;
	// Use this for initialization
	void Start () 
    {
        player = GameObject.Find("Player");
        // With isTrigger false the pillar is solid and blocks movement.
        this.collider.isTrigger = false;
    }
	
	// Update is called once per frame
	void Update () 
    {
        if(close && player != null && player.GetComponent<PlayerProperties>() != null && player.GetComponent<PlayerProperties>().Dead)
        {
            GameObject enemy = GameObject.Find("Enemy2ndEye");
            if (enemy != null && !enemy.GetComponent<Enemy2ndEye>().Dead)
            {
                Open();
                close = false;
            }
        }
	}

    public void Close()
    {
        iTween.MoveBy(this.gameObject, iTween.Hash("amount", closeAmount, "time", closeDuration, "oncomplete", "OnCloseComplete"));
    }

    public void Open()
    {
        iTween.MoveBy(this.gameObject, iTween.Hash("amount", -closeAmount, "time", closeDuration));
        close = false;
    }

    void OnCloseComplete()
    {
        this.collider.isTrigger = false;
        close = true;
    }
}
