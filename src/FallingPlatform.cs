/*
 * Makes the platform fall away when the player lands on it from above, then restores it. On
 * landing, a shaking dummy copy replaces the platform's look and the platform turns transparent.
 * After fallStartDelay, the dummy gets gravity and both colliders become triggers, so the player
 * drops through. After disppearDelay, the platform becomes solid again and fades back in. One
 * timer serves both phases and is reset at each switch.
 */
using UnityEngine;

public class FallingPlatform : MonoBehaviour 
{
	public float disppearDelay = 2.0f;
	public float fallStartDelay = 1.0f;
	public float appearDuration = 0.5f;
	GameObject fallingPlatformDummy;
	GameObject platformDummyInst;
	
	private bool canFall = false;
	private bool isFall = false;
	private float timer = 0f;
	
	void Start()
	{
		fallingPlatformDummy = Resources.Load("FallingPlatformDummy") as GameObject;
	}
	
	void Update()
	{
		if(canFall && !isFall)
		{
			timer += Time.deltaTime;
			// The fall waits until the dummy exists.
			if(timer >= fallStartDelay && platformDummyInst)
			{
				platformDummyInst.rigidbody.useGravity = true;
				platformDummyInst.collider.isTrigger = true;
				// Making the platform's own collider a trigger stops it supporting the player.
				gameObject.collider.isTrigger = true;
				isFall = true;
				timer = 0;
			}
		}
		if(isFall)
		{
			timer += Time.deltaTime;
			if(timer >= disppearDelay)
			{
				isFall = false;
				canFall = false;
				gameObject.collider.isTrigger = false;
				iTween.FadeTo(gameObject, 1, appearDuration);
				timer = 0;
			}
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		//If the player hit the plaftorm from the top, make it fall after certain time
		if(other.gameObject.CompareTag("Player"))
		{
			// The player counts as landing only when they are higher than the platform's pivot,
			// and only once until the platform resets.
			if(other.gameObject.transform.position.y > gameObject.transform.position.y && !canFall)
			{
				canFall = true;
				platformDummyInst = Instantiate(fallingPlatformDummy, transform.position, transform.rotation) as GameObject;
				platformDummyInst.transform.localScale = transform.localScale;
				iTween.ShakePosition(platformDummyInst.gameObject, new Vector3(0.1f, 0.1f, 0), fallStartDelay);
				gameObject.renderer.material.color = new Color(1,1,1,0);
			}
		}
	}
	
	
}
