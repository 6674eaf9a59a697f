// J18 to J24: the enemies. Each test is the host: it builds the level around the player
// (PlayerWorld), the enemy as a scene holds it (its GameObject, colliders, children and scripts,
// the prefabs it loads), shoots the player's arrows through PlayerShoot or walks the player in,
// runs frames and checks what the game did.
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests {
	static readonly string[] enemyAnimations = { "Moving", "Attack", "BeingAttacked", "Death", "Default", "Appear", "Disappear" };

	// The level with the player's arrows (quick to charge) and the prefabs enemies load.
	internal static PlayerWorld World () {
		PlayerWorld w = new PlayerWorld();
		PlayerShoot shoot = w.player.GetComponent<PlayerShoot>();
		shoot.fullChargeDuration = 0.1f;
		shoot.powerChargeDuration = 0.2f;
		shoot.shootDelay = 0.1f;
		Scenes.Arrows();
		Scenes.Arrow("PowerBullet", 2);
		PlayerWorld.Prefab("bleedParticle", typeof(ParticleSystem), typeof(Rigidbody)).rigidbody.useGravity = false;
		PlayerWorld.Prefab("ElectricParticle", typeof(ParticleSystem), typeof(AudioSource));
		PlayerWorld.Prefab("blue_burst", typeof(ParticleSystem));
		PlayerWorld.Prefab("blue_glow", typeof(particle_glow_script));
		GameObject orb = PlayerWorld.Prefab("Health_Orb", typeof(Rigidbody), typeof(SphereCollider), typeof(MeshRenderer), typeof(OrbHealthDrop));
		orb.tag = "HealthDrop";
		orb.GetComponent<SphereCollider>().isTrigger = true;
		orb.GetComponent<SphereCollider>().radius = 0.3f;
		GameObject bullet = PlayerWorld.Prefab("EnemyBullet", typeof(Rigidbody), typeof(SphereCollider), typeof(MeshRenderer), typeof(EnemyBullet));
		bullet.tag = "EnemyBullet";
		bullet.rigidbody.useGravity = false;
		bullet.GetComponent<SphereCollider>().isTrigger = true;
		return w;
	}

	// The player charges Fire1 with the mouse on the target and lets go; a power shot charges longer.
	static void Shoot (Vector3 target, bool power = false) {
		Vector3 s = Camera.main.WorldToScreenPoint(target);
		Engine.MouseTo(s.x, s.y);
		Engine.SetButton("Fire1", true);
		Engine.Run(power ? 0.4f : 0.2f);
		Engine.SetButton("Fire1", false);
		Engine.Run(0.3f);
	}

	static SkeletonAnimation WithSkeleton (GameObject go) {
		return Scenes.Skeleton(go, Scenes.SkeletonJson(new[] { "root" }, new string[0], 1, enemyAnimations));
	}

	static GameObject Child (GameObject parent, string name, string tag, Vector3 local, float size) {
		GameObject go = PlayerWorld.Box(name, tag, Vector3.zero, Vector3.one * size, true);
		go.AddComponent<MeshRenderer>();
		go.transform.parent = parent.transform;
		go.transform.localPosition = local;
		return go;
	}

	// A ghost as a level holds it: a trigger body with a rigidbody, its sound, skeleton and
	// mushroom effect, the orb that reveals it and a weak point, under a group object.
	internal static EnemyGhost Ghost (Vector3 at, int health) {
		GameObject group = new GameObject("Enemies");
		GameObject go = PlayerWorld.Box("EnemyGhost", "Enemy", at, new Vector3(2, 2, 2), true);
		go.transform.parent = group.transform;
		go.AddComponent<Rigidbody>().useGravity = false;
		WithSkeleton(go);
		go.AddComponent<SoundEnemy>().sfxDeath = new AudioClip[0];
		go.AddComponent<MuhsroomEffect>();
		go.AddComponent<EnemyAnimationScript>();
		EnemyGhost ghost = go.AddComponent<EnemyGhost>();
		ghost.health = health;
		ghost.appearOnStart = false;
		Child(go, "EnemyOrb", "Untagged", new Vector3(-0.5f, 0.6f, 0), 0.6f).AddComponent<EnemyOrb>();
		Child(go, "Weakpoint", "Weakpoint", new Vector3(-0.5f, -0.5f, 0), 0.6f).AddComponent<EnemyWeakpoint>().health = health;
		return ghost;
	}

	[Fact]
	public void J18_ArrowOnOrbRevealsGhost_WeakpointHitsLowerHealth_DeathSoundsAndDropsOrbs () {
		PlayerWorld w = World();
		EnemyGhost ghost = Ghost(new Vector3(7, 2.5f, 0), 3);
		ghost.dropHealth = true;
		ghost.numHealthDrop = 2;
		ghost.gameObject.AddComponent<EnemyFade>().fadeDelay = 2.5f; // each arrow restarts its wait
		Engine.Run(1.1f);
		Spine.Skeleton spine = ghost.GetComponent<SkeletonAnimation>().skeleton;
		Assert.False(ghost.isAppear);
		Assert.Equal(0, spine.A);
		Assert.False(ghost.transform.FindChild("Weakpoint").collider.enabled);

		// The first arrow stops on the orb: the ghost fades in and its weak point opens.
		Vector3 eye = ghost.transform.FindChild("EnemyOrb").position, weak = ghost.transform.FindChild("Weakpoint").position;
		Shoot(eye);
		Assert.True(ghost.isAppear);
		Assert.False(ghost.transform.FindChild("EnemyOrb").GetComponent<EnemyOrb>().IsActive());
		Assert.True(ghost.transform.FindChild("Weakpoint").collider.enabled);
		AudioSource[] sounds = ghost.GetComponentsInChildren<AudioSource>();
		Assert.Contains(sounds, a => a.played.Contains("EnemyTouch"));
		Engine.Run(1f);
		PlayerWorld.Near(1, spine.A, 0.01f);
		Assert.Equal(3, ghost.health);

		// A plain arrow on the weak point: one damage, a bleed, a knock back and forth, the hit shown.
		Shoot(weak);
		Assert.Equal(2, ghost.health);
		Assert.Equal("BeingAttacked", WorldTests.Playing(ghost.GetComponent<EnemyAnimationScript>()));
		Assert.NotNull(GameObject.Find("bleedParticle(Clone)"));
		Assert.Contains(sounds, a => a.played.Any(c => c.StartsWith("EnemyWeakPointHit_")));
		for (int i = 0; i < 40; i++) ghost.GetComponent<SoundEnemy>().PlaySoundEnemyIsHurt();
		Assert.Contains(sounds, a => a.played.Contains("EnemyWeakPointHit_4"));
		Assert.True(ghost.transform.position.x > 7.1f);
		Engine.Run(0.6f);
		PlayerWorld.Near(7, ghost.transform.position.x, 0.01f);

		// A power arrow deals its damage: the ghost dies, sounds its death and drops two orbs.
		Engine.Run(0.5f);
		w.player.GetComponent<PlayerShoot>().upgradeShot = true;
		Shoot(weak, true);
		Assert.Equal(0, ghost.health);
		Assert.True(ghost.isDead);
		Assert.Contains(sounds, a => a.played.Any(c => c.StartsWith("Enemy_Death_")));
		GameObject[] orbs = GameObject.FindGameObjectsWithTag("HealthDrop");
		Assert.Equal(2, orbs.Length);
		Assert.All(orbs, o => PlayerWorld.Near(eye.x, o.transform.position.x, 0.01f));
		Assert.Null(GameObject.Find("EnemyGhost"));
		Engine.Run(1.5f);
		Assert.All(orbs, o => Assert.InRange(o.transform.position.y, 0f, 0.5f));
		PlayerWorld.NoExceptions();
	}

	// A mushroom on the arrow's way turns the arrow to poison or stun (PoisonMushroom).
	static void Mushroom (Vector3 at, bool stun) {
		GameObject stem = new GameObject("MushroomStem");
		stem.transform.position = at;
		GameObject cap = Child(stem, "Mushroom", "Untagged", Vector3.zero, 0.6f);
		cap.AddComponent<AudioSource>();
		PoisonMushroom mushroom = cap.AddComponent<PoisonMushroom>();
		mushroom.ThisIsPoison = !stun;
		mushroom.ThisIsStun = stun;
	}

	[Fact]
	public void J18_PoisonArrowHurtsTheWholeGroup_StunArrowSlowsUntilSavedSpeedsReturn () {
		PlayerWorld w = World();
		EnemyGhost low = Ghost(new Vector3(7, 2.5f, 0), 3), high = Ghost(new Vector3(7, 6, 0), 3);
		high.transform.parent = low.transform.parent;
		low.GetComponent<MuhsroomEffect>().PoisonEffectEnemy = true;
		high.GetComponent<MuhsroomEffect>().StunEffectEnemy = true;
		EnemyGroundMover mover = high.gameObject.AddComponent<EnemyGroundMover>();
		mover.moveSpeed = 3;
		mover.attackMoveSpeed = 6;
		low.appearOnStart = high.appearOnStart = true;
		Vector3 from = new Vector3(0, 1, 0), lowWeak = new Vector3(6.5f, 2, 0), highWeak = new Vector3(6.5f, 5.5f, 0);
		Mushroom(Vector3.Lerp(from, lowWeak, 0.55f), false);
		Mushroom(Vector3.Lerp(from, highWeak, 0.55f), true);
		Engine.Run(1.1f);
		// The enemy has stomped once, on the source its poison sound shares; its two death clips
		// from the inspector both come up.
		SoundEnemy voice = low.GetComponent<SoundEnemy>();
		voice.sfxStomp = new AudioClip { name = "EnemyStomp" };
		voice.PlaySoundStomp();
		voice.sfxDeath = new[] { new AudioClip { name = "Enemy_Death_a" }, new AudioClip { name = "Enemy_Death_b" } };
		for (int i = 0; i < 20; i++) voice.PlaySoundEnemyDied();
		Assert.Contains(low.GetComponentsInChildren<AudioSource>(), a => a.played.Contains("Enemy_Death_b"));

		// Poison on one weak point splashes every weak point of the group, one damage each.
		Shoot(lowWeak);
		Assert.Equal(2, low.health);
		Assert.Equal(2, high.health);
		Assert.Contains(low.GetComponentsInChildren<AudioSource>(), a => a.played.Contains("EnemyPoisonedHit"));
		Assert.Null(GameObject.Find("ElectricParticle(Clone)"));

		// Stun does no damage: a third of the speeds for five seconds, then the saved ones again.
		Shoot(highWeak);
		Assert.Equal(2, high.health);
		PlayerWorld.Near(1, mover.moveSpeed, 0.001f);
		PlayerWorld.Near(2, mover.attackMoveSpeed, 0.001f);
		// One freeze particle at the mushroom, one on the stunned ghost.
		Assert.Equal(2, Object.FindObjectsOfType(typeof(ParticleSystem)).Count(p => p.name == "ElectricParticle(Clone)"));
		Engine.Run(4.3f);
		PlayerWorld.Near(1, mover.moveSpeed, 0.001f);
		Shoot(highWeak); // a second stun inside the five seconds
		Engine.Run(0.8f);
		Assert.Equal(3, mover.moveSpeed);
		Assert.Equal(6, mover.attackMoveSpeed);
		// Each freeze dies out, the first replaced by the second.
		Engine.Run(6f);
		Assert.Null(GameObject.Find("ElectricParticle(Clone)"));
		PlayerWorld.NoExceptions();
	}

	[Fact]
	public void J18_SequenceWeakpointsCountOnlyInOrder_SwitchColourDropsItsHighlightWhenHit () {
		PlayerWorld w = World();
		Engine.AddResource("redOrb", new Material { name = "redOrb" });
		EnemyGhost sequence = Ghost(new Vector3(7, 2.5f, 0), 3), colour = Ghost(new Vector3(-7, 2.5f, 0), 2);
		sequence.enemyType = EnemyGhost.EnemyType.SEQUENCE;
		colour.enemyType = EnemyGhost.EnemyType.SWITCH_COLOR;
		sequence.appearOnStart = colour.appearOnStart = true;
		EnemyWeakpoint[] points = new EnemyWeakpoint[3];
		for (int i = 0; i < 3; i++) {
			GameObject point = i == 0 ? sequence.transform.FindChild("Weakpoint").gameObject
				: Child(sequence.gameObject, "Weakpoint" + i, "Weakpoint", new Vector3(-0.5f, -0.6f + 0.7f * i, 0), 0.5f);
			points[i] = point.GetComponent<EnemyWeakpoint>() ?? point.AddComponent<EnemyWeakpoint>();
			points[i].sequenceId = i + 1;
		}
		EnemyWeakpoint red = colour.transform.FindChild("Weakpoint").GetComponent<EnemyWeakpoint>();
		red.health = 1;
		Engine.Run(1.1f);

		Shoot(points[0].transform.position);
		Assert.Equal(2, sequence.health);
		// Out of order: full health again and every weak point back on.
		Shoot(points[2].transform.position);
		Assert.Equal(3, sequence.health);
		Engine.Run(0.6f);
		Shoot(points[0].transform.position);
		Shoot(points[1].transform.position);
		Shoot(points[2].transform.position);
		Assert.True(sequence.isDead);

		Assert.Equal("redOrb", red.renderer.material.name);
		// Shot leftwards, the ghost is knocked away to the left.
		Shoot(red.transform.position);
		Assert.Equal(1, colour.health);
		Assert.True(colour.transform.position.x < -7.1f);
		Assert.NotEqual("redOrb", red.renderer.material.name);
		PlayerWorld.NoExceptions();
	}

	static PathNode Node (float x, PathNode.PathInstruction order) {
		PathNode node = PlayerWorld.Box("PathNode", "PathNode", new Vector3(x, 1, 0), new Vector3(0.5f, 4, 4), true).AddComponent<PathNode>();
		node.pathInstruction = order;
		return node;
	}

	[Fact]
	public void J19_GroundMoverPatrolsByPathNodes_ChasesPlayerInRange_ReturnsHome () {
		PlayerWorld w = new PlayerWorld();
		Node(7, PathNode.PathInstruction.moveRight);
		Node(13, PathNode.PathInstruction.moveLeft);
		PathNode jump = Node(11.5f, PathNode.PathInstruction.jumpAir);
		jump.overrideJump = true;
		jump.jumpOverride = 6;
		GameObject go = new GameObject("EnemyGhost_Ground");
		go.tag = "Enemy";
		go.transform.position = new Vector3(10, 1, 0);
		go.AddComponent<CharacterController>();
		EnemyGroundMover mover = go.AddComponent<EnemyGroundMover>();
		mover.isChaser = true;
		mover.moveSpeed = 3;
		mover.attackMoveSpeed = 5;
		mover.searchRange = 4;
		mover.attackRange = 2;
		mover.returnHomeRange = 4.5f;
		mover.enemyState = EnemyGroundMover.EnemyState.moveRight;
		// Another stands still, its gravity piling up against the 2-unit ground.
		EnemyGroundMover still = Place<CharacterController>(new Vector3(-20, 1, 0)).gameObject.AddComponent<EnemyGroundMover>();

		// Patrol: right, jumping at the jump node, to the far node, then back left to the near one.
		float minX = 10, maxX = 10, maxY = 1;
		for (int i = 0; i < 300; i++) {
			Engine.Step();
			minX = Mathf.Min(minX, go.transform.position.x);
			maxX = Mathf.Max(maxX, go.transform.position.x);
			maxY = Mathf.Max(maxY, go.transform.position.y);
		}
		Assert.InRange(maxX, 12.2f, 13.5f);
		Assert.InRange(minX, 6.5f, 7.8f);
		Assert.True(maxY > 1.5f);

		// The player comes within search range: the mover leaves its route for the player,
		// at attack speed once close.
		Engine.SetAxis("Horizontal", 1);
		Assert.True(PlayerWorld.RunUntil(() => w.Position.x > 4, 1));
		Engine.SetAxis("Horizontal", 0);
		Assert.True(PlayerWorld.RunUntil(() => go.transform.position.x < 5.5f, 3));
		Assert.Equal(5, mover.moveSpeed);

		// The player runs off: the mover turns back home and takes up its route again.
		Engine.SetAxis("Horizontal", -1);
		Engine.Run(1);
		Engine.SetAxis("Horizontal", 0);
		Assert.True(PlayerWorld.RunUntil(() => go.transform.position.x > 10, 3));
		Assert.Equal(3, mover.moveSpeed);
		Assert.True(PlayerWorld.RunUntil(() => mover.enemyState == EnemyGroundMover.EnemyState.moveLeft, 2));
		Engine.Run(30 - Time.time);
		PlayerWorld.Near(1, still.transform.position.y, 0.001f);
		// Carried past the ground's end, it falls from rest, not with the speed of its 30 s stand.
		still.transform.position = new Vector3(-150, 1, 0);
		Engine.Run(0.5f);
		Assert.InRange(still.transform.position.y, -3f, 0f);
		PlayerWorld.NoExceptions();
	}

	static T Place<T> (Vector3 at) where T : Component {
		GameObject go = new GameObject(typeof(T).Name);
		go.transform.position = at;
		return go.AddComponent<T>();
	}

	[Fact]
	public void J20_ShootersFireEnemyBulletsAtTheirRatesTowardPlayerInRange_BulletFadesOnGround_ArrowDestroysIt () {
		PlayerWorld w = World();
		EnemyShootPlayer aimer = Place<EnemyShootPlayer>(new Vector3(5, 5, 0));
		aimer.attackRate = 0.5f;
		aimer.attackRange = 8;
		Place<EnemyShootPlayer>(new Vector3(30, 1, 0)).attackRange = 8;
		Place<EnemyShootDown>(new Vector3(-4, 6, 0)).attackRate = 0.5f;
		EnemyShootArc arc = Place<EnemyShootArc>(new Vector3(-8, 1.5f, 0));
		arc.attackRange = 10;
		EnemyGhostLion lion = Place<EnemyGhostLion>(new Vector3(9, 1.5f, 0));
		lion.attackRange = 10;
		lion.attackMove = new Vector3(-2, 0, 0);
		lion.attackDuration = 0.5f;
		lion.shootDelay = 0.3f;
		lion.bulletSpeed = 5;

		// Where and how fast each bullet left, as first seen.
		var shots = new System.Collections.Generic.Dictionary<GameObject, Vector3[]>();
		float lionMin = 9;
		bool lionBack = false;
		for (int i = 0; i < 126; i++) {
			Engine.Step();
			lionMin = Mathf.Min(lionMin, lion.transform.position.x);
			lionBack |= lionMin < 7.01f && lion.transform.position.x > 8.99f;
			foreach (GameObject b in GameObject.FindGameObjectsWithTag("EnemyBullet"))
				if (!shots.ContainsKey(b)) shots[b] = new[] { b.transform.position, b.rigidbody.velocity };
		}
		var from = shots.ToLookup(s => s.Value[0].x < -6 ? "arc" : s.Value[0].x < 0 ? "down" : s.Value[0].x < 6 ? "aimer" : s.Value[0].x < 10 ? "lion" : "far");
		Assert.Empty(from["far"]);
		Assert.Equal(4, from["aimer"].Count());
		Assert.All(from["aimer"], s => Assert.Equal(4 * (w.Position - aimer.transform.position).normalized, s.Value[1]));
		Assert.Equal(4, from["down"].Count());
		Assert.All(from["down"], s => Assert.Equal(new Vector3(0, -4, 0), s.Value[1]));
		Assert.Equal(2, from["arc"].Count());
		Assert.All(from["arc"], s => Assert.True(s.Value[1].x > 3 && s.Value[1].y > 7 && s.Key.rigidbody.useGravity));
		// The lion lunges two units toward the player, firing left every shoot delay, and comes back.
		Assert.InRange(from["lion"].Count(), 5, 7);
		Assert.All(from["lion"], s => Assert.Equal(new Vector3(-5, 0, 0), s.Value[1]));
		PlayerWorld.Near(7, lionMin, 0.01f);
		Assert.True(lionBack);

		// The first bullet down fades on the ground and is gone after its death duration.
		GameObject first = from["down"].First().Key;
		Assert.True(PlayerWorld.RunUntil(() => !first.collider.enabled, 1));
		Assert.True(first.transform.position.y < 0.6f);
		Assert.True(first != null && first.renderer.material.color.a < 1);
		Engine.Run(1.05f);
		Assert.True(first == null);

		// An arrow shot at the aimer meets its next bullet: both stop and the bullet goes.
		Shoot(aimer.transform.position);
		GameObject hit = GameObject.FindGameObjectsWithTag("EnemyBullet").FirstOrDefault(b => b.rigidbody.velocity == Vector3.zero);
		Assert.NotNull(hit);
		Assert.False(hit.collider.enabled);
		Assert.True(hit.transform.position.y > 1.5f);
		Assert.Equal(Vector3.zero, GameObject.Find("Bullet(Clone)").rigidbody.velocity);
		Assert.True(PlayerWorld.RunUntil(() => hit == null, 1.1f));
		PlayerWorld.NoExceptions();
	}

	[Fact]
	public void J21_HangerDropsAndReturns_JumperLeaps_WormLunges_CrawlerCircles_MuncherRisesAndSlides () {
		PlayerWorld w = World();
		EnemyHangerMovement hanger = Place<EnemyHangerMovement>(new Vector3(5.5f, 8, 0));
		hanger.attackRange = 7.5f;
		hanger.attackOffset = new Vector3(0, 1, 0);
		hanger.attackDuration = hanger.returnDuration = 1;
		hanger.attackHangDuration = 2;

		EnemyWorm worm = Place<EnemyWorm>(new Vector3(9, -1.5f, 0));
		worm.attackAmount = new Vector3(0, 2.5f, 0);
		worm.attackDuration = worm.returnDuration = 0.5f;
		Child(worm.gameObject, "AttackTrigger", "Untagged", new Vector3(-2.5f, 2.5f, 0), 2).AddComponent<EnemyWormAttackTrigger>();

		// The jumper rests on the ground; its body is a trigger with a rigidbody.
		GameObject jumper = PlayerWorld.Box("EnemyJumper", "Enemy", new Vector3(11, 0.5f, 0), Vector3.one, true);
		jumper.AddComponent<Rigidbody>().useGravity = false;
		jumper.AddComponent<EnemyGhost>();
		jumper.AddComponent<EnemyJumpAttack>().attackRange = 6;
		WithSkeleton(jumper);
		EnemyAnimationScript jumperLook = jumper.AddComponent<EnemyAnimationScript>();

		GameObject rock = new GameObject("Rock");
		rock.transform.position = new Vector3(-6, 3, 0);
		rock.transform.localScale = new Vector3(2, 2, 1);
		EnemyStickToGround crawler = Place<EnemyStickToGround>(new Vector3(-6, 4.25f, 0));
		crawler.gameObject.AddComponent<Rigidbody>().useGravity = false;
		crawler.ground = rock;
		crawler.moveSpeed = 2;

		// The muncher: a body holding the orb, and a leg with a weak point that answers to it.
		GameObject body = new GameObject("EnemyMunch");
		body.transform.position = new Vector3(12, 6, 0);
		WithSkeleton(body);
		EnemyGhost munchGhost = body.AddComponent<EnemyGhost>();
		munchGhost.appearOnStart = false;
		EnemyMunch munch = body.AddComponent<EnemyMunch>();
		body.AddComponent<StonerAnimationScript>();
		Child(body, "EnemyOrb", "Untagged", Vector3.zero, 0.8f).AddComponent<EnemyOrb>();
		GameObject leg = new GameObject("MunchLeg");
		leg.transform.position = new Vector3(12, 3, 0);
		EnemyMunch legMunch = leg.AddComponent<EnemyMunch>();
		legMunch.parentMunch = body;
		legMunch.moveUpAmount = new Vector3(0, 2, 0);
		legMunch.moveUpDuration = legMunch.moveHorizontalDuration = munch.moveHorizontalDuration = 0.5f;
		legMunch.moveHorizontalAmount = munch.moveHorizontalAmount = new Vector3(-3, 0, 0);
		GameObject legPoint = Child(leg, "Weakpoint", "Weakpoint", new Vector3(0, 0.5f, 0), 0.6f);
		legPoint.AddComponent<EnemyWeakpoint>();

		float crawlMinX = -6, crawlMaxX = -6, crawlMinY = 4.25f;
		var edges = new System.Collections.Generic.HashSet<EnemyStickToGround.EdgeState>();
		System.Action crawl = () => {
			Vector3 c = crawler.transform.position;
			crawlMinX = Mathf.Min(crawlMinX, c.x); crawlMaxX = Mathf.Max(crawlMaxX, c.x);
			crawlMinY = Mathf.Min(crawlMinY, c.y);
			edges.Add(crawler.edgeState);
		};
		// Nobody attacks before the player comes.
		for (int i = 0; i < 60; i++) { Engine.Step(); crawl(); }
		Assert.Equal(8, hanger.transform.position.y);
		Assert.Equal(-1.5f, worm.transform.position.y);
		Assert.Equal(Vector3.zero, jumper.rigidbody.velocity);

		Engine.SetAxis("Horizontal", 1);
		Assert.True(PlayerWorld.RunUntil(() => w.Position.x > 5, 1));
		Engine.SetAxis("Horizontal", 0);
		float hangerMinY = 8, wormMaxY = -1.5f;
		int wormLunges = 0, hangerMoves = 0;
		Vector3 leap = Vector3.zero;
		bool hangerBack = false, jumperAttackShown = false;
		for (int i = 0; i < 200; i++) {
			EnemyWorm.State was = worm.curState;
			Engine.Step();
			crawl();
			hangerMinY = Mathf.Min(hangerMinY, hanger.transform.position.y);
			hangerBack |= hangerMinY < 2.01f && hanger.transform.position.y == 8;
			hangerMoves += hanger.isMoving ? 1 : 0; hanger.isMoving = false;
			Assert.Equal(5.5f, hanger.transform.position.x);
			wormMaxY = Mathf.Max(wormMaxY, worm.transform.position.y);
			if (was != EnemyWorm.State.ATTACK && worm.curState == EnemyWorm.State.ATTACK) wormLunges++;
			if (leap == Vector3.zero) leap = jumper.rigidbody.velocity;
			jumperAttackShown |= WorldTests.Playing(jumperLook) == "Attack";
		}
		// The hanger drops to a unit above the player's height, hangs, and goes back up.
		PlayerWorld.Near(2, hangerMinY, 0.01f);
		Assert.True(hangerBack);
		Assert.Equal(2, hangerMoves); // Moving is asked for at its start and once as it returns
		// The worm lunges from its trigger and again each time it is back while the player stays.
		PlayerWorld.Near(1, wormMaxY, 0.01f);
		Assert.True(wormLunges >= 2);
		// The jumper leaps up toward the player, showing its attack before it moves again.
		Assert.True(leap.x < -1 && leap.y > 8);
		Assert.True(jumperAttackShown);
		Assert.Equal("Moving", WorldTests.Playing(jumperLook));
		// The crawler goes round its rock: every edge, a quarter of its size beyond the rock.
		Assert.Equal(4, edges.Count);
		Assert.InRange(crawlMinX, -7.35f, -7.2f);
		Assert.InRange(crawlMaxX, -4.8f, -4.65f);
		Assert.InRange(crawlMinY, 1.65f, 1.8f);

		// The orb spent, the leg rises then slides, the body slides with it, and the leg's weak point
		// opens; hitting it hurts the body, which dies with its leg.
		Shoot(body.transform.position);
		Engine.Run(1.1f);
		Assert.Equal(new Vector3(9, 5, 0), leg.transform.position);
		Assert.Equal(new Vector3(9, 6, 0), body.transform.position);
		PlayerWorld.Near(1, body.GetComponent<SkeletonAnimation>().skeleton.A, 0.01f);
		Assert.True(legPoint.collider.enabled);
		Shoot(legPoint.transform.position);
		Assert.True(munchGhost.isDead);
		Assert.True(legMunch.death);
		Engine.Run(0.2f);
		Assert.True(leg == null && body == null);
		PlayerWorld.NoExceptions();
	}

	[Fact]
	public void J22_SnakeTriggerSendsGhostAlongItsPath_RevealedAndDroppingOrbsUntilThePathEnds () {
		PlayerWorld w = World();
		Engine.AddResource("Enemy/OrbSnake", new GameObject("OrbSnake", typeof(MeshRenderer)));
		iTweenPath path = new GameObject("SnakePath").AddComponent<iTweenPath>();
		path.pathName = "snake";
		path.nodes.AddRange(new[] { new Vector3(12, 8, 0), new Vector3(16, 6, 0) });
		EnemyGhost ghost = Ghost(new Vector3(8, 6, 0), 1);
		ghost.name = "EnemyGhost_Snake";
		EnemyGhostSnake snake = ghost.gameObject.AddComponent<EnemyGhostSnake>();
		snake.pathName = "snake";
		snake.moveDuration = 2;
		snake.dropDuration = 0.5f;
		PlayerWorld.Box("TriggerEnemyGhostSnake", "Untagged", new Vector3(4, 1, 0), new Vector3(1, 4, 4), true).AddComponent<TriggerEnemyGhostSnake>();
		System.Func<Vector3[]> orbs = () => Object.FindObjectsOfType(typeof(MeshRenderer)).Where(r => r.name == "OrbSnake(Clone)")
			.Select(r => ((MeshRenderer)r).transform.position).OrderBy(p => p.x).ToArray();
		Engine.Run(1.1f);
		Assert.Equal(new Vector3(8, 6, 0), ghost.transform.position);

		Engine.SetAxis("Horizontal", 1);
		Assert.True(PlayerWorld.RunUntil(() => snake.Activate, 1));
		Engine.SetAxis("Horizontal", 0);
		Assert.True(ghost.isAppear);
		Assert.False(ghost.transform.FindChild("EnemyOrb").GetComponent<EnemyOrb>().IsActive());
		Assert.True(ghost.transform.FindChild("Weakpoint").collider.enabled);
		Assert.Contains("EnemyGhost_Snake activated", Engine.Log);

		// Halfway it is at the path's high node, then at its end; an orb every half second on the way.
		Engine.Run(1);
		Assert.Equal(new Vector3(12, 8, 0), ghost.transform.position);
		Engine.Run(1.05f);
		Assert.Equal(new Vector3(16, 6, 0), ghost.transform.position);
		Assert.False(snake.Activate);
		Vector3[] dropped = orbs();
		Assert.InRange(dropped.Length, 3, 4);
		Assert.True(dropped[0].x > 8 && dropped.Last().x > 14);
		Engine.Run(1);
		Assert.Equal(dropped.Length, orbs().Length);
		PlayerWorld.NoExceptions();
	}

	[Fact]
	public void J23_ShotFlowerSendsBeeToPlayer_DeathSendsItHome_SeekSteersToOffset_WanderWanders () {
		PlayerWorld w = World();
		Flower flower = PlayerWorld.Box("Flower", "Untagged", new Vector3(6, 2, 0), Vector3.one, true).AddComponent<Flower>();
		GameObject bee = new GameObject("EnemyBee");
		bee.transform.position = new Vector3(10, 6, 0);
		bee.AddComponent<Rigidbody>().useGravity = false;
		SB_Arrival arrival = bee.AddComponent<SB_Arrival>();
		arrival.targetOffset = new Vector3(0, 2, 0);
		bee.AddComponent<EnemyBee>();
		EnemyGhost seeker = Ghost(new Vector3(-8, 6, 0), 1);
		seeker.appearOnStart = true;
		seeker.gameObject.AddComponent<SB_Seek>().targetOffset = new Vector3(2, 3, 0);
		SB_Wander wander = Place<SB_Wander>(new Vector3(-10, 9, 0));
		wander.gameObject.AddComponent<Rigidbody>().useGravity = false;
		wander.maxSpeed = 2;
		wander.angleChange = 0.05f;
		PlayerWorld.Box("Spike", "Spike", new Vector3(-3, 1, 0), new Vector3(1, 2, 1), true).AddComponent<Spike>().damageValue = 10;
		Engine.Run(1.1f);
		Assert.Equal(new Vector3(10, 6, 0), bee.transform.position);
		Vector3 heading = wander.rigidbody.velocity;

		Shoot(flower.transform.position);
		Assert.True(flower.Activate);
		Assert.True(arrival.activate);
		float fastest = 0;
		for (int i = 0; i < 240; i++) {
			Engine.Step();
			fastest = Mathf.Max(fastest, bee.rigidbody.velocity.magnitude);
		}
		// The bee comes to rest at its offset from the player, never faster than its top speed;
		// the seeking ghost at its own offset.
		Assert.True(Vector3.Distance(w.Position + arrival.targetOffset, bee.transform.position) < 0.1f);
		Assert.InRange(fastest, 4.9f, 5.001f);
		Assert.True(Vector3.Distance(w.Position + new Vector3(2, 3, 0), seeker.transform.position) < 0.1f);
		// The wanderer roams at its top speed, turning as it goes.
		PlayerWorld.Near(2, wander.rigidbody.velocity.magnitude, 0.001f);
		Assert.True(Vector3.Dot(heading.normalized, wander.rigidbody.velocity.normalized) < 0.98f);
		Assert.True(Vector3.Distance(new Vector3(-10, 9, 0), wander.transform.position) > 1);
		Assert.InRange(wander.wanderAngle, 0f, 2f);

		// The player dies on a spike: bee, flower and seeker are back as they were.
		Engine.SetAxis("Horizontal", -1);
		Assert.True(PlayerWorld.RunUntil(() => w.properties.Dead, 1));
		Engine.SetAxis("Horizontal", 0);
		Engine.Step();
		Assert.Equal(new Vector3(10, 6, 0), bee.transform.position);
		Assert.Equal(Vector3.zero, bee.rigidbody.velocity);
		Assert.False(flower.Activate);
		Assert.Equal(new Vector3(-8, 6, 0), seeker.transform.position);
		Assert.True(PlayerWorld.RunUntil(() => !w.properties.Dead, 3));
		Engine.Run(1);
		Assert.Equal(new Vector3(10, 6, 0), bee.transform.position);
		PlayerWorld.NoExceptions();
	}

	[Fact]
	public void J24_WallChasesAtDistanceSpeeds_TouchFadesPlayerBackAndRepositionsWall_EndTriggerShakesAndLoadsMenu () {
		PlayerWorld w = new PlayerWorld();
		Engine.AddScene("MainMenu", () => { });
		GameObject wall = PlayerWorld.Box("EnemyGhost_wall_of_flesh", "Enemy", new Vector3(-10, 3, 0), new Vector3(2, 8, 2), true);
		wall.AddComponent<Rigidbody>().useGravity = false;
		wall.AddComponent<EnemyGhost>().appearOnStart = false;
		EnemyWallChaser chaser = wall.AddComponent<EnemyWallChaser>();
		chaser.slowSpeed = 1; chaser.normalSpeed = 3; chaser.fastSpeed = 6;
		chaser.slowDistance = 4; chaser.normalDistance = 8; chaser.fastDistance = 12;
		chaser.playerDeathOffset = new Vector3(-8, 0, 0);
		chaser.resetDuration = 1.5f;
		chaser.deathDelay = 1;
		PlayerWorld.Box("WallChaserEndTrigger", "Untagged", new Vector3(30, 3, 0), new Vector3(1, 10, 4), true);
		System.Func<float> speed = () => wall.rigidbody.velocity.x;
		System.Func<float> gap = () => Vector3.Distance(w.Position, wall.transform.position);
		// The shot orb opens the level's dialog; its end lets the wall go.
		new GameObject("OrbTrigger_chaser").AddComponent<OrbTrigger>().isActive = true;
		new GameObject("TriggerDialog").AddComponent<TriggerDialog>().cinematic = true;
		new GameObject("ChaserAnimation").AddComponent<chaserAnimationScript>();
		Assert.True(PlayerWorld.RunUntil(() => w.properties.CinematicMode, 0.3f));
		Assert.False(chaser.isActive);
		Assert.True(PlayerWorld.RunUntil(() => chaser.isActive && chaser.dialogEnded && !w.properties.CinematicMode, 2.1f));

		// Slow for the first three seconds, then fast while the player is far ahead.
		Engine.Run(1);
		Assert.Equal(1, speed());
		Engine.SetAxis("Horizontal", 1);
		Engine.Run(2.5f);
		Engine.SetAxis("Horizontal", 0);
		Assert.True(PlayerWorld.RunUntil(() => speed() == 6, 1));
		Assert.True(gap() >= 12);
		// Closing in: normal inside the normal distance, slow inside the slow one.
		Assert.True(PlayerWorld.RunUntil(() => speed() == 3, 5));
		PlayerWorld.Near(8, gap(), 0.2f);
		Assert.True(PlayerWorld.RunUntil(() => speed() == 1, 3));
		PlayerWorld.Near(4, gap(), 0.1f);

		// The touch: the player fades back to the save point, the wall stops and waits, then starts
		// again behind the player.
		Assert.True(PlayerWorld.RunUntil(() => speed() == 0, 3));
		Assert.False(chaser.isActive);
		Assert.True(PlayerWorld.RunUntil(() => w.Position.x == 0, 1.1f));
		Assert.True(PlayerWorld.RunUntil(() => chaser.isActive, 1.5f));
		PlayerWorld.Near(-8, wall.transform.position.x, 0.1f);
		// A death by other means: the wall waits out one reset behind the player, then chases.
		w.properties.Die();
		Assert.True(PlayerWorld.RunUntil(() => !chaser.isActive, 0.1f));
		Assert.True(PlayerWorld.RunUntil(() => chaser.isActive, 3f));
		Engine.Run(0.5f);
		Assert.True(wall.transform.position.x > -7.5f);

		// Into the end trigger: the wall stops, the camera shakes holding the player, and the level
		// fades to the main menu.
		Engine.SetAxis("Horizontal", 1);
		Engine.Run(4.5f);
		Engine.SetAxis("Horizontal", 0);
		Assert.True(PlayerWorld.RunUntil(() => chaser.isInstantKill, 3));
		Assert.Equal(0, speed());
		Assert.False(chaser.isActive);
		Assert.True(wall.GetComponent<EnemyGhost>().isAppear);
		Engine.Step();
		Assert.True(w.properties.CinematicMode);
		Assert.True(PlayerWorld.RunUntil(() => Application.loadedLevelName == "MainMenu", 2.2f));
		Assert.True(w.player == null);
		PlayerWorld.NoExceptions();
	}
}
