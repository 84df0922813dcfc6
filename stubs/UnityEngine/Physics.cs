// Engine stand-in: colliders as boxes, bodies that move by their velocity, triggers and casts.
// A plain stand-in of the engine's physics, not a physics engine: nothing collides.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		[SerializeField] bool enabled_ = true;
		public bool isTrigger;
		public bool enabled { get { return enabled_; } set { enabled_ = value; } }
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

		internal virtual void LocalBox(out Vector3 center, out Vector3 half) { center = Vector3.zero; half = Vector3.zero; }

		// the world box: centre, rotation and half size
		internal void WorldBox(out Vector3 center, out Quaternion rotation, out Vector3 half)
		{
			Vector3 c, h, s = transform.lossyScale;
			LocalBox(out c, out h);
			center = transform.TransformPoint(c);
			rotation = transform.rotation;
			half = new Vector3(Math.Abs(h.x * s.x), Math.Abs(h.y * s.y), Math.Abs(h.z * s.z));
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override void LocalBox(out Vector3 c, out Vector3 half) { c = center; half = size * 0.5f; }
	}

	// upright, its box is the one around it
	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		/// <summary>
		/// A capsule here is only the upright box around it, so casts and trigger overlaps meet
		/// that box's corners, unlike Unity, whose capsule collider has rounded ends and leaves
		/// those corners empty.
		/// </summary>
		internal override void LocalBox(out Vector3 c, out Vector3 half) { c = center; half = new Vector3(radius, Math.Max(height * 0.5f, radius), radius); }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		// radians per second
		public Vector3 angularVelocity;
		public bool isKinematic;
		public bool useGravity = true;
	}

	public static class Physics
	{
		static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			RaycastHit[] hits = Cast(ray.origin, ray.direction, 0f, maxDistance, false);
			Array.Sort(hits, (a, b) => a.distance.CompareTo(b.distance));
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}

		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance)
		{
			return Cast(ray.origin, ray.direction, 0f, maxDistance, false);
		}

		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance)
		{
			return Cast(origin, direction.normalized, radius, maxDistance, true);
		}

		public static RaycastHit[] SphereCastAll(Ray ray, float radius)
		{
			return Cast(ray.origin, ray.direction, radius, float.PositiveInfinity, true);
		}

		static float Axis(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }

		// the point of a box of that half size, centred at zero, nearest to p
		static Vector3 Nearest(Vector3 p, Vector3 half) { return new Vector3(Math.Clamp(p.x, -half.x, half.x), Math.Clamp(p.y, -half.y, half.y), Math.Clamp(p.z, -half.z, half.z)); }

		static bool Live(Collider c) { return !c.destroyed && c.enabled && c.gameObject.activeInHierarchy; }

		static List<Collider> LiveColliders()
		{
			var found = new List<Collider>();
			foreach (var comp in Engine.components)
				if (comp is Collider && Live((Collider)comp))
					found.Add((Collider)comp);
			return found;
		}

		// A ray misses a box it starts inside; a sphere reports the boxes it overlaps at the start, at distance 0.
		// A cast with no direction hits nothing.
		static RaycastHit[] Cast(Vector3 origin, Vector3 dir, float radius, float maxDistance, bool sphere)
		{
			var hits = new List<RaycastHit>();
			if (dir == Vector3.zero)
				return hits.ToArray();
			foreach (var col in LiveColliders())
			{
				Vector3 center, half;
				Quaternion rot;
				col.WorldBox(out center, out rot, out half);
				Quaternion inv = Quaternion.Inverse(rot);
				Vector3 o = inv * (origin - center), d = inv * dir;
				Vector3 near = Nearest(o, half);
				bool inside = (o - near).sqrMagnitude <= radius * radius;
				if (inside && sphere)
				{
					hits.Add(new RaycastHit { collider = col, point = center + rot * near, distance = 0f });
					continue;
				}
				if (inside)
					continue;
				float tMin = 0f, tMax = maxDistance;
				for (int i = 0; i < 3 && tMin <= tMax; i++)
				{
					float oi = Axis(o, i), di = Axis(d, i), e = Axis(half, i) + radius;
					if (Math.Abs(di) < 1e-8f)
					{
						if (Math.Abs(oi) > e)
							tMin = float.PositiveInfinity;
						continue;
					}
					float t1 = (-e - oi) / di, t2 = (e - oi) / di;
					tMin = Math.Max(tMin, Math.Min(t1, t2));
					tMax = Math.Min(tMax, Math.Max(t1, t2));
				}
				// where the sphere, moved on by tMin, touches the box
				if (tMin <= tMax)
					hits.Add(new RaycastHit { collider = col, point = center + rot * Nearest(o + d * tMin, half), distance = tMin });
			}
			return hits.ToArray();
		}

		internal static void Reset() { touching.Clear(); }

		// whether a step from one point to the other enters a static solid box
		internal static bool Blocks(Vector3 from, Vector3 to)
		{
			foreach (var col in LiveColliders())
				if (col.gameObject.isStatic && !col.isTrigger && Inside(col, to) && !Inside(col, from))
					return true;
			return false;
		}

		static bool Inside(Collider col, Vector3 point)
		{
			Vector3 center, half;
			Quaternion rot;
			col.WorldBox(out center, out rot, out half);
			Vector3 p = Quaternion.Inverse(rot) * (point - center);
			return Math.Abs(p.x) <= half.x && Math.Abs(p.y) <= half.y + 1e-4f && Math.Abs(p.z) <= half.z;
		}

		internal static void Step(float dt)
		{
			foreach (var comp in Engine.components.ToArray())
			{
				Rigidbody rb = comp as Rigidbody;
				if (rb == null || rb.isKinematic || rb.destroyed || !rb.gameObject.activeInHierarchy)
					continue;
				if (rb.useGravity)
					rb.velocity += gravity * dt;
				rb.transform.position += rb.velocity * dt;
				float w = rb.angularVelocity.magnitude;
				if (w > 0f)
					rb.transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, rb.angularVelocity) * rb.transform.rotation;
			}

			var cols = LiveColliders();
			var mins = new List<Vector3>();
			var maxs = new List<Vector3>();
			var bodies = new List<Rigidbody>();
			foreach (var col in cols)
			{
				bodies.Add(col.attachedRigidbody);
				Vector3 c, h;
				Quaternion r;
				col.WorldBox(out c, out r, out h);
				Vector3 ax = r * new Vector3(h.x, 0, 0), ay = r * new Vector3(0, h.y, 0), az = r * new Vector3(0, 0, h.z);
				Vector3 ext = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
				mins.Add(c - ext);
				maxs.Add(c + ext);
			}

			var now = new HashSet<(Collider, Collider)>();
			var entered = new List<(Collider, Collider)>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider a = cols[i], b = cols[j];
					if (!a.isTrigger && !b.isTrigger)
						continue;
					Rigidbody ra = bodies[i], rb = bodies[j];
					if (ra == null && rb == null || ra == rb)
						continue;
					// Trigger overlap is judged on world-axis boxes around each collider, so
					// rotated boxes and capsules touch sooner than in Unity, which tests the
					// shapes themselves.
					if (mins[i].x > maxs[j].x || mins[j].x > maxs[i].x || mins[i].y > maxs[j].y || mins[j].y > maxs[i].y || mins[i].z > maxs[j].z || mins[j].z > maxs[i].z)
						continue;
					var pair = (a, b);
					now.Add(pair);
					if (!touching.Contains(pair))
						entered.Add(pair);
				}
			touching = now;
			// Only OnTriggerEnter is ever sent from this stub; Unity also sends OnTriggerStay
			// while the pair keeps touching and OnTriggerExit when it parts.
			foreach (var pair in entered)
			{
				Enter(pair.Item1, pair.Item2);
				Enter(pair.Item2, pair.Item1);
			}
		}

		// to the collider's object and to the object of the body it belongs to, while one side is still a trigger
		static void Enter(Collider self, Collider other)
		{
			if (!Live(self) || !Live(other) || !self.isTrigger && !other.isTrigger)
				return;
			self.gameObject.SendMessage("OnTriggerEnter", other);
			Rigidbody body = self.attachedRigidbody;
			if (body != null && body.gameObject != self.gameObject)
				body.gameObject.SendMessage("OnTriggerEnter", other);
		}
	}
}
