/*
 * A bullet hit destroys this weak point, fading it over dieDuration, and lowers the Health of an
 * Enemy2ndEye on the root object by one.
 */
using UnityEngine;

public class Weakpoint2ndEye : MonoBehaviour 
{
    public float dieDuration = 1;
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Bullet"))
        {
            other.GetComponent<Bullet>().DestroyBullet(0.5f);
            // Turning the collider off first means a weak point counts only once.
            collider.enabled = false;
            iTween.FadeTo(this.gameObject, 0, dieDuration);
            Destroy(this.gameObject, dieDuration);
            if(transform.root.gameObject.GetComponent<Enemy2ndEye>() != null)
                transform.root.gameObject.GetComponent<Enemy2ndEye>().Health--;
        }
    }
}
