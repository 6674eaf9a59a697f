/*
 * Turns a bullet hit into a move command for the parent BoatPlatform. The bullet is destroyed
 * after 0.25 s. If the boat is active, its speed ramp restarts and its direction is set from this
 * switch's name. A SoundBoat on the parent, if there is one, plays a hit sound.
 */
using UnityEngine;

public class BoatSwitch : MonoBehaviour {

	private GameObject parent;
	private bool rightSwitch = true;
	private SoundBoat soundBoat;
	
	// Use this for initialization
	void Start () {
		parent = transform.parent.gameObject;
		if(parent != null && parent.GetComponent<SoundBoat>() != null)
		{
			soundBoat = parent.GetComponent<SoundBoat>();
		}
		// Any name other than BoatRightSwitch counts as a left switch.
		if(this.name == "BoatRightSwitch")
		{
			rightSwitch = true;
		}
		else
		{
			rightSwitch = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other){
		if(other.CompareTag("Bullet"))
		{
			other.GetComponent<Bullet>().DestroyBullet(0.25f);
			if(parent.GetComponent<BoatPlatform>().Activate)
			{
				parent.GetComponent<BoatPlatform>().MyTime = 0.0f;
				parent.GetComponent<BoatPlatform>().IsMove = true;
				parent.GetComponent<BoatPlatform>().MoveRight = rightSwitch;
			}
			if(soundBoat != null)
			{
				soundBoat.PlaySfxHit();
			}
		}
	}
}
