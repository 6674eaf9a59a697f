/*
 * Every shootRate seconds, spawns the Bubble prefab from Resources at this object's position and
 * sets its lifetime to bubbleLifeTime. It then pushes the bubble up and to the right, with each
 * force component picked at random between its min and max.
 */
using UnityEngine;

public class BubbleShooter : MonoBehaviour {

	private GameObject bubble;
	private GameObject bubbleInst;
	
	public float verticalForceMax = 500.0f;
	public float verticaForceMin = 100.0f;
	public float horizontalForceMax = 500.0f;
	public float horizontalForceMin = 100.0f;
	public float shootRate = 1.0f;
	public float bubbleLifeTime = 10.0f;
	private float timer;
	
	Vector3 moveDirection = Vector3.zero;
	
	// Use this for initialization
	void Start () {
		bubble = Resources.Load("Bubble") as GameObject;
	}
	
	// Update is called once per frame
	void Update () {
	     
		timer += Time.deltaTime;
		if(timer >= shootRate)
		{
			bubbleInst = Instantiate(bubble, transform.position, Quaternion.identity) as GameObject;
			bubbleInst.GetComponent<Bubble>().maxLifetime = bubbleLifeTime;
			moveDirection = Vector3.up * Random.Range(verticaForceMin, verticalForceMax);
			moveDirection += Vector3.right * Random.Range(horizontalForceMin, horizontalForceMax);
			
			bubbleInst.rigidbody.AddForce(moveDirection);
			// The timer goes back to zero instead of subtracting shootRate, so leftover frame time
			// is dropped and at most one bubble spawns per frame.
			timer = 0.0f;
		}
	}
}
