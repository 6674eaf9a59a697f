/*
 * Turns mouse input into shots: holding Fire1 charges and releasing it fires. A full charge sends
 * an arrow toward the cursor: a power arrow if the upgrade's charge also finished, otherwise a
 * normal arrow with two scattered extras when upgraded. An early release drops a weak projectile
 * instead. ShootRelease blocks new aims for shootDelay after a shot, and both the PlayerProperties
 * check and CinematicMode stop input. Shots are counted and reported when the player enters the
 * level teleporter.
 */
using UnityEngine;
using System.Collections;

public class PlayerShoot : MonoBehaviour 
{
	public Vector3 shootPositionOffset = Vector3.zero;
	public Vector3 powerArrowTranslate = Vector3.zero;
	/// <summary>
	/// Distance the spawn point is pushed out along the aim direction from the raised player
	/// position.
	/// </summary>
	public float bulletoffset = 1f;
	public float fullChargeDuration = 1f;
	public float powerChargeDuration = 1f;
	public float arrowLifeTime = 1f;
	public float arrowSpeed = 50;
	public float failArrowForceRate = 0.5f;
	public float shootDelay = 1f;
	public float upgradeOffsetSpeed;
	public bool upgradeShot;
	
	private GameObject newBullet;
	private GameObject bullet;
	private GameObject powerBullet;
	private GameObject BulletDrop;
	private GameObject pauseMenu;

	private PlayerProperties playerProperties;
	private PlayerAnimation playerAnimation;

	private Vector3 shootDirection;
	private Vector3 mousePos = Vector3.zero;
	private Vector3 shootPosition;

	private bool aim;
	private bool fullcharged;
	private bool release;
	private bool powerShot;
	
	private Vector3 upgradePosition = Vector3.zero;

	/// <summary>
	/// Sideways push for a weak, undercharged release; it starts at 1, grows while charging and is
	/// reset to 1 after each release.
	/// </summary>
	private float failArrowForce = 1f;
	private float chargeTimer;
	private float upgradePosX;
	private float upgradeSpeed;

	private int shootCount;

	public bool FullCharged { get { return fullcharged;}}
	public Vector3 ShootDirection { get { return shootDirection;}}
	public Vector3 MousePos { get { return mousePos;}}
	public bool Aim { get { return aim; } 	set { aim = value; }}
	/// <summary>
	/// True while ShootRelease's cooldown runs; a new aim can't start until it ends.
	/// </summary>
	public bool Release { get { return release; } 	set { release = value; }}
	void Start () 
	{
		bullet = Resources.Load("Bullet") as GameObject;
		powerBullet = Resources.Load("PowerBullet") as GameObject;
		BulletDrop = Resources.Load("BulletDrop") as GameObject;
		playerProperties = GetComponent<PlayerProperties>();
		playerAnimation = GetComponent<PlayerAnimation>();
		pauseMenu = GameObject.Find("PauseMenu");
	}

	void Update() 
	{
		if(!playerProperties.CinematicMode)
		{
			UpdateShoot ();
		}
	}
	
	private void UpdateShoot()
	{	
		// Worked example: player at (0,0,0), shootPositionOffset.y 1, cursor at (3,5) and
		// bulletoffset 1 give direction (3,4)/5 = (0.6,0.8) and spawn point (0.6,1.8,0). Only the
		// y offset is used, and z is zeroed so aiming stays in the XY plane.
		mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		mousePos.z = 0f;
		shootPosition = transform.position;
		shootPosition = new Vector3(shootPosition.x,shootPosition.y + shootPositionOffset.y, shootPosition.z);
		shootDirection = mousePos - shootPosition;
		shootDirection.z = 0f;
		shootDirection.Normalize();
		shootPosition = shootPosition + shootDirection * bulletoffset;
	
		Ray ray = new Ray(shootPosition, shootDirection);
	
		Debug.DrawRay(ray.origin,ray.direction);
	
		//Check whether to aim or to shoot
		if(Input.GetButtonDown("Fire1") && release == false)
		{
			// Aiming starts only if a PauseMenu object was found at Start, it has a PauseMenu
			// component, and its PauseGame is false.
			if(pauseMenu!=null)
			{
				if(pauseMenu.GetComponent<PauseMenu>()!=null)
				{
					if(pauseMenu.GetComponent<PauseMenu>().PauseGame==false)
					{
						if(aim == false)
						{
							aim = true;
						}
					}
				}
			}
		}
		//Check whether to release arrow
		if(Input.GetButtonUp("Fire1"))
		{
			if(aim == true)
			{
				// Only a full charge fires an arrow; letting go earlier drops a BulletDrop
				// instead.
				if(fullcharged == true)
				{
					StartCoroutine(ShootRelease());
					GA.API.Design.NewEvent("Player Shoot Position",transform.position);
					shootCount ++;
					GetComponent<SoundPlayer>().PlaySFXShoots();
					if(powerShot==true)
					{
						// newBullet is cleared after each release, so this guard allows one main
						// arrow per release.
						if(newBullet == null)
						{
							if(powerBullet!=null)
							{
								newBullet = Instantiate(powerBullet,shootPosition,Quaternion.identity) as GameObject;
								newBullet.transform.position = shootPosition;
								newBullet.transform.position = new Vector3
									(newBullet.transform.position.x,newBullet.transform.position.y, newBullet.transform.position.z -0.5f);
								// The arrow is turned to face its flight: direction (0.6,0.8)
								// gives atan2 of about 53.13 degrees about z.
								float arrowRotate = Mathf.Atan2(shootDirection.y,shootDirection.x)* Mathf.Rad2Deg;
								newBullet.transform.eulerAngles = new Vector3 (0f, 0f, arrowRotate);
								newBullet.GetComponent<Bullet>().arrowType = Bullet.ArrowType.NORMAL_STRONG;
								newBullet.GetComponent<Bullet>().SetDie(arrowLifeTime);
								newBullet.rigidbody.velocity = shootDirection * arrowSpeed;
							}
						}
					}
					else
					{
						if(newBullet == null)
						{
							newBullet = Instantiate(bullet,shootPosition,Quaternion.identity) as GameObject;
							newBullet.transform.position = shootPosition;
							newBullet.transform.position = new Vector3
								(newBullet.transform.position.x,newBullet.transform.position.y, newBullet.transform.position.z -0.5f);
							float arrowRotate = Mathf.Atan2(shootDirection.y,shootDirection.x)* Mathf.Rad2Deg;
							newBullet.transform.eulerAngles = new Vector3 (0f, 0f, arrowRotate);
							newBullet.GetComponent<Bullet>().arrowType = Bullet.ArrowType.NORMAL;
							newBullet.GetComponent<Bullet>().SetDie(arrowLifeTime);
							newBullet.rigidbody.velocity = shootDirection * arrowSpeed;
							
							// Upgraded normal shots add two arrows. Each is shifted in its own
							// rotated frame by a random x within plus or minus
							// powerArrowTranslate.x, one by +y and one by -y. Each flies at a
							// random speed within arrowSpeed plus or minus upgradeOffsetSpeed.
							if(upgradeShot==true)
							{
								GameObject newBullet1 = null;
								GameObject newBullet2 = null;
								newBullet1 = Instantiate(bullet,shootPosition,Quaternion.identity) as GameObject;
								newBullet2 = Instantiate(bullet,shootPosition,Quaternion.identity) as GameObject;
								
								newBullet1.transform.eulerAngles = new Vector3 (0f, 0f, arrowRotate);
								newBullet1.GetComponent<Bullet>().arrowType = Bullet.ArrowType.NORMAL;
								newBullet2.transform.eulerAngles = new Vector3 (0f, 0f, arrowRotate);
								newBullet2.GetComponent<Bullet>().arrowType = Bullet.ArrowType.NORMAL;
								
								upgradePosX = Random.Range(-powerArrowTranslate.x,powerArrowTranslate.x);
								
								upgradePosition = new Vector3(upgradePosX,powerArrowTranslate.y,powerArrowTranslate.z);
								newBullet1.transform.Translate(upgradePosition,Space.Self);
								upgradePosX = Random.Range(-powerArrowTranslate.x,powerArrowTranslate.x);
								upgradePosition = new Vector3(upgradePosX,-powerArrowTranslate.y,powerArrowTranslate.z);
								newBullet2.transform.Translate(upgradePosition,Space.Self);
								
								newBullet1.GetComponent<Bullet>().SetDie(arrowLifeTime);
								newBullet2.GetComponent<Bullet>().SetDie(arrowLifeTime);
								
								upgradeSpeed = Random.Range(arrowSpeed - upgradeOffsetSpeed, arrowSpeed + upgradeOffsetSpeed);
								newBullet1.rigidbody.velocity = shootDirection * upgradeSpeed;
								
								upgradeSpeed = Random.Range(arrowSpeed - upgradeOffsetSpeed, arrowSpeed + upgradeOffsetSpeed);
								newBullet2.rigidbody.velocity = shootDirection * upgradeSpeed;
							}
						}
					}
				}
				else
				{
					GetComponent<SoundPlayer>().PlaySFXWeakShot();
					GameObject newDrop = Instantiate(BulletDrop,shootPosition,Quaternion.identity) as GameObject;

					// The drop is pushed sideways toward the aim side by failArrowForce and up by
					// 10; for example, after 0.6 s of charging at rate 0.5 the sideways push is
					// 1.3.
					if(shootDirection.x > 0f)
					{
						newDrop.rigidbody.AddForce(Vector3.right.x * failArrowForce,10f,0f);
					}
					else
					{
						newDrop.rigidbody.AddForce(Vector3.left.x * failArrowForce,10f,0f);
					}
					failArrowForce = 1f;
					if(playerAnimation !=null)
					{
						playerAnimation.GetComponent<PlayerAnimation>().ResetArmRotation();
					}
				}
				// Every release clears all charge state, so the next shot starts charging from
				// zero and its weak-shot force from 1.
				newBullet = null;
				aim = false;
				fullcharged = false;
				powerShot = false;
				chargeTimer = 0f;
				failArrowForce = 1f;
			}
		}
		if(aim==true)
		{
			// chargeTimer stops advancing here at fullChargeDuration; the first frame past it
			// latches fullcharged and zeroes failArrowForce.
			if(chargeTimer < fullChargeDuration)
			{
				chargeTimer += Time.deltaTime;
				if(fullcharged==false)
				{
					failArrowForce+= failArrowForceRate*Time.deltaTime;
				}
			}
			else if(fullcharged==false)
			{
				fullcharged = true;
				failArrowForce = 0f;
			}
			if(upgradeShot == true)
			{
				// With upgradeShot, powerShot latches once chargeTimer reaches
				// powerChargeDuration; this block keeps advancing the timer even after full
				// charge.
				if(chargeTimer < powerChargeDuration)
				{
					chargeTimer += Time.deltaTime;
				}
				else if(powerShot == false)
				{
					powerShot = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Clears the aim, charge and cooldown flags so nothing fires when input resumes.
	/// </summary>
	public void CinematicMode()
	{
		aim = false;
		release = false;
		fullcharged = false;
		powerShot = false;
		chargeTimer = 0f;
	}
	
	/// <summary>
	/// On reaching the level teleporter, the shot count is sent as a GA design event and added to
	/// Global's total; shootCount itself is not reset here.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if(other.name=="LevelTeleporter")
		{
			GA.API.Design.NewEvent("Player shoot count",shootCount);
			GameObject gameinstance = GameObject.Find("Global");
			if(gameinstance!=null)
			{
				gameinstance.GetComponent<Global>().TotalPlayerShoot +=shootCount;
			}
		}
	}
	
	/// <summary>
	/// After shootDelay the cooldown lifts. If Fire1 is still held, aiming resumes at once and
	/// charging starts from zero, because the release already cleared the timer.
	/// </summary>
	private IEnumerator ShootRelease()
	{
		//Allow a period of time before shooting again
		release = true;
		yield return new WaitForSeconds(shootDelay);
		release = false;
		aim = false;
		if(Input.GetButton("Fire1"))
		{
			aim = true;
		}
	}
}
