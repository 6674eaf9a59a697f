/*
 * Floating damage number that shows the health given to setEnemy, keeps itself 5 units above that
 * enemy and fades out over one second before destroying itself.
 */
using UnityEngine;

public class dmgTxt : MonoBehaviour {

	private GameObject enemy;
	private int health;
	// Use this for initialization
	void Start () {
		Vector3 amount = transform.position;
		amount = new Vector3(0, -20, 0);
		gameObject.GetComponent<TextMesh>().text = health.ToString();
		iTween.MoveBy(gameObject, iTween.Hash("amount", amount, "time", 0.8f, "easetype", iTween.EaseType.easeOutQuint));
		// The fade's oncomplete names destroyItweenAnimation, so renaming that method leaves the
		// object alive.
		iTween.FadeTo(gameObject, iTween.Hash("alpha", 0, "time", 1f, "oncomplete", "destroyItweenAnimation"));
	}
	
	void destroyItweenAnimation()
	{
		Destroy(gameObject);
	}
	// Update is called once per frame
	void Update () {
		if(enemy)
		{
			Vector3 position = enemy.transform.position;
			position.y = position.y + 5;
			position.z = -0.2f;
			transform.position = position;
		}
	}
	
	/// <summary>
	/// Call this before Start runs, such as right after Instantiate, or the text shows 0.
	/// </summary>
	public void setEnemy(GameObject myEnemy, int myHealth)
	{
		enemy = myEnemy;
		health = myHealth;
	}
}
