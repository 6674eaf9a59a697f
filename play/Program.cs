// The start: the host runs the game's first scenes on the engine stand-in with scripted input and
// prints what happens.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Main plays a fixed script of input against the engine; each Run advances it in 1/60 s frames and
/// calls Watch after each frame, and the static fields are Watch's memory from one frame to the
/// next.
/// </summary>
public static class Program {
	/// <summary>
	/// Starts empty so that the first frame with a loaded scene is printed as a change.
	/// </summary>
	static string level = "";
	static int logged;
	/// <summary>
	/// Holds the last state printed for each audio source, so each change between playing, stopped
	/// or another volume is printed once.
	/// </summary>
	static Dictionary<AudioSource, string> music = new Dictionary<AudioSource, string>();
	/// <summary>
	/// Set once the menu buttons are reported and cleared on every scene change, so a later menu is
	/// reported again.
	/// </summary>
	static bool revealed;

	public static void Main () {
		Engine.Reset();
		Scenes.Register();
		Engine.LoadScene("Opening");
		Run(1f);
		Say("key pressed before the skip delay");
		Tap(KeyCode.Space);
		Run(3f);
		Say("key pressed after the skip delay");
		Tap(KeyCode.Space);
		Run(4f);
		Vector2 start = Scenes.CentreOf("StartButton");
		Say("mouse onto Start at " + start);
		Engine.MouseTo(start.x, start.y);
		Run(0.1f);
		Say("Start button texture: " + Scenes.Find<GUITexture>("StartButton").texture.name);
		Say("click Start");
		Engine.MouseButton(true);
		Run(0.1f);
		Engine.MouseButton(false);
		Run(1f);
		Player("in the level");
		Say("walk right");
		Engine.SetAxis("Horizontal", 1);
		Run(1f);
		Engine.SetAxis("Horizontal", 0);
		Player("after walking");
		Say("jump");
		Engine.SetButton("Jump", true);
		Run(0.3f);
		Engine.SetButton("Jump", false);
		Player("in the air");
		Run(1.5f);
		Player("landed");
		Say("aim up and right, hold Fire1 to charge, release");
		Engine.MouseTo(1040, 600);
		Engine.SetButton("Fire1", true);
		Run(1.2f);
		Engine.SetButton("Fire1", false);
		Run(0.1f);
		// The shot arrow is an instance of the "Bullet" resource that Scenes.Arrows registers,
		// looked up by its clone name.
		GameObject arrow = GameObject.Find("Bullet(Clone)");
		Say(arrow == null ? "no arrow" : "arrow at " + arrow.transform.position + " flying " + arrow.rigidbody.velocity);
		Run(1.5f);
	}

	static void Player (string when) {
		GameObject player = GameObject.Find("Player");
		Say("player " + when + ": position " + player.transform.position
			+ ", grounded " + player.GetComponent<PlayerController>().Grounded
			+ ", health " + player.GetComponent<PlayerProperties>().Health);
	}

	static void Tap (KeyCode key) {
		Engine.Press(key);
		Run(0.1f);
		Engine.Release(key);
	}

	static void Run (float seconds) {
		// The small tolerance stops rounding in the summed steps from adding a frame: Run(1f)
		// takes 60 steps and Run(0.1f) takes 6.
		for (float t = 0; t < seconds - 1e-5f; t += 1 / 60f) {
			Engine.Step();
			Watch();
		}
	}

	static void Say (string what) { Console.WriteLine(Time.time.ToString("F2").PadLeft(6) + "s  " + what); }

	// Prints what changed in the frame: the level, the music and sounds, the menu buttons and the log.
	static void Watch () {
		if (Application.loadedLevelName != level) {
			level = Application.loadedLevelName;
			Say("scene loaded: " + level + " (index " + Application.loadedLevel + ")");
			revealed = false;
		}
		foreach (AudioSource source in UnityEngine.Object.FindObjectsOfType(typeof(AudioSource))) {
			if (source.clip == null || source.name == "SfxGo") continue;
			string state = source.isPlaying ? "playing at volume " + source.volume.ToString("F1") : "stopped";
			string before;
			if (music.TryGetValue(source, out before) && before == state) continue;
			// A source first seen stopped is stored without a line; after that, or from its first
			// frame playing, every change is printed.
			if (before != null || source.isPlaying) Say(source.name + " audio '" + source.clip.name + "' " + state);
			music[source] = state;
		}
		GameObject buttons = GameObject.Find("Buttons");
		// The Buttons group waits at y -1 until the menu intro raises it; crossing -0.04 is
		// reported once per scene.
		if (buttons != null && !revealed && buttons.transform.position.y > -0.04f) {
			revealed = true;
			Say("menu buttons revealed");
		}
		while (logged < Engine.Log.Count) Say("log: " + Engine.Log[logged++]);
	}
}
