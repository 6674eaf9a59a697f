// J28 to J31: the world. Each test is the host: it builds a level's few objects from the game's
// classes around the player (PlayerWorld), shoots arrows as PlayerShoot does (the "Bullet" prefab
// given a velocity), runs frames and checks what the platforms, boats, puzzles and props did.
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static PlayerWorld;

public class WorldTests {

	// A level with the arrow prefab (a trigger box flying without gravity) and its "SoundWorld"
	// (world sounds world0 to world9, poison drop sounds).
	static PlayerWorld World (float groundHalf = 100) {
		PlayerWorld w = new PlayerWorld(groundHalf);
		Scenes.Arrows();
		SoundEnvironment s = new GameObject("SoundWorld").AddComponent<SoundEnvironment>();
		s.SFXClips = Enumerable.Range(0, 10).Select(i => new AudioClip { name = "world" + i }).ToArray();
		s.PoisonDropSFXClips = new[] { new AudioClip { name = "drop" }, new AudioClip { name = "drop" } };
		s.sfxArrowHit = new AudioClip[0];
		s.sfxRockHit = new AudioClip[0];
		return w;
	}

	// A shot arrow, as PlayerShoot makes one.
	static GameObject Shoot (Vector3 from, Vector3 velocity) {
		GameObject arrow = (GameObject)Object.Instantiate(Resources.Load("Bullet"), from, Quaternion.identity);
		arrow.GetComponent<Bullet>().SetDie(2);
		arrow.rigidbody.velocity = velocity;
		return arrow;
	}

	// Shoots rightwards at a target from 1.5 units to its left.
	static GameObject ShootAt (GameObject target) {
		return Shoot(target.transform.position - new Vector3(1.5f, 0, 0), new Vector3(20, 0, 0));
	}

	// A shown box with the given scripts.
	static GameObject Thing (string name, Vector3 at, Vector3 size, bool trigger, params System.Type[] scripts) {
		GameObject go = Box(name, "Untagged", at, size, trigger);
		go.AddComponent<MeshRenderer>();
		foreach (System.Type t in scripts) go.AddComponent(t);
		return go;
	}

	static BoxCollider AddBox (GameObject go, Vector3 center, Vector3 size, bool trigger) {
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.center = center;
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	static GameObject Child (GameObject parent, GameObject child, Vector3 local) {
		child.transform.parent = parent.transform;
		child.transform.localPosition = local;
		return child;
	}

	static GameObject Sound { get { return GameObject.Find("SoundWorld"); } }

	static bool Played (GameObject go, string clip) {
		return go.GetComponentsInChildren<AudioSource>().Any(a => a.played.Any(c => c.StartsWith(clip)));
	}

	// A Spine skeleton with these one-second animations (and the skins "default" and "S1").
	static GameObject Skeleton (string name, params string[] animations) {
		GameObject go = new GameObject(name);
		Scenes.Skeleton(go, Scenes.SkeletonJson(new[] { "root" }, new[] { "default", "S1" }, 1, animations));
		return go;
	}

	// One of an animation script's (private) tracks.
	static Spine.AnimationState Track (MonoBehaviour script, string track) {
		FieldInfo f = script.GetType().GetField(track, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
		return (Spine.AnimationState)f.GetValue(script);
	}

	// The animation an animation script plays on one of its tracks.
	internal static string Playing (MonoBehaviour script, string track = "animMainState") {
		Spine.Animation a = Track(script, track).Animation;
		return a == null ? null : a.Name;
	}

	// How long that animation has played since it was (re)started.
	static float Elapsed (MonoBehaviour script, string track = "animMainState") {
		return (float)typeof(Spine.AnimationState).GetField("time", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Track(script, track));
	}

	static float Alpha (GameObject go) { return go.renderer.material.color.a; }

	[Fact]
	public void J28_PlatformsCarryAndFall_ShotsMoveBreakBridgeAndFadeScenery () {
		PlayerWorld w = World();
		// A platform going between x 20 and 26, 4.5 up: a solid top and a trigger over it. The player
		// stands on it from the start.
		GameObject moving = Thing("MovingPlatform", new Vector3(20, 4.5f, 0), new Vector3(4, 1, 4), false);
		AddBox(moving, new Vector3(0, 0.25f, 0), new Vector3(4, 1.5f, 4), true);
		MovingPlatform mover = moving.AddComponent<MovingPlatform>();
		mover.targetPosition = new Vector3(26, 4.5f, 0);
		mover.moveDuration = 1.5f;
		w.player.transform.position = new Vector3(20, 6, 0);
		// Carried there and back, within half a unit of where it landed (the platform is 4 wide).
		foreach (float x in new[] { 26f, 20f }) {
			Engine.Run(1.5f);
			Near(x, moving.transform.position.x, 0.01f);
			Near(x, w.Position.x, 0.5f);
			Near(6, w.Position.y, 0.01f);
		}

		// A falling platform: landing on it leaves a shaking copy in its place.
		GameObject dummy = Prefab("FallingPlatformDummy", typeof(Rigidbody), typeof(MeshRenderer), typeof(FallingPlatformDummy));
		dummy.rigidbody.useGravity = false;
		AddBox(dummy, Vector3.zero, new Vector3(4, 1, 4), false);
		GameObject falling = Thing("FallingPlatform", new Vector3(40, 4.5f, 0), new Vector3(4, 1, 4), false);
		AddBox(falling, new Vector3(0, 0.25f, 0), new Vector3(4, 1.5f, 4), true);
		falling.AddComponent<FallingPlatform>();
		w.player.transform.position = new Vector3(40, 6.6f, 0);
		Engine.Run(0.3f);
		GameObject copy = GameObject.Find("FallingPlatformDummy(Clone)");
		Assert.NotNull(copy);
		Assert.Equal(0, Alpha(falling));
		Near(6, w.Position.y, 0.15f);
		// After a second the copy falls, the player with it, and the copy fades out on the ground;
		// then the platform comes back.
		Assert.True(RunUntil(() => w.Position.y < 5, 1f));
		Assert.True(falling.collider.isTrigger);
		Assert.True(RunUntil(() => copy == null, 2.5f));
		Assert.True(RunUntil(() => !falling.collider.isTrigger, 1f));
		Engine.Run(0.6f);
		Near(1, Alpha(falling), 0.001f);

		// Beside the player (x 40): a hidden platform with its orb, a breakable, a bridge's switch,
		// and scenery with its orb and a tree that turns to it.
		GameObject platform = Thing("PlatformShootable", new Vector3(44, 4.5f, 0), new Vector3(4, 1, 4), false);
		GameObject orb = Child(platform, Thing("Orb", Vector3.zero, Vector3.one, true, typeof(OrbTrigger)), new Vector3(0, 1.5f, 0));
		platform.AddComponent<PlatformShootable>().targetPosition = new Vector3(48, 4.5f, 0);
		GameObject breakable = Thing("Breakable", new Vector3(44, 8, 0), Vector3.one, true, typeof(BreakableShootablePlatform));
		GameObject bridge = Thing("Bridge", new Vector3(50, 5, 0), new Vector3(4, 0.5f, 4), false, typeof(Bridge));
		bridge.GetComponent<Bridge>().targetPos = new Vector3(50, 1, 0);
		GameObject lever = Thing("Switch", new Vector3(44, 3, 0), Vector3.one, true, typeof(SwitchTrigger));
		lever.GetComponent<SwitchTrigger>().linkObject = bridge;
		GameObject scenery = Thing("FadeItem", new Vector3(50, 8, 0), Vector3.one, false);
		GameObject rock = Child(scenery, Thing("Rock", Vector3.zero, Vector3.one, false), new Vector3(1, 0, 0));
		GameObject envOrb = Thing("EnvOrb", new Vector3(44, 9.5f, 0), Vector3.one, true, typeof(OrbTrigger));
		scenery.AddComponent<FadeEnvironment>().orbTrigger = envOrb;
		TreeFade tree = Skeleton("Tree", "IdleMoving", "Fading", "Turn", "AppearTurn", "Fade").AddComponent<TreeFade>();
		tree.FadeItem = scenery;
		Engine.Run(0.2f);
		Assert.True(Alpha(platform) == 0 && Alpha(rock) == 0 && rock.collider.isTrigger);
		Assert.Equal("Fade", Playing(tree));

		foreach (GameObject target in new[] { orb, breakable, lever, envOrb }) ShootAt(target);
		Engine.Run(0.15f);
		Assert.True(envOrb.GetComponent<OrbTrigger>().isActive && !breakable.collider.enabled && bridge.GetComponent<Bridge>().activated);
		Assert.Equal("AppearTurn", Playing(tree));
		Engine.Run(1f);
		Assert.Equal(new Vector3(48, 4.5f, 0), platform.transform.position);
		Assert.Equal(new Vector3(50, 1, 0), bridge.transform.position);
		Near(1, Alpha(platform), 0.001f);
		Near(1, Alpha(rock), 0.001f);
		Assert.False(rock.collider.isTrigger || scenery.collider.isTrigger);
		Assert.True(breakable == null);
		Engine.Run(0.5f);
		Assert.True(orb == null && envOrb == null);
		Assert.True(Played(Sound, "world5"));
		NoExceptions();
	}

	// A boat at x 7.5 beside a dock (x -5 to 5): a trigger over it first, a solid deck (top at y 0),
	// and its switches (left, right, up, down).
	static GameObject Boat (string name, params string[] switches) {
		GameObject boat = Thing(name, new Vector3(7.5f, -0.5f, 0), new Vector3(5, 2, 4), true, typeof(Rigidbody));
		boat.rigidbody.useGravity = false;
		AddBox(boat, Vector3.zero, new Vector3(5, 1, 4), false);
		Vector3[] places = { new Vector3(-3.5f, 3, 0), new Vector3(3.5f, 3, 0), new Vector3(0, 5, 0), new Vector3(0, -2, 0) };
		for (int i = 0; i < switches.Length; i++) Child(boat, Thing(switches[i], Vector3.zero, Vector3.one, true), places[i]);
		return boat;
	}

	[Fact]
	public void J29_BoardedBoatFocusesCamera_SwitchShotsRampItBothWaysCarryingPlayer_CrashAndDeathReset () {
		PlayerWorld w = World(5);
		Prefab("BoatPlatformDummy", typeof(MeshRenderer));
		GameObject boat = Boat("BoatPlatform", "BoatLeftSwitch", "BoatRightSwitch");
		foreach (Transform s in boat.transform) s.gameObject.AddComponent<BoatSwitch>();
		BoatPlatform platform = boat.AddComponent<BoatPlatform>();
		platform.moveVelocity = new Vector3(0.5f, 0, 0);
		platform.constantVel = 3;
		platform.speedUpDuration = 2;
		boat.AddComponent<AudioSource>();
		boat.AddComponent<SoundBoat>().sfxHit = new AudioClip[0];
		GameObject focus = new GameObject("BoatFocus");
		focus.AddComponent<BoatFocus>().offset = new Vector3(3, 1, 0);
		BoatAnimationScript skin = Skeleton("BoatSkin", "Moving", "Death").AddComponent<BoatAnimationScript>();
		skin.boatPlatform = boat;
		Box("Crab", "Enemy", new Vector3(2.5f, -0.75f, 0), new Vector3(1, 0.5f, 4), true);
		Engine.Run(0.2f);

		Engine.SetAxis("Horizontal", 1);
		Assert.True(RunUntil(() => platform.Activate, 1f));
		Engine.Run(0.2f);
		Engine.SetAxis("Horizontal", 0);
		Engine.Step();
		Assert.Equal(focus.transform, w.camera.GetComponent<SmoothCamera2D>().cameraTarget);
		Assert.Equal("Moving", Playing(skin));
		float onDeck = w.Position.x - boat.transform.position.x;

		// Each switch ramps the boat up to its speed its way in 1 / speedUpDuration s; the player
		// rides and the focus leads the boat.
		foreach (int way in new[] { 1, -1 }) {
			ShootAt(boat.transform.FindChild(way > 0 ? "BoatRightSwitch" : "BoatLeftSwitch").gameObject);
			Assert.True(RunUntil(() => boat.rigidbody.velocity.x * way > 0, 0.2f));
			Engine.Run(0.55f);
			Assert.Equal(new Vector3(3 * way, 0, 0), boat.rigidbody.velocity);
			Engine.Run(0.5f);
			Near(onDeck, w.Position.x - boat.transform.position.x, 0.2f);
			Near(1, w.Position.y, 0.01f);
			Near(boat.transform.position.x + 3 * way, focus.transform.position.x, 0.001f);
		}
		Assert.True(Played(boat, "shipAccel"));
		// The rider walks back onto the dock and on: farther than maxDistancePlayer, the boat stops and
		// the camera goes back to the player.
		ShootAt(boat.transform.FindChild("BoatRightSwitch").gameObject);
		Assert.True(RunUntil(() => boat.rigidbody.velocity.x > 0, 0.2f));
		Engine.SetAxis("Horizontal", -1);
		Assert.True(RunUntil(() => w.camera.GetComponent<SmoothCamera2D>().cameraTarget == w.focus.transform, 1.5f));
		Engine.SetAxis("Horizontal", 0);
		Assert.Equal(Vector3.zero, boat.rigidbody.velocity);
		// Back at the front of the deck, a shot sends it on. It sails on under a jump, and the rider
		// lands on the deck.
		w.player.transform.position = boat.transform.position + new Vector3(1.5f, 1.5f, 0);
		ShootAt(boat.transform.FindChild("BoatRightSwitch").gameObject);
		Engine.Run(0.6f);
		Engine.SetButton("Jump", true);
		Engine.Step();
		Engine.SetButton("Jump", false);
		Engine.Run(0.25f);
		Assert.Equal(new Vector3(3, 0, 0), boat.rigidbody.velocity);
		Assert.True(RunUntil(() => w.controller.Grounded, 1f));
		Near(1, w.Position.y, 0.01f);
		ShootAt(boat.transform.FindChild("BoatLeftSwitch").gameObject);

		// It runs into the crab: a wreck is left there and the boat is back at its start, dead.
		Assert.True(RunUntil(() => GameObject.Find("BoatPlatformDummy(Clone)") != null, 3f));
		Assert.Equal(new Vector3(7.5f, -0.5f, 0), boat.transform.position);
		Assert.True(platform.death && !platform.Activate && !boat.collider.enabled);
		Engine.Step();
		Assert.Equal("Death", Playing(skin));
		Assert.Equal(new Vector3(7.5f, -0.5f, 0), boat.transform.position);
		// The player's death brings it back, still and whole.
		w.properties.Die();
		Engine.Step();
		Assert.Equal(new Vector3(7.5f, -0.5f, 0), boat.transform.position);
		Assert.Equal(Vector3.zero, boat.rigidbody.velocity);
		Assert.True(!platform.death && !platform.IsMove && boat.collider.enabled);
		Engine.Step();
		Assert.Equal("Moving", Playing(skin));
		NoExceptions();

		// The advanced boat: boarding takes the player's control and shows its four switches.
		w = World(5);
		Prefab("BoatPlatformDummy", typeof(MeshRenderer));
		string[] names = { "BoatLeftSwitch", "BoatRightSwitch", "BoatUpSwitch", "BoatDownSwitch" };
		boat = Boat("BoatPlatformAdvance", names);
		foreach (Transform s in boat.transform) s.gameObject.AddComponent<BoatSwitchAdvance>();
		BoatPlatformAdvance advance = boat.AddComponent<BoatPlatformAdvance>();
		advance.constantVel = 3;
		advance.speedUpDuration = 2;
		advance.playerOffset = new Vector3(0, 1.5f, 0);
		advance.arriveDuration = 1;
		new GameObject("BoatFocus");
		Box("BoatPlatformAdvanceArrive", "Untagged", new Vector3(16, -0.5f, 0), Vector3.one, true);
		Engine.Run(0.2f);
		GameObject[] switches = names.Select(n => boat.transform.FindChild(n).gameObject).ToArray();
		Assert.True(switches.All(s => !s.collider.enabled && Alpha(s) == 0));
		Engine.SetAxis("Horizontal", 1);
		Assert.True(RunUntil(() => advance.Activate, 1f));
		Engine.SetAxis("Horizontal", 0);
		Assert.True(w.controller.RestrictMovement);
		Assert.True(switches.All(s => s.collider.enabled && Alpha(s) == 1));
		Engine.Run(1.1f);
		Near(7.5f, w.Position.x, 0.01f);

		// Up, down, left, right: each shot turns it that way at full speed, carrying the player.
		Vector3[] ways = { Vector3.left, Vector3.right, Vector3.up, Vector3.down };
		foreach (int i in new[] { 2, 3, 0, 1 }) {
			ShootAt(switches[i]);
			Engine.Run(0.7f);
			Assert.Equal(ways[i] * 3, boat.rigidbody.velocity);
			Near(1.5f, w.Position.y - boat.transform.position.y, 0.1f);
		}
		Assert.True(Played(Sound, "world9"));
		// At the arrival marker the player is let go and the boat eases onto it, switches hidden.
		Assert.True(RunUntil(() => !w.controller.RestrictMovement, 3f));
		Assert.True(switches.All(s => !s.collider.enabled && Alpha(s) == 0));
		Assert.True(RunUntil(() => boat.transform.position == new Vector3(16, -0.5f, 0), 1.1f));
		Engine.Run(1f);
		Assert.Equal(new Vector3(16, -0.5f, 0), boat.transform.position);
		Near(16, w.Position.x, 0.1f);
		// The player walks off onto the bank: the camera goes back to them farther than
		// maxDistancePlayer, and walking back aboard leaves them their control.
		Box("Bank", "Ground", new Vector3(22, -1, 0), new Vector3(7, 2, 4), false);
		Engine.SetAxis("Horizontal", 1);
		Assert.True(RunUntil(() => w.camera.GetComponent<SmoothCamera2D>().cameraTarget == w.focus.transform, 1.5f));
		Engine.SetAxis("Horizontal", -1);
		Assert.True(RunUntil(() => w.Position.x < 16, 1.5f));
		Engine.SetAxis("Horizontal", 0);
		Assert.False(w.controller.RestrictMovement);
		// After a death the next ride arrives again.
		System.Action dieAndBoard = () => {
			w.properties.Die();
			Assert.True(RunUntil(() => !w.properties.Dead, 1.5f));
			Assert.False(w.controller.RestrictMovement);
			Engine.SetAxis("Horizontal", 1);
			Assert.True(RunUntil(() => w.controller.RestrictMovement, 1f));
			Engine.SetAxis("Horizontal", 0);
		};
		dieAndBoard();
		Engine.Run(1.1f);
		ShootAt(switches[1]);
		Assert.True(RunUntil(() => !w.controller.RestrictMovement, 4f));
		// A death on board gives the player control back after the respawn.
		Engine.Run(1.1f);
		dieAndBoard();
		dieAndBoard();
		// A crab in the way: the wreck goes back to the start, stopped, and the player has control.
		Box("Crab", "Enemy", new Vector3(2.5f, -0.75f, 0), new Vector3(1, 0.5f, 4), true);
		Engine.Run(1.1f);
		ShootAt(switches[0]);
		Assert.True(RunUntil(() => !boat.collider.enabled, 2f));
		Assert.False(w.controller.RestrictMovement);
		Engine.Run(0.5f);
		Assert.Equal(new Vector3(7.5f, -0.5f, 0), boat.transform.position);
		NoExceptions();
	}

	[Fact]
	public void J30_OctopusLegsInOrder_ThreeBlocksTurned_CaterpillarPartsTurned_GateTakesPlayerOn () {
		PlayerWorld w = World();
		// The caterpillar's gate zone, which the player's animation knows from the start.
		GameObject caterpillar = Box("PuzzleCaterpillar", "Untagged", Vector3.zero, new Vector3(2, 2, 2), true);
		caterpillar.GetComponent<BoxCollider>().center = new Vector3(0, 0, 10);
		caterpillar.AddComponent<PuzzleCaterpillar>().myLevel = "Level3";
		w.animation.puzzleCaterpillar = caterpillar;
		// The octopus: legs 1 to 4 bobbing at y 3 (x 6 to 15), a pillar under the ground, and the
		// trigger at x 3 that closes the area.
		GameObject octopus = new GameObject("OctopusPuzzle", typeof(AudioSource), typeof(OctopusPuzzle));
		SoundOctopusPuzzle tune = octopus.AddComponent<SoundOctopusPuzzle>();
		tune.sfxHit = new[] { new AudioClip { name = "hit", length = 0.1f } };
		tune.sfxClose = new AudioClip { name = "close", length = 0.1f };
		tune.sfxFail = new AudioClip { name = "fail", length = 0.1f };
		tune.sfxSolve = new AudioClip { name = "solve", length = 0.1f };
		GameObject[] legs = new GameObject[5];
		for (int id = 1; id <= 4; id++) {
			legs[id] = Child(octopus, Skeleton("Leg" + id, "Moving", "Death", "BeingAttacked", "Appear"), new Vector3(3 * id + 3, 3, 0));
			legs[id].AddComponent<Rigidbody>().useGravity = false;
			AddBox(legs[id], Vector3.zero, Vector3.one, true);
			OctopusLeg leg = legs[id].AddComponent<OctopusLeg>();
			leg.id = id;
			leg.animateOffsetY = 0.5f;
			legs[id].AddComponent<OctakuSAnimationScript>().skinNo = "S1";
		}
		GameObject pillar = Thing("Pillar", new Vector3(18, -2.5f, 0), new Vector3(1, 4, 4), false, typeof(OctopusPillar));
		pillar.tag = "Pillar";
		pillar.GetComponent<OctopusPillar>().moveAmount = new Vector3(0, 4, 0);
		GameObject entry = Box("OctopusTrigger", "Untagged", new Vector3(3, 1, 0), new Vector3(1, 2, 4), true);
		entry.AddComponent<OctopusTrigger>();
		OctakuAnimationScript octaku = Skeleton("Octaku", "Moving").AddComponent<OctakuAnimationScript>();
		Engine.Run(0.2f);
		Assert.Equal("Moving", Playing(octaku));

		Engine.SetAxis("Horizontal", 1);
		Assert.True(RunUntil(() => !entry.collider.enabled, 1f));
		Engine.SetAxis("Horizontal", 0);
		Engine.Run(1f);
		Near(1.5f, pillar.transform.position.y, 0.01f);
		Assert.True(Played(octopus, "close"));
		// 1, 2 then 4: the wrong leg puts the hit ones back. Then 1 to 4 solves it: the pillar opens.
		foreach (int id in new[] { 1, 2, 4 }) {
			ShootAt(legs[id]);
			Engine.Run(0.3f);
		}
		Assert.True(Played(octopus, "fail"));
		Assert.Equal("BeingAttacked", Playing(legs[4].GetComponent<OctakuSAnimationScript>()));
		Assert.False(legs[1].collider.enabled || legs[2].collider.enabled);
		Assert.True(RunUntil(() => legs[1].collider.enabled && legs[2].collider.enabled, 1.1f));
		for (int id = 1; id <= 4; id++) {
			ShootAt(legs[id]);
			Engine.Run(0.3f);
		}
		Assert.True(octopus.GetComponent<OctopusPuzzle>().Solve && Played(octopus, "solve"));
		Assert.Equal("Death", Playing(legs[4].GetComponent<OctakuSAnimationScript>()));
		Engine.Run(0.8f);
		Near(-2.5f, pillar.transform.position.y, 0.01f);

		// Three blocks (x -12, -10, -8, y 6) turned by quarters: the first needs one, the second one
		// past 3 back to 0, the third is in place. Two switches above them.
		GameObject three = Thing("ThreePuzzle", new Vector3(-10, 6, 0), Vector3.one, true, typeof(ThreePuzzle));
		GameObject orb = Thing("OrbTrigger", new Vector3(-10, 2, 0), Vector3.one, true, typeof(OrbTrigger));
		three.AddComponent<FadeEnvironment>().orbTrigger = orb;
		int[,] turns = { { 0, 1 }, { 3, 0 }, { 2, 2 } };
		GameObject[] blocks = new GameObject[3], levers = new GameObject[2];
		for (int i = 0; i < 3; i++) {
			blocks[i] = Child(three, Thing("ThreePuzzleObject", Vector3.zero, Vector3.one, true, typeof(ThreePuzzleObject)), new Vector3(2 * i - 2, 0, 0));
			ThreePuzzleObject block = blocks[i].GetComponent<ThreePuzzleObject>();
			block.id = i + 1;
			block.currentRotateId = turns[i, 0];
			block.solutionRotateId = turns[i, 1];
		}
		for (int i = 0; i < 2; i++) {
			levers[i] = Child(three, Thing("Switch" + i, Vector3.zero, Vector3.one, true, typeof(ThreePuzzleSwitch)), new Vector3(2 * i - 2, 2 + 1.5f * i, 0));
			levers[i].GetComponent<ThreePuzzleSwitch>().switchID = i + 1;
		}
		Engine.Run(0.6f);
		ShootAt(levers[0]);
		Engine.Run(0.2f);
		Assert.False(levers[0].collider.enabled);
		Assert.True(Played(Sound, "world2"));
		Engine.Run(0.4f);
		Near(90, blocks[0].transform.eulerAngles.z, 0.01f);
		Assert.True(levers[0].collider.enabled);
		Assert.False(three.GetComponent<ThreePuzzle>().puzzleSolved);
		ShootAt(levers[1]);
		Engine.Run(0.6f);
		Near(0, Mathf.DeltaAngle(0, blocks[1].transform.eulerAngles.z), 0.01f);
		Assert.True(three.GetComponent<ThreePuzzle>().puzzleSolved);
		Assert.True(orb.GetComponent<OrbTrigger>().isActive && Played(Sound, "world5"));
		// The solved puzzle fades away after a second, over a second.
		Near(1, Alpha(blocks[2]), 0.001f);
		Engine.Run(1.5f);
		Assert.True(blocks.All(b => Alpha(b) == 0));

		// The caterpillar: part 1 turns 1 -> 3 (two shots), part 2 turns 8 -> 1, opposite its 5.
		// Its gate zone sits around the player, out of reach in z until solved.
		Engine.AddScene("Level3", () => { });
		caterpillar.transform.position = w.Position;
		caterpillar.AddComponent<AudioSource>();
		caterpillar.AddComponent<CaterpillarSfx>().clip = new AudioClip[0];
		CaterpillarPart[] parts = new CaterpillarPart[2];
		for (int i = 0; i < 2; i++) {
			GameObject part = Skeleton("Part" + i, "Moving", "Death", "BeingAttacked");
			part.transform.position = new Vector3(-4 + 2 * i, 4 + 1.5f * i, 0);
			part.transform.parent = caterpillar.transform;
			AddBox(part, Vector3.zero, Vector3.one, true);
			parts[i] = part.AddComponent<CaterpillarPart>();
			parts[i].currentId = i == 0 ? 1 : 8;
			parts[i].solutionId = i == 0 ? 3 : 5;
			parts[i].rotateDuration = 0.5f;
			part.AddComponent<CaterpillarAnimationScript>();
		}
		DoorAnimationScript door = Skeleton("Door", "BeingAttacked", "Death", "Moving", "DeathMoving", "Collide",
			"PortalAppearing", "PortalMoving", "CloseDoor").AddComponent<DoorAnimationScript>();
		door.puzzleCaterpillar = caterpillar;
		Engine.Run(0.2f);
		Assert.Equal("Moving", Playing(door));
		// One shot turns a part an eighth in its rotateDuration; the hit shows, then it moves on.
		ShootAt(parts[0].gameObject);
		Engine.Run(0.6f);
		Assert.Equal(2, parts[0].currentId);
		Near(45, parts[0].transform.eulerAngles.z, 0.01f);
		Assert.True(Played(caterpillar, "CaterpillarSFX"));
		Assert.Equal("BeingAttacked", Playing(parts[0].GetComponent<CaterpillarAnimationScript>()));
		Engine.Run(1f);
		Assert.Equal("Moving", Playing(parts[0].GetComponent<CaterpillarAnimationScript>()));
		Assert.True(Track(parts[0].GetComponent<CaterpillarAnimationScript>(), "animMainState").Loop);
		ShootAt(parts[0].gameObject);
		Engine.Run(0.6f);
		Assert.True(parts[0].solved);
		Assert.Equal("Death", Playing(parts[0].GetComponent<CaterpillarAnimationScript>()));
		Assert.False(caterpillar.GetComponent<PuzzleCaterpillar>().solved);
		ShootAt(parts[1].gameObject);
		Engine.Run(0.6f);
		Assert.True(caterpillar.GetComponent<PuzzleCaterpillar>().solved);
		Assert.True(Elapsed(parts[0].GetComponent<CaterpillarAnimationScript>()) > 0.5f);
		Assert.Equal("Death", Playing(door));
		Assert.Equal("Collide", Playing(door, "animThirdState"));
		Assert.True(Played(Sound, "world7") && Played(Sound, "world8"));
		// Three seconds in the open gate, then the screen fades out over 2.5 s to the next level.
		Engine.Run(2.2f);
		Assert.Equal(0, w.Alpha("FadeScreen"));
		Assert.True(Playing(w.animation, "animSixthState") == "Disappear" && Elapsed(w.animation, "animSixthState") > 2);
		Engine.Run(1.5f);
		Assert.True(w.Alpha("FadeScreen") > 0.5f);
		Assert.NotEqual("Level3", Application.loadedLevelName);
		Assert.True(RunUntil(() => Application.loadedLevelName == "Level3", 2.5f));
		NoExceptions();
	}

	static GameObject Particles (string name, bool playing = true) {
		GameObject go = new GameObject(name);
		go.AddComponent<ParticleSystem>().playOnAwake = playing;
		return go;
	}

	// A mushroom cap (tag "Mushroom") on a stem that it tilts and grows.
	static PoisonMushroom Mushroom (Vector3 at) {
		GameObject stem = new GameObject("Stem");
		stem.transform.position = at;
		GameObject cap = Child(stem, Thing("Cap", Vector3.zero, Vector3.one, true, typeof(AudioSource)), Vector3.zero);
		cap.tag = "Mushroom";
		cap.audio.clip = new AudioClip { name = "squish" };
		cap.audio.playOnAwake = false;
		return cap.AddComponent<PoisonMushroom>();
	}

	static T Trigger<T> (Vector3 at) where T : Component {
		return Thing(typeof(T).Name, at, Vector3.one, true).AddComponent<T>();
	}

	[Fact]
	public void J31_HazardsAndPropsActOnTheirTriggersAndTimers () {
		PlayerWorld w = World();
		foreach (string fx in new[] { "greenParticle", "blueparticle" }) Engine.AddResource(fx, Particles(fx));
		foreach (string path in new[] { "poison", "WaterDroplet" }) {
			GameObject prefab = Prefab(path, typeof(Rigidbody), typeof(MeshRenderer), path == "poison" ? typeof(poison) : typeof(WaterDrop));
			AddBox(prefab, Vector3.zero, Vector3.one * 0.3f, true);
		}
		Prefab("bleedParticle", typeof(ParticleSystem), typeof(Rigidbody)).rigidbody.useGravity = false;
		Prefab("ElectricParticle", typeof(ParticleSystem), typeof(AudioSource)).audio.clip = new AudioClip { name = "zap" };

		// Spike jaws 3 above and below x -12, y 4; a poison dripper at x -8, y 6 every 1.5 s.
		GameObject spikes = new GameObject("SpikeTeeth");
		spikes.transform.position = new Vector3(-12, 4, 0);
		GameObject up = Child(spikes, new GameObject("SpikeTeethUp"), new Vector3(0, 3, 0));
		GameObject down = Child(spikes, new GameObject("SpikeTeethDown"), new Vector3(0, -3, 0));
		up.transform.localScale = down.transform.localScale = new Vector3(1, 2, 1);
		spikes.AddComponent<SpikeTeeth>();
		GameObject dripper = new GameObject("PoisonDrop");
		dripper.transform.position = new Vector3(-8, 6, 0);
		dripper.AddComponent<PoisonDrop>().duration = 1.5f;
		// Shootable things at x 6 (stone, apple, poppy, poison mushroom), and a leaking water source
		// with its hanging crystal above a mushroom at x 12.
		GameObject stone = Trigger<Stone>(new Vector3(6, 2, 0)).gameObject;
		Apple apple = Trigger<Apple>(new Vector3(6, 3.5f, 0));
		apple.name = "stone";
		apple.stone = Particles("Pebbles", false);
		PoppyPlant poppy = Trigger<PoppyPlant>(new Vector3(6, 5, 0));
		poppy.targetPosition = new Vector3(4, 5, 0);
		PoisonMushroom poisonous = Mushroom(new Vector3(6, 7, 0));
		poisonous.ThisIsPoison = true;
		WaterSource source = Trigger<WaterSource>(new Vector3(12, 9, 0));
		GameObject pivot = Child(source.gameObject, new GameObject("Pivot"), new Vector3(0, -0.5f, 0));
		GameObject crystal = Child(pivot, new GameObject("Crystal"), new Vector3(0, -0.5f, 0));
		crystal.AddComponent<HangingCrystal>();
		PoisonMushroom wet = Mushroom(new Vector3(12, 2, 0));
		// Things that follow, play, zoom or die on their own.
		MagicCircle circle = new GameObject("Circle").AddComponent<MagicCircle>();
		MagicSymbol symbol = new GameObject("Symbol").AddComponent<MagicSymbol>();
		MagicWord word = new GameObject("Word").AddComponent<MagicWord>();
		circle.SetCenter(w.player.transform);
		symbol.SetCenter(w.player.transform);
		word.SetCenter(w.player.transform);
		circle.scaleFinal = symbol.scaleFinal = word.scaleFinal = new Vector3(2, 2, 1);
		GameObject crab = new GameObject("Crab");
		followEnemy minder = new GameObject("Minder").AddComponent<followEnemy>();
		minder.enemyToFollow = crab;
		minder.padding = new Vector3(0, 2, 5);
		followPlayer sprite = new GameObject("Sprite").AddComponent<followPlayer>();
		SanctuaryTree sanctuary = Skeleton("Sanctuary", "HalfTransparentDefault", "HalfTransparentPink", "Default", "DefaultPink",
			"Moving", "Fade").AddComponent<SanctuaryTree>();
		sanctuary.startingState = "Default";
		TikkiAnimation tikki = Skeleton("Tikki", "Idle", "Moving").AddComponent<TikkiAnimation>();
		GameObject glow = Particles("Glow", false);
		Trigger<TriggerCrystalEffect>(new Vector3(3, 1, 0)).particleObject = glow;
		CameraTrigger zoom = Trigger<CameraTrigger>(new Vector3(5, 1, 0));
		zoom.finalOrthoSize = 15;
		zoom.transitionDuration = 1;
		zoom.focusOffset = new Vector3(2, 1, 0);
		GameObject feedback = Particles("Feedback");
		feedback.AddComponent<FeedbackParticle>();
		GameObject dust = Particles("Dust");
		dust.AddComponent<Particle>();
		GameObject brief = new GameObject("Brief"), longer = new GameObject("Longer");
		brief.AddComponent<die_when_created>().dieTimer = 0.5f;
		longer.AddComponent<deathTimer>().deathTime = 1.5f;
		Engine.Run(0.2f);

		tikki.isMoving = true;
		Engine.Step();
		Assert.Equal("Moving", tikki.animMainState.Animation.Name);
		Engine.Step();
		Assert.Equal("Idle", tikki.animMainState.Animation.Name);
		Engine.Step();
		Assert.True(Elapsed(tikki) > 0);
		Assert.Equal("Default", Playing(sanctuary));
		Assert.Equal(new Vector3(0, 2, 0), minder.transform.position);
		crab.transform.position = new Vector3(-4, 2, 0);
		Engine.Step();
		Assert.Equal(new Vector3(-4, 4, 0), minder.transform.position);
		Assert.Equal(w.Position, sprite.transform.position);

		// t = 0.25 s: one volley, and an arrow into the ground.
		GameObject[] arrows = new[] { stone, apple.gameObject, poppy.gameObject, poisonous.gameObject, source.gameObject }.Select(ShootAt).ToArray();
		GameObject wall = Shoot(new Vector3(-2, 1.5f, 0), new Vector3(0, -20, 0));
		Engine.Run(0.3f);
		Assert.True(arrows[0] == null && arrows[1] == null && apple == null);
		Assert.True(GameObject.Find("Pebbles").particleSystem.isPlaying);
		Assert.True(arrows[3].GetComponent<Bullet>().isPoisonActive && poisonous.audio.isPlaying);
		Assert.Equal(new Color(0.5f, 1, 0.5f, 1), poisonous.renderer.material.color);
		Assert.Equal(new Color(0, 1, 0.5f, 1), GameObject.Find("bleedParticle(Clone)").particleSystem.startColor);
		Assert.True(source.isLeakWater && GameObject.Find("WaterDroplet(Clone)") != null);
		Assert.Equal(Vector3.zero, wall.rigidbody.velocity);
		Assert.True(Played(Sound, "ArrowImpact"));
		// The jaws have met on y 4; the magic circle has grown round the player, turning.
		Near(5, up.transform.position.y, 0.05f);
		Near(3, down.transform.position.y, 0.05f);
		Transform[] magic = { circle.transform, symbol.transform, word.transform };
		Assert.True(magic.All(m => m.position == w.Position && m.localScale == new Vector3(2, 2, 1)));
		Assert.InRange(circle.transform.eulerAngles.z, 10, 90);
		Assert.InRange(word.transform.eulerAngles.z, 270, 350);
		Assert.True(brief == null && longer != null);

		// t = 1.15 s: the stone has shrunk away, the first poison drop splashed on the ground.
		Engine.Run(0.6f);
		Assert.True(stone == null);
		Assert.Equal("Moving", Playing(sanctuary));
		Assert.False(feedback.particleSystem.isPlaying);
		Assert.NotNull(GameObject.Find("greenParticle(Clone)"));
		Assert.True(Played(GameObject.Find("PoisonSoundFX"), "drop"));
		// t = 1.55 s: the water drop has landed on the mushroom, which now stuns; jaws open again.
		Engine.Run(0.4f);
		Assert.True(wet.ThisIsStun && GameObject.Find("blueparticle(Clone)") != null);
		Assert.True(wall == null && longer == null && crystal != null);
		Assert.Equal(new Vector3(4, 5, 0), poppy.transform.position);
		Near(7, up.transform.position.y, 0.05f);
		Near(1, down.transform.position.y, 0.05f);
		Assert.True(RunUntil(() => Object.FindObjectsOfType(typeof(poison)).Length == 1, 0.2f));
		GameObject stunned = ShootAt(wet.gameObject);
		Engine.Run(0.2f);
		Assert.True(stunned.GetComponent<Bullet>().isStunActive && GameObject.Find("ElectricParticle(Clone)").audio.isPlaying);
		ShootAt(wet.gameObject); // a second one while the first flies on

		// The player walks through the crystal's glow and the camera trigger, which zooms out.
		Engine.SetAxis("Horizontal", 1);
		Assert.True(RunUntil(() => glow.particleSystem.isPlaying, 1f));
		Assert.False(dust.particleSystem.isPlaying);
		Assert.True(RunUntil(() => w.focus.GetComponent<PlayerFocus>().offset == new Vector3(2, 1, 0), 0.5f));
		Engine.SetAxis("Horizontal", 0);
		Engine.Run(1.05f);
		Assert.Equal(15, w.camera.camera.orthographicSize);
		// Set to delete itself, the trigger is gone only once its zoom has run.
		zoom.deleteOnTrigger = true;
		zoom.finalOrthoSize = 20;
		zoom.activateCamera();
		Assert.True(RunUntil(() => zoom == null, 1.05f));
		Near(20, w.camera.camera.orthographicSize, 0.01f);
		Assert.True(crystal == null);
		Assert.Equal(new Vector3(10, -25, 0), pivot.transform.localPosition);

		// A rotator turns to its angle and back.
		Rotate rotate = new GameObject("Rotate").AddComponent<Rotate>();
		rotate.rotateVector = new Vector3(0, 0, 90);
		rotate.duration = 0.5f;
		Assert.True(RunUntil(() => Mathf.Abs(Mathf.DeltaAngle(rotate.transform.eulerAngles.z, 90)) < 0.01f, 0.6f));
		Assert.True(RunUntil(() => Mathf.Abs(Mathf.DeltaAngle(rotate.transform.eulerAngles.z, 0)) < 0.01f, 0.6f));
		Assert.True(feedback == null);

		// Rock hits draw from both clips, arrow hits from both of two inspector clips; a door sound
		// after an ended fade plays on.
		SoundEnvironment world = Sound.GetComponent<SoundEnvironment>();
		for (int i = 0; i < 20; i++) world.PlayRockHitSFX();
		Assert.True(Played(Sound, "Rock_Fall2"));
		world.sfxArrowHit = new[] { new AudioClip { name = "ArrowImpact_a" }, new AudioClip { name = "ArrowImpact_b" } };
		for (int i = 0; i < 20; i++) world.PlayArrowHitWall();
		Assert.True(Played(Sound, "ArrowImpact_b"));
		world.PlayDoorSFX();
		Engine.Run(3f);
		world.PlayDoorSFX();
		Engine.Run(0.5f);
		Assert.Contains(Sound.GetComponentsInChildren<AudioSource>(), a => a.isPlaying && a.clip.name == "world0");
		// The stunning mushroom's freeze sparks have died out, the first replaced by the second.
		Engine.Run(1f);
		Assert.Null(GameObject.Find("ElectricParticle(Clone)"));
		NoExceptions();
	}
}
