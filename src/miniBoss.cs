using UnityEngine;

public class miniBoss : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		if(gameObject && gameObject.GetComponent<EnemyGhost>().health <= 0)
		{
			moveUp ();
		}
	}
	
	private bool isdead = false;
	void moveUp()
	{
		// if the enemy dies, move the pillar up
		if(!isdead){
		isdead = true;	
		GameObject pillarCollider = GameObject.Find("pillarTrigger");
		if(pillarCollider.GetComponent<pillarCollider>().isBossFight)
		{
			pillarCollider.GetComponent<pillarCollider>().movePillarBack();
		}
		}
	}
}
