/*
 * A trigger box that holds a movement instruction for enemies crossing it. After enough enemy
 * entries it can change that instruction or remove itself. It is drawn as a wire box in the
 * editor.
 */
using UnityEngine;

public class PathNode : MonoBehaviour {

	public enum PathInstruction{moveLeft,moveRight,moveStop,jumpAir};
	/// <summary>
	/// The first four values match PathInstruction in the same order, so the cast in OnTriggerEnter
	/// maps them by position. removeTrigger has no match there and is handled before the cast.
	/// </summary>
	public enum ChangeTo{moveLeft,moveRight,moveStop,jumpAir,removeTrigger};
	
	public PathInstruction pathInstruction = PathInstruction.moveStop;
	public float jumpOverride = 8;
	public bool overrideJump;
	public bool ChangPathInstructionTo;
	public ChangeTo changeTo = ChangeTo.moveStop;
	public int triggerCountDown = 2;
	public bool removeOnTrigger;
	public float removeTimeCountDown = 1;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Enemy"))
		{
			if(ChangPathInstructionTo)
			{
				// With triggerCountDown 2, the first two enemy entries count it down to 0, and the
				// third entry applies the change.
				if(triggerCountDown <= 0)
				{
					if(changeTo == ChangeTo.removeTrigger)
					{
						Destroy(this.gameObject);
					}
					else
					{
						pathInstruction = (PathInstruction)changeTo;
					}
				}
				else
				{
					triggerCountDown -= 1;
				}
			}
			if(removeOnTrigger)
				Destroy(this.gameObject,removeTimeCountDown);
		}
	}
	void OnDrawGizmos()
	{
		Gizmos.DrawWireCube(transform.position,transform.localScale);
	}
}
