/*
 * Runs two child teeth, "SpikeTeethUp" and "SpikeTeethDown", in an endless close-open cycle.
 * CloseTeeth moves both toward the center, and the lower tooth's completion calls OpenTeeth.
 * OpenTeeth returns both to their start positions, and the lower tooth's completion calls
 * CloseTeeth again. A positive timerStartDelay postpones the first close, counted in Update.
 */
using UnityEngine;

public class SpikeTeeth : MonoBehaviour {
	GameObject spikeUp;
	GameObject spikeDown;
	public float closeDelay = 0;
	public float openDelay = 0;
	public float timerStartDelay = 0;
	public Vector3 centerOffset = Vector3.zero;
	public float closeDuration = 0.5f;
	public float openDuration = 1f;
	private bool start = true;
	/// <summary>
	/// This is scratch storage rewritten for each tooth in CloseTeeth.
	/// </summary>
	private Vector3 center = Vector3.zero;
	private Vector3 initPosTeethUp = Vector3.zero;
	private Vector3 initPosTeethDown = Vector3.zero;
	/// <summary>
	/// Time counted toward timerStartDelay.
	/// </summary>
	private float timerDelay = 0;
	
	void Start () 
	{
		spikeUp = transform.FindChild("SpikeTeethUp").gameObject;
		spikeDown = transform.FindChild("SpikeTeethDown").gameObject;
		// The starting world positions of the teeth become the targets for opening.
		initPosTeethUp = spikeUp.transform.position;
		initPosTeethDown = spikeDown.transform.position;
		
		if(timerStartDelay > 0)
			start  = false;
		else
			CloseTeeth();
	}
	
	void Update () 
	{
		if(!start)
		{
			timerDelay += Time.deltaTime;
			if(timerDelay >= timerStartDelay)
			{
				CloseTeeth();
				start = true;
				timerDelay = 0;
			}
		}
	}
	
	void CloseTeeth()
	{
		if(spikeUp)
		{
			center = transform.position + centerOffset;
			// The upper tooth stops half of its own local y scale above the center. With center y
			// 0 and scale y 2, it stops at y 1.
			center = new Vector3(center.x, center.y + spikeUp.transform.localScale.y/2f, center.z);
			// Closing waits openDelay before moving.
			iTween.MoveTo(spikeUp, iTween.Hash("position", center, "time", closeDuration, 
				"easetype", iTween.EaseType.easeInExpo, "delay", openDelay));
		}
		if(spikeDown)
		{
			center = transform.position + centerOffset;
			// The lower target also uses spikeUp's scale, so with the same numbers it stops at y
			// -1.
			center = new Vector3(center.x, center.y-spikeUp.transform.localScale.y/2f, center.z);
			// onCompleteTarget points back to this object because the tween runs on the child,
			// while OpenTeeth lives here.
			iTween.MoveTo(spikeDown, iTween.Hash("position", center, "time", closeDuration, 
				"easetype", iTween.EaseType.easeInExpo, "delay", openDelay, "onComplete", "OpenTeeth", "onCompleteTarget", gameObject));
		}
	}
	
	void OpenTeeth()
	{
		if(spikeUp)
		{
			iTween.MoveTo(spikeUp, iTween.Hash("position", initPosTeethUp, "time", openDuration, 
				"easetype", iTween.EaseType.easeInExpo, "delay", closeDelay));
		}
		if(spikeDown)
		{
			iTween.MoveTo(spikeDown, iTween.Hash("position", initPosTeethDown, "time", openDuration, 
				"easetype", iTween.EaseType.easeInExpo, "delay", closeDelay, "onComplete", "CloseTeeth", "onCompleteTarget", gameObject));
		}
	}
}
