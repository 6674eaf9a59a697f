using UnityEngine;

public class TriggerPlayer : MonoBehaviour {
	
	public bool gizmoToggle = true;
	public bool detectPlayer = false;
	public float notDetectDistance = 1.0f;

	private GameObject player;
	private Transform playerTransform;

	// Use this for initialization
	void Start () {
		player = GameObject.Find("Player");
		if(player != null){
			playerTransform = player.transform;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(this.detectPlayer){
			if(playerTransform != null){
				// Detection ends once the player is at least notDetectDistance away, whatever the
				// collider size; the gizmo draws that radius.
				if(Vector3.Distance(playerTransform.position, this.transform.position) >= this.notDetectDistance){
					this.detectPlayer = false;
				}
			}
		}
	}
	
	// when the player enter the trigger, detect player
	void OnTriggerEnter(Collider other) 
	{
		if(other.CompareTag("Player"))
		{
			this.detectPlayer = true;
		}
	}
	
	/// <summary>
	/// Stay sets the flag again on each physics step while the player is inside.
	/// </summary>
	void OnTriggerStay(Collider other) 
	{
		if(other.CompareTag("Player"))
		{
			this.detectPlayer = true;
		}
	}
	
	// when the player leaves the trigger, stop detecting the player
	void OnTriggerExit(Collider other) 
	{
		if(other.CompareTag("Player"))
		{
			this.detectPlayer = false;
		}
	}
	
	void OnDrawGizmos () {
		if (gizmoToggle == true) {
			Gizmos.color = Color.red;
			Gizmos.DrawWireSphere(this.transform.position,notDetectDistance);
		}
	}
}
