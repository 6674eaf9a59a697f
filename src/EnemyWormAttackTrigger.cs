using UnityEngine;

public class EnemyWormAttackTrigger : MonoBehaviour
{

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Asks the parent worm to lunge on every physics step that the player is inside and the worm
	/// is idle.
	/// </summary>
	void OnTriggerStay(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			if(transform.parent.GetComponent<EnemyWorm>().curState == EnemyWorm.State.IDLE)
		        transform.parent.GetComponent<EnemyWorm>().Attack();
		}
	}
}
