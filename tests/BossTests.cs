// J25 to J27: the bosses. Each test builds the arena beside a PlayerWorld, walks the player in, shoots
// or drives the flags the fight reads, and checks the stages in order, on the shipped dialog files.
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class BossTests {

	// ---- host helpers ----

	static GUIDialogHandler Dialog { get { return GameObject.Find("GuiDialogHandler").GetComponent<GUIDialogHandler>(); } }

	// Clicks the dialog's next button (GUI rect 10,10,100,90) until the dialog ends.
	static void ReadDialog () {
		for (int i = 0; i < 20 && Dialog.Activate; i++) {
			Scenes.ClickAt(60, Screen.height - 55);
		}
		Assert.True(Dialog.IsEnded);
		Engine.Step();
	}

	// The player charges the bow with Fire1, the mouse on the target, releases and waits out the
	// flight and the shot delay.
	static void Shoot (GameObject target) {
		Engine.SetButton("Fire1", true);
		for (int i = 0; i < 75; i++) { Aim(target); Engine.Step(); }
		Aim(target);
		Engine.SetButton("Fire1", false);
		Engine.Run(1.3f);
	}

	static void Aim (GameObject target) {
		if (target == null) return;
		Vector3 s = Camera.main.WorldToScreenPoint(target.transform.position);
		Engine.MouseTo(s.x, s.y);
	}

	static GameObject Child (GameObject parent, string name, string tag, Vector3 position, Vector3 size, params System.Type[] components) {
		GameObject go = PlayerWorld.Box(name, tag, position, size, true);
		foreach (System.Type t in components) go.AddComponent(t);
		go.transform.parent = parent.transform;
		return go;
	}

	static readonly string[] ValeriusAnimations = {
		"Default", "Appearing", "Moving", "RegainEye", "Talking", "NotTalking", "FullMoving", "BeingAttackedShield",
		"ShieldDestroyed", "AttackFull", "HalfMoving", "BeingAttacked", "AttackHalf", "BeforeDeath", "Death"
	};

	// A skeleton whose animations each last one second.
	static GameObject Actor (GameObject go, params string[] animations) {
		Scenes.Skeleton(go, Scenes.SkeletonJson(new[] { "root" }, new[] { "default" }, 1, animations));
		return go;
	}

	// The animation an animation script's own Spine state plays (its main or second track).
	static string Track (MonoBehaviour script, string state = "animMainState") {
		Spine.AnimationState s = (Spine.AnimationState)script.GetType().GetField(state, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(script);
		return s == null || s.Animation == null ? null : s.Animation.Name;
	}

	static T Named<T> (string name, string tag = "Untagged") where T : Component {
		GameObject go = new GameObject(name);
		go.tag = tag;
		return go.AddComponent<T>();
	}

	// The trigger at the arena's entry (x 3) that opens a dialog.
	static TriggerDialog DialogTrigger (string name, string path) {
		TriggerDialog t = PlayerWorld.Box(name, "Dialog", new Vector3(3, 1, 0), new Vector3(1, 4, 2), true).AddComponent<TriggerDialog>();
		t.dialogPath = path;
		return t;
	}

	static ParticleSystem Stopped (string name) {
		ParticleSystem p = Named<ParticleSystem>(name);
		p.Stop();
		return p;
	}

	// ---- J25 ----

	[Fact]
	public void J25_FemaleEye_TriggerClosesArena_PatrolSpawnsMinions_DeathReopens_ShotBossDropsEye () {
		PlayerWorld w = new PlayerWorld();
		Scenes.Arrows();
		PlayerWorld.Prefab("blue_burst");
		PlayerWorld.Prefab("bleedParticle", typeof(ParticleSystem), typeof(Rigidbody)).rigidbody.useGravity = false;
		GameObject minionPrefab = PlayerWorld.Prefab("Enemy/EnemyEyeMinion", typeof(Rigidbody), typeof(BoxCollider), typeof(EnemyGhost), typeof(EnemyEyeMinion));
		minionPrefab.tag = "Enemy";
		minionPrefab.GetComponent<BoxCollider>().isTrigger = true;

		PlayerWorld.Box("TriggerFemaleEye", "Untagged", new Vector3(3, 1, 0), new Vector3(1, 4, 2), true).AddComponent<TriggerFemaleEye>();
		DialogTrigger("TriggerDialog_firstDialog", "Data/Level4_1.xml");
		new GameObject("TriggerDialog_secondDialog").AddComponent<TriggerDialog>();
		GameObject[] pillars = new GameObject[2], spawners = new GameObject[2];
		for (int i = 0; i < 2; i++) {
			pillars[i] = PlayerWorld.Box("Pillar" + i, "Pillar", new Vector3(1 + 22 * i, 9, 0), new Vector3(1, 8, 2), false);
			pillars[i].AddComponent<PillarFemaleEye>().moveAmount = new Vector3(0, -6, 0);
			spawners[i] = PlayerWorld.Box(i == 0 ? "EnemyMinionSpawnerLeft" : "EnemyMinionSpawnerRight", "Spawner", new Vector3(7 + 10 * i, 7, 0), new Vector3(1, 2, 2), true);
			spawners[i].AddComponent<EnemyMinionSpawner>().spawnOffset = new Vector3(0, 1, 0);
		}
		GameObject boss = PlayerWorld.Box("EnemyFemaleEyeBoss", "Enemy", new Vector3(12, 1.5f, 0), new Vector3(2, 2, 1), true);
		boss.AddComponent<Rigidbody>().useGravity = false;
		EnemyGhost ghost = boss.AddComponent<EnemyGhost>();
		ghost.isBoss = true;
		EnemyFemaleEyeBoss femaleEye = boss.AddComponent<EnemyFemaleEyeBoss>();
		femaleEye.moveSpeed = 3;
		femaleEye.cinematicPosition = new Vector3(12, 4, 0);
		Child(boss, "EnemyOrb", "Untagged", new Vector3(12, 2.2f, 0), new Vector3(0.5f, 0.5f, 0.5f), typeof(MeshRenderer), typeof(EnemyOrb));
		GameObject weak = Child(boss, "Weakpoint", "Weakpoint", new Vector3(12, 1.5f, 0), new Vector3(1.5f, 1.5f, 1), typeof(MeshRenderer), typeof(EnemyWeakpoint));
		GameObject eye = new GameObject("FemaleEye", typeof(Rigidbody), typeof(MeshRenderer));
		eye.rigidbody.useGravity = false;
		new GameObject("V_eye", typeof(Rigidbody)).rigidbody.useGravity = false;
		GameObject dyingPlace = new GameObject("DyingPlace");
		dyingPlace.transform.position = new Vector3(12, 5, 0);
		dyingPlace.AddComponent<DropEye>().eye = eye;
		System.Func<GameObject[]> minions = () => GameObject.FindGameObjectsWithTag("Enemy").Where(g => g.GetComponent<EnemyEyeMinion>() != null).ToArray();
		Engine.Run(0.2f);

		// Walking in closes the pillars and lowers the spawners; the intro dialog holds the
		// player while the boss waits with its eye shown.
		Engine.SetAxis("Horizontal", 1);
		Assert.True(PlayerWorld.RunUntil(() => Dialog.Activate, 1f));
		Engine.SetAxis("Horizontal", 0);
		Assert.Equal("Data/Level4_1.xml", Dialog.DialogPath);
		Assert.True(w.properties.CinematicMode);
		Engine.Run(1.1f);
		for (int i = 0; i < 2; i++) {
			PlayerWorld.Near(3, pillars[i].transform.position.y, 0.01f);
			PlayerWorld.Near(1, spawners[i].transform.position.y, 0.01f);
		}
		Assert.True(femaleEye.showEye);
		PlayerWorld.Near(12, boss.transform.position.x, 0.01f);

		// The dialog's end releases the player and starts the patrol: left spawner first, a
		// minion as the boss passes, back, then the right spawner and a second minion.
		ReadDialog();
		Assert.False(w.properties.CinematicMode);
		Assert.True(PlayerWorld.RunUntil(() => minions().Length == 1, 3f));
		Assert.True(boss.rigidbody.velocity.x < 0);
		Assert.True(minions()[0].rigidbody.velocity.x < 0);
		Assert.True(PlayerWorld.RunUntil(() => boss.rigidbody.velocity.x > 0, 1f));
		Assert.True(PlayerWorld.RunUntil(() => minions().Length == 2, 5f));

		// The player's death reopens the arena, puts the boss back and clears the minions.
		w.properties.Die();
		Engine.Step();
		Engine.Step();
		Assert.Empty(minions());
		Assert.Equal(new Vector3(12, 1.5f, 0), boss.transform.position);
		Assert.True(PlayerWorld.RunUntil(() => !w.properties.Dead, 1.5f));
		Engine.Run(1.1f);
		for (int i = 0; i < 2; i++) {
			PlayerWorld.Near(9, pillars[i].transform.position.y, 0.01f);
			PlayerWorld.Near(7, spawners[i].transform.position.y, 0.01f);
		}

		// Walking in again closes the arena, and once the pillars are shut the boss patrols
		// again, without a second intro.
		Engine.SetAxis("Horizontal", 1);
		Assert.True(PlayerWorld.RunUntil(() => pillars[0].transform.position.y < 8.9f, 1.5f));
		Engine.SetAxis("Horizontal", 0);
		Assert.True(PlayerWorld.RunUntil(() => boss.rigidbody.velocity.x < 0, 1.5f));
		Assert.False(Dialog.Activate);

		// Arrows into the weak point kill it: the minions go, the boss moves to its cinematic
		// place and the defeat dialog opens.
		Assert.True(PlayerWorld.RunUntil(() => minions().Length == 1, 3f));
		Shoot(weak);
		Assert.True(ghost.isDead);
		Assert.Empty(minions());
		Assert.Equal("Data/Level4_2.xml", Dialog.DialogPath);
		Assert.True(w.properties.CinematicMode);
		PlayerWorld.Near(4, boss.transform.position.y, 0.01f);
		Assert.Equal(0, eye.renderer.material.color.a);

		// Its end drops the eye at the dying place and releases the player.
		ReadDialog();
		Engine.Run(1.1f);
		Assert.False(w.properties.CinematicMode);
		PlayerWorld.Near(12, eye.transform.position.x, 0.01f);
		Assert.True(eye.transform.position.y < 5 && eye.rigidbody.velocity.y < 0);
		Assert.True(GameObject.Find("V_eye").transform.position.y < boss.transform.position.y - 1);
		Assert.Equal(1, eye.renderer.material.color.a);
		Assert.False(ghost.isBoss);
		PlayerWorld.NoExceptions();
	}

	// ---- J26 ----

	[Fact]
	public void J26_SecondEye_TriggerClosesPillarsAndStartsLegs_TwoWeakpointShotsKillIt () {
		new PlayerWorld();
		Scenes.Arrows();
		PlayerWorld.Box("Trigger2ndEye", "Untagged", new Vector3(3, 1, 0), new Vector3(1, 4, 2), true).AddComponent<Trigger2ndEye>();
		GameObject[] pillars = new GameObject[2];
		for (int i = 0; i < 2; i++) {
			pillars[i] = PlayerWorld.Box("Pillar" + i, "Pillar", new Vector3(-3 + 25 * i, 9, 0), new Vector3(1, 8, 2), false);
			pillars[i].AddComponent<Pillar2ndEye>().closeAmount = new Vector3(0, -6, 0);
		}
		GameObject boss = new GameObject("Enemy2ndEye");
		boss.transform.position = new Vector3(12, 6, 0);
		Enemy2ndEye eye = boss.AddComponent<Enemy2ndEye>();
		eye.health = 2;
		GameObject[] weak = new GameObject[2];
		for (int i = 0; i < 2; i++)
			weak[i] = Child(boss, "Weakpoint", "Untagged", new Vector3(9 + 2 * i, 4, 0), Vector3.one, typeof(MeshRenderer), typeof(Weakpoint2ndEye));
		Leg2ndEye[] legs = new Leg2ndEye[2];
		for (int i = 0; i < 2; i++) {
			GameObject leg = Child(boss, "Leg" + i, "Leg", new Vector3(16 + 3 * i, 12, 0), new Vector3(1, 4, 1), typeof(Rigidbody));
			leg.rigidbody.useGravity = false;
			legs[i] = leg.AddComponent<Leg2ndEye>();
			legs[i].sequence = new[] { Leg2ndEye.sequenceType.TOTARGET, Leg2ndEye.sequenceType.TOINIT };
			legs[i].downOffset = new Vector3(0, -4, 0);
			legs[i].toTargetSpeed = legs[i].toInitSpeed = 4;
		}
		Engine.Run(0.2f);

		// Walking in: the pillars close by their amount and the legs drop, then rise, in turn.
		Engine.SetAxis("Horizontal", 1);
		Assert.True(PlayerWorld.RunUntil(() => legs[0].Activate, 1f));
		Engine.SetAxis("Horizontal", 0);
		Engine.Step();
		Assert.True(legs.All(l => l.rigidbody.velocity.y < 0));
		Assert.True(PlayerWorld.RunUntil(() => legs.All(l => l.rigidbody.velocity.y > 0), 1.5f));
		PlayerWorld.Near(8, legs[0].transform.position.y, 0.1f);
		for (int i = 0; i < 2; i++) PlayerWorld.Near(3, pillars[i].transform.position.y, 0.01f);

		// Each shot weak point fades away and takes one from the boss's health; the second kills it.
		Shoot(weak[0]);
		Assert.Equal(1, eye.Health);
		Assert.True(!eye.Dead && legs[0].Activate && weak[0] == null);
		Shoot(weak[1]);
		Assert.True(eye.Dead && eye.Health == 0);
		Assert.Contains("Enemy2ndEye dead", Engine.Log);

		// The legs have stopped and been lifted away, and the pillars are open again.
		Assert.True(legs.All(l => !l.Activate && l.transform.position.y > 30));
		Assert.All(legs, l => Assert.Equal(Vector3.zero, l.rigidbody.velocity));
		for (int i = 0; i < 2; i++) PlayerWorld.Near(9, pillars[i].transform.position.y, 0.01f);
		PlayerWorld.NoExceptions();
	}

	// ---- J27 ----

	[Fact]
	public void J27_Valerius_BossFight1StagesThenAnimation7Fight () {
		ValeriusFirstFight();
		ValeriusLastFight();
	}

	// BossFight1: the eye given, the full form, the crystal attack on the player, the rescue, the
	// next level, with Valerius's animation script and the crystals following its flags.
	static void ValeriusFirstFight () {
		PlayerWorld w = new PlayerWorld();
		Engine.AddScene("Alpha_Level6", () => { });
		PlayerWorld.Prefab("black_crystal_1");
		PlayerWorld.Prefab("black_crystal_2");
		BossFight1 fight = Named<BossFight1>("BossFight");
		fight.eyeAnimationDuration = 2;
		fight.RoshielyaPosOffSet = new Vector3(-3, 0, 0);
		GameObject crystal = new GameObject("Crystal", typeof(MeshRenderer), typeof(crystal_Cinematic));
		fight.Crystal = crystal;
		FinalBossAnimationScript anim = Actor(new GameObject("Valerius"), ValeriusAnimations).AddComponent<FinalBossAnimationScript>();
		anim.bossAnimation = fight.gameObject;
		GameObject eye = new GameObject("ValeriusEye", typeof(MeshRenderer), typeof(ValeriusEye_Movement));
		eye.transform.position = new Vector3(10, 6, 0);
		DialogTrigger("TriggerDialog_1", "data/Level5_1.xml").dialog1 = true;
		Named<TriggerDialog>("TriggerDialog_2", "Dialog").dialog2 = true;
		Named<TriggerDialog>("TriggerDialog_3", "Dialog").dialog3 = true;
		Named<CameraTrigger>("CameraTrigger_fighting");
		Named<CameraTrigger>("CameraTrigger_SiriCome");
		ParticleSystem blood = Stopped("blood_particle"), crossParticle = Stopped("crossParticle");
		new GameObject("cross", typeof(MeshRenderer), typeof(cross)).renderer.material.color = new Color(1, 1, 1, 0);
		new GameObject("brightBg", typeof(MeshRenderer));
		GameObject portal = new GameObject("MishaPortal");
		portal.transform.position = new Vector3(20, 3, 0);
		GameObject roshielya = new GameObject("Roshielya", typeof(RoshielyaMove));
		GameObject backup = new GameObject("Crystal_backup2", typeof(MeshRenderer), typeof(crystal_Cinematic));
		Named<LevelTeleporter>("LevelTeleporter").nextLevelName = "Alpha_Level6";
		Engine.Run(0.2f);
		Assert.Equal("Moving", Track(anim));
		Assert.Equal(0, crystal.renderer.material.color.a);
		Assert.Equal(0, eye.renderer.material.color.a);

		// Walking in opens the first dialog: Valerius talks, and ten seconds into the fight he
		// appears, then moves again.
		Engine.SetAxis("Horizontal", 1);
		Assert.True(PlayerWorld.RunUntil(() => Dialog.Activate, 1f));
		Engine.SetAxis("Horizontal", 0);
		Engine.Step();
		Assert.Equal("data/Level5_1.xml", Dialog.DialogPath);
		Assert.Equal("Talking", Track(anim, "animSecState"));
		Assert.True(PlayerWorld.RunUntil(() => Track(anim) == "Appearing", 10f));
		Assert.InRange(Time.time, 9.95f, 10.1f);
		Assert.True(PlayerWorld.RunUntil(() => Track(anim) == "Moving", 1.6f));

		// Its end: he stops talking and the eye flies from the player back to him; he regains it
		// and shows his full form.
		ReadDialog();
		Assert.Equal("NotTalking", Track(anim, "animSecState"));
		PlayerWorld.Near(w.Position.x, eye.transform.position.x, 0.2f);
		Assert.True(PlayerWorld.RunUntil(() => Track(anim) == "RegainEye", 2.1f));
		Assert.Equal(new Vector3(10, 6, 0), eye.transform.position);
		Assert.True(PlayerWorld.RunUntil(() => Track(anim) == "FullMoving", 1.1f));

		// Four seconds on the second dialog plays by itself; its end sends the black crystals and
		// the crystal onto the player, who bleeds.
		Assert.True(PlayerWorld.RunUntil(() => Dialog.Activate, 3.2f));
		Assert.Equal("Data/Level5_2.xml", Dialog.DialogPath);
		Assert.True(PlayerWorld.RunUntil(() => GameObject.Find("black_crystal_1(Clone)") != null, 2.5f));
		Assert.False(w.properties.CinematicMode);
		Assert.True(PlayerWorld.RunUntil(() => w.MainTrack == "Pain", 1f));
		Assert.True(PlayerWorld.RunUntil(() => blood.isPlaying, 0.6f));
		PlayerWorld.Near(1, crystal.renderer.material.color.a, 0.01f);

		// The third dialog: its first line brings Roshielya beside the player, its last moves the
		// portal; the cross shines meanwhile.
		Assert.True(PlayerWorld.RunUntil(() => Dialog.DialogPath == "data/Level5_3.xml", 3f));
		Engine.Step();
		Assert.Equal(new Vector3(-253.2f, -16f, 0), crystal.transform.position);
		Assert.Equal(w.Position + fight.RoshielyaPosOffSet, roshielya.transform.position);
		Assert.True(crossParticle.isPlaying);
		Assert.True(PlayerWorld.RunUntil(() => fight.RoshielyaAppear, 0.6f));
		Assert.True(PlayerWorld.RunUntil(() => fight.RoshielyaSave, 12.5f));
		Assert.Equal(2, portal.transform.position.x);

		// Its end is the rescue: the player vanishes, Valerius attacks the backup crystal, and the
		// next level loads.
		Assert.True(PlayerWorld.RunUntil(() => Dialog.IsEnded, 2.1f));
		float x = roshielya.transform.position.x;
		Assert.True(PlayerWorld.RunUntil(() => w.MainTrack == "Disappear", 1.2f));
		Assert.True(roshielya.transform.position.x < x - 1);
		Assert.False(crossParticle.isPlaying);
		Assert.True(PlayerWorld.RunUntil(() => Track(anim) == "AttackFull", 1.6f));
		Assert.Equal(1, backup.renderer.material.color.a);
		Assert.True(PlayerWorld.RunUntil(() => Application.loadedLevelName == "Alpha_Level6", 2.6f));
		PlayerWorld.NoExceptions();
	}

	// A hidden eye whose orb is off until the fight activates it.
	static EnemyGhost Eye (string name, float x) {
		GameObject eye = PlayerWorld.Box(name, "Enemy", new Vector3(x, 4, 0), Vector3.one, true);
		Child(eye, "EnemyOrb", "Untagged", new Vector3(x, 4, 0), Vector3.one, typeof(MeshRenderer), typeof(EnemyOrb));
		EnemyGhost ghost = eye.AddComponent<EnemyGhost>();
		ghost.appearOnStart = false;
		ghost.deactivateEyeOnStart = true;
		return ghost;
	}

	// animation_7: the eye activated, shower attacks, collapsing ground, the mini boss, the dying
	// dialog and the next level. The weak points' hits and the deaths are driven as the game's hits
	// drive them (the weakpointDestroy flag, EnemyGhost.deductHealth).
	static void ValeriusLastFight () {
		PlayerWorld w = new PlayerWorld();
		Engine.AddScene("Ending", () => { });
		PlayerWorld.Prefab("blue_burst");
		PlayerWorld.Prefab("Crystal", typeof(BoxCollider), typeof(Crystal)).tag = "Enemy";
		animation_7 fight = Named<animation_7>("Animation_7");
		fight.ValeriusInitPos = new Vector3(10, 6, 0);
		GameObject valerius = Actor(new GameObject("Valerius", typeof(AudioSource), typeof(SoundVaerius)), ValeriusAnimations);
		FinalBossAnimationScript anim = valerius.AddComponent<FinalBossAnimationScript>();
		anim.finalBoss = fight.gameObject;
		EnemyGhost left = Eye("EnemyGhost_EyeLeft", 6), right = Eye("EnemyGhost_EyeRight", 14);
		EnemyOrb leftOrb = left.GetComponentInChildren<EnemyOrb>(), rightOrb = right.GetComponentInChildren<EnemyOrb>();
		GameObject ring = new GameObject("blueEyeRing", typeof(MeshRenderer), typeof(EyeRing));
		ring.renderer.material.color = new Color(1, 1, 1, 0);
		DialogTrigger("TriggerDialog_1", "data/Level7_1.xml");
		Named<TriggerDialog>("TriggerDialog_dying", "Dialog").dialog2 = true;
		Named<TriggerDialog>("TriggerDialog_middle", "Dialog").dialog4 = true;
		Named<CameraTrigger>("CameraTrigger_start");
		Named<CameraTrigger>("CameraTrigger_dying");
		FinalSecondAnimationScript[] showers = new FinalSecondAnimationScript[2];
		for (int i = 0; i < 2; i++) {
			GameObject go = Actor(new GameObject("CrystalShooterShower" + (i + 1)), "Default", "Appear", "Flashing", "Disappear");
			go.transform.position = new Vector3(2 + 10 * i, 12, 0);
			CrystalShooterShower shower = go.AddComponent<CrystalShooterShower>();
			shower.targetPosition = go.transform.position + new Vector3(6, 0, 0);
			showers[i] = go.AddComponent<FinalSecondAnimationScript>();
			showers[i].showerHandler = shower;
		}
		GameObject[] grounds = new GameObject[2], ends = new GameObject[2];
		ParticleSystem[] stones = new ParticleSystem[2];
		for (int i = 0; i < 2; i++) {
			grounds[i] = PlayerWorld.Box("Ground_end" + (i + 1), "Ground", new Vector3(-30 + 60 * i, -1, 0), new Vector3(4, 2, 4), false);
			ends[i] = new GameObject("Crystal_end" + (i + 1), typeof(MeshRenderer));
			ends[i].transform.position = new Vector3(-30 + 60 * i, 10, 0);
			stones[i] = Stopped("StoneParticle_end" + (i + 1));
		}
		GameObject centre = PlayerWorld.Box("Ground_center", "Ground", new Vector3(10, -1, 0), new Vector3(4, 2, 4), false);
		GameObject platform = PlayerWorld.Box("Ground_center_bossFight", "Ground", new Vector3(10, -1, 0), new Vector3(4, 2, 4), false);
		ParticleSystem middleStones = Stopped("StoneParticle_2");
		new GameObject("Crystal_last", typeof(MeshRenderer)).tag = "CrystalShooter1";
		GameObject miniBoss = PlayerWorld.Box("EnemyGhostHanger_Big_miniBoss", "Enemy", new Vector3(-243, 20, 0), Vector3.one, true);
		EnemyGhost miniGhost = miniBoss.AddComponent<EnemyGhost>();
		miniBoss.AddComponent<EnemyHangerBigMovement>();
		GameObject stick = new GameObject("EnemyStickToGround");
		Named<LevelTeleporter>("LevelTeleporter").nextLevelName = "Ending";
		// A corner shooter held on attack: one move down and back, one crystal.
		CrystalShooterCorner corner = Scenes.Make("CrystalShooterCorner", null, new Vector3(-40, 10, 0)).AddComponent<CrystalShooterCorner>();
		corner.attack = true;
		corner.gameObject.AddComponent<AudioSource>();
		corner.gameObject.AddComponent<CrystalShooterSound>().shootClip = new[] { new AudioClip { name = "CrystalShoot_a" }, new AudioClip { name = "CrystalShoot_b" } };
		Engine.Run(0.2f);
		Assert.Equal("FullMoving", Track(anim));
		Assert.Equal(-50, valerius.transform.position.y);
		Assert.False(leftOrb.IsActive() || left.collider.enabled);

		// Walking in opens the first dialog: Valerius rises to his place with his sound, talking.
		Engine.SetAxis("Horizontal", 1);
		Assert.True(PlayerWorld.RunUntil(() => Dialog.Activate, 1f));
		Engine.SetAxis("Horizontal", 0);
		Engine.Run(2.1f);
		Assert.Equal(new Vector3(-40, 10, 0), corner.transform.position);
		Assert.Single(Object.FindObjectsOfType(typeof(Crystal)));
		Assert.Single(corner.audio.played);
		// Both of its two inspector clips come up.
		for (int i = 0; i < 20; i++) corner.GetComponent<CrystalShooterSound>().PlayShootSfx();
		Assert.Contains("CrystalShoot_b", corner.audio.played);
		Assert.Equal(fight.ValeriusInitPos, valerius.transform.position);
		Assert.Equal("Valerius_Appear", valerius.audio.played[0]);
		Assert.Equal("Talking", Track(anim, "animSecState"));

		// Its end activates the left eye and its ring; Valerius floats.
		ReadDialog();
		Assert.False(w.properties.CinematicMode);
		Assert.Equal("NotTalking", Track(anim, "animSecState"));
		Assert.True(leftOrb.IsActive() && left.collider.enabled);
		Engine.Run(2.1f);
		Assert.Equal("NotTalking", Track(anim, "animSecState"));
		Assert.Equal(1, ring.renderer.material.color.a);
		Assert.True(valerius.transform.position.y > 10);

		// A weak point's hit starts the showers: the first appears, shoots crystals as it sweeps
		// and goes; then the first end crystal shakes and falls and its ground collapses.
		left.weakpointDestroy = true;
		Engine.Step();
		Engine.Step();
		Assert.False(left.weakpointDestroy);
		Assert.Equal("Appear", Track(showers[0]));
		Assert.True(PlayerWorld.RunUntil(() => GameObject.Find("Crystal(Clone)") != null, 1.1f));
		Assert.True(PlayerWorld.RunUntil(() => Track(showers[0]) == "Flashing", 0.5f));
		Assert.True(PlayerWorld.RunUntil(() => Track(showers[0]) == "Disappear", 1.5f));
		Assert.True(PlayerWorld.RunUntil(() => grounds[0] == null, 9f));
		Assert.True(stones[0].isPlaying);
		Assert.True(ends[0].transform.position.y > 12);

		// The left eye's death: the showers go, the shield breaks and the middle dialog opens.
		left.deductHealth(1);
		Assert.True(PlayerWorld.RunUntil(() => Track(anim) == "ShieldDestroyed", 0.2f));
		Assert.True(GameObject.Find("CrystalShooterShower1") == null && GameObject.Find("CrystalShooterShower2") == null);
		Assert.True(PlayerWorld.RunUntil(() => Dialog.Activate, 1.1f));
		Assert.Equal("data/Level7_3.xml", Dialog.DialogPath);
		Assert.True(PlayerWorld.RunUntil(() => Track(anim) == "HalfMoving", 1.1f));

		// Its end: the second end crystal falls with its ground, and the mini boss comes down.
		ReadDialog();
		Assert.Equal("NotTalking", Track(anim, "animSecState"));
		Assert.True(PlayerWorld.RunUntil(() => grounds[1] == null, 3.5f));
		Assert.True(stones[1].isPlaying);
		Assert.True(PlayerWorld.RunUntil(() => miniBoss.transform.position == new Vector3(-243, -3.5f, 0), 3.5f));

		// The mini boss's death brings the last crystal down and the middle ground with it; then
		// the right eye activates.
		miniGhost.deductHealth(1);
		Assert.True(PlayerWorld.RunUntil(() => centre == null, 2.7f));
		Assert.True(middleStones.isPlaying);
		Assert.True(PlayerWorld.RunUntil(() => rightOrb.IsActive(), 3.1f));
		Assert.True(right.collider.enabled && fight.activateRightEyeRing);
		Assert.Equal(-20, platform.transform.position.y);

		// The right eye's death: the pose before death, the dying dialog, then death, its cry and
		// the next level.
		right.deductHealth(1);
		Assert.True(PlayerWorld.RunUntil(() => Track(anim) == "BeforeDeath", 0.2f));
		Assert.True(stick == null);
		Assert.True(PlayerWorld.RunUntil(() => Dialog.DialogPath == "data/Level7_2.xml" && Dialog.Activate, 0.2f));
		Engine.Run(1f);
		Assert.Equal("Talking", Track(anim, "animSecState"));
		ReadDialog();
		Assert.Equal("Death", Track(anim));
		Assert.Contains("FinalBossShriekEnd", valerius.audio.played);
		Assert.True(PlayerWorld.RunUntil(() => Application.loadedLevelName == "Ending", 0.2f));
		PlayerWorld.NoExceptions();
	}
}
