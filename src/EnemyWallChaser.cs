/*
 * Moves a wall horizontally after the player, with its speed picked from distance bands, and
 * resets it near the player after a death. Update starts Reset when PlayerProperties reports the
 * player dead, and the isPlayerDeath flag keeps one death from being handled twice. Touching the
 * player fades to the save point and resets. Reaching the object named WallChaserEndTrigger stops
 * the wall, shows its EnemyGhost and shakes the camera, then after delays loads MainMenu.
 */
using UnityEngine;
using System.Collections;

public class EnemyWallChaser : MonoBehaviour 
{
	public GameObject levelTeleporter;
	public bool isActive;
	/// <summary>
	/// Set at the end trigger, after which Update's timer counts toward playerDeathTimer.
	/// </summary>
	[HideInInspector]
	public bool isInstantKill;

	public bool isMoving;
	public bool moveRight = true;
	public Vector3 moveVec = Vector3.right;
	public Vector3 playerDeathOffset = Vector3.zero;
	public Vector3 fallAmount = Vector3.zero;
	public Vector3 gizmoOffset = Vector3.zero;
	public float resetDuration = 2;
	public float fallDuration = 2;
	public float normalSpeed = 1;
	public float fastSpeed = 2;
	public float slowSpeed = 0.5f;
	public float fastDistance = 1;
	public float normalDistance = 1;
	public float slowDistance = 1;
	public float deathDelay = 2;
	public float playerDeathTimer = 4;
	public bool gizmoToggle = true;

	private GameObject player;
	private PlayerSavePoint playerSave;
	private Vector3 resetPosition = Vector3.zero;
	private Vector3 gizmoCenter = Vector3.zero;
	public float moveSpeed = 1;
	private float distancetoPlayer = 1;
	public bool dialogEnded;
	private float timer;
	private bool isPlayerDeath;
	private bool bAtStart = true;
	private float startTime;

	// Use this for initialization
	void Start () 
	{
		isMoving = true;
		resetPosition = transform.position;
		player = GameObject.Find("Player"); 
		
		if(player != null)
		    playerSave = player.GetComponent<PlayerSavePoint>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Starts Reset while the player is dead and no death is being handled; Reset does nothing
		// unless dialogEnded.
		if (!isPlayerDeath && player != null && player.GetComponent<PlayerProperties>() != null && player.GetComponent<PlayerProperties>().Dead)
			StartCoroutine(Reset());

		if (isInstantKill)
		{
			// Once the timer passes playerDeathTimer it sets isPlayerDeath, which keeps Update and
			// the player trigger from starting another reset.
			timer += Time.deltaTime;
			if (!isPlayerDeath && timer >= playerDeathTimer)
			{
				isPlayerDeath = true;
			}
		}
	    
		if(isActive)
		{
			if(moveRight)
				moveVec = Vector3.right;
			else
				moveVec = Vector3.left;	
						
			// For the first 3 seconds of activity the wall crawls at slowSpeed, and startTime
			// counts only frames where isActive is true.
			if (bAtStart)
			{
				if(startTime > 3.0f)
					bAtStart = false;
				else
					startTime += Time.deltaTime;
				
				moveSpeed = slowSpeed;
			}
			
			else
			{
			    distancetoPlayer = Vector3.Distance(player.transform.position, transform.position);
			    // Bands are tested fast, then slow, then normal, and a distance that matches none
			    // keeps the previous speed. With fast 10, slow 2 and normal 5, a distance of 12 is
			    // fast, 1 is slow, 4 is normal and 7 leaves the speed unchanged.
			    if(distancetoPlayer >= fastDistance)
				    moveSpeed = fastSpeed;
 			    
 				else if(distancetoPlayer <= slowDistance)
 				    moveSpeed = slowSpeed;
 				    
 				else if(distancetoPlayer <= normalDistance)
 				    moveSpeed = normalSpeed;
 			}
 			
 			
			rigidbody.velocity = moveVec * moveSpeed;
		}
	}
	
	/// <summary>
	/// Unity runs this as a coroutine because it returns IEnumerator, which lets the end-trigger
	/// branch wait.
	/// </summary>
	IEnumerator OnTriggerEnter(Collider other) 
	{
		if(other.CompareTag("Player") && !isPlayerDeath)
		{
			//Resets position of wall chasing
			isPlayerDeath = true;
			//Fade to blackout screen
			if (playerSave != null)
				StartCoroutine (playerSave.FadeToSavePoint()); 
			
			StartCoroutine(Reset());
		}
		
		//Check collision with EndTrigger
		if(other.name == "WallChaserEndTrigger")
		{   
		    if(GetComponent<EnemyGhost>().isAppear == false)
			    GetComponent<EnemyGhost>().Appear();
		
		    // Clearing isActive first keeps a repeat contact from starting this sequence again
		    // while the wall is stopped.
		    if (isActive == true)
			{
				isActive = false; rigidbody.velocity = Vector3.zero; 
				isInstantKill = true; 
				GameObject myCamera = GameObject.Find("MainCamera"); 
				myCamera.GetComponent<SmoothCamera2D>().CameraShake(1, 1.0f, 0.0f, 1.0f, 1.7f, true);
				
				//Delay to kill player after hp fade out
				yield return new WaitForSeconds(deathDelay);
				
				//Fade to blackout screen
				StartCoroutine (player.GetComponent<PlayerSavePoint>().FadeToSavePoint()); 
				
				//Wait for fade to completely black
				yield return new WaitForSeconds(1);
				
				Application.LoadLevel("MainMenu");
			}	
		}
	}
	
	public void ResetPosition()
	{
		transform.position = resetPosition;
	}
	
	void OnDrawGizmos()
	{
		if (gizmoToggle)
		{
			gizmoCenter = transform.position + gizmoOffset; 
		    Gizmos.color = Color.red;
		    Gizmos.DrawWireSphere (gizmoCenter, fastDistance);
		    Gizmos.color = Color.green;
		    Gizmos.DrawWireSphere (gizmoCenter, slowDistance);
		    Gizmos.color = Color.blue;
		    Gizmos.DrawWireSphere (gizmoCenter, normalDistance);
		}
	}
	
	/// <summary>
	/// Spawns levelTeleporter here and points its LevelTeleporter at MainMenu.
	/// </summary>
	public void SpawnLevelTeleporter()
	{
		GameObject l = Instantiate(levelTeleporter, transform.position, Quaternion.identity) as GameObject;
		l.GetComponent<LevelTeleporter>().nextLevelName = "MainMenu";
		
	}

	/// <summary>
	/// Does nothing unless dialogEnded is set. Otherwise it stops the wall, waits resetDuration and
	/// moves it to the player's x plus playerDeathOffset.x, keeping its own y and z, then resumes.
	/// </summary>
	public IEnumerator Reset()
	{
		if (dialogEnded)
		{
			// Marks the death handled, so Update starts no second reset while it runs.
			isPlayerDeath = true;
			isActive = false;
			rigidbody.velocity = Vector3.zero;
			yield return new WaitForSeconds(resetDuration);
			transform.position = new Vector3(player.transform.position.x + playerDeathOffset.x, transform.position.y, transform.position.z);
			isPlayerDeath = false;
			isActive = true;
		}
	}
}
