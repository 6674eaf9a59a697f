using UnityEngine;

public class GA_ExampleBall : MonoBehaviour {
    public float Speed = 1f;

	// Use this for initialization
	void Start () {
        rigidbody.velocity = new Vector3((Random.value * 0.2f) -0.1f, -1,0) * Speed;
	}
	
	// Update is called once per frame
	void Update () {
        rigidbody.AddForce(Vector3.down * 0.0001f);
        // Speed is reapplied every frame, so only the ball's direction changes.
        rigidbody.velocity = rigidbody.velocity.normalized * Speed;
	}
  
}
