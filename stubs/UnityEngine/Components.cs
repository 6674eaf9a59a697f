// Stand-in of the Unity engine (not Unity): assets and the built-in components, keeping their
// values; nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine {

	/// <summary>
	/// Keeps the values of Unity's assets and built-in components in plain fields and simple logic,
	/// with no drawing or sound; a texture's size here is a field that starts at 256 by 256,
	/// whereas in Unity it comes from the image.
	/// </summary>
	public class Texture : Object {
		public int width = 256, height = 256;
	}
	public class Texture2D : Texture {
		public Texture2D () { }
		public Texture2D (int width, int height) { this.width = width; this.height = height; }
	}
	public class AudioClip : Object {
		public float length = 1;
	}
	public class TextAsset : Object {
		public string text = "";
	}
	public class Material : Object {
		public Color color = Color.white;
		public Texture mainTexture;
		public Material () { }
		public Material (Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; }
	}

	public class GUIStyleState {
		public Texture2D background;
	}
	public class GUIStyle {
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
		public float fixedWidth, fixedHeight;
	}
	public class GUISkin : Object {
		public GUIStyle box = new GUIStyle(), button = new GUIStyle(), label = new GUIStyle();
	}

	public class Renderer : Component {
		public bool enabled = true;
		// Seen when its object's position falls on the screen of an enabled camera.
		public bool isVisible {
			// This stub tests only the single point at the object's position against the screen of
			// each enabled camera, whereas Unity judges visibility by the renderer's bounds.
			get {
				if (!enabled || !gameObject.activeInHierarchy) return false;
				foreach (Object o in FindObjectsOfType(typeof(Camera))) {
					Camera c = (Camera)o;
					if (!c.enabled || !c.gameObject.activeInHierarchy) continue;
					Vector3 p = c.WorldToScreenPoint(transform.position);
					if (p.z > 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height) return true;
				}
				return false;
			}
		}
		Material[] mats = { new Material() };
		// As in Unity, reading material gives this renderer its own copy of the shared one.
		bool instanced;
		public Material material {
			get {
				if (!instanced) { mats[0] = new Material(mats[0]); instanced = true; }
				return mats[0];
			}
			set { mats[0] = value; instanced = true; }
		}
		public Material[] materials { get { return mats; } set { mats = value; } }
	}
	public class MeshRenderer : Renderer { }
	public class MeshFilter : Component {
	}

	public class TextMesh : Component {
		public string text = "";
		public Color color = Color.white;
	}

	public class GUITexture : Behaviour {
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		// The rect on screen: the object's position is in viewport units, pixelInset in pixels.
		internal Rect ScreenRect {
			get {
				Vector3 p = transform.position, s = transform.lossyScale;
				float w = Screen.width, h = Screen.height;
				float sw = s.x * w, sh = s.y * h;
				return new Rect(p.x * w - sw * 0.5f + pixelInset.x, p.y * h - sh * 0.5f + pixelInset.y, sw + pixelInset.width, sh + pixelInset.height);
			}
		}
		public bool HitTest (Vector3 screenPosition) { return ScreenRect.Contains(screenPosition); }
	}

	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1, pitch = 1, panLevel = 1;
		public bool loop, playOnAwake = true;
		public AudioRolloffMode rolloffMode;
		public float time;
		bool playing;
		float startIn = -1;	// seconds until a delayed play starts; none when negative
		// What was played, most recent last: the clip's name, for one-shots too.
		public readonly List<string> played = new List<string>();

		public bool isPlaying { get { return playing && clip != null && !destroyed; } }
		public void Play () {
			startIn = -1;
			if (clip == null) return;
			playing = true;
			time = 0;
			played.Add(clip.name);
		}
		public void PlayDelayed (float delay) { Stop(); startIn = delay; }
		public void PlayOneShot (AudioClip oneShot) { if (oneShot != null) played.Add(oneShot.name); }
		public void PlayOneShot (AudioClip oneShot, float volumeScale) { PlayOneShot(oneShot); }
		public void Stop () { playing = false; startIn = -1; }

		// A delayed play starts once its delay has passed; a clip that does not loop ends after its length.
		internal void Advance (float dt) {
			if (startIn >= 0 && (startIn -= dt) <= 0) Play();
			if (!isPlaying) return;
			time += dt * pitch;
			if (time >= clip.length) {
				if (loop) time %= clip.length;
				else { playing = false; time = 0; }
			}
		}
	}
	public class AudioListener : Behaviour {
		public static float volume = 1;
	}

	public class ParticleSystem : Component {
		public float emissionRate = 10, startLifetime = 5;
		public Color startColor = Color.white;
		public bool loop = true, playOnAwake = true;
		bool playing = true;
		public bool isPlaying { get { return playing; } }
		public void Play () { playing = true; }
		public void Stop () { playing = false; }
		public void Pause () { playing = false; }
		/// <summary>
		/// Clear does nothing in this stub, whereas Unity's removes the particles already emitted.
		/// </summary>
		public void Clear () { }
	}


	public class Camera : Behaviour {
		public float fieldOfView = 60, orthographicSize = 5, nearClipPlane = 0.3f;
		public bool orthographic;

		public static Camera main {
			get {
				foreach (GameObject go in Engine.SceneObjects()) {
					if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		float aspect { get { return (float)Screen.width / Screen.height; } }
		float HalfHeightAt (float depth) {
			return orthographic ? orthographicSize : depth * Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad);
		}

		// z of the screen point is the distance in front of the camera.
		public Vector3 ScreenToWorldPoint (Vector3 p) {
			float hh = HalfHeightAt(p.z);
			float lx = (p.x / Screen.width * 2 - 1) * hh * aspect, ly = (p.y / Screen.height * 2 - 1) * hh;
			return transform.position + transform.rotation * new Vector3(lx, ly, p.z);
		}
		public Vector3 WorldToScreenPoint (Vector3 w) {
			Vector3 l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			float hh = HalfHeightAt(l.z);
			return new Vector3((l.x / (hh * aspect) + 1) * 0.5f * Screen.width, (l.y / hh + 1) * 0.5f * Screen.height, l.z);
		}
		public Ray ScreenPointToRay (Vector3 p) {
			if (orthographic) return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), transform.forward);
			return new Ray(transform.position, ScreenToWorldPoint(new Vector3(p.x, p.y, 1)) - transform.position);
		}
	}
}
