/*
 * Removes an enemy projectile. Hitting ground fades it over deathDuration, and hitting a player
 * bullet stops it and fades it through DestroyBullet. SetDeath only schedules removal.
 */
using UnityEngine;

public class EnemyBullet : MonoBehaviour
{
    public float deathDuration = 1f;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Ground"))
        {
            iTween.FadeTo(this.gameObject, 0, deathDuration);
            Destroy(this.gameObject, deathDuration);
            // The collider is turned off so the fading bullet registers no more hits.
            collider.enabled = false;
        }

        if (other.CompareTag("Bullet"))
        {
            DestroyBullet();
        }
    }

    public void SetDeath(float timer)
    {
        Destroy(this.gameObject, timer);
    }

    public void DestroyBullet(float delay = 1f)
    {
        collider.enabled = false;

        gameObject.rigidbody.velocity = Vector3.zero;
        iTween.FadeTo(this.gameObject, 0, delay);
        Destroy(this.gameObject, delay);
    }
}
