/*
 * Fades this object in or out to match the isAppear flag of the EnemyGhost on its root. Start
 * fades over the ghost's appearDuration. After that, Update watches for changes and fades over one
 * second. isActive records the last state faded to, so a fade starts only when the flag changes,
 * not on every frame.
 */
using UnityEngine;

public class ShieldBall : MonoBehaviour {
	
	private GameObject myRoot;
	
	private bool isActive = false;
	
	// Use this for initialization
	void Start () 
	{
		Transform root = transform.root;
		myRoot = root.gameObject;
		
		if(myRoot)
		{
			// The root must carry an EnemyGhost, or this GetComponent returns null.
			if (myRoot.GetComponent<EnemyGhost>().isAppear)
			{
				isActive = true;
				iTween.FadeTo(gameObject, 1f, myRoot.GetComponent<EnemyGhost>().appearDuration);
			}
			else if(!myRoot.GetComponent<EnemyGhost>().isAppear)
			{
				isActive = false;
				iTween.FadeTo(gameObject, 0f, myRoot.GetComponent<EnemyGhost>().appearDuration);
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!isActive)
		{
			if(myRoot)
			{
				if(myRoot.GetComponent<EnemyGhost>().isAppear)
				{
					isActive = true;
					iTween.FadeTo(gameObject, 1f, 1f);
				}
			}
		}
		else
		{
			if(myRoot)
			{
				if(!myRoot.GetComponent<EnemyGhost>().isAppear)
				{
					isActive = false;
					iTween.FadeTo(gameObject, 0f, 1f);
				}
			}
		}
	}
}
