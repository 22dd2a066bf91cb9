// Stand-in for the UnityEngine physics module (not the engine): rigidbody integration, ground rest, contacts, collider bounds, raycasts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Rigidbody : Component
	{
		internal Vector3 impulse;
		internal readonly HashSet<Collider> contacts = new HashSet<Collider>();
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public bool useGravity { get; set; } = true;
		public float drag { get; set; }
		public float mass { get; set; } = 1f;

		/// <summary>Impulses reach the velocity at the next physics step; other modes are treated alike.</summary>
		public void AddForce(Vector3 force, ForceMode mode) { impulse += force / mass; }
	}

	public class Collider : Component
	{
		bool en = true;
		public bool enabled { get => en; set => en = value; }
		/// <summary>Triggers take no contacts (a goal net, for example).</summary>
		public bool isTrigger { get; set; }
		internal bool Live => en && !destroyed && go.activeInHierarchy;
		public Bounds bounds => Live ? WorldBounds() : new Bounds(Vector3.zero, Vector3.zero);
		internal virtual Bounds WorldBounds() => new Bounds(transform.position, Vector3.zero);
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		internal override Bounds WorldBounds()
		{
			Vector3 lo = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), hi = -lo;
			for (int i = 0; i < 8; i++)
			{
				Vector3 c = center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
				Vector3 w = transform.TransformPoint(c);
				lo = new Vector3(Math.Min(lo.x, w.x), Math.Min(lo.y, w.y), Math.Min(lo.z, w.z));
				hi = new Vector3(Math.Max(hi.x, w.x), Math.Max(hi.y, w.y), Math.Max(hi.z, w.z));
			}
			return new Bounds((lo + hi) * 0.5f, hi - lo);
		}
	}

	public sealed class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		internal float WorldRadius
		{
			get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
		}
		internal override Bounds WorldBounds()
		{
			float r = WorldRadius;
			return new Bounds(transform.TransformPoint(center), new Vector3(r, r, r) * 2f);
		}
	}

	public class Collision
	{
		internal Collision(Collider other) { collider = other; }
		public Collider collider { get; }
		public GameObject gameObject => collider.gameObject;
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
	}

	public class Physics
	{
		/// <summary>
		/// Unlike Unity, which tests each collider's real shape and misses colliders that contain
		/// the ray's origin, this stub tests each live collider's world axis-aligned box, triggers
		/// included, and a ray starting inside a box hits it at distance 0.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = default;
			float best = float.MaxValue;
			foreach (Component c in EngineHost.all)
				if (c is Collider col && col.Live && Slab(ray, col.WorldBounds(), out float t) && t < best) { best = t; hitInfo.collider = col; }
			return hitInfo.collider is not null;
		}

		static bool Slab(Ray r, Bounds b, out float t)
		{
			float lo = 0f, hi = float.MaxValue;
			float[] o = { r.origin.x, r.origin.y, r.origin.z }, d = { r.direction.x, r.direction.y, r.direction.z };
			float[] mn = { b.min.x, b.min.y, b.min.z }, mx = { b.max.x, b.max.y, b.max.z };
			t = 0f;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f) { if (o[i] < mn[i] || o[i] > mx[i]) return false; continue; }
				float t1 = (mn[i] - o[i]) / d[i], t2 = (mx[i] - o[i]) / d[i];
				lo = Math.Max(lo, Math.Min(t1, t2));
				hi = Math.Min(hi, Math.Max(t1, t2));
				if (lo > hi) return false;
			}
			t = lo;
			return true;
		}

		// One fixed step: impulses, gravity, drag, motion, ground rest and new contacts.
		internal static void Step(float dt)
		{
			var colliders = new List<Collider>();
			var bodies = new List<Rigidbody>();
			Collider ground = null;
			foreach (Component c in EngineHost.all)
			{
				if (c is Rigidbody rb && !rb.destroyed && rb.go.activeInHierarchy) bodies.Add(rb);
				else if (c is Collider col && col.Live && !col.isTrigger)
				{
					// Unlike Unity, a collider on an object named "Ground_Collision" acts as an
					// endless floor at the top of its box, and with none the floor sits at y = 0.
					if (ground is null && col.go.name == "Ground_Collision") ground = col;
					else colliders.Add(col);
				}
			}
			float groundY = ground is null ? 0f : ground.WorldBounds().max.y;
			foreach (Rigidbody rb in bodies)
			{
				Transform t = rb.transform;
				SphereCollider own = rb.go.Get(typeof(SphereCollider)) as SphereCollider;
				float r = own is null ? 0f : own.WorldRadius;
				Vector3 v = rb.velocity + rb.impulse;
				rb.impulse = Vector3.zero;
				if (rb.useGravity) v += new Vector3(0f, -9.81f, 0f) * dt;
				v *= Math.Max(0f, 1f - rb.drag * dt);
				Vector3 p0 = t.position, p = p0 + v * dt;
				bool wasOnGround = rb.contacts.Contains(ground);
				if (p.y - r < groundY) { p.y = groundY + r; if (v.y < 0) v.y = 0; }
				var touching = Overlaps(rb, p, r, colliders);
				var entered = new List<Collider>();
				foreach (Collider c in touching) if (!rb.contacts.Contains(c)) entered.Add(c);
				// Unity resolves contacts with bounce and friction; this stub instead puts the
				// body back where it was and stops it when it touches anything new.
				if (entered.Count > 0) { p = p0; v = Vector3.zero; touching = Overlaps(rb, p, r, colliders); }
				bool onGround = ground is not null && p.y - r <= groundY + 1e-4f;
				if (onGround) touching.Add(ground);
				t.position = p;
				rb.velocity = v;
				rb.contacts.Clear();
				rb.contacts.UnionWith(touching);
				if (onGround && !wasOnGround) entered.Insert(0, ground);
				// Unity also sends OnCollisionEnter to the other object, and sends Stay and Exit;
				// this stub sends only Enter, and only to the body's own scripts.
				foreach (Collider c in entered)
					foreach (Component k in rb.go.components.ToArray())
						if (k is MonoBehaviour m) EngineHost.Send(m, "OnCollisionEnter", new Collision(c));
			}
		}

		static HashSet<Collider> Overlaps(Rigidbody rb, Vector3 p, float r, List<Collider> colliders)
		{
			var set = new HashSet<Collider>();
			foreach (Collider c in colliders)
			{
				if (IsPartOf(c.transform, rb.transform)) continue;
				Bounds b = c.WorldBounds();
				Vector3 lo = b.min, hi = b.max;
				float dx = Math.Max(lo.x - p.x, Math.Max(0, p.x - hi.x)), dy = Math.Max(lo.y - p.y, Math.Max(0, p.y - hi.y)), dz = Math.Max(lo.z - p.z, Math.Max(0, p.z - hi.z));
				if (dx * dx + dy * dy + dz * dz < r * r || (r == 0 && b.Contains(p))) set.Add(c);
			}
			return set;
		}

		static bool IsPartOf(Transform t, Transform root)
		{
			for (; t is not null; t = t.par) if (t == root) return true;
			return false;
		}
	}
}
