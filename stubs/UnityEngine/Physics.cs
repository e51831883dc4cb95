// Stand-in for Unity (UnityEngine): box colliders and the ray and point tests that touch handling uses. A box sits at its object's world position scaled by the object's world scale (axis-aligned, rotation ignored); the enabled colliders of active objects are hit, nearest first.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool enabled = true;
		internal abstract void Box(out Vector3 min, out Vector3 max);
		internal static Vector3 WorldScale(Transform t)
		{
			Vector3 s = t.lossyScale;
			return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override void Box(out Vector3 min, out Vector3 max)
		{
			Vector3 s = WorldScale(transform), c = transform.position + Vector3.Scale(center, s), h = Vector3.Scale(size, s) / 2f;
			min = c - h;
			max = c + h;
		}
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public float distance { get; internal set; }
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = RaycastAll(origin, direction, maxDistance).FirstOrDefault();
			return hitInfo.collider != null;
		}

		static IEnumerable<RaycastHit> RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
		{
			Vector3 d = direction.normalized;
			var hits = new List<RaycastHit>();
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				if (!c.enabled || !c.gameObject.activeInHierarchy || c.gameObject.layer == 2) continue;
				c.Box(out Vector3 min, out Vector3 max);
				float near = float.NegativeInfinity, far = maxDistance;
				// As in Unity, a box that holds the ray's origin is not hit.
				if (Slab(origin.x, d.x, min.x, max.x, ref near, ref far) && Slab(origin.y, d.y, min.y, max.y, ref near, ref far) && Slab(origin.z, d.z, min.z, max.z, ref near, ref far) && near >= 0f)
					hits.Add(new RaycastHit { collider = c, distance = near });
			}
			return hits.OrderBy(h => h.distance);
		}

		// Narrows [near, far] to where the ray is inside the box along one axis; false when it never is.
		internal static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
		{
			if (Math.Abs(d) < 1e-9f) return o >= min && o <= max;
			float t0 = (min - o) / d, t1 = (max - o) / d;
			if (t0 > t1) (t0, t1) = (t1, t0);
			near = Math.Max(near, t0);
			far = Math.Min(far, t1);
			return near <= far;
		}
	}

	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		internal abstract void Box(out Vector2 min, out Vector2 max);
		public bool OverlapPoint(Vector2 point)
		{
			if (!enabled || !gameObject.activeInHierarchy) return false;
			Box(out Vector2 min, out Vector2 max);
			return point.x >= min.x && point.x <= max.x && point.y >= min.y && point.y <= max.y;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);
		internal override void Box(out Vector2 min, out Vector2 max)
		{
			Vector3 s = Collider.WorldScale(transform);
			Vector2 c = (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y), h = new Vector2(size.x * s.x / 2f, size.y * s.y / 2f);
			min = c - h;
			max = c + h;
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform => collider != null ? collider.transform : null;
		public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
	}

	public static class Physics2D
	{
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => RaycastAll(origin, direction).FirstOrDefault();

		// A box that holds the origin is hit at distance 0, as in Unity. Hits by distance along the ray; at equal distance the collider nearer the camera (lower z) first.
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction)
		{
			Vector2 d = direction.sqrMagnitude > 0f ? direction / direction.magnitude : Vector2.zero;
			var hits = new List<RaycastHit2D>();
			foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
			{
				if (!c.enabled || !c.gameObject.activeInHierarchy || c.gameObject.layer == 2) continue;
				c.Box(out Vector2 min, out Vector2 max);
				float near = 0f, far = float.PositiveInfinity;
				if (Physics.Slab(origin.x, d.x, min.x, max.x, ref near, ref far) && Physics.Slab(origin.y, d.y, min.y, max.y, ref near, ref far))
					hits.Add(new RaycastHit2D { collider = c, distance = near });
			}
			return hits.OrderBy(h => h.distance).ThenBy(h => h.collider.transform.position.z).ToArray();
		}

		public static Collider2D OverlapPoint(Vector2 point) => RaycastAll(point, Vector2.zero).FirstOrDefault().collider;
	}
}
