using UnityEngine;

public class TrackPosition : MonoBehaviour
{
	public float maxTimer = 1.0f;
	float trackTimer;
	public bool isActive;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		if(isActive)
		{
			trackTimer += Time.deltaTime;
			// While active, the object's position is sent once every maxTimer seconds under its
			// name plus "Position".
			if(trackTimer >= maxTimer)
			{
				GA.API.Design.NewEvent(this.name+"Position",this.transform.position);
				trackTimer = 0;
			}
		}
	}
}
