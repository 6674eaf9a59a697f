/*
 * Fires Crystal instances, triggered by public flags or a repeating timer. Setting shoot fires at
 * once. Setting attack starts Attack, which raises appear, waits delayShootTime, fires, then
 * raises disappear. With attackOnTimer, each finished attack schedules the next one after
 * attackOnTimerDelay, so with both delays at 2 an attack fires about every 4 seconds. An attack
 * started by the flag starts its own timed chain as well.
 */
using UnityEngine;
using System.Collections;

public class CrystalShooter : MonoBehaviour {

	public GameObject crystal;
	private GameObject instance;
	
	public bool shoot;
	public bool attack;
	public bool appear;
	public bool disappear;
	public bool attackOnTimer;
	
	public Vector3 startOffset = Vector3.zero;
	
	public float shootAmount = 1.0f;
	public float shootDuration = 1.0f;
	public float crystalLifetime = 1.0f;
	
	public float delayShootTime = 2.0f;
	
	private CrystalShooterSound soundScript;
	
	public float attackOnTimerDelay = 2.0f;
	
	// Use this for initialization
	void Start () {
		
		if(crystal == null)
		{
			crystal = Resources.Load("Crystal") as GameObject;
		}
		
		soundScript = GetComponent<CrystalShooterSound>();
		
		if(attackOnTimer)
		{
			StartCoroutine("AttackOnTimer");
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(shoot)
		{
			ShootCrystal();
			shoot = false;
		}
		
		if(attack)
		{
			StartCoroutine("Attack");
			attack = false;
		}
		
	}
	
	private void appearCrystal()
	{
		appear = true;
	}
	
	private void DisappearShooter()
	{
		disappear = true;
		if(attackOnTimer)
		{
			StartCoroutine("AttackOnTimer");
		}
	}
	
	private void ShootCrystal()
	{
		if(crystal != null)
		{
			instance = Instantiate(crystal, transform.position + startOffset, transform.rotation) as GameObject;
		}
		if(instance != null)
		{
			if(soundScript != null)
			{
				soundScript.PlayShootSfx();
			}
			// InverseTransformDirection(transform.up) is (0,1,0), so MoveBy gets an offset of
			// shootAmount along y. The crystal was spawned with the shooter's rotation.
			iTween.MoveBy(instance, transform.InverseTransformDirection(transform.up) * shootAmount, shootDuration);
			// The crystal is destroyed after crystalLifetime whether or not its move has finished.
			// If crystalLifetime is below shootDuration, it vanishes mid-flight.
			Destroy(instance, crystalLifetime);
		}
	}
	
	public IEnumerator Attack()
	{
		appearCrystal();
		
		yield return new WaitForSeconds(delayShootTime);
		
		ShootCrystal();
		DisappearShooter();
	}
	
	private IEnumerator AttackOnTimer()
	{
		yield return new WaitForSeconds(attackOnTimerDelay);
		
		StartCoroutine("Attack");
	}
}
