// Stand-in for UnityEngine's physics (Unity is not available here): box, sphere and capsule colliders on layers,
// raycasts honouring position, rotation and scale, and OnCollisionEnter when a collider of an object with a
// Rigidbody starts to overlap another (tested on the 2D board plane). No forces: rigidbodies only mark movers.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		bool isEnabled = true;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }

		public Rigidbody attachedRigidbody
		{
			get {
				for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.GetComponent<Rigidbody>(); if (r != null) return r; }
				return null;
			}
		}

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			float t = Intersect(ray);
			if (t < 0f || t > distance) return false;
			hitInfo.collider = this; hitInfo.distance = t; hitInfo.point = ray.GetPoint(t);
			return true;
		}

		// The shape in local space: a segment from p0 to p1 swept by radius (a box has radius 0 and half extents).
		internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
		internal virtual Vector3 LocalExtents { get { return Vector3.one * 0.5f; } }

		public Bounds bounds
		{
			get {
				Vector3 c = LocalCenter, e = LocalExtents;
				Bounds b = new Bounds(transform.TransformPoint(c), Vector3.zero);
				// For a rotated sphere or capsule, the box around these eight corners is wider
				// than Unity's bounds, which fit the round shape itself.
				for (int i = 0; i < 8; i++)
					b.Encapsulate(transform.TransformPoint(c + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
				return b;
			}
		}

		// Distance along the world ray to the shape, or -1.
		internal virtual float Intersect(Ray ray)
		{
			Vector3 o = transform.InverseTransformPoint(ray.origin) - LocalCenter;
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - LocalCenter - o;
			Vector3 e = LocalExtents;
			// tmin starts at 0, so a ray whose origin is inside the box hits at distance 0,
			// whereas Unity's raycasts don't detect a collider that contains their origin.
			float tmin = 0f, tmax = float.MaxValue;
			for (int i = 0; i < 3; i++) {
				float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z, ei = i == 0 ? e.x : i == 1 ? e.y : e.z;
				if (Mathf.Abs(di) < 1e-9f) { if (oi < -ei || oi > ei) return -1f; continue; }
				float t1 = (-ei - oi) / di, t2 = (ei - oi) / di;
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				tmin = Mathf.Max(tmin, t1); tmax = Mathf.Min(tmax, t2);
				if (tmin > tmax) return -1f;
			}
			return tmin;
		}

		// The 2D oriented box on the board plane: center, half axes.
		internal void Box2D(out Vector2 center, out Vector2 ax, out Vector2 ay)
		{
			Vector3 c = LocalCenter, e = LocalExtents;
			Vector3 w = transform.TransformPoint(c);
			center = new Vector2(w.x, w.y);
			Vector3 px = transform.TransformPoint(c + new Vector3(e.x, 0f, 0f)) - w;
			Vector3 py = transform.TransformPoint(c + new Vector3(0f, e.y, 0f)) - w;
			ax = new Vector2(px.x, px.y);
			ay = new Vector2(py.x, py.y);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalExtents { get { return size * 0.5f; } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalExtents { get { return Vector3.one * radius; } }
		/// <summary>
		/// Tested in local space, so a non-uniform scale stretches the sphere into an ellipsoid,
		/// where Unity scales the radius by the largest scale component.
		/// </summary>
		internal override float Intersect(Ray ray) { return Physics.RoundIntersect(this, ray, Vector3.zero, radius); }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float height = 2f;
		public int direction = 1;
		Vector3 Axis { get { return direction == 0 ? Vector3.right : direction == 1 ? Vector3.up : Vector3.forward; } }
		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalExtents { get { return Vector3.one * radius + Axis * Mathf.Max(0f, height / 2f - radius); } }
		internal override float Intersect(Ray ray) { return Physics.RoundIntersect(this, ray, Axis * Mathf.Max(0f, height / 2f - radius), radius); }
	}

	public class Rigidbody : Component
	{
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Collider thisCollider, otherCollider;
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Reset() { touching.Clear(); }

		static List<Collider> Colliders()
		{
			return Engine.SceneObjects().SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled).ToList();
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float best = float.MaxValue;
			foreach (Collider c in Colliders()) {
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float t = c.Intersect(ray);
				if (t < 0f || t > distance || t >= best) continue;
				best = t;
				hitInfo.collider = c;
				hitInfo.distance = t;
				hitInfo.point = ray.GetPoint(t);
			}
			return hitInfo.collider != null;
		}
		public static bool Raycast(Ray ray, float distance, int layerMask) { RaycastHit hit; return Raycast(ray, out hit, distance, layerMask); }

		// A ray against the points within radius of a local segment (a sphere when the segment is a point).
		internal static float RoundIntersect(Collider c, Ray ray, Vector3 halfAxis, float radius)
		{
			Vector3 o = c.transform.InverseTransformPoint(ray.origin) - c.LocalCenter;
			Vector3 d = c.transform.InverseTransformPoint(ray.origin + ray.direction) - c.LocalCenter - o;
			float best = -1f;
			// A capsule is tested as 17 spheres spaced along its axis rather than as Unity's exact
			// capsule, so a ray passing between them can miss.
			for (int i = 0; i <= 16; i++) {
				Vector3 p = halfAxis * (i / 8f - 1f);
				float dd = Vector3.Dot(d, d);
				float t = Mathf.Max(0f, Vector3.Dot(p - o, d) / dd);
				float miss = (o + d * t - p).sqrMagnitude;
				if (miss > radius * radius) continue;
				float hit = Mathf.Max(0f, t - Mathf.Sqrt((radius * radius - miss) / dd));
				if (best < 0f || hit < best) best = hit;
			}
			return best;
		}

		internal static void Step()
		{
			List<Collider> all = Colliders();
			List<Rigidbody> bodies = all.Select(c => c.attachedRigidbody).ToList();
			List<Vector2[]> boxes = all.Select(Box).ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all[i], b = all[j];
					if ((object)bodies[i] == null && (object)bodies[j] == null) continue;
					if ((object)bodies[i] == (object)bodies[j]) continue;
					// Overlap here is only that of the shapes' oriented boxes in the x-y plane,
					// ignoring z and roundness, unlike Unity's 3D contact tests.
					if (!Overlap(boxes[i], boxes[j])) continue;
					now.Add((a, b));
					// Only OnCollisionEnter is ever sent, where Unity also sends OnCollisionStay
					// and OnCollisionExit.
					if (touching.Contains((a, b))) continue;
					Vector3 point = Contact(a, b);
					Notify(a, b, point);
					Notify(b, a, point);
				}
			touching = now;
		}

		static void Notify(Collider self, Collider other, Vector3 point)
		{
			if (self == null || other == null) return;
			Collision collision = new Collision { collider = other, contacts = new[] { new ContactPoint { point = point, thisCollider = self, otherCollider = other } } };
			self.gameObject.SendMessage("OnCollisionEnter", collision, SendMessageOptions.DontRequireReceiver);
		}

		static Vector2[] Box(Collider c)
		{
			Vector2 center, ax, ay;
			c.Box2D(out center, out ax, out ay);
			return new[] { center, ax, ay };
		}

		static bool Overlap(Vector2[] a, Vector2[] b)
		{
			Vector2 ca = a[0], ax = a[1], ay = a[2], cb = b[0], bx = b[1], by = b[2];
			foreach (Vector2 axis in new[] { ax, ay, bx, by }) {
				if (axis.sqrMagnitude < 1e-12f) continue;
				Vector2 n = axis.normalized;
				float ra = Mathf.Abs(Vector2.Dot(ax, n)) + Mathf.Abs(Vector2.Dot(ay, n));
				float rb = Mathf.Abs(Vector2.Dot(bx, n)) + Mathf.Abs(Vector2.Dot(by, n));
				if (Mathf.Abs(Vector2.Dot(cb - ca, n)) > ra + rb) return false;
			}
			return true;
		}

		// Where the long axes of the two shapes come closest: the crossing point of a wall and a tentacle.
		static Vector3 Contact(Collider a, Collider b)
		{
			Vector2 p1, q1, p2, q2;
			LongAxis(a, out p1, out q1);
			LongAxis(b, out p2, out q2);
			Vector2 best1 = p1, best2 = p2;
			float bestDistance = float.MaxValue;
			for (int i = 0; i <= 32; i++) {
				Vector2 s = Vector2.Lerp(p1, q1, i / 32f);
				Vector2 d = q2 - p2;
				float t = d.sqrMagnitude < 1e-12f ? 0f : Mathf.Clamp01(Vector2.Dot(s - p2, d) / d.sqrMagnitude);
				Vector2 on = p2 + d * t;
				float dist = (s - on).sqrMagnitude;
				if (dist < bestDistance) { bestDistance = dist; best1 = s; best2 = on; }
			}
			Vector2 m = (best1 + best2) * 0.5f;
			return new Vector3(m.x, m.y, a.transform.position.z);
		}

		static void LongAxis(Collider c, out Vector2 from, out Vector2 to)
		{
			Vector2 center, ax, ay;
			c.Box2D(out center, out ax, out ay);
			Vector2 axis = ax.sqrMagnitude >= ay.sqrMagnitude ? ax : ay;
			from = center - axis;
			to = center + axis;
		}
	}
}
