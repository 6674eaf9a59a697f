using UnityEngine;

/// <summary>
/// One-shot trigger: the first player entry activates the snake ghost found by name.
/// </summary>
public class TriggerEnemyGhostSnake : MonoBehaviour {

	bool activate = false;
	private GameObject enemy;

	// Use this for initialization
	void Start() {
		enemy = GameObject.Find("EnemyGhost_Snake");
	}
	
	// Update is called once per frame
	void Update() {
	}

	void OnTriggerEnter(Collider other) {
		if(!activate && other.CompareTag("Player")) {
			activate = true;
			if(enemy != null && enemy.GetComponent<EnemyGhostSnake>() != null) {
				enemy.GetComponent<EnemyGhostSnake>().Activate = true;
			}
		}
	}
}
