// J33 the GameAnalytics example and J34 the developer tools. Each test is the host: it builds the
// few objects the scripts work on, runs frames with keys and axes, and checks what they changed.
using System.Collections.Generic;
using System.Linq;
using Spine;
using UnityEngine;
using Xunit;

public class ToolsTests {

	// A bubble skeleton: "Default" hides the bubble and stills the mouth, "Appear"/"Disappear" scale
	// the bubble up/down over 0.5 s, "Talking" swings the mouth 0 -> 30 -> 0 over 0.5 s.
	const string BubbleJson = @"{
		""bones"": [ { ""name"": ""root"" }, { ""name"": ""bubble"", ""parent"": ""root"" }, { ""name"": ""mouth"", ""parent"": ""bubble"" } ],
		""animations"": {
			""Default"": { ""bones"": {
				""bubble"": { ""scale"": [ { ""time"": 0, ""x"": 0, ""y"": 0 } ] },
				""mouth"": { ""rotate"": [ { ""time"": 0, ""angle"": 0 } ] } } },
			""Appear"": { ""bones"": { ""bubble"": { ""scale"": [ { ""time"": 0, ""x"": 0, ""y"": 0 }, { ""time"": 0.5, ""x"": 1, ""y"": 1 } ] } } },
			""Disappear"": { ""bones"": { ""bubble"": { ""scale"": [ { ""time"": 0, ""x"": 1, ""y"": 1 }, { ""time"": 0.5, ""x"": 0, ""y"": 0 } ] } } },
			""Talking"": { ""bones"": { ""mouth"": { ""rotate"": [ { ""time"": 0, ""angle"": 0 }, { ""time"": 0.25, ""angle"": 30 }, { ""time"": 0.5, ""angle"": 0 } ] } } }
		}
	}";

	static GameObject Skeleton (string name, string json) {
		GameObject go = new GameObject(name);
		Scenes.Skeleton(go, json);
		return go;
	}

	static void Key (KeyCode key) {
		Engine.Press(key);
		Engine.Step();
		Engine.Release(key);
	}

	[Fact]
	public void J33_BallFallsAtItsSpeedOntoTheFloor_GameOverReachesGA_PaddleFollowsAxis () {
		Engine.Reset();
		GA.Clear();
		GameObject floor = PlayerWorld.Box("Floor", "Untagged", new Vector3(0, -0.5f, 0), new Vector3(40, 1, 4), false);
		floor.AddComponent<MeshRenderer>();
		floor.AddComponent<GA_ExampleFloor>();

		GameObject ball = new GameObject("Ball");
		ball.transform.position = new Vector3(-5, 10, 0);
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<SphereCollider>();
		ball.AddComponent<GA_ExampleBall>().Speed = 5;

		// The paddle rests in the floor's box: touching the floor is no game over for what is not "Ball".
		GameObject paddle = PlayerWorld.Box("Paddle", "Untagged", new Vector3(5, 0.2f, 0), new Vector3(2, 0.5f, 1), false);
		paddle.AddComponent<Rigidbody>().useGravity = false;
		paddle.AddComponent<GA_ExampleController>().Speed = 3;
		Engine.SetAxis("Horizontal", 1);

		Engine.Run(1);
		Assert.Equal(Color.red, floor.renderer.material.color);
		PlayerWorld.Near(5, ball.rigidbody.velocity.magnitude, 0.001f);
		PlayerWorld.Near(5, 10 - ball.transform.position.y, 0.3f);
		PlayerWorld.Near(8, paddle.transform.position.x, 0.05f);
		Assert.Empty(GA.Events);

		Assert.True(PlayerWorld.RunUntil(() => ball == null, 1.5f));
		GA.DesignEvent end = Assert.Single(GA.Events);
		Assert.Equal("GameOver", end.EventName);
		Vector3 at = end.Position.Value;
		Assert.InRange(at.y, 0.3f, 0.5f); // the ball's bottom just reached the floor's top
		PlayerWorld.Near(-5, at.x, 1);
		Assert.True(paddle);
		PlayerWorld.NoExceptions();
	}

	[Fact]
	public void J34_DeveloperToolsFollowTheirKeysAndFrames () {
		Engine.Reset();
		GameObject bubble = Skeleton("Bubble", BubbleJson);
		bubble.AddComponent<BubbleAnimation>();
		GameObject enemy = Skeleton("Enemy", @"{ ""bones"": [ { ""name"": ""root"" } ] }");
		enemy.AddComponent<EnemySpineFade>();
		enemy.AddComponent<EnemyFadeTest>(); // also on F: it swings a private alpha that nothing reads
		GameObject plane = new GameObject("Plane");
		plane.AddComponent<MeshRenderer>();
		GameObject tools = new GameObject("Tools");
		tools.AddComponent<ChangeColor>();
		tools.AddComponent<DetectLeaks>();
		Engine.Step();

		// DetectLeaks: one label a type, most frequent first, following what lives.
		Assert.Contains("UnityEngine.GameObject: 4", Engine.Drawn);
		Assert.Contains("UnityEngine.MeshRenderer: 3", Engine.Drawn);
		Assert.Contains("DetectLeaks: 1", Engine.Drawn);
		List<int> counts = Engine.Drawn.Select(l => int.Parse(l.Substring(l.LastIndexOf(' ') + 1))).ToList();
		Assert.Equal(counts.OrderByDescending(c => c), counts);
		GameObject[] leaked = Enumerable.Range(0, 10).Select(i => new GameObject("leak")).ToArray();
		Engine.Step();
		Assert.Contains("UnityEngine.GameObject: 14", Engine.Drawn.Take(2));
		leaked[0].SetActive(false); // switched off, it is not found
		Engine.Step();
		Assert.Contains("UnityEngine.GameObject: 13", Engine.Drawn.Take(2));
		foreach (GameObject go in leaked) Object.Destroy(go); // gone at the end of the next frame
		Engine.Step();
		Engine.Step();
		Assert.Contains("UnityEngine.GameObject: 4", Engine.Drawn);

		// BubbleAnimation: hidden by Default; N shows the bubble and keeps the mouth talking.
		Skeleton bubbleSkeleton = bubble.GetComponent<SkeletonAnimation>().skeleton;
		Bone scale = bubbleSkeleton.FindBone("bubble"), mouth = bubbleSkeleton.FindBone("mouth");
		Assert.Equal(0, scale.ScaleX);
		Key(KeyCode.N);
		Engine.Run(0.6f);
		float most = 0;
		for (int i = 0; i < 60; i++) {
			Engine.Step();
			most = Mathf.Max(most, mouth.Rotation);
		}
		Assert.Equal(1, scale.ScaleX, 3);
		Assert.InRange(most, 25, 30);

		// ChangeColor: red falls by half a unit a second from white.
		Color c = plane.renderer.material.color;
		PlayerWorld.Near(1 - 0.5f * Time.time, c.r, 0.02f);
		Assert.Equal(1, c.b);

		// EnemySpineFade: F fades the skeleton out over a second (an iTween lives meanwhile), G back in.
		Skeleton enemySkeleton = enemy.GetComponent<SkeletonAnimation>().skeleton;
		Key(KeyCode.F);
		Assert.Contains("iTween: 1", Engine.Drawn);
		Engine.Run(0.05f);
		Assert.InRange(enemySkeleton.A, 0.01f, 0.99f);
		Engine.Run(1);
		Assert.Equal(0, enemySkeleton.A, 3);
		Assert.DoesNotContain(Engine.Drawn, l => l.StartsWith("iTween"));
		Key(KeyCode.G);
		Engine.Run(1.1f);
		Assert.Equal(1, enemySkeleton.A, 3);

		// M: the bubble goes and the mouth stills.
		Key(KeyCode.M);
		Engine.Run(1);
		Assert.Equal(0, scale.ScaleX, 3);
		Assert.Equal(0, mouth.Rotation, 3);

		// Red reached zero at 2 s; blue then fell to zero by 4 s; green and alpha kept.
		Engine.Run(4.2f - Time.time);
		c = plane.renderer.material.color;
		PlayerWorld.Near(0, c.r, 0.01f);
		PlayerWorld.Near(0, c.b, 0.01f);
		Assert.Equal(1, c.g);
		Assert.Equal(1, c.a);
		PlayerWorld.NoExceptions();
	}
}
