/*
 * Slides pillar1 and pillar2 17 units along -x with a door sound and a camera shake. This happens
 * when the player enters the trigger with toBeTriggered set, or wait seconds after an EnemyGhost
 * on this object reaches zero health. movePillarBack slides them back; collided lets the forward
 * slide happen once.
 */
using UnityEngine;

public class pillarCollider : MonoBehaviour {

	public GameObject pillar1;
	public GameObject pillar2;
	public bool isBossFight = false;
	public bool toBeTriggered = false;
	public float wait = 1f;
	
	private GameObject mycamera;
	private bool collided = false;
	private GameObject DoorSFXObj;
	private float waitTimer;
	private bool bmovePillar;

	// Use this for initialization
	void Start () {
		DoorSFXObj = GameObject.Find("SoundWorld");		
		mycamera = GameObject.Find("MainCamera");		
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(toBeTriggered)
		{
			if(other.CompareTag("Player") && !collided)
			{
				DoorSFXObj.GetComponent<SoundEnvironment>().PlayDoorSFX();
				collided = true;
				if(pillar1)
					iTween.MoveBy(pillar1, new Vector3(-17f,0,0), 2.0f);
				if(pillar2)
					iTween.MoveBy(pillar2, new Vector3(-17f,0,0), 2.0f);
				
				mycamera.GetComponent<SmoothCamera2D>().CameraShake(0.5f, 0.5f, 0f, 2f, 0f, true);
			}
		}
	}
	/// <summary>
	/// Reached only from Update's timer; this slide takes 4 seconds, twice the trigger's 2.
	/// </summary>
	void movePillar()
	{
		if(DoorSFXObj)
			DoorSFXObj.GetComponent<SoundEnvironment>().PlayDoorSFX();
		if(!collided)
		{
		collided = true;
		if(pillar1)
			iTween.MoveBy(pillar1, new Vector3(-17f,0,0), 4.0f);
		if(pillar2)
			iTween.MoveBy(pillar2, new Vector3(-17f,0,0), 4.0f);
		
		mycamera.GetComponent<SmoothCamera2D>().CameraShake(0.5f, 0.5f, 0f, 2f, 0f, true);
		}
	}
	
	/// <summary>
	/// miniBoss calls this during a boss fight. It moves the pillars only after a forward slide and
	/// leaves collided set.
	/// </summary>
	public void movePillarBack()
	{
		if(DoorSFXObj)
			DoorSFXObj.GetComponent<SoundEnvironment>().PlayDoorSFX();
		
		if(collided)
		{
		if(pillar1)
			iTween.MoveBy(pillar1, new Vector3(17f,0,0), 4.0f);
		if(pillar2)
			iTween.MoveBy(pillar2, new Vector3(17f,0,0), 4.0f);
		
		mycamera.GetComponent<SmoothCamera2D>().CameraShake(0.5f, 0.5f, 0f, 2f, 0f, true);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(!collided && gameObject.GetComponent<EnemyGhost>())
		{
			if(gameObject.GetComponent<EnemyGhost>().health <= 0)
			{
				bmovePillar = true;
			}
		}
		if(bmovePillar)
		{
			// waitTimer starts at zero and is never reset, so with wait 1 the move comes about one
			// second after health first reads zero.
			waitTimer += Time.deltaTime;
			
			if (waitTimer >= wait)
			{
				bmovePillar = false;	
				movePillar();
			}
		}
	}
}
