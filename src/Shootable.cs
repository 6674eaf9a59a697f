using UnityEngine;

/// <summary>
/// Takes one health per bullet and fades out its Spine skeleton before destroying itself.
/// </summary>
public class Shootable : MonoBehaviour {
	
	private FinalSecondAnimationScript animation;
	
	// Use this for initialization
	public int health = 1;
	public float deathDuration = 1;
	
	void Start () 
	{
		animation = GetComponent<FinalSecondAnimationScript>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	void OnTriggerEnter (Collider other) {
		
		if(other.CompareTag("Bullet")) 
		{
			if(other.GetComponent<Bullet>() != null)
			{
				other.GetComponent<Bullet>().DestroyBullet(0.5f);
			}
			
			// Bullet takes 'damage' of value 1
			health = health - 1;
		    
			// If health drops to 0
			if(health <= 0)
			{
		      	// Ensure health doesn't drop below 0
		      	health = 0;
				
		      	collider.enabled = false; 
				iTween.Stop(gameObject);
				
				// The fade needs the animation script; the object goes after deathDuration either way.
				if(animation != null)
				{
		      		iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", deathDuration, "onupdate", "UpdateDeathValue"));
				}
				Destroy(gameObject, deathDuration);
			}
		}
	}
	
	/// <summary>
	/// Receives iTween's value each frame, sweeping skeleton alpha from 1 to 0.
	/// </summary>
	void UpdateDeathValue(float value)
	{
		if(animation != null)
		{
			if(animation.Skeleton != null)
			{
				animation.Skeleton.A = value;
			}
		}
	}
}
