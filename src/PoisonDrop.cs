/*
 * Spawns a copy of the poison prefab at this object's position, then waits duration seconds before
 * spawning the next. If no prefab is assigned it loads the resource "poison"; while none exists,
 * it simply tries again every frame.
 */
using UnityEngine;

public class PoisonDrop : MonoBehaviour {
	public float duration = 3f;

	private float durationTimer;
	public GameObject poison;
	private bool bDrop = true;

	// Use this for initialization
	void Start () {
		if (this.poison == null) {
			this.poison =  Resources.Load("poison") as GameObject;
		}
	}


	void createDrop() {
		if (this.poison != null) {
			Instantiate(this.poison,this.transform.position,Quaternion.identity);
			bDrop = false;
		}
	}


	// Update is called once per frame
	void Update () 
	{
	if(bDrop){
			createDrop();
		}else{
			if(durationTimer >= duration)
		{
			durationTimer = 0f;
			bDrop = true;
		}
		durationTimer += Time.deltaTime;
		}
	}
}
