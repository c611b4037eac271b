// Stand-in for Unity's 2D physics (Collider2D, BoxCollider2D, CircleCollider2D, Rigidbody2D,
// Physics2D queries and trigger messages): axis-aligned boxes and circles scaled by their object,
// bodies moved by their velocity each fixed step, no gravity and no collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode2D { Force }

	public class Rigidbody2D : Component
	{
		public bool isKinematic;
		public Vector2 velocity;
		Vector2 force;
		/// <summary>A force in newtons on a body of mass 1, applied over the next fixed step.</summary>
		public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force) => force = force + f;
		internal void Move(float step)
		{
			velocity = velocity + force * step;
			force = Vector2.zero;
			if (!isKinematic) transform.position = transform.position + (Vector3)(velocity * step);
		}
	}

	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		public Rigidbody2D attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody2D>() is Rigidbody2D rb) return rb;
				return null;
			}
		}
		/// <summary>
		/// The offset is scaled but not rotated, and rotation is ignored throughout; in Unity,
		/// colliders turn with their object.
		/// </summary>
		internal Vector2 Center => transform.position + (Vector3)new Vector2(offset.x * transform.lossyScale.x, offset.y * transform.lossyScale.y);
		internal bool Live => Alive && enabled && gameObject.inScene && gameObject.activeInHierarchy;
		/// <summary>Half extents of the box, or the radius as both for a circle.</summary>
		internal abstract Vector2 Extent { get; }
		internal bool IsCircle => this is CircleCollider2D;

		internal bool Contains(Vector2 p) => Overlaps(p, Vector2.zero, false);
		/// <summary>Whether this shape meets a box (or, with circle set, a circle of radius extent.x) centred at c.</summary>
		internal bool Overlaps(Vector2 c, Vector2 extent, bool circle)
		{
			Vector2 d = c - Center, e = Extent;
			if (IsCircle && circle) return d.magnitude <= e.x + extent.x;
			if (!IsCircle && !circle) return Math.Abs(d.x) <= e.x + extent.x && Math.Abs(d.y) <= e.y + extent.y;
			Vector2 half = IsCircle ? extent : e;
			float radius = IsCircle ? e.x : extent.x;
			var nearest = new Vector2(Mathf.Clamp(d.x, -half.x, half.x), Mathf.Clamp(d.y, -half.y, half.y));
			return (d - nearest).magnitude <= radius;
		}
		internal bool Overlaps(Collider2D other) => Overlaps(other.Center, other.Extent, other.IsCircle);

		/// <summary>Distance along the ray to this shape, or -1 if the ray misses it within the distance.</summary>
		internal float Cast(Vector2 origin, Vector2 dir, float distance)
		{
			if (Contains(origin)) return 0;
			Vector2 c = Center, e = Extent;
			if (IsCircle)
			{
				Vector2 m = origin - c;
				float b = m.x * dir.x + m.y * dir.y, q = m.x * m.x + m.y * m.y - e.x * e.x, disc = b * b - q;
				if (disc < 0 || b > 0) return -1;
				float t = -b - (float)Math.Sqrt(disc);
				return t <= distance ? t : -1;
			}
			float near = 0, far = distance;
			for (int axis = 0; axis < 2; axis++)
			{
				float o = axis == 0 ? origin.x : origin.y, v = axis == 0 ? dir.x : dir.y;
				float lo = (axis == 0 ? c.x - e.x : c.y - e.y), hi = (axis == 0 ? c.x + e.x : c.y + e.y);
				if (v == 0) { if (o < lo || o > hi) return -1; continue; }
				float t1 = (lo - o) / v, t2 = (hi - o) / v;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far ? near : -1;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		/// <summary>
		/// The half size takes only scale, so a rotated box stays axis-aligned, unlike Unity's
		/// BoxCollider2D.
		/// </summary>
		internal override Vector2 Extent => new Vector2(Math.Abs(size.x * transform.lossyScale.x) / 2, Math.Abs(size.y * transform.lossyScale.y) / 2);
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal override Vector2 Extent
		{
			get
			{
				float r = radius * Math.Max(Math.Abs(transform.lossyScale.x), Math.Abs(transform.lossyScale.y));
				return new Vector2(r, r);
			}
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public float distance;
		public Transform transform => collider?.transform;
	}

	public static class Physics2D
	{
		static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		/// <summary>The layer collision matrix: two layers set here send each other no trigger messages.</summary>
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			if (ignore) { ignored.Add((layer1, layer2)); ignored.Add((layer2, layer1)); }
			else { ignored.Remove((layer1, layer2)); ignored.Remove((layer2, layer1)); }
		}

		static IEnumerable<Collider2D> Colliders(int mask) => Player.objects.Where(g => (mask & (1 << g.layer)) != 0)
			.SelectMany(g => g.components).OfType<Collider2D>().Where(c => c.Live);

		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = -1) =>
			Colliders(layerMask).FirstOrDefault(c => c.Overlaps(point, new Vector2(radius, radius), true));

		public static Collider2D OverlapArea(Vector2 pointA, Vector2 pointB, int layerMask = -1) =>
			Colliders(layerMask).FirstOrDefault(c => c.Overlaps((pointA + pointB) * 0.5f,
				new Vector2(Math.Abs(pointA.x - pointB.x) / 2, Math.Abs(pointA.y - pointB.y) / 2), false));

		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -1)
		{
			float length = direction.magnitude;
			Vector2 dir = length == 0 ? Vector2.zero : direction * (1 / length);
			return Colliders(layerMask)
				.Select(c => new RaycastHit2D { collider = c, distance = length == 0 ? (c.Contains(origin) ? 0 : -1) : c.Cast(origin, dir, distance) })
				.Where(h => h.distance >= 0).OrderBy(h => h.distance).ToArray();
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -1) =>
			RaycastAll(origin, direction, distance, layerMask).FirstOrDefault();

		/// <summary>One fixed step: bodies move, then trigger enter, stay and exit messages go to both objects.</summary>
		internal static void Step(float step)
		{
			foreach (Rigidbody2D rb in Player.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Rigidbody2D>().ToList())
				if (rb.Alive) rb.Move(step);
			var all = Colliders(-1).Select(c => (c, rb: c.attachedRigidbody)).ToList();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					var (a, ra) = all[i];
					var (b, rb) = all[j];
					// A pair needs a trigger and at least one body, and the two sides must not
					// share one body. Layer pairs set in IgnoreLayerCollision are skipped.
					if ((a.isTrigger || b.isTrigger) && (ra != null || rb != null) && ra != rb
						&& !ignored.Contains((a.gameObject.layer, b.gameObject.layer)) && a.Overlaps(b))
						now.Add((a, b));
				}
			foreach (var pair in now) Send(pair, touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
			// Exit goes out only while both colliders are still live, so a disabled or destroyed
			// collider gets no OnTriggerExit2D. Unity sends one by default when a collider is
			// disabled.
			foreach (var pair in touching.Where(p => !now.Contains(p) && p.Item1.Live && p.Item2.Live).ToList()) Send(pair, "OnTriggerExit2D");
			touching = now;
		}

		static void Send((Collider2D a, Collider2D b) pair, string message)
		{
			foreach (MonoBehaviour m in pair.a.gameObject.components.OfType<MonoBehaviour>().ToList())
				if (pair.a.Live && pair.b.Live) Player.Send(m, message, pair.b);
			foreach (MonoBehaviour m in pair.b.gameObject.components.OfType<MonoBehaviour>().ToList())
				if (pair.a.Live && pair.b.Live) Player.Send(m, message, pair.a);
		}
	}
}
