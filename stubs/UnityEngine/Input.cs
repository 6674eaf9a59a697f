// Stand-in of the Unity engine (not Unity): input, as the host (Engine) sets it, and the engine's
// static services: time, screen, application, resources, debug output and gizmos.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

	public enum KeyCode {
		None, Backspace, Tab, Return, Escape, Space, Minus,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow,
		F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		Mouse0, Mouse1, Mouse2
	}

	public static class Input {
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysBefore = new HashSet<KeyCode>();
		internal static HashSet<string> buttons = new HashSet<string>(), buttonsBefore = new HashSet<string>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static bool mouseDown, mouseDownBefore;
		internal static Vector3 mouse;

		internal static void Reset () {
			keys.Clear(); keysBefore.Clear(); buttons.Clear(); buttonsBefore.Clear(); axes.Clear();
			mouseDown = mouseDownBefore = false;
			mouse = Vector3.zero;
		}
		// Called at the end of each frame, so that Down and Up hold for one frame.
		internal static void EndFrame () {
			keysBefore = new HashSet<KeyCode>(keys);
			buttonsBefore = new HashSet<string>(buttons);
			mouseDownBefore = mouseDown;
		}

		public static bool GetKey (KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown (KeyCode key) { return keys.Contains(key) && !keysBefore.Contains(key); }
		public static bool GetKeyUp (KeyCode key) { return !keys.Contains(key) && keysBefore.Contains(key); }
		public static bool anyKeyDown {
			get {
				foreach (KeyCode k in keys) if (!keysBefore.Contains(k)) return true;
				foreach (string b in buttons) if (!buttonsBefore.Contains(b)) return true;
				return mouseDown && !mouseDownBefore;
			}
		}

		public static bool GetButton (string name) { return buttons.Contains(name) || GetAxisRaw(name) != 0; }
		public static bool GetButtonDown (string name) { return buttons.Contains(name) && !buttonsBefore.Contains(name); }
		public static bool GetButtonUp (string name) { return !buttons.Contains(name) && buttonsBefore.Contains(name); }
		/// <summary>
		/// Returns the value the host set, unsmoothed, and 0 for a name that was never set, unlike
		/// Unity, which smooths keyboard axes and throws for an axis that is not set up.
		/// </summary>
		public static float GetAxis (string name) { return GetAxisRaw(name); }
		public static float GetAxisRaw (string name) {
			float v;
			return axes.TryGetValue(name, out v) ? v : 0;
		}

		public static Vector3 mousePosition { get { return mouse; } }
		/// <summary>
		/// Only button 0 is tracked in this stub, so buttons 1 and 2 always give false, unlike
		/// Unity, which reports all three mouse buttons.
		/// </summary>
		public static bool GetMouseButtonDown (int button) { return button == 0 && mouseDown && !mouseDownBefore; }
		public static bool GetMouseButtonUp (int button) { return button == 0 && !mouseDown && mouseDownBefore; }
	}

	public static class Time {
		internal static float scale = 1, delta, fixedDelta = 0.02f, now;
		internal static int frames;
		public static float deltaTime { get { return delta; } }
		public static float fixedDeltaTime { get { return fixedDelta; } set { fixedDelta = value; } }
		public static float time { get { return now; } }
		public static float timeScale { get { return scale; } set { scale = value; } }
		internal static void Reset () { scale = 1; delta = 0; now = 0; frames = 0; }
	}

	public static class Screen {
		internal static int w = 1280, h = 720;
		internal static bool full;
		public static int width { get { return w; } }
		public static int height { get { return h; } }
		public static bool fullScreen { get { return full; } set { full = value; } }
		/// <summary>
		/// The refresh rate is fixed at 60 in this stub, while Unity reports the rate of the
		/// display.
		/// </summary>
		public static Resolution currentResolution { get { return new Resolution { width = w, height = h, refreshRate = 60 }; } }
		/// <summary>
		/// The new size takes effect at once here, whereas Unity applies a resolution change only
		/// when the current frame has finished.
		/// </summary>
		public static void SetResolution (int width, int height, bool fullscreen) { w = width; h = height; full = fullscreen; }
		internal static void Reset () { w = 1280; h = 720; full = false; }
	}

	public static class Application {
		public static string loadedLevelName { get { return Engine.levelName; } }
		public static int loadedLevel { get { return Engine.levelIndex; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static string dataPath { get { return Path.Combine(AppContext.BaseDirectory, "Data"); } }
		public static void LoadLevel (string name) { Engine.RequestLoad(name); }
		public static void LoadLevel (int index) { Engine.RequestLoad(Engine.SceneName(index)); }
		public static void Quit () { Engine.QuitRequested = true; }
	}

	public static class Resources {
		static readonly Type[] art = { typeof(Texture), typeof(Texture2D), typeof(AudioClip), typeof(Material), typeof(TextAsset) };

		// Untyped, the game asks for sounds (`as AudioClip`) or for prefabs, which the host registers:
		// an unregistered path gives a blank clip.
		public static Object Load (string path) {
			Object found;
			// A path the host did not register gives a blank AudioClip in this stub, where Unity
			// returns null for a missing resource.
			return Engine.resources.TryGetValue(path, out found) ? found : Load(path, typeof(AudioClip));
		}
		public static T Load<T> (string path) where T : Object { return Load(path, typeof(T)) as T; }
		// What the host registered; else a blank placeholder for art asked for by its type.
		public static Object Load (string path, Type type) {
			Object found;
			if (Engine.resources.TryGetValue(path, out found) && type.IsInstanceOfType(found)) return found;
			// Art types also get a named blank instance for a missing path, where Unity would give
			// null.
			if (Array.IndexOf(art, type) < 0) return null;
			Object blank = (Object)Activator.CreateInstance(type);
			blank.name = Path.GetFileName(path);
			return blank;
		}
	}

	public static class Debug {
		public static void Log (object message) { Engine.Log.Add(message == null ? "Null" : message.ToString()); }
		public static void Log (object message, Object context) { Log(message); }
		public static void LogWarning (object message) { Log("Warning: " + message); }
		public static void LogWarning (object message, Object context) { LogWarning(message); }
		public static void LogError (object message) { Log("Error: " + message); }
		public static void LogError (object message, Object context) { LogError(message); }
		public static void DrawRay (Vector3 start, Vector3 dir) { }
		public static void DrawRay (Vector3 start, Vector3 dir, Color color) { }
	}

	// Editor only: draws nothing.
	public static class Gizmos {
		public static Color color;
		public static void DrawWireSphere (Vector3 center, float radius) { }
		public static void DrawWireCube (Vector3 center, Vector3 size) { }
		public static void DrawIcon (Vector3 center, string name) { }
		public static void DrawIcon (Vector3 center, string name, bool allowScaling) { }
	}
}
