using UnityEngine;
using System.Collections;

/// <summary>
/// Follows the named iTween path once activated, dropping an orb every dropDuration seconds until
/// the path completes.
/// </summary>
public class EnemyGhostSnake : MonoBehaviour {

	bool activate = false;
	public string pathName = string.Empty;
	public float moveDuration = 1f;
	public float dropDuration = 1f;
	public iTween.EaseType easeType = iTween.EaseType.linear;

	private GameObject orb;

	private float dropTimer;

	public bool Activate {
		get{ return activate; }
		set { 
			activate = value;

			print(gameObject.name + " activated");
			iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath(pathName), "time", moveDuration,"easetype", easeType, "oncomplete", "MoveComplete"));
			GetComponent<EnemyGhost>().Appear();
			GetComponent<EnemyGhost>().AppearEyes();
			GetComponent<EnemyGhost>().AppearWeakpoints();

			// Stopped before starting so repeated activation never runs two drop loops at once.
			StopCoroutine("DropOrb");
			StartCoroutine("DropOrb");
		}
	}

	// Use this for initialization
	void Start() {
		orb = Resources.Load("Enemy/OrbSnake") as GameObject;
	}
	
	// Update is called once per frame
	void Update() {
	}

	IEnumerator DropOrb() {
		while(activate) {
			while(dropTimer < dropDuration) {
				dropTimer += Time.deltaTime;
				yield return null;
			}
			// dropTimer persists across activations, so a partial wait carries over.
			dropTimer = 0f;
			// A wait that the path's end cut short drops nothing.
			if(activate)
				Instantiate(orb, transform.position, Quaternion.identity);
			yield return null;
		}
	}

	void MoveComplete() {
		print("MoveComplete");
		// Ends the DropOrb loop after its current wait, which drops no orb.
		activate = false;
	}
}
