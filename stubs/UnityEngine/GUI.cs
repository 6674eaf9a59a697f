// Stand-in of the Unity engine (not Unity): immediate GUI. Nothing is drawn: labels, boxes and
// buttons are recorded with their text in Engine.Drawn, a button is true in the frame the host's
// click is released inside it, and a slider follows a held mouse inside it.
namespace UnityEngine {

	public class GUIContent {
		public string text;
		public Texture image;
		public GUIContent (string text) { this.text = text; }
	}

	public static class GUI {
		public static Color color = Color.white, contentColor = Color.white;
		public static GUISkin skin;
		public static int depth;

		// GUI rects count y from the top of the screen, the mouse from the bottom.
		static Vector2 Mouse { get { return new Vector2(Input.mouse.x, Screen.height - Input.mouse.y); } }

		public static void Label (Rect r, string text) { Engine.Drawn.Add(text); }
		public static void Label (Rect r, string text, GUIStyle style) { Label(r, text); }
		public static void Label (Rect r, Texture image) { }
		public static void Box (Rect r, string text) { Engine.Drawn.Add(text); }
		public static void Box (Rect r, string text, string style) { Box(r, text); }
		public static void Box (Rect r, string text, GUIStyle style) { Box(r, text); }

		public static bool Button (Rect r, string text) {
			Engine.Drawn.Add(text);
			return Input.GetMouseButtonUp(0) && r.Contains(Mouse);
		}
		public static bool Button (Rect r, string text, GUIStyle style) { return Button(r, text); }
		public static bool Button (Rect r, Texture image) { return Button(r, ""); }
		public static bool Button (Rect r, Texture image, GUIStyle style) { return Button(r, ""); }

		public static float HorizontalSlider (Rect r, float value, float left, float right) {
			if (Input.mouseDown && r.Contains(Mouse) && r.width > 0)
				value = left + (right - left) * Mathf.Clamp01((Mouse.x - r.x) / r.width);
			return value;
		}
		public static float HorizontalSlider (Rect r, float value, float left, float right, GUIStyle slider, GUIStyle thumb) {
			return HorizontalSlider(r, value, left, right);
		}
	}

	public static class GUILayout {
		public static void Label (string text) { Engine.Drawn.Add(text); }
	}
}
