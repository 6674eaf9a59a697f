/*
 * Zooms the orthographic main camera when the player enters this trigger. activateCamera shifts
 * the player focus offset and stops any tween still running on a CameraTrigger-tagged object. It
 * then tweens the camera's orthographicSize from its current value to finalOrthoSize over
 * transitionDuration.
 */
using UnityEngine;

public class CameraTrigger : MonoBehaviour 
{
	GameObject playerFocus;
	GameObject myCamera;
	bool isActive;

	public float initZoom = 0f;
	public float finalOrthoSize = 24f;
	public float transitionDuration = 5f;
	public Vector3 focusOffset = Vector3.zero;
	public bool deleteOnTrigger;

	// Use this for initialization
	void Start () 
	{
		myCamera = GameObject.Find ("MainCamera");
		playerFocus = GameObject.Find ("PlayerFocus");
		// initZoom is overwritten here with the camera's size at start, so a value set in the
		// inspector has no effect.
		initZoom = myCamera.GetComponent<Camera>().orthographicSize;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

    public void activateCamera()
    {
        if(playerFocus != null && playerFocus.GetComponent<PlayerFocus>() != null) {
            // Resetting before adding keeps offsets from stacking: each trigger sets the focus to
            // its default plus its own focusOffset.
            playerFocus.GetComponent<PlayerFocus>().ResetOffset();
            playerFocus.GetComponent<PlayerFocus>().offset += focusOffset;
        }

        GameObject[] cameraTriggerList = GameObject.FindGameObjectsWithTag("CameraTrigger");
        foreach(GameObject cameraTrigger in cameraTriggerList) {
            if(cameraTrigger != null) {
                // Stopping the other triggers' tweens means only the newest zoom writes
                // orthographicSize when triggers are entered in quick succession.
                iTween.Stop(cameraTrigger);
            }
        }

        if (myCamera != null) {
            // The tween runs on this object; with deleteOnTrigger it is destroyed once the zoom
            // has had its time.
            iTween.ValueTo(this.gameObject, iTween.Hash(
                "from", myCamera.GetComponent<Camera>().orthographicSize, "to", finalOrthoSize, "time", transitionDuration,
                "onupdatetarget", this.gameObject, "onupdate", "UpdateOrthoSize"));
        }

        if (deleteOnTrigger)
            Destroy(this.gameObject, transitionDuration);
    }

	void OnTriggerEnter(Collider other) {
        if(other.CompareTag("Player")) {
            activateCamera();
        }
	}

	void OnTriggerExit(Collider other) {
	}

	/// <summary>
	/// iTween calls this by name on each step of the ValueTo with the interpolated size.
	/// </summary>
	void UpdateOrthoSize(float value) {
		if(myCamera != null) {
			myCamera.GetComponent<Camera>().orthographicSize = value;
		}
	}
}
