// Stand-in for Unity's physics, as axis-aligned boxes: colliders, CharacterController.Move, the
// probes OverlapSphere and Raycast, and trigger messages (see ../../../shared/STANDIN.md).
// Character controllers pass through each other; other solid colliders stop them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Flags]
	public enum CollisionFlags
	{
		None = 0,
		Sides = 1,
		Above = 2,
		Below = 4,
		CollidedSides = 1,
		CollidedAbove = 2,
		CollidedBelow = 4,
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform => collider.transform;
	}

	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		protected abstract Vector3 LocalCenter { get; }
		protected abstract Vector3 LocalExtents { get; }

		/// <summary>Centre turned and scaled with the object; extents scaled only.</summary>
		internal void GetBounds(out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale;
			Vector3 c = transform.position + transform.rotation * Vector3.Scale(LocalCenter, s);
			Vector3 e = Vector3.Scale(LocalExtents, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
			min = c - e;
			max = c + e;
		}

		internal bool Live => enabled && !destroyed && gameObject.InWorld && gameObject.activeInHierarchy;

		public Vector3 ClosestPointOnBounds(Vector3 position)
		{
			GetBounds(out Vector3 min, out Vector3 max);
			return new Vector3(Math.Clamp(position.x, min.x, max.x), Math.Clamp(position.y, min.y, max.y), Math.Clamp(position.z, min.z, max.z));
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		protected override Vector3 LocalCenter => center;
		protected override Vector3 LocalExtents => size / 2f;
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		protected override Vector3 LocalCenter => center;
		protected override Vector3 LocalExtents => new Vector3(radius, radius, radius);
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		protected override Vector3 LocalCenter => center;
		protected override Vector3 LocalExtents => new Vector3(radius, Math.Max(height / 2f, radius), radius);
	}

	public class CharacterController : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		public CollisionFlags collisionFlags;
		public Vector3 velocity;
		protected override Vector3 LocalCenter => center;
		protected override Vector3 LocalExtents => new Vector3(radius, Math.Max(height / 2f, radius), radius);

		public bool isGrounded => (collisionFlags & CollisionFlags.Below) != 0;

		/// <summary>Moves axis by axis; a solid collider in the way stops that axis at its face.</summary>
		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 start = transform.position;
			collisionFlags = CollisionFlags.None;
			for (int axis = 0; axis < 3; axis++)
			{
				float d = motion[axis];
				if (d == 0) continue;
				GetBounds(out Vector3 min, out Vector3 max);
				bool hit = false;
				foreach (Collider other in Physics.Live())
				{
					if (other.isTrigger || other is CharacterController || other.gameObject == gameObject) continue;
					other.GetBounds(out Vector3 omin, out Vector3 omax);
					if (!Physics.Overlap(min, max, omin, omax, axis)) continue;
					if (d > 0 && omin[axis] >= max[axis] - Physics.Epsilon && omin[axis] - max[axis] < d)
					{
						d = Math.Max(0, omin[axis] - max[axis]);
						hit = true;
					}
					else if (d < 0 && omax[axis] <= min[axis] + Physics.Epsilon && omax[axis] - min[axis] > d)
					{
						d = Math.Min(0, omax[axis] - min[axis]);
						hit = true;
					}
				}
				if (hit) collisionFlags |= axis == 1 ? (motion.y < 0 ? CollisionFlags.Below : CollisionFlags.Above) : CollisionFlags.Sides;
				Vector3 p = transform.position;
				p[axis] += d;
				transform.position = p;
			}
			velocity = Time.deltaTime > 0 ? (transform.position - start) / Time.deltaTime : Vector3.zero;
			return collisionFlags;
		}
	}

	public static class Physics
	{
		internal const float Epsilon = 1e-4f;
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Reset() => touching.Clear();

		internal static List<Collider> Live() => Engine.colliders.FindAll(c => c.Live);

		/// <summary>True when the boxes overlap on every axis but the one left out (-1: none).</summary>
		internal static bool Overlap(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax, int skipAxis)
		{
			for (int a = 0; a < 3; a++)
			{
				if (a == skipAxis) continue;
				if (amin[a] >= bmax[a] - Epsilon || amax[a] <= bmin[a] + Epsilon) return false;
			}
			return true;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius) => OverlapSphere(position, radius, -1);

		/// <summary>Colliders, triggers too, whose bounds touch the sphere and whose layer is in the mask.</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			var found = new List<Collider>();
			foreach (Collider c in Live())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Vector3 closest = c.ClosestPointOnBounds(position);
				if ((closest - position).magnitude <= radius) found.Add(c);
			}
			return found.ToArray();
		}

		/// <summary>
		/// True where the ray meets the bounds of a solid collider in the mask within the distance. Boxes
		/// rest flush here, where Unity keeps a skin width between them, so a ray along a box's top face
		/// or touching only its edge misses it, and one along its bottom face meets it.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default;
			Vector3 dir = direction.normalized;
			float best = float.MaxValue;
			foreach (Collider c in Live())
			{
				if (c.isTrigger || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				c.GetBounds(out Vector3 min, out Vector3 max);
				float near = 0, far = maxDistance;
				bool miss = false;
				for (int a = 0; a < 3 && !miss; a++)
				{
					if (Math.Abs(dir[a]) < 1e-8f)
					{
						miss = origin[a] < min[a] - Epsilon || origin[a] >= max[a] - Epsilon;
						continue;
					}
					float t1 = (min[a] - origin[a]) / dir[a], t2 = (max[a] - origin[a]) / dir[a];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
					miss = near >= far - Epsilon;
				}
				if (!miss && near < best)
				{
					best = near;
					hitInfo = new RaycastHit { collider = c, distance = near, point = origin + dir * near };
				}
			}
			return hitInfo.collider != null;
		}

		/// <summary>
		/// After the frame's moves: OnTriggerEnter to both sides of each pair, one a trigger, that begins
		/// to overlap, and OnTriggerExit when such a pair stops overlapping.
		/// </summary>
		internal static void UpdateTriggers()
		{
			Engine.colliders.RemoveAll(c => c.destroyed);
			List<Collider> live = Live();
			var now = new HashSet<(Collider, Collider)>();
			var bounds = new Dictionary<Collider, (Vector3, Vector3)>();
			foreach (Collider c in live)
			{
				c.GetBounds(out Vector3 min, out Vector3 max);
				bounds[c] = (min, max);
			}
			foreach (Collider t in live)
			{
				if (!t.isTrigger) continue;
				var (tmin, tmax) = bounds[t];
				foreach (Collider o in live)
				{
					if (o == t || o.gameObject == t.gameObject) continue;
					if (o.isTrigger && o.GetHashCode() < t.GetHashCode()) continue;
					var (omin, omax) = bounds[o];
					if (Overlap(tmin, tmax, omin, omax, -1)) now.Add((t, o));
				}
			}
			foreach (var pair in now)
			{
				if (touching.Contains(pair)) continue;
				Send(pair.Item1, pair.Item2, "OnTriggerEnter");
				Send(pair.Item2, pair.Item1, "OnTriggerEnter");
			}
			foreach (var pair in touching)
			{
				if (now.Contains(pair) || !pair.Item1.Live || !pair.Item2.Live) continue;
				Send(pair.Item1, pair.Item2, "OnTriggerExit");
				Send(pair.Item2, pair.Item1, "OnTriggerExit");
			}
			touching.Clear();
			touching.UnionWith(now);
		}

		static void Send(Collider to, Collider other, string message)
		{
			if (to.Live && other.Live) to.gameObject.SendMessage(message, other);
		}
	}
}
