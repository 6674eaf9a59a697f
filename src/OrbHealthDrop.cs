/*
 * A health orb that hangs in place until a bullet hits it. It then falls under gravity, rests
 * where it lands, and after PlaceHealth is called flies toward the object named HealthBar and
 * destroys itself there. It spawns a blue glow that follows it, and it stops colliding with
 * players, enemies, other health drops and spikes that enter its trigger.
 */
using UnityEngine;

public class OrbHealthDrop : MonoBehaviour
{
	public bool isActive;
	private GameObject HealthBarObj;
	private bool MoveOrb;
	Vector3 eulerAngleVelocity =new Vector3(0,0,180);
	float speed = 20;

	// Use this for initialization
	void Start ()
	{
		GameObject blueGlow = Resources.Load ("blue_glow") as GameObject;
		GameObject glowObj =Instantiate(blueGlow,transform.position,Quaternion.identity) as GameObject;
		glowObj.GetComponent<particle_glow_script>().followGameObject(this.gameObject);

		HealthBarObj = GameObject.Find("HealthBar");

		// An orb placed inactive falls from the start instead of waiting for a bullet.
		if(isActive == false)
			rigidbody.useGravity = true;
	}
	void OnTriggerEnter(Collider other)
	{
		if(isActive && other.CompareTag("Bullet"))
		{
			rigidbody.useGravity = true;
			isActive = false;
			// Stops the bullet dead and starts its fade, so it does not carry on past the orb.
			other.gameObject.rigidbody.velocity = Vector3.zero;
			other.gameObject.GetComponent<Bullet>().DeathFade();
		}
		if(other.CompareTag("Player"))
		{
			Physics.IgnoreCollision(collider,other.collider,true);
		}
		if(other.CompareTag("Enemy"))
		{
			Physics.IgnoreCollision(collider,other.collider);
		}
		if(other.CompareTag("HealthDrop"))
		{
			Physics.IgnoreCollision(collider,other.collider,true);
		}
		if(other.CompareTag("Spike") && collider.enabled && other.collider.enabled)
		{
			Physics.IgnoreCollision(collider,other.collider,true);
		}
		if(other.CompareTag("Ground"))
		{
			// Landing clears both velocity and gravity, so the orb stays where it touched down.
			rigidbody.velocity = Vector3.zero;
			rigidbody.useGravity = false;
		}
	}
	public void PlaceHealth()
	{
		MoveOrb = true;
	}
	void FixedUpdate()
	{
		if(MoveOrb)
		{
			if(HealthBarObj != null)
			{
				// The target is 2 units above the health bar, and the orb also steps 0.1 back in z
				// each physics step. For example, with speed 20 and a 0.02 s step, it moves 0.4
				// units toward the target per step.
				Vector3 to = HealthBarObj.transform.position + new Vector3(0,2,0);
				Vector3 dir = (to - transform.position).normalized;
				Vector3 p = rigidbody.position + new Vector3(0,0,-0.1f);
				rigidbody.MovePosition(p +dir * speed * Time.deltaTime);

				Quaternion deltaRotation = Quaternion.Euler(eulerAngleVelocity * Time.deltaTime);
				rigidbody.MoveRotation(rigidbody.rotation * deltaRotation);
				// Only height is checked, so the orb is destroyed once it reaches the target's y,
				// even if it has not reached its x.
				if(rigidbody.position.y >= to.y)
				{
					if(gameObject)
					{
						Destroy(gameObject);
					}
					MoveOrb = false;
				}
			}
		}
	}
}
