/*
 * Acts as a hidden enemy's trigger. While active, a bullet entering it reveals the parent
 * EnemyGhost, stops the bullet and destroys it, activates every weakpoint under the parent, and
 * fades the orb with its collider off. Other scripts poll IsActive to react once it has been
 * consumed. The object needs a parent, since Start reads it.
 */
using UnityEngine;

public class EnemyOrb : MonoBehaviour 
{
    public float fadeValue = 0.1f;
    public Material orb;

    private GameObject myParent;
    /// <summary>
    /// True until a bullet consumes the orb; setIsActive can turn it back on.
    /// </summary>
    private bool isActive = true;
	private bool isWallChaser = false;

    void Start()
	{
        //Get parent
		myParent = transform.gameObject.transform.parent.gameObject;

		//Set Material
		if(orb!=null)
		{
			gameObject.renderer.material = orb;
		}

	}

    // Default off
    public void Hide()
    {
        // A zero duration makes the fade immediate.
        iTween.FadeTo(gameObject, 0f, 0f);
    }

    /// <summary>
    /// fadeInEye fades to fadeValue (0.1 by default) and disables the collider; fadeOutEye restores
    /// full opacity and collision.
    /// </summary>
    public void fadeInEye()
    {
        iTween.FadeTo(gameObject, fadeValue, 0.5f);
        collider.enabled = false;
    }

    public void fadeOutEye()
    {
        iTween.FadeTo(gameObject, 1f, 0.5f);
        collider.enabled = true;
    }

	void OnTriggerEnter(Collider other)
	{
		if (isActive && other.CompareTag("Bullet")) 
		{

            if (transform.parent.GetComponent<SoundEnemy>() != null)
            {
                transform.parent.GetComponent<SoundEnemy>().PlaySoundEnemyAppears();
            }
            myParent.GetComponent<EnemyGhost>().Appear();


			other.gameObject.rigidbody.velocity = Vector3.zero;

            if (other.GetComponent<Bullet>() != null)
            {
                other.GetComponent<Bullet>().DestroyBullet(0.5f);
            }

			// The search covers the parent itself and all its descendants; every object tagged
			// Weakpoint must carry EnemyWeakpoint.
			Transform[] children = gameObject.transform.parent.GetComponentsInChildren<Transform>();
			foreach (Transform child in children)
			{
				if(child.CompareTag("Weakpoint"))
				{
					child.GetComponent<EnemyWeakpoint>().SetActivate(true);

				}
			}
	
			fadeInEye ();
			isActive = false;
			// A wall chaser starts chasing only after its orb has been shot.
			if(isWallChaser == true)
			{
				transform.parent.GetComponent<EnemyWallChaser>().isActive = true;
			}
		}
	}

	//Check if orb is consumed
	public bool IsActive()
	{
		return isActive;
	}

	public void setIsActive(bool active)
	{
        if (!active)
        {
            fadeInEye();
        }
        else
        {
            fadeOutEye();
        }
		isActive = active;
	}

	public void SetWallChaser(bool chaser)
	{
		isWallChaser = chaser;
	}
	
	void Update () 
	{
	
	}

    public void SetEnableCollide(bool enable = true)
    {
        if (enable)
        {
            if (collider != null)
                collider.enabled = true;
        }
        else
        {
            if (collider != null)
                collider.enabled = false;
        }
    }
}
