/*
 * Makes this collider a save point. When an object tagged Player enters, it sets that object's
 * health to 10 and spawns a text prefab showing textToDisplay, a particle prefab and a light that
 * is destroyed after 3 seconds. It then disables its own collider, and Update counts delayTimer
 * seconds before enabling it again.
 */
using UnityEngine;

public class SavePoint_Collider : MonoBehaviour {

	private float timer;
	private bool collided; 

	private GameObject SavePointTxt;
	private GameObject savePointParticle2;
	private GameObject HealthRegain;
	private GameObject Health_Orb;

	public bool isMoving; 
	public bool isTriggered; 
    public bool activate;
    public string textToDisplay = string.Empty;
	public float delayTimer = 20.0f;
	public bool isDead;

	private GameObject SavePointLight;

    public bool Activate
    {
        get
        {
            return activate;
        }
    }

	// Use this for initialization
	void Start () {
		//Activate Movement Script for Roshielya
		isMoving = true;
		HealthRegain = Resources.Load ("HealthRegain") as GameObject;
		Health_Orb = Resources.Load ("Health_Orb") as GameObject;
		SavePointTxt = Resources.Load("SavePointTxt") as GameObject;
        savePointParticle2 = Resources.Load("savePointParticle2") as GameObject;
        SavePointLight = Resources.Load("savePointLight") as GameObject;
	}
	
	void OnTriggerEnter (Collider other) {
	
		// The collided flag blocks another trigger until the timer has run, even if entry fires
		// again.
		if (other.CompareTag ("Player") && !collided) {	
				
				activate = true;
				other.GetComponent<PlayerProperties>().health = 10;
				isTriggered = true;
				if(activate)
				{
					// SavePointTxt is the loaded prefab, so the text is set on the prefab before
					// Instantiate copies it.
					SavePointTxt.GetComponent<TextMesh>().text = textToDisplay;
					activate = false;
				}				
				
				Instantiate(SavePointTxt, new Vector3(transform.position.x, transform.position.y + 2.0f, transform.position.z), Quaternion.identity);
                Instantiate(savePointParticle2, new Vector3(transform.position.x - 0.2f, transform.position.y + 0.5f, transform.position.z), Quaternion.identity);

                GameObject tempLightHolder = Instantiate(SavePointLight, new Vector3(transform.position.x - 0.2f, transform.position.y + 0.5f, transform.position.z), Quaternion.identity) as GameObject;

                if (tempLightHolder)
                {
                    Destroy(tempLightHolder, 3.0f);
                }

				collided = true;
				// Update turns the collider back on once the timer resets.
				collider.enabled = false;
		}
	}
	// Update is called once per frame
	void Update () {
		if (collided) {
			// With the default delayTimer of 20, the save point can fire again 20 seconds after
			// its last trigger.
			timer += Time.deltaTime;
			if(timer >= delayTimer)
			{
				timer = 0.0f;
				collided = false;
				collider.enabled = true;
			}
		}
	}
}
