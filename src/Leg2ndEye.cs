/*
 * Moves a crushing leg through a repeating list of steps, each lasting interval seconds. TOTARGET
 * drives it vertically toward its start plus downOffset, and TOINIT drives it back. Activate
 * restarts the list from step zero, while deactivating lifts the leg 40 units. A player death
 * while the boss lives stops the leg and tweens it home. Touching the player while moving down
 * kills them.
 */
using UnityEngine;
using System.Collections;

public class Leg2ndEye : MonoBehaviour 
{
    public enum sequenceType { TOTARGET, TOINIT };
    public int curSequence = 0;
    public sequenceType[] sequence;

    bool activate;
    Vector3 targetPos = Vector3.zero;
    Vector3 initPos = Vector3.zero;
    public Vector3 downOffset = Vector3.zero;
    /// <summary>
    /// This lift is applied when Activate is set false, as happens when the boss dies.
    /// </summary>
    Vector3 offset = new Vector3(0, 40, 0);
    public float interval = 1;                //Wait time
    float timer;                              //Wait time

    sequenceType seq;
    GameObject player;
    /// <summary>
    /// Within this distance the leg counts as arrived and its velocity is zeroed.
    /// </summary>
    float reachOffset = 0.05f;

    public float toTargetSpeed = 1;
    public float toInitSpeed = 1;
	// Use this for initialization
	void Start () 
    {
        targetPos = transform.position + downOffset;
        initPos = transform.position;

        player = GameObject.Find("Player");
	}

    public bool Activate
    {
        get
        {
            return activate;
        }
        set
        {
            activate = value;
            curSequence = 0;
            timer = 0;
            // sequence must hold at least one entry, or reading step zero throws.
            seq = sequence[curSequence];
            
            StopCoroutine("Move");
            rigidbody.velocity = Vector3.zero;
            if (activate)
                StartCoroutine("Move");
            else
                iTween.MoveBy(this.gameObject, offset, 1f);
        }
    }
	
	// Update is called once per frame
	void Update () 
    {
        if (activate && player != null && player.GetComponent<PlayerProperties>() != null && player.GetComponent<PlayerProperties>().Dead)
        {
            GameObject enemy = GameObject.Find("Enemy2ndEye");
            if (enemy != null && !enemy.GetComponent<Enemy2ndEye>().Dead)
            {
                StopCoroutine("Move");
                rigidbody.velocity = Vector3.zero;
                curSequence = 0;
                timer = 0;
                activate = false;
                Reset();
            }
        }
	}

    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Bullet"))
        {
            other.GetComponent<Bullet>().DestroyBullet(0.5f);
        }

        if(other.CompareTag("Player"))
        {
            // Only a descending leg kills, so the player can pass under it while it rises.
            if(this.rigidbody.velocity.y < 0)
                other.GetComponent<PlayerProperties>().Die();
        }
    }

    IEnumerator Move()
    {
        while (timer < interval)
        {
            if(seq == sequenceType.TOTARGET)
            {
                targetPos = initPos + downOffset;
                
                // Velocity is purely vertical, with its sign taken from downOffset.y: a negative
                // value moves down, and anything else moves up.
                if (Vector3.Distance(targetPos, transform.position) > reachOffset)
                {
                    if (targetPos.y < initPos.y)
                        rigidbody.velocity = Vector3.down * toTargetSpeed;
                    else
                        rigidbody.velocity = Vector3.up * toTargetSpeed;
                }
                else
                    rigidbody.velocity = Vector3.zero;
            }
            else
            {
                if (Vector3.Distance(initPos, transform.position) > reachOffset)
                {
                    // The return uses the opposite direction, again chosen by downOffset.y.
                    if (targetPos.y < initPos.y)
                        rigidbody.velocity = Vector3.up * toInitSpeed;
                    else
                        rigidbody.velocity = Vector3.down * toInitSpeed;
                }
                else
                    rigidbody.velocity = Vector3.zero;
            }
            // A step ends on time, not on arrival, so an interval of 1 gives about 60 frames per
            // step at 60 frames per second.
            timer += Time.deltaTime;

            yield return null;
        }

        curSequence++;
        // After the last step it wraps to zero, so the sequence TOTARGET, TOINIT cycles down and
        // up for as long as the leg is active.
        if (curSequence > sequence.Length - 1)
            curSequence = 0;
        seq = sequence[curSequence];

        timer = 0;
        StopCoroutine("Move");
        StartCoroutine("Move");
    }

    void Reset()
    {
        iTween.MoveTo(this.gameObject, initPos, 1f);
    }
}
