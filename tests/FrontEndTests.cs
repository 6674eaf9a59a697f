// J3 to J8: the front end. The menu tests load the start's "MainMenu" scene and click it as a player
// would; the level tests load a level scene built as PlayerWorld builds it (so that Restart and the
// cheats can reload it), with the objects a level holds for its music, pause menu and cheats.
using UnityEngine;
using Xunit;

public class FrontEndTests {
	public FrontEndTests () {
		Engine.Reset();
		GA.Clear();
		Scenes.Register();
		Engine.AddScene("Alpha_Level2", () => Level("Level2"));
		Engine.AddScene("Alpha_Level3", () => Level("Level3"));
	}

	// A level: the player's world, its music (BgmHandler, the camera's MainCamAudioSrc and a boss
	// trigger at x 3), the pause menu's objects, the cheat codes and the cheat trigger at x -3.
	static void Level (string name) {
		Scenes.Level(100);
		PlayerWorld.Prefab("GlobalBgmPlayer", typeof(AudioSource), typeof(GlobalBgmPlayer));
		PlayerWorld.Prefab("GlobalSettings", typeof(GlobalVar));
		BgmHandler music = Scenes.Make("BgmHandler", null, Vector3.zero).AddComponent<BgmHandler>();
		music.bgmMain = Scenes.Clip(name + "Main");
		music.bgmEnd = Scenes.Clip(name + "End");
		music.startDelay = 1;
		music.playStart = true;
		MainCamAudioSrc camera = GameObject.Find("MainCamera").AddComponent<MainCamAudioSrc>();
		camera.BGMClip = Scenes.Clip("Ambience");
		camera.BossMusicClip = Scenes.Clip("BossTheme");
		Scenes.Box("BossTrigger", "Untagged", new Vector3(3, 1, 0), new Vector3(1, 4, 4), true).AddComponent<TriggerBossBGM>();
		Scenes.Make("CheatCodes", null, Vector3.zero).AddComponent<CheatCodes>();
		// Unity attaches a script by its file's name.
		Scenes.Box("CheatTrigger", "Untagged", new Vector3(-3, 1, 0), new Vector3(1, 4, 4), true).AddComponent("gotoLevel3_cheat");
		PauseMenuObjects();
	}

	// What PauseMenu moves: 3D pages under the background it brings before the camera (shown at local
	// y 1 or 2, hidden out at x or z 10), and screen pictures: its buttons, the options' sliders, the
	// back button (shown at (0.1, 1.1), top left) and the quit confirmation.
	static void PauseMenuObjects () {
		Scenes.Make("MenuSound", null, Vector3.zero).AddComponent<MenuSound>();
		GameObject bg = Scenes.Quad("PauseMenuBG", new Vector3(0, -35, -2), Vector3.one);
		foreach (string name in new[] { "HTPScreen", "OptionsBG", "Credits", "ConfirmText", "PausedTitle" }) {
			Transform page = Scenes.Quad(name, Vector3.zero, Vector3.one).transform;
			page.parent = bg.transform;
			page.localPosition = name == "PausedTitle" ? new Vector3(0, 1, -2.5f) : new Vector3(10, 0, 10);
		}
		GameObject buttons = Scenes.Make("PauseMenuBtns", null, new Vector3(0, -1, 0));
		PauseButton(buttons, "ResumeBtn", 0.7f).ThisIsResumeBtn = true;
		PauseButton(buttons, "RestartBtn", 0.6f).ThisIsRestartBtn = true;
		PauseButton(buttons, "OptionsBtn", 0.5f).ThisIsOptionsBtn = true;
		PauseButton(buttons, "HowToPlayBtn", 0.4f).ThisIsHowToPlayBtn = true;
		PauseButton(buttons, "CreditsBtn", 0.3f).ThisIsCreditsBtn = true;
		PauseButton(buttons, "QuitBtn", 0.2f).ThisIsQuitBtn = true;

		GameObject settings = Scenes.Make("SettingsBtn", null, new Vector3(0, -1, 0));
		settings.AddComponent<OptionsPage>();
		Scenes.Make("MusicSlider", settings.transform, Vector3.zero).AddComponent<VolumeControl>().ForPauseMenu = true;
		VolumeControl sfx = Scenes.Make("SFXSlider", settings.transform, Vector3.zero).AddComponent<VolumeControl>();
		sfx.ForPauseMenu = sfx.ControlSFX = true;
		sfx.OffsetY = 50;
		GUITexture back = Scenes.Picture("BackButton", null, new Vector3(0, -2, 0), 150, 60);
		back.pixelInset = new Rect(-75, -150, 150, 60);
		back.gameObject.AddComponent<BackButon>().ForPauseMenu = true;

		GameObject confirm = Scenes.Make("ConfirmQuit", null, new Vector3(-1, 0, 0));
		confirm.AddComponent<QuitSplash>().ForPauseMenu = true;
		ConfirmButtons yes = Scenes.Picture("YesButton", confirm.transform, new Vector3(0.4f, 0.4f, 1), 120, 50).gameObject.AddComponent<ConfirmButtons>();
		yes.ForPauseMenu = yes.ThisIsYesBtn = true;
		ConfirmButtons no = Scenes.Picture("NoButton", confirm.transform, new Vector3(0.6f, 0.4f, 1), 120, 50).gameObject.AddComponent<ConfirmButtons>();
		no.ForPauseMenu = no.ThisIsNoBtn = true;
	}

	static PauseButtonBehaviour PauseButton (GameObject buttons, string name, float y) {
		return Scenes.Picture(name, buttons.transform, new Vector3(0.5f, y, 1), 250, 50).gameObject.AddComponent<PauseButtonBehaviour>();
	}

	// The main menu with its buttons revealed.
	static void Menu () {
		Engine.LoadScene("MainMenu");
		Engine.Run(4.5f);
	}

	static float Y (string name) { return GameObject.Find(name).transform.position.y; }
	static Vector3 Local (string name) { return GameObject.Find(name).transform.localPosition; }

	// Presses the mouse on a VolumeControl slider (300 wide, drawn at OffsetX 125 and OffsetY left of
	// and above the screen's centre) where it gives that value; the next frame lets go.
	static void Slide (float value, float offsetY) {
		Engine.MouseTo(Screen.width / 2 - 125 + value * 300, Screen.height / 2 + offsetY - 12.5f);
		Engine.MouseButton(true);
		Engine.Step();
		Engine.MouseButton(false);
	}

	// Holds the keys down for a frame, then lets go of them one a frame, the last first.
	static void Keys (params KeyCode[] keys) {
		foreach (KeyCode key in keys) Engine.Press(key);
		Engine.Step();
		for (int i = keys.Length - 1; i >= 0; i--) {
			Engine.Release(keys[i]);
			Engine.Step();
		}
	}

	[Fact]
	public void J3_Options_SlidersSetVolumes_ResButtonsSetTheScreen_BackClosesThePage () {
		Menu();
		AudioSource music = Scenes.Find<AudioSource>("Camera");
		Assert.True(music.isPlaying);
		Scenes.Click("OptionsButton");
		Engine.Run(2.5f);
		PlayerWorld.Near(-0.5f, Y("OptionsBG"), 0.001f);
		Assert.True(Y("Buttons") < -0.9f);

		Slide(0.25f, 100);
		PlayerWorld.Near(0.25f, music.volume, 0.001f);
		Slide(0.6f, 50);
		PlayerWorld.Near(0.6f, Scenes.Find<GlobalVar>("GlobalSettings").SFXVolume, 0.001f);

		GUITexture large = Scenes.Find<GUITexture>("LargeResButton");
		Scenes.Click("LargeResButton");
		Assert.Equal(1366, Screen.width);
		Assert.Equal(768, Screen.height);
		Assert.Equal("1366x768_Selected", large.texture.name);
		Scenes.Click("FullScreenOnButton");
		Assert.True(Screen.fullScreen);
		Assert.Equal("On_Selected", Scenes.Find<GUITexture>("FullScreenOnButton").texture.name);
		// Another size keeps full screen and deselects the last one.
		Scenes.Click("MediumResButton");
		Assert.Equal(1280, Screen.width);
		Assert.True(Screen.fullScreen);
		Assert.Equal("1366x768_Default", large.texture.name);
		Scenes.Click("FullScreenOffButton");
		Assert.False(Screen.fullScreen);

		Scenes.Click("BackButton");
		Engine.Run(3f);
		Assert.True(GameObject.Find("OptionsBG").transform.position.x < -15);
		PlayerWorld.Near(-0.03f, Y("Buttons"), 0.001f);
		// Closed before its sliders showed, the page draws none later over the menu.
		Scenes.Click("OptionsButton");
		Keys(KeyCode.Escape);
		Engine.Run(3f);
		Slide(0.9f, 100);
		PlayerWorld.Near(0.25f, music.volume, 0.001f);
		PlayerWorld.NoExceptions();
	}

	[Fact]
	public void J4_Credits_ScrollUpAndVanishAtTheirEnd_BackEndsThemEarly () {
		Menu();
		Material credits = GameObject.Find("CreditsBG").renderer.material;
		Scenes.Click("CreditsButton");
		Engine.Run(10f);
		Assert.InRange(Y("CreditsBG"), 11.15f, 11.21f);
		Assert.True(Y("Buttons") < -0.9f);
		PlayerWorld.Near(0.1f, Y("BackButton"), 0.001f);

		// Past CreditsEndPosY (11.9, 45 s into the 50 s roll) the menu comes back; at the roll's end the
		// credits are back at the top and faded out.
		Assert.True(PlayerWorld.RunUntil(() => Y("Buttons") > -0.5f, 40f));
		Assert.InRange(Time.time, 4.5f + 45, 4.5f + 46.5f);
		Engine.Run(7f);
		Assert.Equal(11f, Y("CreditsBG"));
		Assert.True(credits.color.a < 0.01f);
		PlayerWorld.Near(-0.03f, Y("Buttons"), 0.001f);
		Assert.True(Y("BackButton") < -0.9f);

		Scenes.Click("CreditsButton");
		Engine.Run(6f);
		Assert.Equal(1f, credits.color.a);
		Scenes.Click("BackButton");
		Engine.Run(3f);
		Assert.True(credits.color.a < 0.01f);
		PlayerWorld.Near(-0.03f, Y("Buttons"), 0.001f);
		// Back stopped the roll: it does not end later over the options page.
		Scenes.Click("OptionsButton");
		Engine.Run(40f);
		Assert.True(Y("Buttons") < -0.9f);
		PlayerWorld.NoExceptions();
	}

	[Fact]
	public void J5_Quit_ConfirmationPopsIn_NoHidesIt_YesQuits_InThePauseMenuYesGoesToTheMenu () {
		Menu();
		GameObject popup = GameObject.Find("ConfirmQuitText");
		Scenes.Click("QuitButton");
		Engine.Run(3.5f);
		Assert.Equal(new Vector3(0, 0, -2), popup.transform.position);
		PlayerWorld.Near(5, popup.transform.localScale.x, 0.001f);
		PlayerWorld.Near(0.5f, Scenes.Find<GUITexture>("YesButton").color.a, 0.001f);
		Assert.True(Y("Buttons") < -0.9f);
		Scenes.Click("NoButton");
		Engine.Run(2.5f);
		Assert.Equal(new Vector3(12, -4, -2), popup.transform.position);
		PlayerWorld.Near(-0.03f, Y("Buttons"), 0.001f);
		Assert.False(Engine.QuitRequested);
		Scenes.Click("QuitButton");
		Engine.Run(3.5f);
		Scenes.Click("YesButton");
		Assert.True(Engine.QuitRequested);

		Engine.LoadScene("Alpha_Level2");
		Engine.Run(1.5f);
		GlobalBgmPlayer bgm = Scenes.Find<GlobalBgmPlayer>("GlobalBgmPlayer");
		Assert.True(bgm.SourceMain.isPlaying);
		Keys(KeyCode.Escape);
		Scenes.Click("QuitBtn");
		Assert.Equal(Vector3.zero, GameObject.Find("ConfirmQuit").transform.position);
		Scenes.Click("NoButton");
		Assert.Equal(new Vector3(-1, 0, 0), GameObject.Find("ConfirmQuit").transform.position);
		Assert.Equal(Vector3.zero, GameObject.Find("PauseMenuBtns").transform.position);
		Scenes.Click("QuitBtn");
		Scenes.Click("YesButton");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(bgm.SourceMain.isPlaying);
		PlayerWorld.NoExceptions();
	}

	[Fact]
	public void J6_PauseMenu_EscapePausesUnlessCinematic_PagesResumeAndRestart () {
		Engine.LoadScene("Alpha_Level2");
		Engine.Run(1.5f);
		GameObject player = GameObject.Find("Player");
		GameObject buttons = GameObject.Find("PauseMenuBtns");
		PlayerProperties properties = player.GetComponent<PlayerProperties>();
		properties.CinematicMode = true;
		Keys(KeyCode.Escape);
		Assert.Equal(1f, Time.timeScale);
		properties.CinematicMode = false;

		Keys(KeyCode.Escape);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(Vector3.zero, buttons.transform.position);
		Vector3 camera = GameObject.Find("MainCamera").transform.position;
		Assert.Equal(new Vector3(camera.x, camera.y, -6), GameObject.Find("PauseMenuBG").transform.position);
		Engine.SetAxis("Horizontal", 1);
		Engine.Run(0.5f);
		Engine.SetAxis("Horizontal", 0);
		PlayerWorld.Near(0, player.transform.position.x, 0.001f);
		Keys(KeyCode.Escape);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(new Vector3(0, -1, 0), buttons.transform.position);

		// Options: the music slider sets the saved volume, the level's music and the camera's; the
		// effects slider the saved volume and the listener's.
		Keys(KeyCode.Escape);
		Scenes.Click("OptionsBtn");
		Assert.Equal(new Vector3(0, 2, 0), Local("OptionsBG"));
		Assert.Equal(Vector3.zero, GameObject.Find("SettingsBtn").transform.position);
		Slide(0.3f, 100);
		PlayerWorld.Near(0.3f, Scenes.Find<GlobalVar>("GlobalSettings").BGMVolume, 0.001f);
		PlayerWorld.Near(0.3f, Scenes.Find<GlobalBgmPlayer>("GlobalBgmPlayer").SourceMain.volume, 0.001f);
		PlayerWorld.Near(0.3f, GameObject.Find("BGM").audio.volume, 0.001f);
		Slide(0.6f, 50);
		PlayerWorld.Near(0.6f, Scenes.Find<GlobalVar>("GlobalSettings").SFXVolume, 0.001f);
		PlayerWorld.Near(0.6f, AudioListener.volume, 0.001f);
		Scenes.Click("BackButton");
		Assert.Equal(new Vector3(10, 0, 0), Local("OptionsBG"));
		Assert.Equal(Vector3.zero, buttons.transform.position);
		Scenes.Click("HowToPlayBtn");
		Assert.Equal(new Vector3(0, 1, 0), Local("HTPScreen"));
		Scenes.Click("BackButton");
		Scenes.Click("CreditsBtn");
		Assert.Equal(new Vector3(0, 1, 0), Local("Credits"));
		Scenes.Click("BackButton");
		Scenes.Click("ResumeBtn");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(new Vector3(0, -1, 0), buttons.transform.position);

		Engine.SetAxis("Horizontal", 1);
		Engine.Run(0.5f);
		Engine.SetAxis("Horizontal", 0);
		Assert.True(player.transform.position.x > 2);
		Keys(KeyCode.Escape);
		Scenes.Click("RestartBtn");
		Assert.Equal("Alpha_Level2", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(player);
		PlayerWorld.Near(0, GameObject.Find("Player").transform.position.x, 0.001f);
		PlayerWorld.NoExceptions();
	}

	[Fact]
	public void J7_Cheats_ShiftDigitLoadsItsLevel_F1TheMenu_F9Reloads_TriggerMovesOnAfter8s () {
		Engine.LoadScene("Alpha_Level2");
		Engine.Step();
		GameObject player = GameObject.Find("Player");
		Keys(KeyCode.Alpha3);
		Assert.True(player);
		Keys(KeyCode.LeftShift, KeyCode.F9);
		Assert.Equal("Alpha_Level2", Application.loadedLevelName);
		Assert.False(player);
		Keys(KeyCode.RightShift, KeyCode.Alpha3);
		Assert.Equal("Alpha_Level3", Application.loadedLevelName);
		Keys(KeyCode.LeftShift, KeyCode.F1);
		Assert.Equal("MainMenu", Application.loadedLevelName);

		// The player walks through the cheat trigger (at x -3, about 0.3 s in).
		Engine.LoadScene("Alpha_Level2");
		Engine.SetAxis("Horizontal", -1);
		Engine.Run(0.5f);
		Engine.SetAxis("Horizontal", 0);
		Engine.Run(7.5f);
		Assert.Equal("Alpha_Level2", Application.loadedLevelName);
		Engine.Run(1f);
		Assert.Equal("Alpha_Level3", Application.loadedLevelName);
		PlayerWorld.NoExceptions();
	}

	[Fact]
	public void J8_Music_LevelsHandTheirClipsToThePersistentPlayer_EndOnCue_BossTrigger () {
		// The menu leaves its settings behind with the music volume chosen there.
		GlobalVar settings = Scenes.Make("GlobalSettings", null, Vector3.zero).AddComponent<GlobalVar>();
		Engine.Step();
		settings.BGMVolume = 0.4f;
		Engine.LoadScene("Alpha_Level2");
		Engine.Run(0.5f);
		GlobalBgmPlayer bgm = Scenes.Find<GlobalBgmPlayer>("GlobalBgmPlayer");
		Assert.False(bgm.SourceMain.isPlaying);
		Engine.Run(0.6f);
		Assert.True(bgm.SourceMain.isPlaying);
		Assert.Equal("Level2Main", bgm.SourceMain.clip.name);
		Assert.True(bgm.SourceMain.loop);
		Assert.Equal(0.4f, bgm.SourceMain.volume);

		AudioSource ambience = GameObject.Find("BGM").audio, boss = GameObject.Find("BossMusic").audio;
		Assert.True(ambience.isPlaying);
		Engine.SetAxis("Horizontal", 1);
		Engine.Run(0.5f);
		Engine.SetAxis("Horizontal", 0);
		Engine.Run(1.5f);
		Assert.True(boss.isPlaying);
		Assert.Equal("BossTheme", boss.clip.name);
		PlayerWorld.Near(0.65f, boss.volume, 0.02f);
		Assert.False(ambience.isPlaying);

		// The level's end (as LevelTeleporter cues it): the ending starts on the next 2 s boundary and
		// the main track fades out over fadeOutDuration.
		Scenes.Find<BgmHandler>("BgmHandler").playEndOnCue = true;
		Assert.True(PlayerWorld.RunUntil(() => bgm.SourceEnd.isPlaying, 2.2f));
		Assert.Equal("Level2End", bgm.SourceEnd.clip.name);
		Assert.False(bgm.SourceEnd.loop);
		Assert.True(bgm.SourceMain.isPlaying);
		Engine.Run(1.1f);
		Assert.False(bgm.SourceMain.isPlaying);

		Engine.LoadScene("Alpha_Level3");
		Engine.Run(1.1f);
		Assert.Single(Object.FindObjectsOfType(typeof(GlobalBgmPlayer)));
		Assert.True(bgm);
		Assert.False(bgm.SourceEnd.isPlaying);
		Assert.True(bgm.SourceMain.isPlaying);
		Assert.Equal("Level3Main", bgm.SourceMain.clip.name);
		PlayerWorld.NoExceptions();
	}
}
