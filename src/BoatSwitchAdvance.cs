/*
 * Direction switch for BoatPlatformAdvance. Its object name picks one of four SwitchType values. A
 * bullet hitting it, while the parent boat is active, restarts the parent's speed ramp, starts it
 * moving and hands it this direction. The ship-acceleration sound on SoundWorld plays on every
 * bullet hit, whether or not the boat moved.
 */
using UnityEngine;

public class BoatSwitchAdvance : MonoBehaviour {

	public enum SwitchType
	{
		LEFTSWITCH,
		RIGHTSWITCH,
		UPSWITCH,
		DOWNSWITCH
	}
	private GameObject parent;
	private GameObject SoundWorld;
	private SwitchType type;
	private bool activate;
	
	/// <summary>
	/// Toggles the collider and sets the material's alpha to 1 or 0. An inactive switch is
	/// invisible and cannot be hit.
	/// </summary>
	public bool Activate
	{
		set
		{
			activate = value;
			if(activate)
			{
				collider.enabled = true;
				renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			}
			else
			{
				collider.enabled = false;
				renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
			}
		}
		
		get{return activate;}
	}
	
	// Use this for initialization
	void Start () {
		parent = transform.parent.gameObject;
		// A name matching none of the four leaves type at its default, LEFTSWITCH.
		if(this.name == "BoatRightSwitch")
		{
			type = SwitchType.RIGHTSWITCH;
		}
		else if(this.name == "BoatLeftSwitch")
		{
			type = SwitchType.LEFTSWITCH;
		}
		else if(this.name == "BoatUpSwitch")
		{
			type = SwitchType.UPSWITCH;
		}
		else if(this.name == "BoatDownSwitch")
		{
			type = SwitchType.DOWNSWITCH;
		}
		
		SoundWorld = GameObject.Find ("SoundWorld");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other){
		if(other.CompareTag("Bullet"))
		{
			other.GetComponent<Bullet>().DestroyBullet(0.25f);
			if(parent.GetComponent<BoatPlatformAdvance>().Activate)
			{
				parent.GetComponent<BoatPlatformAdvance>().MyTime = 0.0f;
				parent.GetComponent<BoatPlatformAdvance>().IsMove = true;
				parent.GetComponent<BoatPlatformAdvance>().SwitchType = type;
			}
			if(SoundWorld){
				SoundWorld.GetComponent<SoundEnvironment>().PlayShipAccelSFX();
			}
		}
	}
}
