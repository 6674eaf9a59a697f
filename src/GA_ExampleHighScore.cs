using UnityEngine;

public class GA_ExampleHighScore : MonoBehaviour {

	// The example round ends where the ball came down; GameAnalytics gets that position.
	public static void GameOver (Vector3 position) {
		GA.API.Design.NewEvent("GameOver", position);
	}
}
