// Stand-in of the Unity engine (not Unity): plain physics. Rigidbodies move by their velocity and
// gravity, colliders are boxes in world space, overlaps give trigger and collision messages, and the
// character controller stops at the first solid collider in its way. No solver, no other response.
using System.Collections.Generic;

namespace UnityEngine {

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
		public Material material;
		public Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody r = t.gameObject.GetComponent<Rigidbody>();
					if (r != null) return r;
				}
				return null;
			}
		}
		// The local box, before the object's transform.
		internal virtual Bounds LocalBox { get { return new Bounds(Vector3.zero, Vector3.one); } }
		public Bounds bounds {
			get {
				Bounds b = LocalBox;
				Vector3 s = transform.lossyScale;
				// Scales the local box but never rotates it, so a rotated object keeps an
				// axis-aligned box of its unrotated size, whereas Unity's bounds grow to enclose
				// the rotated shape.
				Vector3 size = Vector3.Scale(b.size, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
				return new Bounds(transform.TransformPoint(b.center), size);
			}
		}
	}
	public class BoxCollider : Collider {
		public Vector3 center, size = Vector3.one;
		internal override Bounds LocalBox { get { return new Bounds(center, size); } }
	}
	public class SphereCollider : Collider {
		public Vector3 center;
		public float radius = 0.5f;
		/// <summary>
		/// The sphere is treated as a cube with sides of one diameter, unlike Unity, which tests a
		/// true sphere; the capsule below is likewise a box.
		/// </summary>
		internal override Bounds LocalBox { get { return new Bounds(center, Vector3.one * radius * 2); } }
	}
	public class CapsuleCollider : Collider {
		public Vector3 center;
		public float radius = 0.5f, height = 2;
		public int direction = 1;
		internal override Bounds LocalBox {
			get {
				Vector3 size = Vector3.one * radius * 2;
				size[direction] = Mathf.Max(height, radius * 2);
				return new Bounds(center, size);
			}
		}
	}

	public class CharacterController : Collider {
		public Vector3 center;
		/// <summary>
		/// slopeLimit and stepOffset are stored but Move never reads them, while Unity's controller
		/// climbs steps up to stepOffset and refuses slopes steeper than slopeLimit.
		/// </summary>
		public float radius = 0.5f, height = 2, slopeLimit = 45, stepOffset = 0.3f;
		internal Vector3 lastVelocity;
		internal bool grounded;
		internal override Bounds LocalBox { get { return new Bounds(center, new Vector3(radius * 2, Mathf.Max(height, radius * 2), radius * 2)); } }
		public bool isGrounded { get { return grounded; } }
		public Vector3 velocity { get { return lastVelocity; } }
		public CollisionFlags collisionFlags;

		// Moves along each axis in turn and stops at the first face of a solid collider that the box
		// crosses on the way. A box less than the engine's skin width (0.08) past a face, as when the
		// solid moved into it, stops at that face; one deeper goes on.
		public CollisionFlags Move (Vector3 motion) {
			Vector3 start = transform.position;
			CollisionFlags flags = CollisionFlags.None;
			for (int axis = 0; axis < 3; axis++) {
				if (motion[axis] == 0) continue;
				Vector3 step = Vector3.zero;
				step[axis] = motion[axis];
				Bounds me = bounds, swept = new Bounds(me.center + step / 2, me.size + new Vector3(Mathf.Abs(step.x), Mathf.Abs(step.y), Mathf.Abs(step.z)));
				foreach (Collider other in Physics.SolidsAgainst(this)) {
					Bounds it = other.bounds;
					float gap = motion[axis] > 0 ? it.min[axis] - me.max[axis] : me.min[axis] - it.max[axis];
					if (!Physics.Overlap(swept, it, 1e-4f) || gap < -0.08f || gap > Mathf.Abs(step[axis])) continue;
					step[axis] = motion[axis] > 0 ? gap : -gap;
					if (axis == 1) flags |= motion.y < 0 ? CollisionFlags.Below : CollisionFlags.Above;
					else flags |= CollisionFlags.Sides;
				}
				transform.position += step;
			}
			grounded = (flags & CollisionFlags.Below) != 0;
			collisionFlags = flags;
			float dt = Time.deltaTime;
			lastVelocity = dt > 0 ? (transform.position - start) / dt : Vector3.zero;
			return flags;
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public float mass = 1, drag;
		public bool useGravity = true, isKinematic;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		public void AddForce (Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce (float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		public void AddForce (Vector3 force, ForceMode mode) {
			if (isKinematic) return;
			float dt = Time.fixedDeltaTime;
			switch (mode) {
				case ForceMode.Force: velocity += force / mass * dt; break;
				case ForceMode.Acceleration: velocity += force * dt; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				default: velocity += force; break;
			}
		}
		public void MovePosition (Vector3 p) { transform.position = p; }
		public void MoveRotation (Quaternion r) { transform.rotation = r; }
	}

	public class ContactPoint {
		public Vector3 point, normal;
		public Collider thisCollider, otherCollider;
	}
	public class Collision {
		public Collider collider;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	public struct RaycastHit {
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal static HashSet<long> ignored = new HashSet<long>();
		// Pairs that touched in the last step, and whether they were a trigger pair.
		static Dictionary<long, bool> touching = new Dictionary<long, bool>();
		static Dictionary<long, Collider[]> touchingPairs = new Dictionary<long, Collider[]>();

		static long Key (Collider a, Collider b) {
			int x = a.id, y = b.id;
			return x < y ? ((long)x << 32) | (uint)y : ((long)y << 32) | (uint)x;
		}
		public static void IgnoreCollision (Collider a, Collider b) { IgnoreCollision(a, b, true); }
		public static void IgnoreCollision (Collider a, Collider b, bool ignore) {
			if (a == null || b == null) return;
			if (ignore) ignored.Add(Key(a, b));
			else ignored.Remove(Key(a, b));
		}

		internal static bool Overlap (Bounds a, Bounds b, float margin) {
			for (int i = 0; i < 3; i++) if (a.min[i] >= b.max[i] - margin || a.max[i] <= b.min[i] + margin) return false;
			return true;
		}

		internal static void Reset () { ignored.Clear(); touching.Clear(); touchingPairs.Clear(); gravity = new Vector3(0, -9.81f, 0); }

		internal static List<Collider> Live () {
			List<Collider> all = new List<Collider>();
			foreach (GameObject go in Engine.SceneObjects()) {
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components) {
					Collider col = c as Collider;
					if (col != null && col.enabled && !col.destroyed) all.Add(col);
				}
			}
			return all;
		}

		internal static IEnumerable<Collider> SolidsAgainst (Collider mover) {
			foreach (Collider c in Live())
				if (c.gameObject != mover.gameObject && !c.isTrigger && !ignored.Contains(Key(mover, c))) yield return c;
		}

		static bool Moves (Collider c) { return c is CharacterController || c.attachedRigidbody != null; }

		internal static void Step (float dt) {
			foreach (GameObject go in Engine.SceneObjects()) {
				if (!go.activeInHierarchy) continue;
				Rigidbody rb = go.GetComponent<Rigidbody>();
				if (rb == null || rb.isKinematic) continue;
				if (rb.useGravity) rb.velocity += gravity * dt;
				if (rb.drag > 0) rb.velocity *= Mathf.Max(0, 1 - rb.drag * dt);
				// Bodies move straight by their velocity and pass into solid colliders, since
				// nothing here pushes them apart, unlike Unity, which resolves contacts and
				// changes velocities.
				go.transform.position += rb.velocity * dt;
			}
			List<Collider> all = Live();
			Dictionary<long, bool> now = new Dictionary<long, bool>();
			Dictionary<long, Collider[]> pairs = new Dictionary<long, Collider[]>();
			for (int i = 0; i < all.Count; i++) {
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all[i], b = all[j];
					if (a.gameObject == b.gameObject || !(Moves(a) || Moves(b))) continue;
					long key = Key(a, b);
					if (ignored.Contains(key) || !a.bounds.Intersects(b.bounds)) continue;
					now[key] = a.isTrigger || b.isTrigger;
					pairs[key] = new Collider[] { a, b };
				}
			}
			foreach (KeyValuePair<long, Collider[]> pair in pairs) {
				long key = pair.Key;
				Collider[] p = pair.Value;
				bool trigger = now[key];
				string phase = touching.ContainsKey(key) ? "Stay" : "Enter";
				Send(p[0], p[1], trigger, phase);
				Send(p[1], p[0], trigger, phase);
			}
			foreach (KeyValuePair<long, bool> old in touching) {
				if (now.ContainsKey(old.Key)) continue;
				Collider[] p = touchingPairs[old.Key];
				Send(p[0], p[1], old.Value, "Exit");
				Send(p[1], p[0], old.Value, "Exit");
			}
			touching = now;
			touchingPairs = pairs;
		}

		static void Send (Collider self, Collider other, bool trigger, string phase) {
			if (self.destroyed || other.destroyed) return;
			if (trigger) {
				Engine.Message(self.gameObject, "OnTrigger" + phase, other);
			} else {
				Rigidbody ra = self.attachedRigidbody, rb = other.attachedRigidbody;
				Vector3 va = ra == null ? Vector3.zero : ra.velocity, vb = rb == null ? Vector3.zero : rb.velocity;
				// The single contact is placed at the other collider's box centre, and its normal
				// runs between the two centres, whereas Unity reports the actual points and
				// surface normals of the contact.
				ContactPoint cp = new ContactPoint { point = other.bounds.center, normal = (self.bounds.center - other.bounds.center).normalized, thisCollider = self, otherCollider = other };
				Engine.Message(self.gameObject, "OnCollision" + phase, new Collision { collider = other, relativeVelocity = vb - va, contacts = new ContactPoint[] { cp } });
			}
		}

		public static bool Raycast (Ray ray, out RaycastHit hit, float distance) {
			hit = new RaycastHit();
			float best = distance;
			bool found = false;
			foreach (Collider c in Live()) {
				float d = c.bounds.IntersectRay(ray);
				if (d < 0 || d > best) continue;
				best = d;
				found = true;
				// The normal is always the reversed ray direction, unlike Unity, which returns the
				// normal of the surface that was hit.
				hit = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d), normal = -ray.direction };
			}
			return found;
		}
		public static bool Raycast (Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.MaxValue); }
	}
}
