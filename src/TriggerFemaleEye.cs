using UnityEngine;

public class TriggerFemaleEye : MonoBehaviour {
	
	private bool triggered = false;
	
	private GameObject[] pillarList;
	private GameObject[] enemySpawnerList;
	
	private GameObject player;

	// Use this for initialization
	void Start () {
		pillarList = GameObject.FindGameObjectsWithTag("Pillar");
		enemySpawnerList = GameObject.FindGameObjectsWithTag("Spawner");
		player = GameObject.Find("Player");
	}
	
	// Update is called once per frame
	void Update () {
		
		// While the player is dead this runs every frame. It clears triggered so the next entry
		// closes the arena again, and it reopens pillars and spawners.
		if(player != null && player.GetComponent<PlayerProperties>() != null && player.GetComponent<PlayerProperties>().Dead){
			this.triggered = false;
			
			Vector3 amount = Vector3.zero;
			float moveDuration = 0f;
			
			// open pillars
			foreach (GameObject pillar in pillarList) {
				if(pillar != null){
					pillar.GetComponent<PillarFemaleEye>().Open();
					amount = pillar.GetComponent<PillarFemaleEye>().moveAmount;
					moveDuration = pillar.GetComponent<PillarFemaleEye>().moveDuration;
				}
			}
			
			// open minion spawner
			foreach (GameObject spawner in enemySpawnerList) {
				if(spawner != null){
					spawner.GetComponent<EnemyMinionSpawner>().Open(moveDuration);
				}
			}
		}
	}
	
	// when the player enter the trigger, open female eye
	void OnTriggerEnter(Collider other) 
	{
		if(!this.triggered && other.CompareTag("Player"))
		{
			this.triggered = true;
			// the distance that pillar need to move
			Vector3 amount = Vector3.zero;
			// the time needed to complete the move
			float moveDuration = 0f;
			// close pillars
			foreach (GameObject pillar in pillarList) {
				if(pillar != null){
					pillar.GetComponent<PillarFemaleEye>().Close();
					// Each pass overwrites these, so spawners get the last non-null pillar's
					// values; with no pillars they stay zero.
					amount = pillar.GetComponent<PillarFemaleEye>().moveAmount;
					moveDuration = pillar.GetComponent<PillarFemaleEye>().moveDuration;
				}
			}
			
			// close minion spawner
			foreach (GameObject spawner in enemySpawnerList) {
				if(spawner != null){
					spawner.GetComponent<EnemyMinionSpawner>().Close(amount, moveDuration);
				}
			}
		}
	}
}
