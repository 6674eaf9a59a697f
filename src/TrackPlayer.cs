/*
 * Reports player data through GA.API.Design.NewEvent. It sends the position at each death, found
 * by watching PlayerProperties.Dead change. On the first SendData call it sends the death count
 * and the seconds since Start or the last Reset.
 */
using UnityEngine;

public class TrackPlayer : MonoBehaviour
{
	GameObject player;
	/// <summary>
	/// Edge detector, so a death counts once even while Dead stays true across frames.
	/// </summary>
	bool death;
	bool endLevel;
	
	int deathCount;
	float startTime;
	float endTime;
	float curTime;
	
	// Use this for initialization
	void Start ()
	{
		player = GameObject.Find("Player");
		startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(!death)
		{
			if(player != null && player.GetComponent<PlayerProperties>().Dead)
			{
				death =true;
				GA.API.Design.NewEvent("Player Death Position",player.transform.position);
				deathCount++;
			}
		}
		else
		{
			if(player !=null && !player.GetComponent<PlayerProperties>().Dead)
			{
				death = false;
			}
		}
	}
	
	public void Reset()
	{
		deathCount = 0;
		// A later SendData measures time from this reset.
		startTime = Time.time;
		endTime = 0;
		curTime = 0;
	}
	
	public void SendData()
	{
		if(!endLevel)
		{
			endTime = Time.time;
			// e.g. a startTime of 12.5 and a Time.time of 97.5 send 85 seconds.
			curTime = endTime-startTime;
			GA.API.Design.NewEvent("Player death count",deathCount);
			GA.API.Design.NewEvent("Player time taken on level",curTime);
			
			// endLevel is never cleared, not even by Reset, so later SendData calls send nothing.
			endLevel = true;
		}
	}
}
