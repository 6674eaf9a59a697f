using UnityEngine;

public class ShowGizmo : MonoBehaviour {

	public Texture imageGizmo;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Icons are looked up by name in the editor's Gizmos folder.
	/// </summary>
	void OnDrawGizmos()
	{
		if (imageGizmo == null)
		{
			Gizmos.DrawIcon(transform.position, "IconDefault" ,true);
		}
		else
		{
			Gizmos.DrawIcon(transform.position, imageGizmo.name, true);
		}
	}
}
