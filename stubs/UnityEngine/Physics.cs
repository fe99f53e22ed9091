// Stand-in for the Unity engine: members the game calls only. Written from the game's calls,
// not from the engine's source. Plain physics: constant-gravity steps, moving spheres against
// world boxes (rotation ignored), raycasts; no bounce.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		public bool useGravity = true;
		public float mass = 1;
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale;
			Vector3 c = transform.position + Vector3.Scale(center, s);
			Vector3 h = Vector3.Scale(size, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z))) * 0.5f;
			min = c - h;
			max = c + h;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal Vector3 WorldCenter { get { return transform.position + Vector3.Scale(center, transform.lossyScale); } }

		internal float WorldRadius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
	}

	public class MeshCollider : Collider { }

	public class Collision
	{
		readonly Collider _collider;

		internal Collision(Collider collider) { _collider = collider; }

		public Collider collider { get { return _collider; } }
		public GameObject gameObject { get { return _collider.gameObject; } }
		public Transform transform { get { return _collider.transform; } }
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}

		public Vector3 GetPoint(float distance) { return origin + direction * distance; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;

		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public struct ClothSphereColliderPair
	{
		public SphereCollider first;
		public SphereCollider second;
	}

	public class Cloth : Component
	{
		public ClothSphereColliderPair[] sphereColliders;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly HashSet<long> _contacts = new HashSet<long>();

		static long Key(Object a, Object b) { return ((long)a.GetHashCode() << 32) ^ (uint)b.GetHashCode(); }

		internal static void Reset()
		{
			gravity = new Vector3(0, -9.81f, 0);
			_contacts.Clear();
		}

		static bool Overlaps(SphereCollider s, BoxCollider b)
		{
			Vector3 min, max;
			b.Bounds(out min, out max);
			Vector3 c = s.WorldCenter;
			Vector3 p = new Vector3(Mathf.Clamp(c.x, min.x, max.x), Mathf.Clamp(c.y, min.y, max.y), Mathf.Clamp(c.z, min.z, max.z));
			float r = s.WorldRadius;
			return (p - c).sqrMagnitude <= r * r;
		}

		/// <summary>One fixed step: p += v dt + g dt^2/2; v += g dt; then contacts.</summary>
		internal static void Step(float dt)
		{
			List<BoxCollider> boxes = new List<BoxCollider>(Engine.Live<BoxCollider>());
			foreach (Rigidbody rb in Engine.Live<Rigidbody>())
			{
				if (rb._destroyed || !rb.gameObject.Live) continue;
				SphereCollider[] spheres = rb.GetComponents<SphereCollider>();
				if (rb.isKinematic)
				{
					foreach (SphereCollider s in spheres)
					{
						foreach (BoxCollider b in boxes) _contacts.Remove(Key(s, b));
					}
					continue;
				}
				Vector3 g = rb.useGravity ? gravity : Vector3.zero;
				Transform t = rb.transform;
				t.position = t.position + rb.velocity * dt + g * (dt * dt * 0.5f);
				rb.velocity = rb.velocity + g * dt;
				foreach (SphereCollider s in spheres)
				{
					if (!s.enabled) continue;
					foreach (BoxCollider b in boxes)
					{
						// Messages go only to the rigidbody's object and no exit message is ever
						// sent, unlike Unity, which tells both objects and sends OnCollisionExit
						// and OnTriggerExit.
						if (!b.enabled || !b || !b.gameObject.Live || !rb.gameObject.Live || rb.isKinematic) continue;
						long key = Key(s, b);
						bool overlap = Overlaps(s, b);
						if (overlap && _contacts.Add(key))
						{
							if (b.isTrigger) rb.gameObject.SendMessage("OnTriggerEnter", b);
							else rb.gameObject.SendMessage("OnCollisionEnter", new Collision(b));
						}
						else if (overlap)
						{
							if (!b.isTrigger) rb.gameObject.SendMessage("OnCollisionStay", new Collision(b));
						}
						else
						{
							_contacts.Remove(key);
						}
					}
				}
			}
		}

		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			// This stub passes -1, so every layer is tested, while Unity's default mask leaves out
			// the Ignore Raycast layer.
			return Raycast(ray, out hit, maxDistance, -1);
		}

		/// <summary>The nearest box or sphere along the ray, within the layer mask.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit();
			float best = maxDistance;
			bool found = false;
			foreach (Collider c in Engine.Live<Collider>())
			{
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float d;
				if (!Intersect(ray, c, out d) || d > best) continue;
				best = d;
				found = true;
				hit.collider = c;
				hit.distance = d;
				hit.point = ray.GetPoint(d);
			}
			return found;
		}

		static bool Intersect(Ray ray, Collider c, out float d)
		{
			d = 0;
			BoxCollider box = c as BoxCollider;
			if (box != null)
			{
				Vector3 min, max;
				box.Bounds(out min, out max);
				float t0 = 0, t1 = float.MaxValue;
				float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
				float[] dir = { ray.direction.x, ray.direction.y, ray.direction.z };
				float[] lo = { min.x, min.y, min.z };
				float[] hi = { max.x, max.y, max.z };
				for (int i = 0; i < 3; i++)
				{
					if (Math.Abs(dir[i]) < 1e-8f)
					{
						if (o[i] < lo[i] || o[i] > hi[i]) return false;
						continue;
					}
					float a = (lo[i] - o[i]) / dir[i], b = (hi[i] - o[i]) / dir[i];
					if (a > b) { float tmp = a; a = b; b = tmp; }
					t0 = Math.Max(t0, a);
					t1 = Math.Min(t1, b);
					if (t0 > t1) return false;
				}
				// A ray that starts inside a box hits at distance 0 here, whereas Unity does not
				// detect a collider that holds the ray's origin.
				d = t0;
				return true;
			}
			SphereCollider s = c as SphereCollider;
			if (s != null)
			{
				Vector3 oc = ray.origin - s.WorldCenter;
				float r = s.WorldRadius;
				float b = Vector3.Dot(oc, ray.direction);
				float q = oc.sqrMagnitude - r * r;
				float disc = b * b - q;
				if (disc < 0) return false;
				float t = -b - (float)Math.Sqrt(disc);
				// From inside a sphere this stub reports the exit point as a hit, which Unity
				// would not report.
				if (t < 0) t = -b + (float)Math.Sqrt(disc);
				if (t < 0) return false;
				d = t;
				return true;
			}
			// Mesh colliders are never hit here, unlike Unity, which tests the mesh.
			return false;
		}
	}
}
