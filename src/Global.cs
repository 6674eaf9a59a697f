/*
 * Holds a saved health value and player totals for deaths, shots and jumps, exposed through
 * read/write properties.
 */
using UnityEngine;

public class Global : MonoBehaviour
{
	public int lastHealthValue = 10;
	bool healthSaved;
	
	int totalPlayerDeath;
	int totalPlayerShoot;
	int totalPlayerJump;
	
	public bool HealthSaved
	{
		get
		{
			return healthSaved;
		}
		set
		{
			healthSaved = value;
		}
	}
	
	public int TotalPlayerDeath
	{
		get
		{
			return totalPlayerDeath;
		}
		set
		{
			totalPlayerDeath = value;
		}
	}
	
	public int TotalPlayerJump
	{
		get
		{
			return totalPlayerJump;
		}
		set
		{
			totalPlayerJump = value;
		}
	}
	
	public int TotalPlayerShoot
	{
		get
		{
			return totalPlayerShoot;
		}
		set
		{
			totalPlayerShoot = value;
		}
	}
	
	void Start()
	{
		// Keeps this object and its counters alive when Application.LoadLevel replaces the scene.
		DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
