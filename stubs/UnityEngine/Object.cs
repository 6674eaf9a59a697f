// Stand-in of the Unity engine (not Unity): the object model. Objects, game objects, components,
// behaviours and scripts, with messages found by name through reflection and run by Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object {
		static int nextId = 1;
		internal int id = nextId++;
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull (Object o) { return (object)o == null || o.destroyed; }
		public static bool operator == (Object a, Object b) {
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return !IsNull(o); }
		public override bool Equals (object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
		public override int GetHashCode () { return id; }
		public override string ToString () { return name + " (" + GetType().Name + ")"; }

		public static void Destroy (Object obj) { Destroy(obj, 0); }
		public static void Destroy (Object obj, float t) { if (!IsNull(obj)) Engine.ScheduleDestroy(obj, t); }
		public static void DontDestroyOnLoad (Object obj) {
			GameObject go = obj as GameObject ?? (obj is Component ? ((Component)obj).gameObject : null);
			if (go != null) go.transform.root.gameObject.keep = true;
		}

		public static Object Instantiate (Object original) { return Engine.Clone(original, null, null); }
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			return Engine.Clone(original, position, rotation);
		}

		public static Object[] FindObjectsOfType (Type type) {
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.SceneObjects()) {
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components) if (type.IsInstanceOfType(c)) found.Add(c);
			}
			return found.ToArray();
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool keep;
		internal bool isAsset;
		Transform ownTransform;
		/// <summary>
		/// Any string is accepted as a tag in this stub, while Unity throws when a tag that is not
		/// defined in the project is assigned.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject () : this("New Game Object") { }
		public GameObject (string name) {
			this.name = name;
			ownTransform = new Transform();
			ownTransform.Attach(this);
			components.Add(ownTransform);
			Engine.Register(this);
		}
		public GameObject (string name, params Type[] types) : this(name) {
			foreach (Type t in types) AddComponent(t);
		}
		internal GameObject (string name, bool noTransform) {
			this.name = name;
			Engine.Register(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return ownTransform; } }

		public bool activeInHierarchy {
			get { return activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive (bool value) {
			if (activeSelfFlag == value) return;
			activeSelfFlag = value;
			Engine.ActiveChanged(this, value);
		}

		public bool CompareTag (string t) { return tag == t; }

		public T GetComponent<T> () where T : class { return GetComponent(typeof(T)) as T; }
		public Component GetComponent (Type type) {
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public Component GetComponent (string type) {
			foreach (Component c in components) if (c.GetType().Name == type && !c.destroyed) return c;
			return null;
		}
		public T[] GetComponents<T> () where T : class {
			List<T> found = new List<T>();
			foreach (Component c in components) if (c is T && !c.destroyed) found.Add(c as T);
			return found.ToArray();
		}
		public T GetComponentInChildren<T> () where T : class {
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}
		public T[] GetComponentsInChildren<T> () where T : class { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T> (bool includeInactive) where T : class {
			List<T> found = new List<T>();
			Collect(found, includeInactive);
			return found.ToArray();
		}
		void Collect<T> (List<T> found, bool includeInactive) where T : class {
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in components) if (c is T && !c.destroyed) found.Add(c as T);
			foreach (Transform child in transform) child.gameObject.Collect(found, includeInactive);
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent (string className) { return AddComponent(Engine.FindType(className)); }
		public Component AddComponent (Type type) {
			if (type == typeof(Transform)) return transform;
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type t in r.types) if (GetComponent(t) == null) AddComponent(t);
			Component c = (Component)Activator.CreateInstance(type);
			c.Attach(this);
			components.Add(c);
			Engine.Added(c);
			return c;
		}

		public void SendMessage (string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage (string methodName, object value, SendMessageOptions options) {
			bool received = false;
			foreach (Component c in components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed) continue;
				if (Engine.Invoke(mb, methodName, value)) received = true;
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public static GameObject Find (string name) {
			// The leading slash is stripped and nothing checks that the top of the path has no
			// parent, so "/A" also finds a nested A, whereas in Unity a leading slash matches only
			// an object at the root of the hierarchy.
			string[] path = name.TrimStart('/').Split('/');
			foreach (GameObject go in Engine.SceneObjects()) {
				if (go.name != path[path.Length - 1] || !go.activeInHierarchy) continue;
				Transform t = go.transform;
				bool ok = true;
				for (int i = path.Length - 2; i >= 0 && ok; i--) {
					t = t.parent;
					ok = t != null && t.name == path[i];
				}
				if (ok) return go;
			}
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag (string tag) {
			List<GameObject> found = new List<GameObject>();
			// A tag that is not defined just gives an empty array in this stub, unlike Unity,
			// which throws for a tag not defined in the project.
			foreach (GameObject go in Engine.SceneObjects()) if (go.tag == tag && go.activeInHierarchy) found.Add(go);
			return found.ToArray();
		}
		public static GameObject FindGameObjectWithTag (string tag) {
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}
	}

	public class Component : Object {
		GameObject owner;
		internal void Attach (GameObject go) { owner = go; }

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public bool CompareTag (string t) { return owner.tag == t; }

		public T GetComponent<T> () where T : class { return owner.GetComponent<T>(); }
		public Component GetComponent (Type type) { return owner.GetComponent(type); }
		public Component GetComponent (string type) { return owner.GetComponent(type); }
		public T[] GetComponents<T> () where T : class { return owner.GetComponents<T>(); }
		public T GetComponentInChildren<T> () where T : class { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T> () where T : class { return owner.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T> (bool includeInactive) where T : class { return owner.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage (string methodName) { owner.SendMessage(methodName); }
		public void SendMessage (string methodName, object value) { owner.SendMessage(methodName, value); }
		public void SendMessage (string methodName, object value, SendMessageOptions options) { owner.SendMessage(methodName, value, options); }

		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public Collider collider { get { return owner.collider; } }
		public Renderer renderer { get { return owner.renderer; } }
		public GUITexture guiTexture { get { return owner.guiTexture; } }
		public AudioSource audio { get { return owner.audio; } }
		public Camera camera { get { return owner.camera; } }
		public ParticleSystem particleSystem { get { return owner.particleSystem; } }
	}

	public class Behaviour : Component {
		bool enabledFlag = true;
		public bool enabled {
			get { return enabledFlag; }
			set {
				if (enabledFlag == value) return;
				enabledFlag = value;
				Engine.EnabledChanged(this, value);
			}
		}
		internal bool isActiveAndEnabled { get { return enabledFlag && !destroyed && gameObject.activeInHierarchy && !gameObject.isAsset; } }
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public Coroutine StartCoroutine (IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine (string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine (string methodName, object value) {
			MethodInfo m = Engine.FindMethod(GetType(), methodName);
			if (m == null) {
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			object r = m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value });
			return Engine.StartCoroutine(this, r as IEnumerator, methodName);
		}
		public void StopCoroutine (string methodName) { Engine.StopCoroutines(this, methodName); }
		public void StopAllCoroutines () { Engine.StopCoroutines(this, null); }


		public static void print (object message) { Debug.Log(message); }
	}

	public class ScriptableObject : Object {
		/// <summary>
		/// Only the constructor runs here, whereas Unity's CreateInstance also calls the new
		/// object's Awake and OnEnable.
		/// </summary>
		public static T CreateInstance<T> () where T : ScriptableObject { return (T)Activator.CreateInstance(typeof(T)); }
	}

	public sealed class Coroutine {
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal MonoBehaviour owner;
		internal string methodName;
		internal float resumeTime;
		internal int lastFrame;
		internal Coroutine waitFor;
		internal bool done;
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute {
		public RangeAttribute (float min, float max) { }
	}
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute {
		internal Type[] types;
		public RequireComponent (Type type) { types = new Type[] { type }; }
		public RequireComponent (Type type, Type type2) { types = new Type[] { type, type2 }; }
	}
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
}
