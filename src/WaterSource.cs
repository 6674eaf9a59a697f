using UnityEngine;

public class WaterSource : MonoBehaviour {
	
	private float Timer;
	public float Duration = 2f;
	public bool isLeakWater = false;
	private GameObject WaterDroplets;
	
	// Use this for initialization
	void Start () {
		WaterDroplets = Resources.Load("WaterDroplet") as GameObject;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(isLeakWater){
			Timer += Time.deltaTime;
			
			// One droplet every Duration seconds, 1.5 units below the source; the timer restarts
			// at zero, dropping any overshoot.
			if(Timer > Duration){
				Timer = 0f;
				Vector3 setPosition = transform.position + new Vector3(0,-1.5f,0);
				Instantiate(WaterDroplets, setPosition, Quaternion.identity);
			}
		}
	}
	
	// function called when water source is hit by bullet
	void StartLeak(){
		this.isLeakWater = true;
	}
	
	// when the bullet hit water source, active water source and release a shard
	void OnTriggerEnter(Collider other){
		if(other.collider.CompareTag("Bullet")){
			this.StartLeak();
			gameObject.GetComponentInChildren<HangingCrystal>().DropShard();
			
			// create water before leak
			Vector3 setPosition = transform.position + new Vector3(0,-1.5f,0);
			// A first droplet appears at once, so the leak shows without waiting Duration.
			Instantiate(WaterDroplets, setPosition, Quaternion.identity);
		}
	}
}
