// J9 to J14: the player. Each test is the host: it builds a level's few objects from the game's
// classes (ground, the Player with its scripts, PlayerFocus, MainCamera, HealthBar...), runs
// frames with scripted input and checks what the game did.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The objects of a level that the player's scripts look for, as a scene holds them.</summary>
class PlayerWorld {
	public GameObject player, focus, camera, healthBar;
	public Global global;
	public PlayerController controller;
	public PlayerProperties properties;
	public PlayerSavePoint savePoint;
	public PlayerAnimation animation;
	public SoundPlayer sound;

	public PlayerWorld (float groundHalf = 100) {
		Engine.Reset();
		GA.Clear();
		Scenes.Level(groundHalf);
		player = GameObject.Find("Player");
		focus = GameObject.Find("PlayerFocus");
		camera = GameObject.Find("MainCamera");
		healthBar = GameObject.Find("HealthBar");
		global = Scenes.Find<Global>("Global");
		controller = player.GetComponent<PlayerController>();
		properties = player.GetComponent<PlayerProperties>();
		savePoint = player.GetComponent<PlayerSavePoint>();
		animation = player.GetComponent<PlayerAnimation>();
		sound = player.GetComponent<SoundPlayer>();
	}

	public static GameObject Box (string name, string tag, Vector3 center, Vector3 size, bool trigger) {
		return Scenes.Box(name, tag, center, size, trigger);
	}

	public static GameObject Prefab (string path, params System.Type[] components) {
		GameObject go = new GameObject(path, components);
		Engine.AddResource(path, go);
		return go;
	}

	public Vector3 Position { get { return player.transform.position; } }
	public string MainTrack { get { return animation.AnimMainState.Animation.Name; } }
	// Whether one of the player's sources played a clip whose name starts so.
	public bool Played (string clip) {
		return player.GetComponentsInChildren<AudioSource>().Any(a => a.played.Any(c => c.StartsWith(clip)));
	}
	public float Alpha (string name) { return GameObject.Find(name).guiTexture.color.a; }

	// Steps until the condition holds (at most the given seconds); true if it did.
	public static bool RunUntil (System.Func<bool> condition, float seconds) {
		for (float t = 0; t < seconds; t += 1 / 60f) {
			if (condition()) return true;
			Engine.Step();
		}
		return condition();
	}

	public static void Near (float expected, float actual, float tolerance) {
		Assert.InRange(actual, expected - tolerance, expected + tolerance);
	}

	public static void NoExceptions () {
		Assert.DoesNotContain(Engine.Log, line => line.Contains("Exception"));
	}
}

public class PlayerTests {

	[Fact]
	public void J9_AxisWalksJumpLandsHeldByRestrictAndCinematic_CameraFollowsFocus () {
		PlayerWorld w = new PlayerWorld();
		Engine.Run(0.3f);
		Assert.True(w.controller.Grounded);

		Engine.SetAxis("Horizontal", 1);
		Engine.Run(0.5f);
		Assert.InRange(w.Position.x, 3.5f, 4.5f);
		Assert.True(w.player.GetComponent<CharacterController>().velocity.x > 7);

		Engine.SetAxis("Horizontal", 0);
		Engine.SetButton("Jump", true);
		Engine.Step();
		Engine.SetButton("Jump", false);
		Engine.Run(0.25f);
		Assert.True(w.controller.CanJump);
		Assert.False(w.controller.Grounded);
		Assert.True(w.Position.y > 2.5f);
		Assert.True(PlayerWorld.RunUntil(() => w.controller.Grounded, 1.5f));
		Assert.False(w.controller.CanJump);
		PlayerWorld.Near(1, w.Position.y, 0.01f);
		Assert.Equal(1, w.global.TotalPlayerJump);

		// The focus is on the player and the camera has caught up with it.
		Engine.Run(1f);
		Assert.Equal(w.Position, w.focus.transform.position);
		PlayerWorld.Near(w.Position.x, w.camera.transform.position.x, 0.05f);

		float x = w.Position.x;
		w.controller.RestrictMovement = true;
		Engine.SetAxis("Horizontal", 1);
		Engine.SetButton("Jump", true);
		Engine.Run(0.5f);
		Engine.SetButton("Jump", false);
		PlayerWorld.Near(x, w.Position.x, 0.001f);
		PlayerWorld.Near(1, w.Position.y, 0.01f);

		// A shake that freezes the player puts it in cinematic mode until the shake ends.
		w.controller.RestrictMovement = false;
		w.camera.GetComponent<SmoothCamera2D>().CameraShake(0.2f, 0.2f, 0, 1, 0, true);
		Engine.Run(0.5f);
		Assert.True(w.properties.CinematicMode);
		PlayerWorld.Near(x, w.Position.x, 0.001f);
		Engine.Run(1f);
		Assert.False(w.properties.CinematicMode);
		Assert.True(w.Position.x > x + 1);
		PlayerWorld.NoExceptions();
	}

	[Fact]
	public void J10_WalkAnimationFacingAndSoundsFollowMovement () {
		PlayerWorld w = new PlayerWorld();
		// The landing sound of the first frame ends before the walk starts.
		Engine.Run(1.2f);
		Assert.Equal("IdleMoving", w.MainTrack);

		Engine.SetAxis("Horizontal", 1);
		Engine.Run(0.3f);
		Assert.Equal("Walk", w.MainTrack);
		Assert.False(w.player.GetComponent<SkeletonAnimation>().skeleton.FlipX);
		Assert.True(w.Played("DR"));

		Engine.SetAxis("Horizontal", -1);
		Engine.Run(0.3f);
		Assert.True(w.player.GetComponent<SkeletonAnimation>().skeleton.FlipX);

		Engine.SetAxis("Horizontal", 0);
		Engine.Run(0.3f);
		Assert.Equal("IdleMoving", w.MainTrack);

		Engine.SetButton("Jump", true);
		Engine.Run(0.1f);
		Engine.SetButton("Jump", false);
		Assert.Equal("IdleJump", w.MainTrack);
		Assert.True(w.Played("Jump"));
		Assert.True(PlayerWorld.RunUntil(() => w.controller.Grounded, 1.5f));
		Engine.Step();
		Assert.Equal("IdleMoving", w.MainTrack);

		// A hit plays the hurt animation and sound and fades the skeleton for the hit window.
		w.properties.TakeDamage(1);
		Engine.Step();
		Assert.Equal("BeingAttacked", w.MainTrack);
		Assert.Equal(0.5f, w.player.GetComponent<SkeletonAnimation>().skeleton.A);
		Assert.True(w.Played("sfx6"));
		PlayerWorld.NoExceptions();
	}

	[Fact]
	public void J11_ChargedFire1ShootsArrowTowardMouse_EarlyReleaseDrops () {
		PlayerWorld w = new PlayerWorld();
		Scenes.Arrows();
		Engine.Run(0.2f);

		// The mouse up and to the right of the player, who is in the middle of the screen.
		Engine.MouseTo(1040, 720);
		Engine.SetButton("Fire1", true);
		Engine.Run(1.2f);
		Assert.True(w.player.GetComponent<PlayerShoot>().FullCharged);
		Engine.SetButton("Fire1", false);
		Engine.Step();
		GameObject arrow = GameObject.Find("Bullet(Clone)");
		Assert.NotNull(arrow);
		Vector3 v = arrow.rigidbody.velocity;
		PlayerWorld.Near(50, v.magnitude, 0.01f);
		Assert.True(v.x > 0 && v.y > 0);
		Vector3 aim = w.player.GetComponent<PlayerShoot>().ShootDirection;
		PlayerWorld.Near(aim.y / aim.x, v.y / v.x, 0.001f);
		float x = arrow.transform.position.x;
		Engine.Run(0.1f);
		Assert.True(arrow.transform.position.x > x + 3);
		Assert.Contains(GA.Events, e => e.EventName == "Player Shoot Position");
		Assert.True(w.Played("Shoot"));

		// After the shot delay, a short charge only drops a weak arrow.
		Engine.Run(1f);
		Engine.SetButton("Fire1", true);
		Engine.Run(0.3f);
		Engine.SetButton("Fire1", false);
		Engine.Step();
		Assert.NotNull(GameObject.Find("BulletDrop(Clone)"));
		PlayerWorld.NoExceptions();
	}

	[Fact]
	public void J12_SpikesLowerHealthWithHitWindow_HeartsFollow_ZeroIsDeath () {
		PlayerWorld w = new PlayerWorld();
		int[] damage = { 2, 6, 2 };
		for (int i = 0; i < 3; i++)
			PlayerWorld.Box("Spike" + i, "Spike", new Vector3(3 + 10 * i, 1, 0), new Vector3(1, 2, 1), true).AddComponent<Spike>().damageValue = damage[i];
		Engine.Run(0.2f);

		Engine.SetAxis("Horizontal", 1);
		Assert.True(PlayerWorld.RunUntil(() => w.properties.Health < 10, 1f));
		Assert.Equal(8, w.properties.health);
		Assert.True(w.properties.BeingAttack);
		Assert.True(w.Played("sfx6"));
		Engine.Run(w.properties.BeingAttackDuration - 0.1f);
		Assert.True(w.properties.BeingAttack);
		Assert.Equal(8, w.properties.health);
		Engine.Run(0.15f);
		Assert.False(w.properties.BeingAttack);
		PlayerWorld.Near(0, w.Alpha("Heart5"), 0.01f);
		PlayerWorld.Near(1, w.Alpha("Heart4"), 0.01f);

		// Down to 2: one heart left, and the heart symbol blinks.
		Assert.True(PlayerWorld.RunUntil(() => w.properties.Health == 2, 1.5f));
		Engine.Run(1.1f);
		PlayerWorld.Near(0, w.Alpha("Heart2"), 0.01f);
		PlayerWorld.Near(1, w.Alpha("Heart1"), 0.01f);
		Assert.True(w.Alpha("HeartShape") < 1);

		Assert.True(PlayerWorld.RunUntil(() => w.properties.Dead, 1.5f));
		Assert.Equal(0, w.properties.health);
		Assert.Equal(1, w.global.TotalPlayerDeath);
		Assert.True(w.Played("sfx7"));
		Engine.Run(0.8f);
		Assert.True(w.Alpha("Heart1") < 0.05f);
		PlayerWorld.NoExceptions();
	}

	[Fact]
	public void J13_SavePointRecordsAndHeals_KillZoneFadesBackThere () {
		PlayerWorld w = new PlayerWorld(10);
		PlayerWorld.Prefab("SavePointTxt", typeof(TextMesh));
		PlayerWorld.Prefab("savePointParticle2");
		PlayerWorld.Prefab("savePointLight");
		PlayerWorld.Box("SavePoint", "Untagged", new Vector3(5, 1, 0), new Vector3(1, 2, 1), true).AddComponent<SavePoint_Collider>();
		GameObject pit = PlayerWorld.Box("KillZone", "Untagged", new Vector3(15, -10, 0), new Vector3(12, 2, 4), true);
		pit.AddComponent<TriggerPlayer>().notDetectDistance = 20;
		pit.AddComponent<RestartToLastCheckpoint>();
		w.properties.health = 4;
		Engine.Run(0.2f);

		Engine.SetAxis("Horizontal", 1);
		Assert.True(PlayerWorld.RunUntil(() => w.properties.health == 10, 1f));
		Assert.Equal(new Vector3(5, 1, 0), w.savePoint.CurSavePos);
		Assert.False(w.savePoint.BoatSaveActivate);
		Assert.True(w.Played("sfx10"));
		w.properties.health = 3;

		// Off the edge of the ground and down into the kill zone.
		Assert.True(PlayerWorld.RunUntil(() => w.properties.Dead, 3f));
		Engine.SetAxis("Horizontal", 0);
		Assert.True(w.Position.y < -5);
		Engine.Run(0.9f);
		Assert.True(w.Alpha("FadeScreen") > 0.9f);
		Assert.True(w.properties.Dead);

		Assert.True(PlayerWorld.RunUntil(() => !w.properties.Dead, 0.5f));
		Assert.Equal(new Vector3(5, 1, 0), w.Position);
		Assert.Equal(10, w.properties.health);
		Assert.Equal(1, w.global.TotalPlayerDeath);
		Assert.False(w.Played("sfx8")); // the respawn sound follows a second later
		Engine.Run(1.1f);
		Assert.True(w.Played("sfx8"));
		Assert.True(w.Alpha("FadeScreen") < 0.01f);
		Assert.True(w.controller.Grounded);
		PlayerWorld.Near(5, w.Position.x, 0.001f);

		// A second fall fades back there again.
		Engine.SetAxis("Horizontal", 1);
		Assert.True(PlayerWorld.RunUntil(() => w.properties.Dead, 3f));
		Assert.True(PlayerWorld.RunUntil(() => !w.properties.Dead, 1.5f));
		Assert.Equal(new Vector3(5, 1, 0), w.Position);
		PlayerWorld.NoExceptions();
	}

	[Fact]
	public void J14_DroppedHealthOrbCollectedOnTouch_HealthRisesAndOrbFliesToBar () {
		PlayerWorld w = EnemyTests.World();
		EnemyGhost ghost = EnemyTests.Ghost(new Vector3(6, 2.5f, 0), 1);
		ghost.dropHealth = true;
		ghost.numHealthDrop = 1;
		w.properties.health = 6;
		Engine.Run(0.2f);

		// The ghost dies and drops the orb from its eye; it falls to the ground.
		ghost.deductHealth(1);
		GameObject orb = GameObject.FindGameObjectWithTag("HealthDrop");
		Engine.Run(1.5f);
		Assert.InRange(orb.transform.position.y, 0f, 0.5f);
		PlayerWorld.Near(5.5f, orb.transform.position.x, 0.01f);

		Engine.SetAxis("Horizontal", 1);
		Assert.True(PlayerWorld.RunUntil(() => w.properties.health > 6, 1.5f));
		Engine.SetAxis("Horizontal", 0);
		Assert.Equal(8, w.properties.health);
		Engine.Step();
		Assert.True(w.Played("sfx2"));
		Assert.False(w.properties.CollectHealth);
		float y = orb.transform.position.y;
		Engine.Run(0.2f);
		Assert.True(orb.transform.position.y > y + 2);
		Assert.True(PlayerWorld.RunUntil(() => orb == null, 1.5f));
		PlayerWorld.NoExceptions();
	}
}
