/*
 * Lunges by attackAmount with iTween when Attack is called in IDLE. The oncomplete callbacks then
 * chain Return, back to the position saved in Start, and then Idle. curState stays ATTACK or
 * RETURN until the cycle ends, so Attack ignores calls in the meantime.
 */
using UnityEngine;

public class EnemyWorm : MonoBehaviour {

	public enum State
	{
		IDLE,
		ATTACK,
		RETURN
	}
	
	public State curState;
	public bool isMoving;
	public Vector3 attackAmount = Vector3.zero;
	public float attackDuration = 1;
	public float returnDuration = 1;

	private Vector3 initPosition = Vector3.zero;

	// Use this for initialization
	void Start () 
	{
		isMoving = true;
		initPosition = transform.position;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	private void Idle()
	{
		curState = State.IDLE;
	}

	public void Attack()
	{
		if(curState == State.IDLE)
		{
		    iTween.MoveTo(gameObject, iTween.Hash("position", transform.position + attackAmount, "time", attackDuration, "oncomplete", "Return"));
		    curState = State.ATTACK;
		}
	}
	
	private void Return()
	{
		iTween.MoveTo(gameObject, iTween.Hash("position", initPosition, "time", returnDuration, "oncomplete", "Idle"));
		curState = State.RETURN;
	}
}
