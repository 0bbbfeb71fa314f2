// Stand-in for the Unity engine (not Unity's code): colliders, rigid bodies and ray casts. Bodies
// move under gravity, forces and impulses; overlapping colliders send the trigger and collision
// messages Unity sends. There is no collision response: bodies pass through each other, but a
// falling body comes to rest on a solid collider below its centre, the least ground there is.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Each fixed step gathers the live colliders of active objects and moves each rigid body on an
	/// active object by its forces, gravity and impulses. It then compares each pair of colliders
	/// that sit on different bodies by their world bounds. A pair that touches now but did not on
	/// the last step gets Enter, a pair that touched on both steps gets Stay, and a pair that has
	/// stopped touching gets Exit, with the touching pairs kept in a set between steps. Messages go
	/// to the collider's object, and also to its body's object when that is a different object.
	/// Grounding runs last and lifts a falling body onto a solid collider whose top lies below the
	/// body's centre.
	/// </summary>
	public enum ForceMode { Force, Impulse }

	[Flags]
	public enum RigidbodyConstraints
	{
		FreezeRotationX = 16, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1, drag;
		public bool useGravity = true, isKinematic;
		public RigidbodyConstraints constraints;
		Vector3 force, impulse;

		public bool freezeRotation
		{
			set { constraints = value ? constraints | RigidbodyConstraints.FreezeRotation : constraints & ~RigidbodyConstraints.FreezeRotation; }
		}

		public void AddForce(Vector3 f, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force: force += f / mass; break;
				case ForceMode.Impulse: impulse += f / mass; break;
			}
		}
		public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
		public void AddForce(float x, float y, float z, ForceMode mode) { AddForce(new Vector3(x, y, z), mode); }

		internal void Integrate(float dt)
		{
			if (isKinematic) { force = impulse = Vector3.zero; return; }
			ConstantForce cf = GetComponent<ConstantForce>();
			if (cf != null) force += cf.force / mass;
			if (useGravity) force += Physics.gravity;
			velocity += force * dt + impulse;
			velocity *= Math.Max(0, 1 - drag * dt);
			force = impulse = Vector3.zero;
			// Only the position constraints take effect here: bits 2, 4 and 8 each clear one
			// velocity axis. Bodies never turn in this stub, so the rotation constraints change
			// nothing, whereas Unity freezes the matching angular velocity.
			for (int i = 0; i < 3; i++)
				if (((int)constraints & (2 << i)) != 0) velocity[i] = 0;
			transform.position += velocity * dt;
		}
	}

	public class ConstantForce : Behaviour
	{
		public Vector3 force;
	}

	public class Collider : Component
	{
		public bool isTrigger;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody rb = t.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}

		internal virtual bool Cast(Ray ray, out float distance) { distance = 0; return false; }
		internal virtual void Bounds(out Vector3 min, out Vector3 max) { min = max = transform.position; }
		internal bool Live { get { return !destroyed && gameObject.activeInHierarchy; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;

		Vector3 Half
		{
			get
			{
				Vector3 s = Vector3.Scale(transform.lossyScale, size) / 2;
				return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
			}
		}

		// A ray that starts inside the box does not hit it, as in Unity.
		internal override bool Cast(Ray ray, out float distance)
		{
			distance = 0;
			Quaternion inv = Quaternion.Inverse(transform.rotation);
			Vector3 o = inv * (ray.origin - transform.TransformPoint(center)), d = inv * ray.direction, h = Half;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f)
				{
					if (o[i] < -h[i] || o[i] > h[i]) return false;
					continue;
				}
				float a = (-h[i] - o[i]) / d[i], b = (h[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			if (near > far || near < 0) return false;
			distance = near;
			return true;
		}

		internal override void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 c = transform.TransformPoint(center), h = Half, e = Vector3.zero;
			Quaternion r = transform.rotation;
			foreach (Vector3 axis in new[] { Vector3.right, Vector3.up, Vector3.forward })
			{
				Vector3 w = r * axis;
				float len = Vector3.Dot(axis, h);
				e += new Vector3(Math.Abs(w.x), Math.Abs(w.y), Math.Abs(w.z)) * len;
			}
			min = c - e;
			max = c + e;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal float WorldRadius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			}
		}

		internal override bool Cast(Ray ray, out float distance)
		{
			distance = 0;
			Vector3 m = ray.origin - transform.TransformPoint(center);
			float r = WorldRadius, b = Vector3.Dot(m, ray.direction), c = m.sqrMagnitude - r * r;
			if (c <= 0) return false;
			float disc = b * b - c;
			if (b > 0 || disc < 0) return false;
			distance = -b - (float)Math.Sqrt(disc);
			return true;
		}

		internal override void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 c = transform.TransformPoint(center), e = Vector3.one * WorldRadius;
			min = c - e;
			max = c + e;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform
		{
			get
			{
				if (collider == null) return null;
				Rigidbody rb = collider.attachedRigidbody;
				return rb != null ? rb.transform : collider.transform;
			}
		}
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public Collider collider;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts;
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
		public Transform transform { get { return rigidbody != null ? rigidbody.transform : collider.transform; } }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public static class Physics
	{
		const int DefaultRaycastLayers = ~(1 << 2);
		/// <summary>
		/// Gravity is fixed and internal here, unlike Unity's Physics.gravity, which scripts can
		/// read and set.
		/// </summary>
		internal static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);

		static readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();
		internal static void Clear() { touching.Clear(); }

		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask);
			hit = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}
		public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray, float.PositiveInfinity, DefaultRaycastLayers); }

		// Nearest first.
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Colliders())
			{
				float d;
				if ((layerMask & (1 << c.gameObject.layer)) == 0 || !c.Cast(ray, out d) || d > maxDistance) continue;
				hits.Add(new RaycastHit { point = ray.GetPoint(d), distance = d, collider = c });
			}
			// Unity returns RaycastAll hits in no set order, but this stub sorts them by distance.
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}

		static List<Collider> Colliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Player.Live())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider && ((Collider)c).Live) list.Add((Collider)c);
			return list;
		}

		/// <summary>One fixed step: bodies move, then contacts send their messages.</summary>
		internal static void Step(float dt)
		{
			List<Collider> cs = Colliders();
			foreach (GameObject go in Player.Live())
			{
				Rigidbody rb = go.GetComponent<Rigidbody>();
				if (rb != null && go.activeInHierarchy) rb.Integrate(dt);
			}
			int n = cs.Count;
			Vector3[] min = new Vector3[n], max = new Vector3[n];
			Rigidbody[] body = new Rigidbody[n];
			for (int i = 0; i < n; i++)
			{
				cs[i].Bounds(out min[i], out max[i]);
				body[i] = cs[i].attachedRigidbody;
			}
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < n; i++)
				for (int j = i + 1; j < n; j++)
				{
					Collider a = cs[i], b = cs[j];
					Rigidbody ra = body[i], rb = body[j];
					if (ra == null && rb == null || ra == rb) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					if (!trigger && !(ra != null && !ra.isKinematic) && !(rb != null && !rb.isKinematic)) continue;
					if (!Overlap(a, b, min[i], max[i], min[j], max[j])) continue;
					var key = new KeyValuePair<Collider, Collider>(a, b);
					now.Add(key);
					bool enter = !touching.Contains(key);
					Vector3 lo = new Vector3(Math.Max(min[i].x, min[j].x), Math.Max(min[i].y, min[j].y), Math.Max(min[i].z, min[j].z));
					Vector3 hi = new Vector3(Math.Min(max[i].x, max[j].x), Math.Min(max[i].y, max[j].y), Math.Min(max[i].z, max[j].z));
					Contact(a, b, trigger, enter, (lo + hi) / 2);
				}
			foreach (var key in touching)
				if (!now.Contains(key) && key.Key.Live && key.Value.Live)
					Contact(key.Key, key.Value, key.Key.isTrigger || key.Value.isTrigger, null, Vector3.zero);
			touching.Clear();
			touching.UnionWith(now);
			Ground(cs, body);
		}

		// After the messages, which may move a body or make it kinematic.
		static void Ground(List<Collider> cs, Rigidbody[] body)
		{
			for (int i = 0; i < cs.Count; i++)
			{
				Rigidbody rb = body[i];
				if (rb == null || !rb.useGravity || rb.isKinematic || cs[i].isTrigger || !cs[i].Live) continue;
				for (int j = 0; j < cs.Count; j++)
				{
					if (body[j] == rb || cs[j].isTrigger || !cs[j].Live) continue;
					Vector3 amin, amax, bmin, bmax;
					cs[i].Bounds(out amin, out amax);
					cs[j].Bounds(out bmin, out bmax);
					if (bmax.y >= rb.transform.position.y || !Overlap(cs[i], cs[j], amin, amax, bmin, bmax)) continue;
					rb.transform.position += Vector3.up * (bmax.y - amin.y);
					if (rb.velocity.y < 0) rb.velocity.y = 0;
				}
			}
		}

		static bool Overlap(Collider a, Collider b, Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax)
		{
			for (int k = 0; k < 3; k++) if (amax[k] < bmin[k] || bmax[k] < amin[k]) return false;
			SphereCollider sa = a as SphereCollider, sb = b as SphereCollider;
			if (sa != null && sb != null)
				return Vector3.Distance(sa.transform.TransformPoint(sa.center), sb.transform.TransformPoint(sb.center)) < sa.WorldRadius + sb.WorldRadius;
			SphereCollider s = sa ?? sb;
			// Two boxes count as touching as soon as their world-aligned bounds overlap, which is
			// a looser test than Unity's for boxes that are turned.
			if (s == null) return true;
			Vector3 c = s.transform.TransformPoint(s.center), lo = s == sa ? bmin : amin, hi = s == sa ? bmax : amax;
			Vector3 p = new Vector3(Mathf.Clamp(c.x, lo.x, hi.x), Mathf.Clamp(c.y, lo.y, hi.y), Mathf.Clamp(c.z, lo.z, hi.z));
			return Vector3.Distance(p, c) < s.WorldRadius;
		}

		// enter: true on the first step, false while it lasts, null when it ends.
		static void Contact(Collider a, Collider b, bool trigger, bool? enter, Vector3 point)
		{
			string stage = enter == null ? "Exit" : enter.Value ? "Enter" : "Stay";
			if (trigger)
			{
				Tell(a, "OnTrigger" + stage, b);
				Tell(b, "OnTrigger" + stage, a);
				return;
			}
			Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
			Vector3 rel = (ra != null ? ra.velocity : Vector3.zero) - (rb != null ? rb.velocity : Vector3.zero);
			ContactPoint[] contacts = { new ContactPoint { point = point } };
			Tell(a, "OnCollision" + stage, new Collision { collider = b, relativeVelocity = rel, contacts = contacts });
			Tell(b, "OnCollision" + stage, new Collision { collider = a, relativeVelocity = rel, contacts = contacts });
		}

		static void Tell(Collider c, string message, object arg)
		{
			Player.SendTo(c.gameObject, message, arg);
			Rigidbody rb = c.attachedRigidbody;
			if (rb != null && rb.gameObject != c.gameObject) Player.SendTo(rb.gameObject, message, arg);
		}
	}
}
