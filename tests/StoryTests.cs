// J15 to J17: dialogs, cutscenes and skip, the level teleporter. Each test is the host: it builds
// the level's few objects on PlayerWorld, brings the dialog files the level needs (placeholders
// written into the game's data folder, removed after), runs frames with the player's input and
// checks what the game did.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StoryTests : System.IDisposable {
	readonly List<string> written = new List<string>();

	// A level's dialog file, as its scene brings it, in DialogContainer's format.
	void DialogFile (string name, params Dialog[] lines) {
		string path = Path.Combine(Application.dataPath, name);
		new DialogContainer { Dialogs = lines }.Save(path);
		written.Add(path);
	}

	public void Dispose () {
		foreach (string path in written) File.Delete(path);
	}

	static Dialog Line (string name, string description, float duration) {
		return new Dialog { name = name, description = description, duration = duration };
	}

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

		public Level3 (StoryTests test) {
			w = new PlayerWorld(30);
			GameObject.Find("Ground").transform.position = new Vector3(-220, -18.77f, 0);
			w.player.transform.position = new Vector3(-232, -16.77f, 0);
			test.DialogFile("Level3_1.xml", Line("Iris", "The way is open.", 1), Line("Siri", "Let's go!", 1));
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
			Assert.Contains("The way is open.", Engine.Drawn);
			Assert.True(skip.getInput);
			Assert.Equal("Second", music.SourceMain.clip.name);
		}
	}

	[Fact]
	public void J16_SolvedPuzzlePlaysLevel3Dialog_ThenWalkOutIntoTeleporter () {
		Level3 l = new Level3(this);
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
	}

	[Fact]
	public void J16_SkipWithS_FadesScreenAndMusic_LoadsSkipLevel () {
		Level3 l = new Level3(this);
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
		GlobalBgmPlayer music = Music();
		// Counted over the earlier levels.
		w.global.TotalPlayerDeath = 3;
		w.global.TotalPlayerJump = 20;
		w.global.TotalPlayerShoot = 12;

		Engine.SetAxis("Horizontal", 1);
		Assert.True(PlayerWorld.RunUntil(() => w.properties.CinematicMode, 1.5f));
		System.Func<string, float> sent = name => GA.Events.Single(e => e.EventName == name).Value.Value;
		Assert.Equal(0, sent("Player shoot count"));
		Assert.Equal(0, sent("Player death count"));
		PlayerWorld.Near(Time.time, sent("Player time taken on level"), 0.05f);
		Assert.Equal(3, sent("Player Total Death Count"));
		Assert.Equal(20, sent("Player Total Jump Count"));
		Assert.Equal(12, sent("Player Total Shoot Count"));
		Assert.False(music.SourceMain.loop);
		float x = w.Position.x;
		Engine.Run(0.5f);
		PlayerWorld.Near(x, w.Position.x, 0.001f);
		Assert.InRange(w.Alpha("FadeScreen"), 0.3f, 0.99f);
		Assert.True(music.SourceMain.volume < 0.7f);

		Assert.True(PlayerWorld.RunUntil(() => Application.loadedLevelName == "MainMenu", 0.6f));
		Engine.Run(0.1f);
		Assert.False(music.SourceMain.isPlaying);
		Assert.Equal(6, GA.Events.Count);
		PlayerWorld.NoExceptions();
	}
}
