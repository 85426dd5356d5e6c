// Engine stand-in: physics on the game's plane (x and y; depth is ignored), with boxes for colliders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;
		public bool isTrigger;
		public bool enabled = true;
		internal float MinX { get { return transform.position.x + center.x - size.x / 2; } }
		internal float MaxX { get { return transform.position.x + center.x + size.x / 2; } }
		internal float MinY { get { return transform.position.y + center.y - size.y / 2; } }
		internal float MaxY { get { return transform.position.y + center.y + size.y / 2; } }
		internal bool Overlaps(Collider o) { return MinX < o.MaxX && o.MinX < MaxX && MinY < o.MaxY && o.MinY < MaxY; }
		internal bool Live { get { return enabled && gameObject.activeInHierarchy; } }
	}

	public class CharacterController : Collider
	{
		public bool isGrounded { get; private set; }

		/// <summary>Moves by motion; coming down onto the top of a solid box, it rests there and is grounded.</summary>
		public void Move(Vector3 motion)
		{
			Vector3 p = transform.position;
			float oldBottom = MinY;
			float newBottom = oldBottom + motion.y;
			float minX = MinX + motion.x, maxX = MaxX + motion.x;
			isGrounded = false;
			float ground = float.NegativeInfinity;
			// Only downward motion meets boxes here, so sideways and upward moves pass through
			// solids. Unity's controller is stopped by solids in every direction.
			if (motion.y <= 0)
				foreach (Collider c in Physics.Solids(this))
					if (c.MinX < maxX && minX < c.MaxX && c.MaxY <= oldBottom + 0.01f && c.MaxY >= newBottom - 0.01f && c.MaxY > ground)
						ground = c.MaxY;
			if (!float.IsNegativeInfinity(ground)) { motion.y = ground - oldBottom; isGrounded = true; }
			transform.position = p + motion;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		static bool[,] ignored = new bool[32, 32];
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			ignored[layer1, layer2] = ignore;
			ignored[layer2, layer1] = ignore;
		}

		internal static void Reset() { ignored = new bool[32, 32]; touching.Clear(); }

		static List<Collider> Colliders() { return Host.Components<Collider>().Where(c => c.enabled).ToList(); }

		/// <summary>Colliders of one hierarchy (the player and its own triggers) don't touch each other.</summary>
		static bool Pair(Collider a, Collider b)
		{
			return a.transform.root != b.transform.root && !ignored[a.gameObject.layer, b.gameObject.layer];
		}

		internal static IEnumerable<Collider> Solids(Collider mover) { return Colliders().Where(c => !c.isTrigger && Pair(mover, c)); }

		/// <summary>The nearest box along the ray, leaving out triggers and boxes the ray starts in.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = maxDistance;
			// Triggers are skipped and layers are not checked. Unity's Raycast hits triggers by
			// default.
			foreach (Collider c in Colliders().Where(c => !c.isTrigger))
			{
				if (origin.x > c.MinX && origin.x < c.MaxX && origin.y > c.MinY && origin.y < c.MaxY) continue;
				float tMin = 0, tMax = best;
				Vector3 normal = Vector3.zero;
				if (!Slab(origin.x, d.x, c.MinX, c.MaxX, ref tMin, ref tMax, ref normal, new Vector3(1, 0, 0))) continue;
				if (!Slab(origin.y, d.y, c.MinY, c.MaxY, ref tMin, ref tMax, ref normal, Vector3.up)) continue;
				best = tMin;
				hit = new RaycastHit { collider = c, distance = tMin, point = origin + d * tMin, normal = normal };
			}
			return hit.collider != null;
		}

		static bool Slab(float o, float d, float min, float max, ref float tMin, ref float tMax, ref Vector3 normal, Vector3 axis)
		{
			if (Math.Abs(d) < 1e-6f) return o >= min && o <= max;
			float t1 = (min - o) / d, t2 = (max - o) / d;
			Vector3 n = d > 0 ? -axis : axis;
			if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
			if (t1 > tMin) { tMin = t1; normal = n; }
			tMax = Math.Min(tMax, t2);
			return tMin <= tMax;
		}

		/// <summary>Sends OnTriggerEnter to both objects when two colliders begin to overlap and one is a trigger.</summary>
		internal static void Triggers()
		{
			// Unlike Unity, neither collider needs a Rigidbody, and OnTriggerStay and
			// OnTriggerExit are never sent.
			List<Collider> all = Colliders().OrderBy(c => c.MinX).ToList();
			var now = new HashSet<(Collider, Collider)>();
			var entered = new List<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count && all[j].MinX < all[i].MaxX; j++)
				{
					Collider a = all[i], b = all[j];
					if (!(a.isTrigger || b.isTrigger) || !Pair(a, b) || !a.Overlaps(b)) continue;
					var key = a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a);
					now.Add(key);
					if (!touching.Contains(key)) entered.Add(key);
				}
			touching = now;
			foreach (var (a, b) in entered)
			{
				if (a.Live && b.Live) a.gameObject.SendMessage("OnTriggerEnter", b);
				if (a.Live && b.Live) b.gameObject.SendMessage("OnTriggerEnter", a);
			}
		}
	}
}
