/*
 * Fades a group of child objects in or out once a linked OrbTrigger becomes active, using iTween
 * for the alpha and switching each child's collider. Start sets the starting state by mode: an
 * object named ThreePuzzle is left as it is, a disappearing group keeps its look, and any other
 * group starts fully transparent with trigger colliders. Update polls the trigger and runs its
 * fade a single time. The isFade and isTreeActive flags raised here are read and cleared by
 * TreeFade.
 */
using UnityEngine;

public class FadeEnvironment : MonoBehaviour {

	public GameObject orbTrigger;

    /// <summary>
    /// Latch set after the fade has run, so the trigger is acted on only once even while it stays
    /// active.
    /// </summary>
    bool isActive;
    public bool isFade;
    public bool isTreeActive;

    public bool isDisappear;

	// Use this for initialization
	void Start () {
        if (gameObject.name == "ThreePuzzle")
        {
        }
        else if (isDisappear)
        {
            isFade = true;
        }
        else
        {
            isFade = true;
            // GetComponentsInChildren includes this object's own Transform, so the root is made
            // transparent too, and the loop reads a renderer and collider from every entry.
            Transform[] trans = gameObject.transform.GetComponentsInChildren<Transform>();
            foreach (Transform t in trans)
            {
                // Keeps the material's current RGB and sets only alpha to 0, so the group is
                // invisible until it fades in to alpha 1.
                t.gameObject.renderer.material.color = new Color(t.gameObject.renderer.material.color.r, t.gameObject.renderer.material.color.g, t.gameObject.renderer.material.color.b, 0f);
                t.gameObject.collider.isTrigger = true;
            }
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
        // With no orbTrigger assigned this never passes, and the group stays in its Start state.
        if (!isActive && orbTrigger != null && orbTrigger.GetComponent<OrbTrigger>().isActive)
        {
            if (gameObject.name == "ThreePuzzle")
            {
                Transform[] trans = gameObject.transform.GetComponentsInChildren<Transform>();
                foreach (Transform t in trans)
                {
                    // The puzzle fades out after a 1 s delay over 1 s, yet its colliders become
                    // solid right away.
                    iTween.FadeTo(t.gameObject, iTween.Hash("alpha", 0f, "time", 1f, "delay", 1f));
                    t.gameObject.collider.isTrigger = false;
                }
            }
            else
            {
                isTreeActive = true;
                if(isDisappear)
                {
                    Transform[] trans = gameObject.transform.GetComponentsInChildren<Transform>();
                    foreach (Transform t in trans)
                    {
                        iTween.FadeTo(t.gameObject,0f,1f);
                        t.gameObject.collider.isTrigger = true;
                        t.gameObject.collider.enabled = false;
                    }
                }
                else
                {
                    Transform[] trans = gameObject.transform.GetComponentsInChildren<Transform>();
                    foreach (Transform t in trans)
                    {
                        iTween.FadeTo(t.gameObject, 1f, 1f);
                        t.gameObject.collider.isTrigger = false;
                        t.gameObject.collider.enabled = true;
                    }
                }
                
            }
            isActive = true;
        }
	}
}
