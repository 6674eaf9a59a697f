// J15 to J17: dialogs, cutscenes and skip, the level teleporter. Each test is the host: it builds
// the level's few objects on PlayerWorld, runs frames with the player's input on the shipped dialog
// files and checks what the game did.
using System.Linq;
using UnityEngine;
using Xunit;

public class StoryTests {
	// The Next button: (10, 10, 100, 90) from the top left of the 1280x720 layout.
	static void ClickNext () {
		Scenes.ClickAt(60, 720 - 55);
	}

	static bool Voiced (GameObject handler, string clip) {
		return handler.GetComponentsInChildren<AudioSource>().Any(a => a.played.Any(c => c.StartsWith(clip)));
	}

	// The level's music: BgmHandler brings the GlobalBgmPlayer prefab and starts the main track.
	static GlobalBgmPlayer Music () {
		PlayerWorld.Prefab("GlobalBgmPlayer", typeof(AudioSource), typeof(GlobalBgmPlayer));
		BgmHandler bgm = new GameObject("BgmHandler").AddComponent<BgmHandler>();
		bgm.bgmMain = Scenes.Clip("Main");
		bgm.bgmSecond = Scenes.Clip("Second");
		bgm.playStart = true;
		Engine.Run(0.2f);
		GlobalBgmPlayer music = GameObject.Find("GlobalBgmPlayer").GetComponent<GlobalBgmPlayer>();
		Assert.True(music.SourceMain.isPlaying);
		return music;
	}

	[Fact]
	public void J15_TriggerOpensDialog_NextAdvances_CinematicLinesTimed_Voices () {
		PlayerWorld w = new PlayerWorld();
		GameObject handler = GameObject.Find("GuiDialogHandler");
		GUIDialogHandler dialog = handler.GetComponent<GUIDialogHandler>();
		handler.AddComponent<SoundSpeech>();
		// Both open the shipped default, Data/DialogTest.xml: Iris (2 s), then Siri (3 s).
		TriggerDialog first = PlayerWorld.Box("TriggerDialog", "Dialog", new Vector3(4, 1, 0), new Vector3(1, 4, 1), true).AddComponent<TriggerDialog>();
		first.dialogPath = dialog.DialogPath;
		first.lastDialog = true;
		TriggerDialog second = PlayerWorld.Box("TriggerDialog2", "Dialog", new Vector3(10, 1, 0), new Vector3(1, 4, 1), true).AddComponent<TriggerDialog>();
		second.dialogPath = dialog.DialogPath;
		second.cinematic = true;
		Engine.Run(0.2f);

		Engine.SetAxis("Horizontal", 1);
		Assert.True(PlayerWorld.RunUntil(() => dialog.Activate, 1f));
		Engine.Step();
		Assert.Contains("Iris", Engine.Drawn);
		Assert.Contains("Hello World", Engine.Drawn);
		Assert.True(Voiced(handler, "WomanBlah"));
		for (int i = 0; i < 50; i++) handler.GetComponent<SoundSpeech>().PlaySpeechSFX();
		Assert.True(Voiced(handler, "WomanBlah10"));
		Assert.True(w.properties.CinematicMode);
		float x = w.Position.x;
		Engine.Run(3f);
		PlayerWorld.Near(x, w.Position.x, 0.001f);
		Assert.Contains("Iris", Engine.Drawn);

		ClickNext();
		Assert.Contains("Siri", Engine.Drawn);
		Assert.Contains("I've got 2 lines...", Engine.Drawn);
		Assert.False(dialog.IsEnded);
		ClickNext();
		Assert.True(dialog.IsEnded);
		Assert.False(dialog.Activate);
		Assert.DoesNotContain("Siri", Engine.Drawn);
		// The last dialog gives the player back; the walk goes on into the cinematic trigger.
		Engine.Step();
		Assert.False(w.properties.CinematicMode);
		Assert.True(PlayerWorld.RunUntil(() => dialog.Activate, 1.5f));
		Assert.True(w.properties.CinematicMode);
		Engine.Step();
		Assert.Contains("Iris", Engine.Drawn);
		Assert.DoesNotContain(" ", Engine.Drawn);
		Engine.Run(1.8f);
		Assert.Contains("Iris", Engine.Drawn);
		Engine.Run(0.3f);
		Assert.Contains("Siri", Engine.Drawn);
		Engine.Run(2.7f);
		Assert.False(dialog.IsEnded);
		Engine.Run(0.3f);
		Assert.True(dialog.IsEnded);
		Assert.False(w.properties.CinematicMode);
		PlayerWorld.NoExceptions();
	}

	// Level 3's end: the three-block puzzle one turn from solved, animation_3, the dialog trigger
	// it uses, the skip prompt, the music and the teleporter that comes in from the right.
	class Level3 {
		public PlayerWorld w;
		public ThreePuzzleObject block;
		public GUICinematicskip skip;
		public GlobalBgmPlayer music;

		public Level3 () {
			w = new PlayerWorld(30);
			GameObject.Find("Ground").transform.position = new Vector3(-220, -18.77f, 0);
			w.player.transform.position = new Vector3(-232, -16.77f, 0);
			Engine.AddScene("Alpha_Level4", () => { });

			GameObject puzzle = new GameObject("ThreePuzzle");
			block = Scenes.Make("ThreePuzzleObject", puzzle.transform, Vector3.zero).AddComponent<ThreePuzzleObject>();
			block.solutionRotateId = 1;
			puzzle.AddComponent<ThreePuzzle>();
			new GameObject("Animation3").AddComponent<animation_3>().puzzle = puzzle;
			new GameObject("TriggerDialog").AddComponent<TriggerDialog>();
			skip = new GameObject("GuiCinematicSkip").AddComponent<GUICinematicskip>();
			skip.gameObject.AddComponent<GUITexture>();
			skip.skipLevel = "Alpha_Level4";
			GameObject teleporter = PlayerWorld.Box("LevelTeleporter", "Untagged", new Vector3(-200, -17.77f, 0), new Vector3(2, 4, 1), true);
			teleporter.AddComponent<LevelTeleporter>().nextLevelName = "Alpha_Level4";
			music = Music();

			// The last block turns into place, as its switch turns it when shot.
			block.Switch();
			Assert.True(PlayerWorld.RunUntil(() => w.properties.CinematicMode, 0.2f));
			Assert.Equal("Data/Level3_1.xml", GameObject.Find("GuiDialogHandler").GetComponent<GUIDialogHandler>().DialogPath);
			Engine.Step();
			Assert.Contains("Line 1.", Engine.Drawn);
			Assert.True(skip.getInput);
			Assert.Equal("Second", music.SourceMain.clip.name);
		}
	}

	[Fact]
	public void J16_SolvedPuzzlePlaysLevel3Dialog_ThenTeleporter_Level13DialogsInTurn () {
		Level3 l = new Level3();
		float x = l.w.Position.x;
		Engine.Run(0.5f);
		Assert.True(l.skip.guiTexture.color.a > 0.5f);
		Engine.Run(1f);
		PlayerWorld.Near(x, l.w.Position.x, 0.001f);

		// The dialog has ended: the player walks out on their own and the teleporter comes in.
		Engine.Run(1f);
		Assert.Equal("Walk", l.w.MainTrack);
		Assert.True(l.w.focus.GetComponent<PlayerFocus>().Animate);
		Assert.True(l.w.Position.x > x + 1);
		Assert.True(GameObject.Find("LevelTeleporter").transform.position.x < -201);
		Assert.True(PlayerWorld.RunUntil(() => Application.loadedLevelName == "Alpha_Level4", 4f));
		Assert.DoesNotContain(GA.Events, e => e.EventName.StartsWith("Player Total"));
		PlayerWorld.NoExceptions();

		// Level 13's end: AnimationLevel13 walks the player into dialog 9_2, then plays 9_3 after a
		// 6 s wait, the chant, 9_4 and the teleporter's next level.
		PlayerWorld w = new PlayerWorld();
		Engine.AddScene("MainMenu", () => { });
		Scenes.Skeleton(new GameObject("Siri"), Scenes.SkeletonJson(new[] { "root" }, new[] { "default" }, 1, "Default", "Beginning", "Holding",
			"Wondering", "Captured", "SittingDown", "Sit", "IdleMoving", "Walk", "Talking", "Praying")).gameObject.AddComponent<SiriAnimationScript>();
		foreach (string n in new[] { "9_2", "9_3", "9_4" }) {
			TriggerDialog t = (n == "9_2" ? PlayerWorld.Box("TriggerDialog_9_2", "Dialog", new Vector3(3, 1, 0), new Vector3(1, 4, 2), true) : new GameObject("TriggerDialog_" + n)).AddComponent<TriggerDialog>();
			t.dialogPath = "Data/Level" + n + ".xml";
			t.cinematic = true;
		}
		PlayerWorld.Box("Wall", "Untagged", new Vector3(6, 1, 0), new Vector3(1, 4, 2), false);
		new GameObject("LevelTeleporter").AddComponent<LevelTeleporter>().nextLevelName = "MainMenu";
		new GameObject("AnimationLevel13").AddComponent<AnimationLevel13>();
		GUIDialogHandler dialog = GameObject.Find("GuiDialogHandler").GetComponent<GUIDialogHandler>();
		Assert.True(PlayerWorld.RunUntil(() => dialog.DialogPath == "Data/Level9_2.xml" && dialog.Activate, 2f));
		Assert.True(PlayerWorld.RunUntil(() => dialog.DialogPath == "", 4.1f));
		Assert.False(PlayerWorld.RunUntil(() => dialog.DialogPath == "Data/Level9_3.xml", 5.9f)); // 9_3 waits 6 s
		Assert.True(PlayerWorld.RunUntil(() => dialog.DialogPath == "Data/Level9_3.xml" && dialog.Activate, 0.2f));
		Assert.True(PlayerWorld.RunUntil(() => w.MainTrack == "Chanting", 4.1f));
		Assert.True(PlayerWorld.RunUntil(() => dialog.DialogPath == "Data/Level9_4.xml" && dialog.Activate, 3.1f));
		Assert.True(PlayerWorld.RunUntil(() => Application.loadedLevelName == "MainMenu", 6f));
		PlayerWorld.NoExceptions();
	}

	[Fact]
	public void J16_SkipWithS_FadesScreenAndMusic_LoadsSkipLevel () {
		Level3 l = new Level3();
		Engine.Run(0.3f);
		Engine.Press(KeyCode.S);
		Engine.Step();
		Engine.Release(KeyCode.S);
		Engine.Step();
		Assert.False(l.skip.getInput);
		Engine.Run(0.5f);
		Assert.InRange(l.w.Alpha("FadeScreen"), 0.3f, 0.99f);
		Assert.True(l.music.SourceMain.volume < 0.7f);
		Assert.Equal("", Application.loadedLevelName);
		Engine.Run(0.6f);
		// Loaded long before the dialog would have ended; the music player is kept, silent.
		Assert.Equal("Alpha_Level4", Application.loadedLevelName);
		Assert.Null(GameObject.Find("Player"));
		Assert.False(l.music.SourceMain.isPlaying);
		PlayerWorld.NoExceptions();
	}

	[Fact]
	public void J17_TeleporterEndsLevel_StatsAndTotalsToGA_FadeMusicAndMainMenu () {
		PlayerWorld w = new PlayerWorld();
		Engine.AddScene("MainMenu", () => { });
		new GameObject("TrackerPlayer").AddComponent<TrackPlayer>();
		GameObject teleporter = PlayerWorld.Box("LevelTeleporter", "Untagged", new Vector3(6, 1, 0), new Vector3(2, 4, 1), true);
		teleporter.AddComponent<LevelTeleporter>().nextLevelName = "MainMenu";
		GameObject particles = teleporter.GetComponent<LevelTeleporter>().endOfLevel = new GameObject("EndOfLevel", typeof(ParticleSystem));
		GlobalBgmPlayer music = Music();
		// Counted over the earlier levels.
		w.global.TotalPlayerDeath = 3;
		w.global.TotalPlayerJump = 20;
		w.global.TotalPlayerShoot = 12;
		// An arrow through the portal neither ends the level nor stops its particles.
		Object.Instantiate(Scenes.Arrow("Bullet", 1), new Vector3(6, 1, 0), Quaternion.identity);
		Engine.Step();
		Assert.Equal(10, particles.particleSystem.emissionRate);

		Engine.SetAxis("Horizontal", 1);
		Assert.True(PlayerWorld.RunUntil(() => w.properties.CinematicMode, 1.5f));
		Assert.Equal(0, particles.particleSystem.emissionRate);
		System.Func<string, float> sent = name => GA.Events.Single(e => e.EventName == name).Value.Value;
		Assert.Equal(0, sent("Player shoot count"));
		Assert.Equal(0, sent("Player death count"));
		PlayerWorld.Near(Time.time, sent("Player time taken on level"), 0.05f);
		// The totals go just before the level loads, once this contact's shots are counted in.
		Assert.DoesNotContain(GA.Events, e => e.EventName.StartsWith("Player Total"));
		Assert.False(music.SourceMain.loop);
		float x = w.Position.x;
		Engine.Run(0.5f);
		PlayerWorld.Near(x, w.Position.x, 0.001f);
		Assert.InRange(w.Alpha("FadeScreen"), 0.3f, 0.99f);
		Assert.True(music.SourceMain.volume < 0.7f);

		Assert.True(PlayerWorld.RunUntil(() => Application.loadedLevelName == "MainMenu", 0.6f));
		Assert.Equal(3, sent("Player Total Death Count"));
		Assert.Equal(20, sent("Player Total Jump Count"));
		Assert.Equal(12, sent("Player Total Shoot Count"));
		Engine.Run(0.1f);
		Assert.False(music.SourceMain.isPlaying);
		Assert.Equal(6, GA.Events.Count);
		PlayerWorld.NoExceptions();
	}
}
