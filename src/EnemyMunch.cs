/*
 * Coordinates the pieces of a munch enemy. A piece with parentMunch acts as a leg: it registers
 * itself with its parent, marks its weakpoints as MUNCH type and watches the parent's orb, while
 * the parent watches its own orb. Once the orb is consumed the leg enables its weakpoints, rises
 * and then moves sideways, and the parent moves sideways after a delay equal to the leg's rise
 * time. Damage flagged on a leg goes to the parent's EnemyGhost, and legs are destroyed after the
 * parent's death timer.
 */
using UnityEngine;

public class EnemyMunch : MonoBehaviour {
	public Vector3 moveUpAmount = Vector3.zero;
	public Vector3 moveHorizontalAmount = Vector3.zero;
	public float moveUpDuration = 1f;
	public float moveHorizontalDuration = 1f;
	public GameObject parentMunch;
    public bool activate = false;
	public bool deactivate = false;

    private GameObject leg;
    public GameObject Leg { get { return leg; } set { leg  = value; } }

	private GameObject orb;
	private EnemyGhost enemyscript;

	private bool takeDamage = false;
    public bool TakeDamage { get { return takeDamage; } set { takeDamage = value; } }

	public bool defaultAnim = false;
	public bool death = false;
	public bool appear = false;
	public bool beingattacked = false;

	void Start ()
	{
		if (parentMunch != null) 
		{
			if(parentMunch.transform.FindChild("EnemyOrb")!=null)
			{
				orb = parentMunch.transform.FindChild("EnemyOrb").gameObject;
			}

			enemyscript = parentMunch.GetComponent<EnemyGhost>();

			//Default parent
			if(enemyscript != null && enemyscript.appearOnStart == false)
			{
				defaultAnim = true;



				Transform[] children = transform.GetComponentsInChildren<Transform>();
				foreach (Transform child in children)
				{
					if(child.CompareTag("Weakpoint"))
					{

						child.GetComponent<EnemyWeakpoint>().SetActivate(false);
					}
				}
			}

			if(parentMunch.GetComponent<EnemyMunch>() != null)
			{
				// Gives the parent the leg it needs to time its own horizontal delay.
				parentMunch.GetComponent<EnemyMunch>().Leg = gameObject; 
			}


			Transform[] transforms = transform.GetComponentsInChildren<Transform>();
		
			foreach (Transform child in transforms)
			{
				if(child.CompareTag("Weakpoint"))
				{
					child.GetComponent<EnemyWeakpoint>().SetType(EnemyGhost.EnemyType.MUNCH);
				}
			}


		}
		else if(transform.FindChild("EnemyOrb")!=null)
		{
			orb = transform.FindChild("EnemyOrb").gameObject;
		}
		
	}
	
	void Update ()
	{

       

        if (parentMunch != null && parentMunch.GetComponent<EnemyGhost>() != null && parentMunch.GetComponent<EnemyGhost>().isDead == true)
		{
			death = true;
			Destroy(gameObject, parentMunch.GetComponent<EnemyGhost>().deathTimer);
		}

		// Deals one point of damage per flag set; clearing the flag means each later hit must set
		// it again.
		if(takeDamage == true)
		{
			beingattacked = true;
			takeDamage = false;
			if(parentMunch != null && parentMunch.GetComponent<EnemyGhost>() != null)
			{
				parentMunch.GetComponent<EnemyGhost>().deductHealth(1);
			}

		}

		// activate is set before moving, so each piece starts its move only once.
		if(activate == false)
		{
			if(parentMunch != null) 
			{
				if (orb != null && orb.GetComponent<EnemyOrb>().IsActive() == false) 
				{
					activate = true;
                    appear = true;
					iTween.MoveBy (gameObject, iTween.Hash ("amount", moveUpAmount, "time", moveUpDuration, "oncomplete", "OnActivateComplete"));
					Transform[] children = transform.GetComponentsInChildren<Transform>();
					foreach (Transform child in children)
					{
						if(child.CompareTag("Weakpoint"))
						{
							child.GetComponent<EnemyWeakpoint>().SetActivate(true);
						}
					}
				}
			}
			else
			{
				if(orb != null && orb.GetComponent<EnemyOrb>().IsActive() == false)
				{
					activate = true;
                    appear = true;
					// Without a registered leg the parent still marks itself activated but doesn't
					// move.
					if(leg!=null)
					{
						iTween.MoveBy (gameObject, iTween.Hash ("amount", moveHorizontalAmount, "time", moveHorizontalDuration, "delay",leg.GetComponent<EnemyMunch>().moveUpDuration));
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Called by iTween when the rise finishes, so the leg's horizontal move follows its rise.
	/// </summary>
	void OnActivateComplete()
	{
		iTween.MoveBy (gameObject, moveHorizontalAmount, moveHorizontalDuration);
	}
}
