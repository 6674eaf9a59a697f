/*
 * Turns this part one step each time a bullet hits it. When the step lands on the target position,
 * it latches the part as correct and asks the parent PuzzleCaterpillar to run SolveCheck. The
 * animation script reads the beingHit, defaultMov and correct flags from this component.
 */
using UnityEngine;

public class CaterpillarPart : MonoBehaviour 
{
	public int currentId =1;
	public int solutionId = 4;
	public bool solved;
	public float rotateDuration = 1f;
	public bool beingHit;
	public bool defaultMov = true;
	public bool correct;
	private Vector3 rotateAmount;
	private int maxId= 8;
	private CaterpillarSfx sfxScript;
	
	public int MaxId { get{return maxId;} set { maxId = value;}}
	
	void Start () 
	{
		defaultMov = true;
		beingHit = false;
		correct = false;
		// iTween's RotateBy amount counts whole turns, so with maxId 8 each hit turns z by 1/8, or
		// 45 degrees.
		rotateAmount = new Vector3(0,0,1/(float)maxId);
		sfxScript = transform.parent.GetComponent<CaterpillarSfx>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void rotateComplete()
	{
		currentId ++;
		if(currentId > maxId)
		{
			currentId = 1;
		}
		solved = false;
		// A step solves if it equals the target or lies 4 away from it; with solutionId 4, both id
		// 4 and id 8 (8 - 4) solve.
		if(currentId == solutionId)
		{
			solved = true;
			correct = true;
		}
		else if(currentId<=4)
		{
			if((currentId+4)==solutionId)
			{
				solved = true;
				correct = true;
			}
		}
		else
		{
			if((currentId - 4) == solutionId)
			{
				solved = true;
				correct = true;
			}
		}
		
		(transform.parent.GetComponent<PuzzleCaterpillar>()).SolveCheck();
	}
	
	void OnTriggerEnter(Collider other)
	{
	if(other.CompareTag("Bullet"))
	{
			if(correct == false)
			{
				
				beingHit = true;
				other.collider.enabled = false;
				other.GetComponent<Bullet>().DestroyBullet(0.5f);
				iTween.RotateBy(this.gameObject,iTween.Hash("amount",rotateAmount,"time",rotateDuration
									,"oncomplete","rotateComplete","easetype", iTween.EaseType.easeInExpo));
				if(sfxScript!=null)
				{
					sfxScript.PlaySfx();
				}
			}
			else
			{
				this.collider.enabled = false;
				other.collider.enabled = false;
			}
	}	
		
	}
}
