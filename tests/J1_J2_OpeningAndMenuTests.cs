/*
 * Each test loads the opening or the main menu, advances the engine clock and feeds keys and the
 * mouse. It then checks which scene is loaded, which textures and sounds are showing, and what
 * settings carry over. The constructor resets the engine, clears the analytics events and
 * registers the scenes, so no test sees another's objects.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class J1_J2_OpeningAndMenuTests {
	public J1_J2_OpeningAndMenuTests () {
		Engine.Reset();
		GA.Clear();
		Scenes.Register();
	}

	/// <summary>
	/// Fails if any log line contains the word Exception, so an error that a script logs without
	/// throwing still fails the test.
	/// </summary>
	static void NoExceptions () {
		Assert.DoesNotContain(Engine.Log, l => l.Contains("Exception"));
	}

	[Fact]
	public void J1_Opening_KeyAfterTheDelayLoadsTheMenu () {
		Engine.LoadScene("Opening");
		AudioSource music = Scenes.Find<AudioSource>("GlobalOpening");
		Engine.Run(1f);
		Assert.True(music.isPlaying);
		Engine.Press(KeyCode.Space);
		Engine.Step();
		Engine.Release(KeyCode.Space);
		Engine.Run(1f);
		// A key about one second in is too early: a second later the opening is still the loaded
		// scene.
		Assert.Equal("Opening", Application.loadedLevelName);

		Engine.Run(1.5f);
		Engine.Press(KeyCode.Return);
		Engine.Step();
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// The opening music is kept across the load.
		Assert.True(music);
		NoExceptions();
	}

	[Fact]
	public void J1_Opening_LoadsSceneOneAfterTheLogoTween () {
		Engine.LoadScene("Opening");
		Engine.Run(5.5f);
		Assert.Equal("Opening", Application.loadedLevelName);
		Engine.Run(2f);
		Assert.Equal(1, Application.loadedLevel);
		NoExceptions();
	}

	[Fact]
	public void J2_MainMenu_HoverSwapsTextureAndStartLoadsTheLevel () {
		Engine.LoadScene("MainMenu");
		Engine.Run(4.5f);
		GUITexture start = Scenes.Find<GUITexture>("StartButton");
		Vector2 p = Scenes.CentreOf("StartButton");
		Engine.MouseTo(p.x, p.y);
		Engine.Step();
		Assert.Equal("Start_Selected", start.texture.name);
		AudioSource[] sounds = Scenes.Find<MenuSound>("MenuSound").GetComponentsInChildren<AudioSource>();
		Assert.Contains(sounds, s => s.played.Contains("MenuFullScreen"));

		// The SFX slider's MusicVolume field is the value that ends up in GlobalSettings.SFXVolume
		// when Start is clicked.
		Scenes.Find<VolumeControl>("MusicSlider").MusicVolume = 0.3f;
		Scenes.Find<VolumeControl>("SFXSlider").MusicVolume = 0.6f;
		Engine.MouseButton(true);
		Engine.Step();
		Assert.Equal(Scenes.StartLevel, Application.loadedLevelName);
		GlobalVar global = Scenes.Find<GlobalVar>("GlobalSettings");
		Assert.Equal(0.3f, global.BGMVolume);
		Assert.Equal(0.6f, global.SFXVolume);
		NoExceptions();
	}
}
