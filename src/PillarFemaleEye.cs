/*
 * A pillar that slides by moveAmount to close and slides back to open, moving over moveDuration
 * seconds with iTween. The first Close that finds a GlobalBgmPlayer also switches the background
 * music to its second track. When the closing move finishes, it activates the EnemyFemaleEyeBoss
 * if that boss has finished its dialog. Its collider is solid while closed and set as a trigger
 * while open.
 */
using UnityEngine;

public class PillarFemaleEye : MonoBehaviour
{
	bool close;
	bool playBgmBoss;
	public Vector3 moveAmount = Vector3.zero;
	public float moveDuration = 1;
	
	/// <summary>
	/// Start records both end positions, so changing moveAmount after Start has no effect.
	/// </summary>
	Vector3 initPos = Vector3.zero;
	Vector3 targetPos = Vector3.zero;
	GameObject player;

	// Use this for initialization
	void Start () 
	{
		player = GameObject.Find("Player");
		collider.isTrigger = false;
		initPos = transform.position;
		targetPos = transform.position + moveAmount;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	public void Close()
	{
		close = true;
		collider.isTrigger = false;
		// move towards 
		iTween.MoveTo(gameObject,iTween.Hash("position",targetPos,"time",moveDuration,"oncomplete","onCloseComplete"));
		// playBgmBoss makes the music switch happen at most once, and only after a GlobalBgmPlayer
		// has been found.
		if(playBgmBoss == false)
		{
		GameObject globalBgmPlayer = GameObject.Find("GlobalBgmPlayer");
			if(globalBgmPlayer != null && globalBgmPlayer.GetComponent<GlobalBgmPlayer>() != null)
			{
				// Whichever track is playing is faded with time 0 before the second track starts.
				// The main track is checked first.
				if(globalBgmPlayer.GetComponent<GlobalBgmPlayer>().SourceMain.isPlaying)
				{
					globalBgmPlayer.GetComponent<GlobalBgmPlayer>().FadeoutSourceMain(0);
				}
				else if(globalBgmPlayer.GetComponent<GlobalBgmPlayer>().SourceSecond.isPlaying)
				{
					globalBgmPlayer.GetComponent<GlobalBgmPlayer>().FadeoutSourceSecond(0);	
				}
				globalBgmPlayer.GetComponent<GlobalBgmPlayer>().PlayBgmSecond();
				playBgmBoss = true;
			}
		}
	}
	public void Open()
	{
		close = false;
		//move to original pos
		iTween.MoveTo(gameObject,iTween.Hash("position",initPos,"time",moveDuration));
		// Open makes the collider a trigger as soon as it starts moving, before the move back
		// ends. Close makes it solid before it starts moving.
		collider.isTrigger = true;
	}
	/// <summary>
	/// iTween calls this by name through oncomplete, so renaming it breaks the call.
	/// </summary>
	void onCloseComplete()
	{
		GameObject femaleEye = GameObject.Find("EnemyFemaleEyeBoss");
		if(femaleEye != null && femaleEye.GetComponent<EnemyFemaleEyeBoss>() != null)
		{
			if(femaleEye.GetComponent<EnemyFemaleEyeBoss>().EndDialog == true)
			{
				femaleEye.GetComponent<EnemyFemaleEyeBoss>().Activate = true;
			}
		}
	}
}
