/*
 * Gradually lowers the red and then the blue channel of the material on the object named Plane,
 * leaving green and alpha as they were. Each channel goes from 1 towards 0 at 0.5 per second, so
 * red takes about two seconds and blue about two more.
 */
using UnityEngine;

public class ChangeColor : MonoBehaviour {
	private GameObject WhitePlane;
	private Color PlaneColor;
	private float BlueValue;
	private float GreenValue;
	private float speed;
	private float RedDecrease;
	private float BlueDecrease;
	private bool ChangeBlue;

	// Use this for initialization
	void Start () {
		WhitePlane = GameObject.Find("Plane");
		PlaneColor = WhitePlane.renderer.material.color;
		speed = 0.5f;
		RedDecrease = 1f;
		BlueDecrease = 1f;
		ChangeBlue = false;
	}
	
	// Update is called once per frame
	void Update () {
		ChangeRedValue();
		ChangeBlueValue();
	}
	
	void ChangeRedValue()
	{
		if(RedDecrease > 0f)
		{
			RedDecrease -= Time.deltaTime * speed;
			// The last step can take the value slightly below 0 before the red stage stops.
			PlaneColor.r = RedDecrease;
			WhitePlane.renderer.material.color = PlaneColor;
			print(RedDecrease);
		}
		else
			ChangeBlue = true;
	}
	
	void ChangeBlueValue()
	{
		if(BlueDecrease > 0f && ChangeBlue == true)
		{
			BlueDecrease -= Time.deltaTime * speed;
			PlaneColor.b = BlueDecrease;
			WhitePlane.renderer.material.color = PlaneColor;
			print(BlueDecrease);
		}
		else
			ChangeBlue = false;
	}
}
