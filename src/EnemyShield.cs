/*
 * Keeps this shield switched opposite to the EnemyOrb child of its parent, with the collider on
 * while that orb reports inactive and off while it is active. Start sets the first state, and
 * Update then changes the collider and alpha only when the orb's state differs from the cached
 * isActive flag. Bullets entering the shield are told to destroy themselves after 0.5 seconds.
 */
using UnityEngine;

public class EnemyShield : MonoBehaviour {

	private GameObject myParent;
	private GameObject myOrb;
	private bool isActive;

	// Use this for initialization
	void Start () {
		myParent = transform.parent.gameObject;
		if(myParent.transform.FindChild("EnemyOrb"))
			myOrb = myParent.transform.FindChild("EnemyOrb").gameObject;

		if (!myOrb.GetComponent<EnemyOrb>().IsActive())
		{
			isActive = true;
			collider.enabled = true;	
		}

		else if (myOrb.GetComponent<EnemyOrb>().IsActive())
		{
			isActive = false;
			collider.enabled = false;	
		}
	}
	
	void Update () 
	{
		if (myOrb)
		{
			if (!isActive)
			{
				if (!myOrb.GetComponent<EnemyOrb>().IsActive())
				{
					isActive = true;
					renderer.material.color = new Color(1, 1, 1, 1);
					collider.enabled = true;	
				}
			}

			else if (myOrb.GetComponent<EnemyOrb>().IsActive())
			{
				isActive = false;
				renderer.material.color = new Color(1, 1, 1, 0);
				collider.enabled = false;	
			}
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Bullet"))
		{
			other.GetComponent<Bullet>().DestroyBullet(0.5f);
		}
	}
}
