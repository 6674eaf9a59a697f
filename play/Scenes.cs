// The host's part of the game's first scenes: what the engine would load from the scene files,
// built from the game's own classes with their inspector values. The tests build on it too.
using System.Linq;
using UnityEngine;

public static class Scenes {
	public const string StartLevel = "Alpha_Level1";

	public static void Register () {
		Engine.AddScene("Opening", Opening);
		Engine.AddScene("MainMenu", MainMenu);
		Engine.AddScene(StartLevel, () => {
			Level(100);
			Arrows();
		});
	}

	public static GameObject Make (string name, Transform parent, Vector3 position) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = position;
		return go;
	}

	// A screen picture: its position is in viewport units, its size is the pixel inset.
	public static GUITexture Picture (string name, Transform parent, Vector3 position, float width, float height) {
		GameObject go = Make(name, parent, position);
		go.transform.localScale = new Vector3(0, 0, 1);
		GUITexture g = go.AddComponent<GUITexture>();
		g.texture = new Texture2D();
		g.pixelInset = new Rect(-width / 2, -height / 2, width, height);
		return g;
	}

	// A flat shape in front of the camera (not a screen picture: the mouse does not hit it).
	public static GameObject Quad (string name, Vector3 position, Vector3 scale) {
		GameObject go = Make(name, null, position);
		go.transform.localScale = scale;
		go.AddComponent<MeshRenderer>();
		return go;
	}

	public static AudioClip Clip (string name) {
		AudioClip clip = new AudioClip();
		clip.name = name;
		clip.length = 60;
		return clip;
	}

	// Scene 0: the logo splash with its music; a key after the delay skips to the menu.
	public static void Opening () {
		Picture("blackscreen", null, new Vector3(0.5f, 0.5f, 5), 1280, 720);
		Picture("digipenLogo", null, new Vector3(0.5f, 0.5f, 1), 400, 200);
		Picture("teamLogo_circle", null, new Vector3(0.5f, 0.5f, 1), 300, 300).gameObject.AddComponent<CircleLogo>();
		Picture("teamLogo", null, new Vector3(0.5f, 0.5f, 2), 300, 100).gameObject.AddComponent<LevelTransition>();
		GameObject music = Make("GlobalOpening", null, Vector3.zero);
		AudioSource source = music.AddComponent<AudioSource>();
		source.clip = Clip("Opening");
		source.playOnAwake = false;
		music.AddComponent<GlobalOpening>().startdelay = 0.5f;
		Make("InputSkip", null, Vector3.zero).AddComponent<InputSkipOpening>();
	}

	// Scene 1: the main menu, its four buttons and the screens they open.
	public static void MainMenu () {
		GameObject camera = Make("Camera", null, new Vector3(0, 0, -10));
		camera.AddComponent<Camera>();
		// The menu music, which the options' music slider turns up and down.
		AudioSource music = camera.AddComponent<AudioSource>();
		music.clip = Clip("MainMenu");
		music.loop = true;
		Make("GlobalSettings", null, Vector3.zero).AddComponent<GlobalVar>();
		Make("MenuSound", null, Vector3.zero).AddComponent<MenuSound>();
		// Backdrops in front of the camera, under every screen picture: the vignette, and the darkening
		// layer that the credits and the quit popup bring to (0, 0, -1).
		Quad("Moving", Vector3.zero, new Vector3(16, 9, 1));
		Quad("DarkenBG", new Vector3(0, 10f, 0), new Vector3(16, 9, 1));

		// The options and the credits send this group away and bring it back to (0, 0.3, 0).
		GameObject move = Make("Move", null, new Vector3(0, 0.3f, 0));
		move.AddComponent<MenuIntro>();
		Picture("CircleBig", move.transform, new Vector3(0.5f, 0.3f, 1), 300, 300);
		Picture("CircleSmall", move.transform, new Vector3(0.5f, 0.3f, 1), 200, 200);
		Picture("IrisWord", move.transform, new Vector3(0.5f, 0.3f, 1), 300, 100);
		// The buttons wait below the screen until the intro reveals them.
		GameObject buttons = Make("Buttons", null, new Vector3(-0.03f, -1f, 0));
		Button("StartButton", buttons, 0.45f).ThisIsStartBtn = true;
		Button("OptionsButton", buttons, 0.35f).ThisIsOptionsBtn = true;
		Button("CreditsButton", buttons, 0.25f).ThisIsCreditsBtn = true;
		Button("QuitButton", buttons, 0.15f).ThisIsQuitBtn = true;
		Find<ButtonLogic>("StartButton").startLevelName = StartLevel;

		// The options page slides in to (1, -0.5, 0), which puts each button at its (x, y) on the
		// screen, below the two volume sliders that VolumeControl draws from the screen's centre.
		GameObject options = Make("OptionsBG", null, new Vector3(1f, -1.5f, 0));
		options.AddComponent<OptionsPage>();
		ResButton("SmallResButton", options, 0.3f, 0.35f).SmallResBtn = true;
		ResButton("MediumResButton", options, 0.5f, 0.35f).MediumResBtn = true;
		ResButton("LargeResButton", options, 0.7f, 0.35f).LargeResBtn = true;
		ResButton("FullScreenOnButton", options, 0.4f, 0.25f).FullScreen_ON_Btn = true;
		ResButton("FullScreenOffButton", options, 0.6f, 0.25f).FullScreen_OFF_Btn = true;
		Make("MusicSlider", options.transform, Vector3.zero).AddComponent<VolumeControl>();
		VolumeControl sfx = Make("SFXSlider", options.transform, Vector3.zero).AddComponent<VolumeControl>();
		sfx.ControlSFX = true;
		sfx.OffsetY = 50;

		// The credits roll up from y 11 toward 12 and vanish once past CreditsEndPosY.
		Quad("CreditsBG", new Vector3(0, 11f, 0), new Vector3(16, 9, 1)).AddComponent<CreditsPage>().CreditsEndPosY = 11.9f;
		Picture("BackButton", null, new Vector3(0.1f, -1f, 3), 150, 60).gameObject.AddComponent<BackButon>();

		// The quit popup waits off screen; shown at (0, 0, -2) and scaled to (5, 0.3, 1), it puts Yes
		// and No at (0.4, 0.2) and (0.6, 0.2) on the screen.
		GameObject quit = Quad("ConfirmQuitText", new Vector3(0.5f, 0.5f, 4), Vector3.one);
		quit.AddComponent<QuitSplash>();
		Picture("YesButton", quit.transform, new Vector3(0.08f, 2 / 3f, 0), 120, 50).gameObject.AddComponent<ConfirmButtons>().ThisIsYesBtn = true;
		Picture("NoButton", quit.transform, new Vector3(0.12f, 2 / 3f, 0), 120, 50).gameObject.AddComponent<ConfirmButtons>().ThisIsNoBtn = true;
	}

	static readonly string[] playerAnimations = {
		"Appear", "Disappear", "Walk", "IdleJump", "IdleJumpHand", "SpiritShoot", "SpiritRelease", "Slide",
		"Idle", "Climb", "Death", "BeingAttacked", "Summon", "IdleMoving", "Talking", "SittingDown", "Pain",
		"Sit", "WalkJump", "WalkJumpHand", "Landing", "GraphicsRotate", "Chanting", "Glowing"
	};

	// A level's ground (top at y = 0 from x = -groundHalf to groundHalf), the player standing at x = 0
	// with its scripts and a placeholder skeleton, the focus and camera that follow it, the health
	// bar, and the level objects the player's scripts look for.
	public static void Level (float groundHalf) {
		Box("Ground", "Ground", new Vector3(0, -1, 0), new Vector3(groundHalf * 2, 2, 4), false);

		GameObject skin = new GameObject("GUI_dialog_skin");
		skin.AddComponent<GUITexture>();
		Engine.AddResource("GUI_dialog_skin", skin);
		new GameObject("GuiDialogHandler").AddComponent<GUIDialogHandler>();
		new GameObject("PauseMenu").AddComponent<PauseMenu>();
		new GameObject("Global").AddComponent<Global>();
		GUITexture fade = new GameObject("FadeScreen").AddComponent<GUITexture>();
		fade.color = new Color(0, 0, 0, 0);

		GameObject player = new GameObject("Player");
		player.tag = "Player";
		player.transform.position = new Vector3(0, 1, 0);
		player.AddComponent<CharacterController>();
		player.AddComponent<AudioSource>();
		Skeleton(player, SkeletonJson(new[] { "root", "head", "left shoulder", "right shoulder" }, new[] { "Default" }, 0, playerAnimations));
		player.AddComponent<PlayerController>();
		player.AddComponent<PlayerProperties>();
		player.AddComponent<PlayerSavePoint>();
		player.AddComponent<PlayerAnimation>();
		player.AddComponent<PlayerShoot>();
		SoundPlayer sound = player.AddComponent<SoundPlayer>();
		sound.SFXClips = Enumerable.Range(0, 11).Select(i => new AudioClip { name = "sfx" + i }).ToArray();
		sound.sfxWalk = sound.sfxJump = sound.sfxLand = sound.sfxDraw = sound.sfxFailShoot = sound.sfxShoot = new AudioClip[0];

		new GameObject("PlayerFocus").AddComponent<PlayerFocus>();
		GameObject camera = new GameObject("MainCamera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 1, -10);
		Camera cam = camera.AddComponent<Camera>();
		cam.orthographic = true;
		cam.orthographicSize = 10;
		camera.AddComponent<SmoothCamera2D>();

		GameObject healthBar = new GameObject("HealthBar");
		foreach (string name in new[] { "Heart1", "Heart2", "Heart3", "Heart4", "Heart5", "HeartShape" }) {
			GameObject heart = new GameObject(name);
			heart.AddComponent<GUITexture>();
			heart.transform.parent = healthBar.transform;
		}
		healthBar.AddComponent<HealthBar>();
	}

	// A placeholder Spine skeleton on the object, read from a short Spine JSON text.
	public static SkeletonAnimation Skeleton (GameObject go, string json) {
		SkeletonDataAsset data = ScriptableObject.CreateInstance<SkeletonDataAsset>();
		data.skeletonJSON = new TextAsset { text = json };
		SkeletonAnimation skeleton = go.AddComponent<SkeletonAnimation>();
		skeleton.skeletonDataAsset = data;
		return skeleton;
	}

	// The JSON of a skeleton with these bones (the first holds the others), skins and animations;
	// each animation lasts the given seconds (a still key on the first bone at both ends), or none.
	public static string SkeletonJson (string[] bones, string[] skins, float seconds, params string[] animations) {
		string root = bones[0];
		string keys = seconds > 0 ? "\"bones\": {\"" + root + "\": {\"rotate\": [{\"time\": 0, \"angle\": 0}, {\"time\": " + seconds + ", \"angle\": 0}]}}" : "";
		return "{\"bones\": [" + string.Join(", ", bones.Select(b => b == root ? "{\"name\": \"" + b + "\"}" : "{\"name\": \"" + b + "\", \"parent\": \"" + root + "\"}")) + "], "
			+ "\"skins\": {" + string.Join(", ", skins.Select(s => "\"" + s + "\": {}")) + "}, "
			+ "\"animations\": {" + string.Join(", ", animations.Select(a => "\"" + a + "\": {" + keys + "}")) + "}}";
	}

	// The player's arrow prefabs: the shot arrow and the weak drop of an early release.
	public static void Arrows () {
		Arrow("Bullet", 1);
		Engine.AddResource("BulletDrop", new GameObject("BulletDrop", typeof(Rigidbody), typeof(MeshRenderer), typeof(bulletDrop)));
	}

	// An arrow: a trigger box flying without gravity, dealing its damage.
	public static GameObject Arrow (string path, int damage) {
		GameObject arrow = new GameObject(path, typeof(Rigidbody), typeof(MeshRenderer), typeof(Bullet));
		arrow.tag = "Bullet";
		arrow.rigidbody.useGravity = false;
		BoxCollider box = arrow.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(1, 0.2f, 1);
		arrow.GetComponent<Bullet>().damage = damage;
		Engine.AddResource(path, arrow);
		return arrow;
	}

	public static GameObject Box (string name, string tag, Vector3 center, Vector3 size, bool trigger) {
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.position = center;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return go;
	}

	static ButtonLogic Button (string name, GameObject buttons, float y) {
		return Picture(name, buttons.transform, new Vector3(0.53f, y, 2), 250, 60).gameObject.AddComponent<ButtonLogic>();
	}

	static ResButton ResButton (string name, GameObject options, float x, float y) {
		return Picture(name, options.transform, new Vector3(x - 1f, y + 0.5f, 1), 120, 50).gameObject.AddComponent<ResButton>();
	}

	public static T Find<T> (string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}

	// The screen point at the centre of a picture.
	public static Vector2 CentreOf (string name) {
		GameObject go = GameObject.Find(name);
		Vector3 p = go.transform.position;
		Rect inset = go.GetComponent<GUITexture>().pixelInset;
		return new Vector2(p.x * Screen.width + inset.x + inset.width / 2, p.y * Screen.height + inset.y + inset.height / 2);
	}

	public static void Click (string name) {
		Vector2 p = CentreOf(name);
		Engine.MouseTo(p.x, p.y);
		Engine.Step();
		ClickAt(p.x, p.y);
	}

	// Presses and releases the mouse button at that screen point, a frame each.
	public static void ClickAt (float x, float y) {
		Engine.MouseTo(x, y);
		Engine.MouseButton(true);
		Engine.Step();
		Engine.MouseButton(false);
		Engine.Step();
	}
}
