// A small working replacement of the iTween plug-in, written from how the game calls it (not the
// plug-in's code). Each tween is an iTween component added to the tweened GameObject; it waits out
// its delay, then advances in Update by Time.deltaTime with its easing. Also iTweenPath (named
// paths of nodes) and iTweenEvent (a tween stored on an object under a name).
//
// Rules the game relies on:
// - Keys are matched ignoring case; "time" defaults to 1 s and the easing to easeOutExpo. A tween
//   of zero time and no delay takes its end value at once, in the call.
// - Start values are taken when the tween begins (after its delay).
// - A tween that begins on an object where one of the same method is running is dropped when every
//   argument is equal, and ends the running one when any differs, so a script may call a tween
//   every frame. ValueTo tweens never end each other. Tweens of other methods run side by side.
// - MoveBy/MoveAdd move along the object's own axes; RotateBy's amount is in whole turns, RotateAdd's
//   in degrees; ScaleBy multiplies the scale.
// - On the end: looptype none sets the end value, destroys the tween and sends oncomplete; "loop"
//   starts over, "pingpong" runs back and forth. Messages go to oncompletetarget/onupdatetarget,
//   else to the tweened object, and need no receiver.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour {

	public enum EaseType {
		linear, easeInExpo, easeOutExpo, easeInOutQuad, easeInCubic, easeInOutCubic,
		easeOutQuint, easeOutSine, easeOutBack, easeOutElastic
	}

	// Every tween started and not yet ended, for Stop and for the rule on repeated tweens.
	static readonly List<iTween> tweens = new List<iTween>();

	string method;		// "MoveTo", "FadeFrom", ...
	string type;		// "move", "rotate", "scale", "fade", "value", "audio", "shake", "punch"
	string tweenName;
	float time;
	float wait;
	EaseType easeType = EaseType.easeOutExpo;
	string loopType;
	bool isLocal;
	string onComplete, onUpdate;
	GameObject onCompleteTarget, onUpdateTarget;
	AudioSource source;
	Hashtable args;

	bool running, stopped, reverse;
	float elapsed;
	Vector3 from, to, last;
	Vector3[] points;
	float[] lengths;
	Component[] faded;
	float[] fadeStart, fadeEnd;

	public static Hashtable Hash(params object[] args) {
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time) {
		MoveTo(target, Hash("position", position, "time", time));
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		Launch(target, args, "MoveTo", "move");
	}

	public static void MoveBy(GameObject target, Vector3 amount, float time) {
		MoveBy(target, Hash("amount", amount, "time", time));
	}

	public static void MoveBy(GameObject target, Hashtable args) {
		Launch(target, args, "MoveBy", "move");
	}

	public static void MoveAdd(GameObject target, Vector3 amount, float time) {
		MoveAdd(target, Hash("amount", amount, "time", time));
	}

	public static void MoveAdd(GameObject target, Hashtable args) {
		Launch(target, args, "MoveAdd", "move");
	}

	public static void RotateTo(GameObject target, Hashtable args) {
		Launch(target, args, "RotateTo", "rotate");
	}

	public static void RotateBy(GameObject target, Vector3 amount, float time) {
		RotateBy(target, Hash("amount", amount, "time", time));
	}

	public static void RotateBy(GameObject target, Hashtable args) {
		Launch(target, args, "RotateBy", "rotate");
	}

	public static void RotateAdd(GameObject target, Vector3 amount, float time) {
		RotateAdd(target, Hash("amount", amount, "time", time));
	}

	public static void RotateAdd(GameObject target, Hashtable args) {
		Launch(target, args, "RotateAdd", "rotate");
	}

	public static void RotateFrom(GameObject target, Hashtable args) {
		Launch(target, args, "RotateFrom", "rotate");
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time) {
		ScaleTo(target, Hash("scale", scale, "time", time));
	}

	public static void ScaleTo(GameObject target, Hashtable args) {
		Launch(target, args, "ScaleTo", "scale");
	}

	public static void ScaleBy(GameObject target, Hashtable args) {
		Launch(target, args, "ScaleBy", "scale");
	}

	public static void ScaleFrom(GameObject target, Vector3 scale, float time) {
		ScaleFrom(target, Hash("scale", scale, "time", time));
	}

	public static void ScaleFrom(GameObject target, Hashtable args) {
		Launch(target, args, "ScaleFrom", "scale");
	}

	public static void FadeTo(GameObject target, float alpha, float time) {
		FadeTo(target, Hash("alpha", alpha, "time", time));
	}

	public static void FadeTo(GameObject target, Hashtable args) {
		Launch(target, args, "FadeTo", "fade");
	}

	public static void FadeFrom(GameObject target, Hashtable args) {
		Launch(target, args, "FadeFrom", "fade");
	}

	public static void ValueTo(GameObject target, Hashtable args) {
		Launch(target, args, "ValueTo", "value");
	}

	public static void AudioTo(GameObject target, Hashtable args) {
		Launch(target, args, "AudioTo", "audio");
	}

	public static void ShakePosition(GameObject target, Vector3 amount, float time) {
		ShakePosition(target, Hash("amount", amount, "time", time));
	}

	public static void ShakePosition(GameObject target, Hashtable args) {
		Launch(target, args, "ShakePosition", "shake");
	}

	public static void PunchRotation(GameObject target, Vector3 amount, float time) {
		PunchRotation(target, Hash("amount", amount, "time", time));
	}

	public static void PunchRotation(GameObject target, Hashtable args) {
		Launch(target, args, "PunchRotation", "punch");
	}

	/// <summary>Ends every tween of that object, started or waiting out its delay.</summary>
	public static void Stop(GameObject target) {
		foreach (iTween tween in TweensOf(target)) {
			tween.Kill();
		}
	}

	/// <summary>
	/// Ends the tweens of that object of one kind: "move", "rotate", "scale", "fade" or "color",
	/// "value", "audio", "shake", "punch", or a method name such as "FadeTo" (any case).
	/// </summary>
	public static void Stop(GameObject target, string type) {
		string wanted = type.ToLowerInvariant();
		foreach (iTween tween in TweensOf(target)) {
			if (tween.method.ToLowerInvariant().StartsWith(wanted) || (wanted == "color" && tween.type == "fade")) {
				tween.Kill();
			}
		}
	}

	/// <summary>Ends the tweens of that object started with that "name".</summary>
	public static void StopByName(GameObject target, string name) {
		foreach (iTween tween in TweensOf(target)) {
			if (tween.tweenName == name) {
				tween.Kill();
			}
		}
	}

	static void Launch(GameObject target, Hashtable args, string method, string type) {
		iTween tween = target.AddComponent<iTween>();
		tween.Init(args, method, type);
	}

	static List<iTween> TweensOf(GameObject target) {
		tweens.RemoveAll(t => t == null || t.stopped);
		return tweens.FindAll(t => t.gameObject == target);
	}

	void Init(Hashtable hash, string method, string type) {
		this.method = method;
		this.type = type;
		args = new Hashtable();
		foreach (DictionaryEntry entry in hash) {
			args[entry.Key.ToString().ToLowerInvariant()] = entry.Value;
		}
		time = Float("time", 1f);
		wait = Float("delay", 0f);
		tweenName = args["name"] as string;
		object ease = args["easetype"];
		EaseType parsed;
		if (ease is EaseType) {
			easeType = (EaseType)ease;
		} else if (ease != null && System.Enum.TryParse(ease.ToString(), true, out parsed)) {
			easeType = parsed;
		}
		loopType = args["looptype"] != null ? args["looptype"].ToString().ToLowerInvariant() : "none";
		isLocal = args["islocal"] is bool && (bool)args["islocal"];
		onComplete = args["oncomplete"] as string;
		onCompleteTarget = args["oncompletetarget"] as GameObject ?? gameObject;
		onUpdate = args["onupdate"] as string;
		onUpdateTarget = args["onupdatetarget"] as GameObject ?? gameObject;
		if (type == "audio") {
			source = args["audiosource"] as AudioSource;
			if (source == null) {
				source = GetComponent<AudioSource>();
			}
		}
		tweens.Add(this);
		if (wait <= 0f) {
			Begin();
		}
	}

	void Update() {
		if (stopped) {
			return;
		}
		float dt = Time.deltaTime;
		if (!running) {
			wait -= dt;
			if (wait > 0f) {
				return;
			}
			dt = -wait;
			Begin();
			if (stopped) {
				return;
			}
		}
		elapsed += dt;
		if (elapsed < time) {
			Apply(elapsed / time);
		} else if (loopType == "loop" || loopType == "pingpong") {
			elapsed %= time;
			if (loopType == "pingpong") {
				reverse = !reverse;
			}
			Apply(elapsed / time);
		} else {
			Finish();
		}
	}

	void Begin() {
		running = true;
		foreach (iTween other in TweensOf(gameObject)) {
			if (other == this || !other.running || other.method != method || type == "value") {
				continue;
			}
			if (SameArgs(other)) {
				Kill();
				return;
			}
			other.Kill();
		}
		TakeStartValues();
		if (time <= 0f) {
			Finish();
		} else {
			Apply(0f);
		}
	}

	bool SameArgs(iTween other) {
		if (other.args.Count != args.Count) {
			return false;
		}
		foreach (DictionaryEntry entry in args) {
			if (!object.Equals(entry.Value, other.args[entry.Key])) {
				return false;
			}
		}
		return true;
	}

	void Kill() {
		stopped = true;
		Destroy(this);
	}

	void Finish() {
		Apply(1f);
		Kill();
		if (onComplete != null && onCompleteTarget != null) {
			onCompleteTarget.SendMessage(onComplete, null, SendMessageOptions.DontRequireReceiver);
		}
	}

	void TakeStartValues() {
		last = Vector3.zero;
		switch (method) {
		case "MoveTo":
			from = Position;
			to = args["position"] is Vector3 ? (Vector3)args["position"] : from;
			if (args["x"] != null) {
				to.x = Float("x", 0f);
			}
			if (args["y"] != null) {
				to.y = Float("y", 0f);
			}
			Vector3[] path = args["path"] as Vector3[];
			if (path != null && path.Length > 0) {
				TakePath(path);
			}
			break;
		case "RotateTo":
			from = transform.eulerAngles;
			to = NearestAngles(from, Vector("rotation", from));
			break;
		case "RotateFrom":
			from = Vector("rotation", transform.eulerAngles);
			to = NearestAngles(from, transform.eulerAngles);
			break;
		case "RotateBy":
			to = Vector("amount", Vector3.zero) * 360f;
			break;
		case "ScaleTo":
			from = transform.localScale;
			to = Vector("scale", from);
			break;
		case "ScaleFrom":
			to = transform.localScale;
			from = Vector("scale", to);
			break;
		case "ScaleBy":
			to = Vector("amount", new Vector3(1f, 1f, 1f));
			last = new Vector3(1f, 1f, 1f);
			break;
		case "FadeTo":
		case "FadeFrom":
			TakeFaded();
			break;
		case "ValueTo":
			from.x = Float("from", 0f);
			to.x = Float("to", 0f);
			break;
		case "AudioTo":
			if (source != null) {
				from = new Vector3(source.volume, source.pitch, 0f);
				to = new Vector3(Float("volume", source.volume), Float("pitch", source.pitch), 0f);
			}
			break;
		default:	// MoveBy, MoveAdd, RotateAdd, ShakePosition, PunchRotation
			to = Vector("amount", Vector3.zero);
			break;
		}
	}

	void TakePath(Vector3[] path) {
		points = new Vector3[path.Length + 1];
		lengths = new float[path.Length + 1];
		points[0] = from;
		for (int i = 0; i < path.Length; i++) {
			points[i + 1] = path[i];
			lengths[i + 1] = lengths[i] + (points[i + 1] - points[i]).magnitude;
		}
	}

	// The object and its children: the GUITexture of each, else its renderer's material.
	void TakeFaded() {
		List<Component> found = new List<Component>();
		foreach (Transform child in GetComponentsInChildren<Transform>()) {
			GUITexture texture = child.GetComponent<GUITexture>();
			Renderer shown = child.GetComponent<Renderer>();
			if (texture != null) {
				found.Add(texture);
			} else if (shown != null && shown.material != null) {
				found.Add(shown);
			}
		}
		faded = found.ToArray();
		fadeStart = new float[faded.Length];
		fadeEnd = new float[faded.Length];
		float alpha = Float("alpha", 0f);
		for (int i = 0; i < faded.Length; i++) {
			float own = GetAlpha(faded[i]);
			fadeStart[i] = method == "FadeTo" ? own : alpha;
			fadeEnd[i] = method == "FadeTo" ? alpha : own;
		}
	}

	void Apply(float p) {
		float e = Ease(easeType, reverse ? 1f - p : p);
		switch (method) {
		case "MoveTo":
			Position = points != null ? PathPoint(e) : Lerp(from, to, e);
			break;
		case "MoveBy":
		case "MoveAdd":
			transform.position = transform.position + transform.rotation * Step(e);
			break;
		case "RotateTo":
		case "RotateFrom":
			transform.eulerAngles = Lerp(from, to, e);
			break;
		case "RotateBy":
		case "RotateAdd":
			transform.localRotation = transform.localRotation * Quaternion.Euler(Step(e));
			break;
		case "ScaleTo":
		case "ScaleFrom":
			transform.localScale = Lerp(from, to, e);
			break;
		case "ScaleBy":
			Vector3 factor = Lerp(new Vector3(1f, 1f, 1f), to, e);
			Vector3 scale = transform.localScale;
			transform.localScale = new Vector3(Rescale(scale.x, last.x, factor.x), Rescale(scale.y, last.y, factor.y), Rescale(scale.z, last.z, factor.z));
			last = factor;
			break;
		case "FadeTo":
		case "FadeFrom":
			for (int i = 0; i < faded.Length; i++) {
				SetAlpha(faded[i], Lerp(fadeStart[i], fadeEnd[i], e));
			}
			break;
		case "ValueTo":
			if (onUpdate != null && onUpdateTarget != null) {
				onUpdateTarget.SendMessage(onUpdate, Lerp(from.x, to.x, e), SendMessageOptions.DontRequireReceiver);
			}
			break;
		case "AudioTo":
			if (source != null) {
				source.volume = Lerp(from.x, to.x, e);
				source.pitch = Lerp(from.y, to.y, e);
			}
			break;
		case "ShakePosition":
			// A random offset within amount, shrinking to nothing at the end.
			Vector3 offset = Vector3.zero;
			if (p < 1f) {
				offset = new Vector3(Random.Range(-to.x, to.x), Random.Range(-to.y, to.y), Random.Range(-to.z, to.z)) * (1f - p);
			}
			transform.position = transform.position + (offset - last);
			last = offset;
			break;
		case "PunchRotation":
			// Swings to about amount and back twice, dying out to the starting rotation.
			Vector3 swing = to * (Mathf.Sin(p * Mathf.PI * 4f) * (1f - p));
			transform.localRotation = transform.localRotation * Quaternion.Inverse(Quaternion.Euler(last)) * Quaternion.Euler(swing);
			last = swing;
			break;
		}
	}

	// The part of a By/Add amount not yet applied up to eased progress e.
	Vector3 Step(float e) {
		Vector3 now = to * e;
		Vector3 step = now - last;
		last = now;
		return step;
	}

	Vector3 PathPoint(float e) {
		float along = (e < 0f ? 0f : e > 1f ? 1f : e) * lengths[lengths.Length - 1];
		for (int i = 1; i < points.Length; i++) {
			if (along <= lengths[i] || i == points.Length - 1) {
				float segment = lengths[i] - lengths[i - 1];
				return segment > 0f ? Lerp(points[i - 1], points[i], (along - lengths[i - 1]) / segment) : points[i];
			}
		}
		return points[0];
	}

	Vector3 Position {
		get { return isLocal ? transform.localPosition : transform.position; }
		set {
			if (isLocal) {
				transform.localPosition = value;
			} else {
				transform.position = value;
			}
		}
	}

	float Float(string key, float byDefault) {
		object value = args[key];
		return value == null ? byDefault : System.Convert.ToSingle(value);
	}

	Vector3 Vector(string key, Vector3 byDefault) {
		return args[key] is Vector3 ? (Vector3)args[key] : byDefault;
	}

	static float GetAlpha(Component shown) {
		GUITexture texture = shown as GUITexture;
		return texture != null ? texture.color.a : ((Renderer)shown).material.color.a;
	}

	static void SetAlpha(Component shown, float alpha) {
		if (shown == null) {
			return;
		}
		GUITexture texture = shown as GUITexture;
		if (texture != null) {
			Color color = texture.color;
			color.a = alpha;
			texture.color = color;
		} else {
			Material material = ((Renderer)shown).material;
			Color color = material.color;
			color.a = alpha;
			material.color = color;
		}
	}

	static float Rescale(float scale, float lastFactor, float factor) {
		return lastFactor != 0f ? scale / lastFactor * factor : scale;
	}

	// Each angle of target moved by whole turns to lie within half a turn of from.
	static Vector3 NearestAngles(Vector3 from, Vector3 target) {
		return new Vector3(from.x + DeltaAngle(from.x, target.x), from.y + DeltaAngle(from.y, target.y), from.z + DeltaAngle(from.z, target.z));
	}

	static float DeltaAngle(float from, float target) {
		return ((target - from) % 360f + 540f) % 360f - 180f;
	}

	static float Lerp(float a, float b, float t) {
		return t == 1f ? b : a + (b - a) * t;
	}

	static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
		return new Vector3(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t), Lerp(a.z, b.z, t));
	}

	static float Ease(EaseType ease, float t) {
		float u = 1f - t;
		switch (ease) {
		case EaseType.easeInExpo:
			return t <= 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
		case EaseType.easeOutExpo:
			return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
		case EaseType.easeInOutQuad:
			return t < 0.5f ? 2f * t * t : 1f - 2f * u * u;
		case EaseType.easeInCubic:
			return t * t * t;
		case EaseType.easeInOutCubic:
			return t < 0.5f ? 4f * t * t * t : 1f - 4f * u * u * u;
		case EaseType.easeOutQuint:
			return 1f - u * u * u * u * u;
		case EaseType.easeOutSine:
			return t >= 1f ? 1f : Mathf.Sin(t * Mathf.PI / 2f);
		case EaseType.easeOutBack:
			return 1f + u * u * (1.70158f - 2.70158f * u);
		case EaseType.easeOutElastic:
			return t <= 0f || t >= 1f ? t : Mathf.Pow(2f, -10f * t) * Mathf.Sin((t - 0.075f) * 2f * Mathf.PI / 0.3f) + 1f;
		default:
			return t;
		}
	}
}

/// <summary>
/// A named path of world positions, laid out in the scene, read by iTween.MoveTo's "path".
/// </summary>
public class iTweenPath : MonoBehaviour {

	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();

	/// <summary>The nodes of the path object of that name in the scene, or null when there is none.</summary>
	public static Vector3[] GetPath(string requestedName) {
		foreach (Object found in FindObjectsOfType(typeof(iTweenPath))) {
			iTweenPath path = (iTweenPath)found;
			if (path.pathName == requestedName) {
				return path.nodes.ToArray();
			}
		}
		return null;
	}
}

/// <summary>
/// A tween kept on an object under a name, started by Play with that object as the target.
/// </summary>
public class iTweenEvent : MonoBehaviour {

	public enum TweenType {
		MoveTo, MoveBy, MoveAdd, RotateTo, RotateBy, RotateAdd, RotateFrom, ScaleTo, ScaleBy, ScaleFrom,
		FadeTo, FadeFrom, ValueTo, AudioTo, ShakePosition, PunchRotation
	}

	public string tweenName = "";
	public TweenType type = TweenType.MoveTo;
	public Hashtable values = new Hashtable();

	/// <summary>The event of that name on that object, or null when it has none.</summary>
	public static iTweenEvent GetEvent(GameObject obj, string name) {
		foreach (iTweenEvent tweenEvent in obj.GetComponents<iTweenEvent>()) {
			if (tweenEvent.tweenName == name) {
				return tweenEvent;
			}
		}
		return null;
	}

	public void Play() {
		Hashtable args = new Hashtable(values);
		switch (type) {
		case TweenType.MoveTo: iTween.MoveTo(gameObject, args); break;
		case TweenType.MoveBy: iTween.MoveBy(gameObject, args); break;
		case TweenType.MoveAdd: iTween.MoveAdd(gameObject, args); break;
		case TweenType.RotateTo: iTween.RotateTo(gameObject, args); break;
		case TweenType.RotateBy: iTween.RotateBy(gameObject, args); break;
		case TweenType.RotateAdd: iTween.RotateAdd(gameObject, args); break;
		case TweenType.RotateFrom: iTween.RotateFrom(gameObject, args); break;
		case TweenType.ScaleTo: iTween.ScaleTo(gameObject, args); break;
		case TweenType.ScaleBy: iTween.ScaleBy(gameObject, args); break;
		case TweenType.ScaleFrom: iTween.ScaleFrom(gameObject, args); break;
		case TweenType.FadeTo: iTween.FadeTo(gameObject, args); break;
		case TweenType.FadeFrom: iTween.FadeFrom(gameObject, args); break;
		case TweenType.ValueTo: iTween.ValueTo(gameObject, args); break;
		case TweenType.AudioTo: iTween.AudioTo(gameObject, args); break;
		case TweenType.ShakePosition: iTween.ShakePosition(gameObject, args); break;
		case TweenType.PunchRotation: iTween.PunchRotation(gameObject, args); break;
		}
	}
}
