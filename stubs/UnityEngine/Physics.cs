// Stands in for the Unity engine's physics (Physics, Collider, BoxCollider, SphereCollider,
// Rigidbody, RaycastHit, Bounds, PhysicMaterial): colliders are axis-aligned boxes; rays, lines and
// capsules find the nearest; bodies move by their velocity, rest on top of what they would sink
// into, and a trigger starting to overlap a collider sends OnTriggerEnter, and ending it
// OnTriggerExit.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum ForceMode { Force, Impulse, VelocityChange }

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionZ = 8 }

	public class PhysicMaterial : Object {
	}

	public struct Bounds {
		public Vector3 center, extents;

		internal Bounds (Vector3 center, Vector3 size) {
			this.center = center;
			extents = new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)) / 2f;
		}

		internal Vector3 size { get { return extents * 2f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }

		internal bool Overlaps (Bounds b) {
			Vector3 a0 = min, a1 = max, b0 = b.min, b1 = b.max;
			return a0.x < b1.x && b0.x < a1.x && a0.y < b1.y && b0.y < a1.y && a0.z < b1.z && b0.z < a1.z;
		}
	}

	/// <summary>
	/// Only the collider is filled in. Unity's hit also carries the point, the normal and the
	/// distance, which this struct does not have.
	/// </summary>
	public struct RaycastHit {
		internal Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
		public PhysicMaterial material;
		internal Vector3 centerValue;

		public Bounds bounds { get { return Box(); } }

		internal virtual Bounds Box () { return new Bounds(At(), Vector3.zero); }

		internal Vector3 At () { return transform.position + transform.rotation * Vector3.Scale(transform.lossyScale, centerValue); }

		internal bool usable { get { return enabled && !destroyed && gameObject.inScene && gameObject.activeInHierarchy; } }

		// the rigidbody this collider moves with: its own or its nearest parent's
		internal Rigidbody body {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody r = t.gameObject.GetComponent<Rigidbody>();
					if (r != null)
						return r;
				}
				return null;
			}
		}
	}

	public sealed class BoxCollider : Collider {
		public Vector3 size = Vector3.one;

		public Vector3 center { get { return centerValue; } set { centerValue = value; } }

		internal override Bounds Box () { return new Bounds(At(), Vector3.Scale(transform.lossyScale, size)); }
	}

	public sealed class SphereCollider : Collider {
		public float radius = 0.5f;

		/// <summary>
		/// Raycasts, capsule checks, overlaps and density all use this cube, whose side is the
		/// scaled diameter. They can therefore hit its corners, unlike Unity, which tests the
		/// sphere itself.
		/// </summary>
		internal override Bounds Box () {
			Vector3 s = transform.lossyScale;
			float d = 2f * radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			return new Bounds(At(), new Vector3(d, d, d));
		}
	}

	public sealed class Rigidbody : Component {
		public Vector3 velocity;
		public bool isKinematic;
		public float mass = 1f;
		public RigidbodyConstraints constraints;

		public void AddForce (Vector3 force) { AddForce(force, ForceMode.Force); }

		/// <summary>
		/// The velocity changes at once: Force and Impulse are divided by mass, and Force is also
		/// multiplied by the 0.02 s step. Unity applies added forces during the next physics step
		/// instead.
		/// </summary>
		public void AddForce (Vector3 force, ForceMode mode) {
			if (mode == ForceMode.Force || mode == ForceMode.Impulse)
				force = force / mass;
			if (mode == ForceMode.Force)
				force = force * Time.fixedStep;
			velocity = velocity + force;
		}

		// mass = density times the volume of the solid (not trigger) colliders that move with this body
		public void SetDensity (float density) {
			float volume = 0f;
			foreach (Collider c in Physics.colliders) {
				if (c.destroyed || c.isTrigger || c.body != this)
					continue;
				Vector3 s = c.bounds.size;
				volume += c is SphereCollider ? (float)Math.PI / 6f * s.x * s.y * s.z : s.x * s.y * s.z;
			}
			if (volume > 0f)
				mass = density * volume;
		}
	}

	public static class Physics {
		const float gravity = -9.81f;
		internal static readonly List<Collider> colliders = new List<Collider>();
		internal static readonly List<Rigidbody> bodies = new List<Rigidbody>();
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
		static readonly HashSet<int> ignored = new HashSet<int>();

		// the project's layer collision matrix: a pair of layers set apart neither collides nor triggers
		public static void IgnoreLayerCollision (int layer1, int layer2, bool ignore = true) {
			int pair = Math.Min(layer1, layer2) * 32 + Math.Max(layer1, layer2);
			if (ignore)
				ignored.Add(pair);
			else
				ignored.Remove(pair);
		}

		static bool Apart (Collider a, Collider b) {
			int l1 = a.gameObject.layer, l2 = b.gameObject.layer;
			return ignored.Contains(Math.Min(l1, l2) * 32 + Math.Max(l1, l2));
		}

		public static bool Raycast (Vector3 origin, Vector3 direction, float distance, int layerMask) {
			RaycastHit hit;
			return Raycast(origin, direction, out hit, distance, layerMask);
		}

		public static bool Raycast (Ray ray, out RaycastHit hitInfo) {
			return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity, ~(1 << 2));
		}

		// the nearest collider in the mask that the ray enters within distance; one around the origin
		// is not hit
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) {
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = distance;
			foreach (Collider c in colliders) {
				if (!c.usable || (layerMask & 1 << c.gameObject.layer) == 0)
					continue;
				float t;
				if (Enter(origin, d, c.bounds, out t) && t <= best) {
					best = t;
					hitInfo = new RaycastHit { collider = c };
				}
			}
			return hitInfo.collider != null;
		}

		static bool Enter (Vector3 o, Vector3 d, Bounds b, out float t) {
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			Vector3 lo = b.min, hi = b.max;
			t = 0f;
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(d[i]) < 1e-9f) {
					if (o[i] < lo[i] || o[i] > hi[i])
						return false;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			t = near;
			return near <= far && near >= 0f;
		}

		public static bool Linecast (Vector3 start, Vector3 end, int layerMask) {
			return Raycast(start, end - start, (end - start).magnitude, layerMask);
		}

		/// <summary>
		/// The capsule is tested as the axis-aligned box around its two end spheres. It can
		/// therefore report overlaps that Unity's rounded capsule would miss.
		/// </summary>
		public static bool CheckCapsule (Vector3 start, Vector3 end, float radius, int layerMask) {
			Vector3 r = new Vector3(radius, radius, radius);
			Vector3 lo = Vector3.Min(start, end) - r, hi = Vector3.Max(start, end) + r;
			Bounds capsule = new Bounds((lo + hi) / 2f, hi - lo);
			foreach (Collider c in colliders)
				if (c.usable && (layerMask & 1 << c.gameObject.layer) != 0 && c.bounds.Overlaps(capsule))
					return true;
			return false;
		}

		// one fixed step: bodies move, then triggers that started or ended an overlap send their
		// messages
		internal static void Step () {
			List<KeyValuePair<Collider, Bounds>> solid = new List<KeyValuePair<Collider, Bounds>>();
			foreach (Collider c in colliders)
				if (c.usable && !c.isTrigger)
					solid.Add(new KeyValuePair<Collider, Bounds>(c, c.bounds));
			foreach (Rigidbody b in bodies.ToArray())
				if (!b.destroyed && !b.isKinematic && b.gameObject.inScene && b.gameObject.activeInHierarchy)
					Move(b, solid);
			Triggers();
		}

		static void Move (Rigidbody b, List<KeyValuePair<Collider, Bounds>> solid) {
			Vector3 v = b.velocity;
			v.y += gravity * Time.fixedStep;
			if ((b.constraints & RigidbodyConstraints.FreezePositionZ) != 0)
				v.z = 0f;
			Vector3 step = v * Time.fixedStep;
			b.transform.position = b.transform.position + step;
			float lift = 0f;
			// Only downward moves are resolved: a body that sank into a solid is lifted onto its
			// top. Sideways and upward moves pass through solids, unlike Unity, which stops them.
			if (step.y < 0f) {
				foreach (KeyValuePair<Collider, Bounds> own in solid) {
					if (own.Key.body != b)
						continue;
					Bounds moved = own.Key.bounds;
					foreach (KeyValuePair<Collider, Bounds> other in solid)
						if (other.Key.body != b && !Apart(own.Key, other.Key) && moved.Overlaps(other.Value) && moved.min.y - step.y >= other.Value.max.y - 1e-3f)
							lift = Math.Max(lift, other.Value.max.y - moved.min.y);
				}
			}
			if (lift > 0f) {
				b.transform.position = b.transform.position + new Vector3(0f, lift, 0f);
				v.y = 0f;
			}
			b.velocity = v;
		}

		static void Triggers () {
			List<Collider> live = colliders.FindAll(c => c.usable);
			Bounds[] boxes = live.ConvertAll(c => c.bounds).ToArray();
			Rigidbody[] owners = live.ConvertAll(c => c.body).ToArray();
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			List<Tuple<Collider, Collider>> entered = new List<Tuple<Collider, Collider>>();
			for (int i = 0; i < live.Count; i++) {
				for (int j = i + 1; j < live.Count; j++) {
					if (!live[i].isTrigger && !live[j].isTrigger || owners[i] == owners[j] || !boxes[i].Overlaps(boxes[j]) || Apart(live[i], live[j]))
						continue;
					Tuple<Collider, Collider> pair = Tuple.Create(live[i], live[j]);
					now.Add(pair);
					if (!touching.Contains(pair))
						entered.Add(pair);
				}
			}
			// as in the engine, a collider switched off or gone leaves without a message
			List<Tuple<Collider, Collider>> exited = new List<Tuple<Collider, Collider>>();
			foreach (Tuple<Collider, Collider> pair in touching)
				if (!now.Contains(pair) && pair.Item1.usable && pair.Item2.usable)
					exited.Add(pair);
			touching = now;
			foreach (Tuple<Collider, Collider> pair in entered) {
				Send(pair.Item1, pair.Item2, "OnTriggerEnter");
				Send(pair.Item2, pair.Item1, "OnTriggerEnter");
			}
			foreach (Tuple<Collider, Collider> pair in exited) {
				Send(pair.Item1, pair.Item2, "OnTriggerExit");
				Send(pair.Item2, pair.Item1, "OnTriggerExit");
			}
		}

		static void Send (Collider self, Collider other, string message) {
			Engine.Send(self.gameObject, message, other);
			Rigidbody r = self.body;
			if (r != null && r.gameObject != self.gameObject)
				Engine.Send(r.gameObject, message, other);
		}

		internal static void Reset () {
			colliders.Clear();
			bodies.Clear();
			touching.Clear();
			ignored.Clear();
		}
	}
}
