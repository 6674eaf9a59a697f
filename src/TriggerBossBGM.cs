using UnityEngine;

public class TriggerBossBGM : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	// when the player enter the trigger, open female eye bgm 
	void OnTriggerEnter(Collider other) 
	{
		if(other.CompareTag("Player"))
		{
			GameObject mainCam = GameObject.Find ("MainCamera");
			
			// change to boss bgm
			mainCam.GetComponent<MainCamAudioSrc>().ChangeToBossMusic();
			
			// cant trigger again
			this.gameObject.collider.isTrigger = false;
			// Also moved far out of the play area, so the player can no longer reach it.
			this.gameObject.transform.position = new Vector3(-100,-100,-100);
		}
	}
}
