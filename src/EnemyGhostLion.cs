/*
 * Attacks the player with a lunge while shooting. When the player is within attackRange, the enemy
 * moves by attackMove, iTween's oncomplete calls Return to move it back, and EndAttack then clears
 * the attack flag. While that flag is set, bullets spawn every shootDelay seconds and fly
 * horizontally toward the player's side.
 */
using UnityEngine;

public class EnemyGhostLion : MonoBehaviour {

	public iTween.EaseType easeType;
	public bool gizmoToggle = true;

	public float attackRange = 1f;
	public Vector3 bulletOffset = Vector3.zero;
	public float bulletSpeed = 1f;

	public float attackDuration = 1f;
	public Vector3 attackMove = Vector3.zero;

	public float shootDelay = 0.5f;

	private GameObject bullet;
	private GameObject player;

	private bool toAttackPos = true;
	private bool attack = false;

	private float shootTimer;

	// Use this for initialization
	void Start() {
		bullet = Resources.Load("EnemyBullet") as GameObject;
		player = GameObject.Find("Player");
	}
	
	// Update is called once per frame
	void Update() {
		// The attack flag makes DoAttack start only one lunge per cycle, even though this check
		// runs every frame.
		if(Vector3.Distance(player.transform.position, transform.position) < attackRange) {
			DoAttack();
		}

		if(attack) {
			shootTimer += Time.deltaTime;
			// With shootDelay 0.5, the first bullet spawns on the first frame after 0.5 s of
			// accumulated time.
			if(shootTimer > shootDelay) {
				GameObject b = Instantiate(bullet, transform.position + bulletOffset, Quaternion.identity) as GameObject;

				if(player.transform.position.x < transform.position.x) {
					b.rigidbody.velocity = Vector3.left * bulletSpeed;
				}
				else {
					b.rigidbody.velocity = Vector3.right * bulletSpeed;
				}

				shootTimer = 0f;
			}
		}
	}

	private void DoAttack() {
		if(!attack) {
			iTween.MoveBy (gameObject, iTween.Hash (
				"amount", attackMove,
				"time", attackDuration,
				"easetype", easeType,
				"oncomplete", "Return"
			));
			attack = true;
		}
	}

	/// <summary>
	/// Invoked by name from the lunge's oncomplete; reverses attackMove using the same duration and
	/// easing.
	/// </summary>
	private void Return() {
		iTween.MoveBy (gameObject, iTween.Hash (
			"amount", -attackMove,
			"time", attackDuration,
			"easetype", easeType,
			"oncomplete", "EndAttack"
		));
	}

	/// <summary>
	/// Resetting here lets a new lunge start if the player is still in range.
	/// </summary>
	private void EndAttack() {
		attack = false;
		shootTimer = 0f;
	}

	void OnDrawGizmos()
	{
		if(gizmoToggle)
		{
			Gizmos.color = Color.red;
			Gizmos.DrawWireSphere(transform.position, attackRange);
		}
	}
}
