// Stand-in of the Unity engine (not Unity): the host's side. The host (the start program or a test)
// registers scenes and resources, feeds input and runs frames; each frame sends the scripts their
// messages in Unity's order, runs coroutines, physics, mouse and GUI events, then destroys what was
// destroyed and loads the level that was asked for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		static List<GameObject> objects = new List<GameObject>();
		static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static List<Component> pendingAwake = new List<Component>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static string pendingLoad;
		static bool inFrame;
		static GameObject hovered, pressed;
		internal static string levelName = "";
		internal static int levelIndex = -1;

		/// <summary>Lines written by Debug.Log and print, and exceptions thrown in messages.</summary>
		public static List<string> Log = new List<string>();
		/// <summary>Texts of the GUI labels, boxes and buttons drawn in the last frame.</summary>
		public static List<string> Drawn = new List<string>();
		public static bool QuitRequested;

		public static void Reset () {
			foreach (GameObject go in objects) go.destroyed = true;
			objects.Clear(); scenes.Clear(); resources.Clear(); pendingAwake.Clear(); coroutines.Clear(); toDestroy.Clear();
			Log.Clear(); Drawn.Clear();
			pendingLoad = null; hovered = pressed = null; QuitRequested = false; inFrame = false;
			levelName = ""; levelIndex = -1;
			Input.Reset(); Time.Reset(); Screen.Reset(); Physics.Reset(); Random.Reset();
			GUI.color = GUI.contentColor = Color.white;
			GUI.skin = null;
			AudioListener.volume = 1;
		}

		public static void AddScene (string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }
		public static void LoadScene (string name) { Load(name); }
		// Prefabs are assets: they get no messages and are not found in the scene.
		public static void AddResource (string path, Object asset) {
			GameObject go = asset as GameObject;
			if (go != null) MarkAsset(go);
			resources[path] = asset;
		}
		static void MarkAsset (GameObject go) {
			go.isAsset = true;
			foreach (Transform child in go.transform) MarkAsset(child.gameObject);
		}

		public static void Press (KeyCode key) { Input.keys.Add(key); }
		public static void Release (KeyCode key) { Input.keys.Remove(key); }
		public static void SetButton (string name, bool down) { if (down) Input.buttons.Add(name); else Input.buttons.Remove(name); }
		public static void SetAxis (string name, float value) { Input.axes[name] = value; }
		public static void MouseTo (float x, float y) { Input.mouse = new Vector3(x, y, 0); }
		public static void MouseButton (bool down) { Input.mouseDown = down; }

		public static void Run (float seconds) { Run(seconds, 1 / 60f); }
		public static void Run (float seconds, float dt) {
			for (float t = 0; t < seconds - 1e-5f; t += dt) Step(dt);
		}

		public static void Step () { Step(1 / 60f); }
		public static void Step (float dt) {
			inFrame = true;
			try {
				FlushAwake();
				Time.delta = dt * Time.scale;
				// FixedUpdate runs exactly once per frame here, with that frame's scaled delta as
				// its step. Unity instead runs it at its fixed timestep, zero or more times a
				// frame.
				Time.fixedDelta = Time.delta;
				Time.now += Time.delta;
				Time.frames++;
				RunStarts();
				if (Time.delta > 0) {
					Broadcast("FixedUpdate");
					Physics.Step(Time.delta);
				}
				MouseEvents();
				Broadcast("Update");
				RunCoroutines();
				Broadcast("LateUpdate");
				foreach (GameObject go in SceneObjects())
					foreach (AudioSource a in go.GetComponents<AudioSource>()) a.Advance(dt);
				Drawn.Clear();
				Broadcast("OnGUI");
				EndFrame();
			} finally {
				Input.EndFrame();
				inFrame = false;
			}
		}

		internal static string SceneName (int index) { return index >= 0 && index < scenes.Count ? scenes[index].Key : "#" + index; }
		internal static void RequestLoad (string name) { pendingLoad = name; }

		static void Load (string name) {
			int index = scenes.FindIndex(s => s.Key == name);
			if (index < 0) {
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in SceneObjects()) if (!go.keep && go.transform.parent == null) DestroyNow(go);
			toDestroy.Clear();
			hovered = pressed = null;
			levelName = name;
			levelIndex = index;
			bool was = inFrame;
			inFrame = false;
			scenes[index].Value();
			inFrame = was;
			FlushAwake();
			foreach (MonoBehaviour mb in Behaviours()) Invoke(mb, "OnLevelWasLoaded", index);
		}

		static void EndFrame () {
			foreach (KeyValuePair<Object, float> d in toDestroy.ToArray()) {
				if (d.Value > Time.now + 1e-5f) continue;
				toDestroy.Remove(d);
				DestroyNow(d.Key);
			}
			if (pendingLoad != null) {
				string name = pendingLoad;
				pendingLoad = null;
				Load(name);
			}
		}

		// ---- objects ----

		internal static void Register (GameObject go) { objects.Add(go); }

		internal static IEnumerable<GameObject> SceneObjects () {
			foreach (GameObject go in objects.ToArray()) if (!go.destroyed && !go.isAsset) yield return go;
		}

		static List<MonoBehaviour> Behaviours () {
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject go in SceneObjects())
				foreach (Component c in go.components) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.isActiveAndEnabled) all.Add(mb);
				}
			return all;
		}

		// Scripts added by the game in a frame wake at once; those the host adds wake before the
		// next frame, once it has set their fields, as a scene's objects are loaded.
		internal static void Added (Component c) {
			if (inFrame) Wake(c);
			else pendingAwake.Add(c);
		}

		static void FlushAwake () {
			while (pendingAwake.Count > 0) {
				Component[] now = pendingAwake.ToArray();
				pendingAwake.Clear();
				foreach (Component c in now) Wake(c);
			}
		}

		static void Wake (Component c) {
			if (c.destroyed || c.gameObject.isAsset || !c.gameObject.activeInHierarchy) return;
			AudioSource a = c as AudioSource;
			if (a != null && a.playOnAwake && a.enabled) a.Play();
			ParticleSystem ps = c as ParticleSystem;
			if (ps != null && !ps.playOnAwake) ps.Stop();
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || mb.awoken) return;
			mb.awoken = true;
			Invoke(mb, "Awake", null);
			if (mb.enabled && !mb.destroyed) Invoke(mb, "OnEnable", null);
		}

		internal static void ActiveChanged (GameObject go, bool active) {
			if (go.isAsset) return;
			foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true)) {
				if (!mb.enabled || mb.gameObject.activeInHierarchy != active) continue;
				if (active) {
					if (!mb.awoken) Wake(mb);
					else Invoke(mb, "OnEnable", null);
				} else {
					Invoke(mb, "OnDisable", null);
					StopCoroutines(mb, null);
				}
			}
		}

		internal static void EnabledChanged (Behaviour b, bool enabled) {
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || b.gameObject.isAsset || !b.gameObject.activeInHierarchy) return;
			if (enabled && !mb.awoken) Wake(mb);
			else Invoke(mb, enabled ? "OnEnable" : "OnDisable", null);
		}

		internal static void ScheduleDestroy (Object obj, float t) { toDestroy.Add(new KeyValuePair<Object, float>(obj, Time.now + t)); }

		internal static void DestroyNow (Object obj) {
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (go != null) {
				foreach (Transform child in go.transform) DestroyNow(child.gameObject);
				foreach (Component comp in go.components.ToArray()) DestroyComponent(comp);
				go.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				objects.Remove(go);
			} else if (c != null) {
				// Destroying a Transform silently does nothing here. Unity logs an error telling
				// the caller to destroy the GameObject instead.
				if (c is Transform) return;
				DestroyComponent(c);
				c.gameObject.components.Remove(c);
			} else {
				obj.destroyed = true;
			}
		}

		static void DestroyComponent (Component c) {
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && mb.awoken && !c.gameObject.isAsset) {
				if (mb.enabled && c.gameObject.activeInHierarchy) Invoke(mb, "OnDisable", null);
				Invoke(mb, "OnDestroy", null);
				StopCoroutines(mb, null);
			}
			c.destroyed = true;
		}

		internal static Type FindType (string name) {
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies()) {
				Type t = asm.GetType(name) ?? asm.GetType("UnityEngine." + name);
				if (t != null && typeof(Component).IsAssignableFrom(t)) return t;
			}
			throw new ArgumentException("Can't add component because class '" + name + "' doesn't exist!");
		}

		// ---- Instantiate ----

		internal static Object Clone (Object original, Vector3? position, Quaternion? rotation) {
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if (go == null && comp == null) {
				Object copy = (Object)Activator.CreateInstance(original.GetType());
				CopyFields(original, copy, original.GetType(), null, true);
				copy.name = original.name;
				return copy;
			}
			GameObject source = go ?? comp.gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>();
			List<Component> made = new List<Component>();
			GameObject clone = CopyTree(source, null, map, made);
			clone.name = source.name + "(Clone)";
			if (position.HasValue) clone.transform.position = position.Value;
			if (rotation.HasValue) clone.transform.rotation = rotation.Value;
			foreach (KeyValuePair<object, object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map, false);
			foreach (Component c in made) Added(c);
			return go != null ? (Object)clone : (Object)map[comp];
		}

		static GameObject CopyTree (GameObject source, Transform parent, Dictionary<object, object> map, List<Component> made) {
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeSelfFlag = source.activeSelfFlag;
			map[source] = copy;
			map[source.transform] = copy.transform;
			if (parent != null) {
				copy.transform.parent = parent;
				copy.transform.localPosition = source.transform.localPosition;
				copy.transform.localRotation = source.transform.localRotation;
				copy.transform.localScale = source.transform.localScale;
			} else {
				copy.transform.position = source.transform.position;
				copy.transform.rotation = source.transform.rotation;
				copy.transform.localScale = source.transform.lossyScale;
			}
			foreach (Component c in source.components) {
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType());
				n.Attach(copy);
				copy.components.Add(n);
				map[c] = n;
				made.Add(n);
			}
			foreach (Transform child in source.transform) CopyTree(child.gameObject, copy.transform, map, made);
			return copy;
		}

		static readonly Type[] bookkeeping = { typeof(Object), typeof(Component), typeof(MonoBehaviour), typeof(Transform) };

		// Copies what Unity would serialize: public and [SerializeField] fields of serializable types
		// for scripts, every field for the engine's own components.
		static void CopyFields (object from, object to, Type type, Dictionary<object, object> map, bool all) {
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType) {
				if (Array.IndexOf(bookkeeping, t) >= 0) continue;
				bool engine = all || t.Assembly == typeof(Engine).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!engine && (f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || !Serializable(f.FieldType))) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static bool Serializable (Type t) {
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| (t.IsValueType && t.Namespace == "UnityEngine") || t.IsDefined(typeof(SerializableAttribute), false);
		}

		static object Remap (object value, Dictionary<object, object> map) {
			if (value == null) return null;
			object mapped;
			if (map != null && map.TryGetValue(value, out mapped)) return mapped;
			Array array = value as Array;
			if (array != null) {
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
				return copy;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType) {
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object o in list) copy.Add(Remap(o, map));
				return copy;
			}
			return value;
		}

		// ---- messages ----

		internal static MethodInfo FindMethod (Type type, string name) {
			string key = type.FullName + "." + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
			methods[key] = found;
			return found;
		}

		// Calls the method of that name if the script has one; an IEnumerator result runs as a
		// coroutine. An exception is logged, as Unity logs it, and the frame goes on.
		internal static bool Invoke (MonoBehaviour mb, string name, object arg) {
			MethodInfo m = FindMethod(mb.GetType(), name);
			if (m == null) return false;
			try {
				object[] args = null;
				if (m.GetParameters().Length == 1) {
					Type p = m.GetParameters()[0].ParameterType;
					args = new object[] { arg == null && p.IsValueType ? Activator.CreateInstance(p) : arg };
				}
				IEnumerator routine = m.Invoke(mb, args) as IEnumerator;
				if (routine != null) StartCoroutine(mb, routine, name);
			} catch (TargetInvocationException e) {
				LogException(e.InnerException);
			} catch (ArgumentException e) {
				LogException(e);
			}
			return true;
		}

		static void LogException (Exception e) {
			Log.Add(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static void Message (GameObject go, string name, object arg) {
			if (go.destroyed || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.isActiveAndEnabled) Invoke(mb, name, arg);
			}
		}

		static void Broadcast (string name) {
			foreach (MonoBehaviour mb in Behaviours()) if (mb.started && mb.isActiveAndEnabled) Invoke(mb, name, null);
		}

		static void RunStarts () {
			bool again = true;
			while (again) {
				again = false;
				foreach (MonoBehaviour mb in Behaviours()) {
					if (mb.started || !mb.awoken) continue;
					mb.started = again = true;
					Invoke(mb, "Start", null);
				}
			}
		}

		static void MouseEvents () {
			GameObject over = null;
			float top = float.MinValue;
			foreach (GameObject go in SceneObjects()) {
				if (!go.activeInHierarchy) continue;
				GUITexture g = go.GetComponent<GUITexture>();
				if (g != null && g.enabled && g.HitTest(Input.mouse) && go.transform.position.z > top) {
					over = go;
					top = go.transform.position.z;
				}
			}
			Camera cam = Camera.main;
			RaycastHit hit;
			if (over == null && cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mouse), out hit)) over = hit.collider.gameObject;
			if (hovered != over) {
				if (hovered) Message(hovered, "OnMouseExit", null);
				hovered = over;
				if (over != null) Message(over, "OnMouseEnter", null);
			}
			if (over != null) Message(over, "OnMouseOver", null);
			if (Input.GetMouseButtonDown(0) && over != null) {
				pressed = over;
				Message(over, "OnMouseDown", null);
			}
			if (Input.GetMouseButtonUp(0) && pressed) {
				Message(pressed, "OnMouseUp", null);
				pressed = null;
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine, string name) {
			Coroutine co = new Coroutine { owner = owner, methodName = name };
			if (routine == null) { co.done = true; return co; }
			co.stack.Push(routine);
			co.lastFrame = Time.frames;
			Advance(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		internal static void StopCoroutines (MonoBehaviour owner, string name) {
			foreach (Coroutine co in coroutines)
				if (co.owner == (object)owner && (name == null || co.methodName == name)) co.done = true;
		}

		static void RunCoroutines () {
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
				if (co.lastFrame == Time.frames || (co.waitFor != null && !co.waitFor.done) || Time.now + 1e-5f < co.resumeTime) continue;
				co.lastFrame = Time.frames;
				Advance(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		static void Advance (Coroutine co) {
			co.waitFor = null;
			co.resumeTime = 0;
			while (!co.done) {
				IEnumerator top = co.stack.Peek();
				bool more;
				try {
					more = top.MoveNext();
				} catch (Exception e) {
					LogException(e);
					co.done = true;
					return;
				}
				if (!more) {
					co.stack.Pop();
					if (co.stack.Count == 0) co.done = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
				if (y is Coroutine) {
					if (((Coroutine)y).done) continue;
					co.waitFor = (Coroutine)y;
				} else if (y is WaitForSeconds) {
					co.resumeTime = Time.now + ((WaitForSeconds)y).seconds;
				}
				return;
			}
		}
	}
}
