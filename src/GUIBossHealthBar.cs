/*
 * Sizes a green GUITexture bar to the health of a target EnemyGhost, clamped to 0..maxHealth. A
 * child red bar keeps the green bar's starting size. The activate flag shows or hides both bars
 * every frame.
 */
using UnityEngine;

public class GUIBossHealthBar : MonoBehaviour
{
	public GameObject target;
	public bool activate;
	
	GUITexture greenbar;
	GUITexture redbar;
	public int maxHealth = 5;
	public int health = 5;
	
	/// <summary>
	/// Full-health width; Start replaces it with the green texture's own inset width when that
	/// texture exists.
	/// </summary>
	float initWidth = 128;
	
	// Use this for initialization
	void Start ()
	{
		greenbar = this.GetComponent<GUITexture>();
		if(greenbar != null)
		{
			initWidth = greenbar.pixelInset.width;
		}
		
		GameObject tmpGui = this.transform.FindChild("GuiBossHealthBarRed").gameObject;

		if(tmpGui!=null)
		{
			redbar = tmpGui.GetComponent<GUITexture>();
		}
		
		if(redbar!=null)
		{
			// The red bar copies the green bar's starting inset and is never resized, so it stays
			// full width while the green bar shrinks.
			redbar.pixelInset = greenbar.pixelInset;
		}
		
		if(!activate)
		{
			if(greenbar != null)
			{
				greenbar.enabled = false;
			}
			
			if(redbar!= null)
			{
				redbar.enabled = false;
			}
		}
		
		if(target != null && target.GetComponent<EnemyGhost>() != null)
		{
			health = target.GetComponent<EnemyGhost>().health;
			// maxHealth is taken from the enemy's health at Start, so whatever health the enemy
			// starts with counts as a full bar.
			maxHealth = target.GetComponent<EnemyGhost>().health;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(target != null && target.GetComponent<EnemyGhost>() != null)
		{
			health = target.GetComponent<EnemyGhost>().health;
		}
		
		
		// Clamped so the green width stays between 0 and initWidth; e.g. health 3 of 5 on a
		// 128-pixel bar gives 3/5*128 = 76.8 pixels.
		if(health < 0)
		{
			health = 0;
		}
		else if(health > maxHealth)
		{
			health = maxHealth;
		}
		
		if(greenbar!=null)
		{
			//enable or disable
			if(!greenbar.enabled)
			{
				if(activate)
				{
					greenbar.enabled = true;	
				}
			}
			else
			{
				if(!activate)
				{
					greenbar.enabled = false;	
				}
			}
			
			
			//set width
			greenbar.pixelInset = new Rect(greenbar.pixelInset.x,
				greenbar.pixelInset.y,(float)health/(float)maxHealth*initWidth, greenbar.pixelInset.height);
		}
		
		if(redbar!=null)
		{
			//enable or disable
			if(!redbar.enabled)
			{
				if(activate)
				{
					redbar.enabled = true;	
				}
			}
			else
			{
				if(!activate)
				{
					redbar.enabled = false;	
				} 
			}
		}
	}
}
