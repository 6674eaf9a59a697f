/*
 * Steers a rigidbody along x from the horizontal input axis by applying a mass-independent
 * velocity change that is capped at MaxVelocityChange.
 */
using UnityEngine;

public class GA_ExampleController : MonoBehaviour {
    public float Speed = 1f; 
    public float MaxVelocityChange = 10f;

	// Update is called once per frame
	void Update () {
        Vector3 targetVelocity = new Vector3(Input.GetAxis("Horizontal"), 0, 0);
        targetVelocity *= Speed;
        Vector3 velocity = rigidbody.velocity;
        Vector3 velocityChange = (targetVelocity - velocity);
        // Example: target x of 1 and current x of -20 gives a change of 21, which is clamped to
        // 10.
        velocityChange.x = Mathf.Clamp(velocityChange.x, -MaxVelocityChange, MaxVelocityChange);
        velocityChange.y = 0;
        velocityChange.z = 0;

        rigidbody.AddForce(velocityChange, ForceMode.VelocityChange);     
	}
}
