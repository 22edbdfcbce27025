// Stand-in for Unity's physics: only what the scripts need. Colliders are boxes of their bounds;
// after each fixed step, objects whose bounds meet get OnTriggerEnter / OnCollisionEnter (and the
// Exit messages when they part); Physics.Raycast tests a ray against those bounds. A rigidbody moves
// by its velocity; nothing else is simulated.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse = 1, VelocityChange = 2 }

	public struct Bounds
	{
		public Vector3 center, extents;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
		public Vector3 size { get { return extents * 2f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
		public bool Intersects(Bounds b)
		{
			return min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
		}
		public bool Contains(Vector3 p) { return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float d) { return origin + direction * d; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point, normal;
		public float distance;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider != null ? collider.GetComponent<Rigidbody>() : null; } }
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		/// <summary>
		/// Unlike Unity, rotation is ignored and a sphere's radius plays no part: the box is center
		/// moved into world space and size scaled by lossyScale.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(transform.lossyScale, size)); } }
		public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
	}

	public class BoxCollider : Collider { }
	public class SphereCollider : Collider { public float radius = 0.5f; }
	public class MeshCollider : Collider { }

	public class Collision
	{
		public Collider collider;
		public Vector3 relativeVelocity;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.GetComponent<Rigidbody>(); } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1f, drag, angularDrag = 0.05f;
		public bool useGravity = true, isKinematic, freezeRotation;
		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (mode == ForceMode.Force) velocity += force / mass * Time.fixedDeltaTime;
			else if (mode == ForceMode.Acceleration) velocity += force * Time.fixedDeltaTime;
			else if (mode == ForceMode.Impulse) velocity += force / mass;
			else velocity += force;
		}
		public void AddRelativeForce(Vector3 force) { AddForce(transform.TransformDirection(force)); }
		/// <summary>
		/// The object moves at once here; Unity moves the rigidbody during the next physics step.
		/// </summary>
		public void MovePosition(Vector3 p) { transform.position = p; }
		public void Sleep() { velocity = Vector3.zero; angularVelocity = Vector3.zero; }
		public void WakeUp() { }
	}

	public static class Physics
	{
		static readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		internal static List<Collider> Colliders()
		{
			List<Collider> all = new List<Collider>();
			foreach (GameObject go in EngineLoop.AllObjects())
				if (go.activeInHierarchy) foreach (Component c in go.GetComponents(typeof(Collider))) if (((Collider)c).enabled) all.Add((Collider)c);
			return all;
		}

		// Moves rigidbodies by their velocity, then sends the enter and exit messages.
		internal static void Step()
		{
			foreach (GameObject go in EngineLoop.AllObjects())
			{
				Rigidbody rb = go.activeInHierarchy ? go.GetComponent<Rigidbody>() : null;
				if (rb != null && !rb.isKinematic) go.transform.position += rb.velocity * Time.fixedDeltaTime;
			}
			List<Collider> all = Colliders();
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (a.gameObject == b.gameObject || a.transform.IsChildOf(b.transform) || b.transform.IsChildOf(a.transform)) continue;
					if (a.attachedRigidbody == null && b.attachedRigidbody == null) continue;
					if (a.bounds.Intersects(b.bounds)) now.Add(new KeyValuePair<Collider, Collider>(a, b));
				}
			foreach (KeyValuePair<Collider, Collider> p in now) if (!touching.Contains(p)) Contact(p.Key, p.Value, "Enter");
			foreach (KeyValuePair<Collider, Collider> p in touching) if (!now.Contains(p) && p.Key && p.Value) Contact(p.Key, p.Value, "Exit");
			touching.Clear();
			touching.UnionWith(now);
		}

		static void Contact(Collider a, Collider b, string phase)
		{
			if (a.isTrigger || b.isTrigger)
			{
				a.gameObject.SendMessage("OnTrigger" + phase, b, SendMessageOptions.DontRequireReceiver);
				if (b) b.gameObject.SendMessage("OnTrigger" + phase, a, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				// relativeVelocity stays zero in this stub, while Unity fills it with the speed of
				// the impact.
				a.gameObject.SendMessage("OnCollision" + phase, new Collision { collider = b }, SendMessageOptions.DontRequireReceiver);
				if (b && a) b.gameObject.SendMessage("OnCollision" + phase, new Collision { collider = a }, SendMessageOptions.DontRequireReceiver);
			}
		}

		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Raycast(ray.origin, ray.direction, out hit, distance); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { RaycastHit h; return Raycast(origin, direction, out h, distance); }
		public static bool Raycast(Vector3 origin, Vector3 direction) { RaycastHit h; return Raycast(origin, direction, out h, float.PositiveInfinity); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) { return Raycast(origin, direction, out hit, float.PositiveInfinity); }
		// The nearest collider whose bounds the ray enters (slab test).
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = distance;
			bool found = false;
			foreach (Collider c in Colliders())
			{
				Bounds b = c.bounds;
				// With tmin starting at 0, a ray that starts inside a box hits it at distance 0;
				// Unity's raycast ignores colliders that contain the origin.
				float tmin = 0f, tmax = best;
				bool miss = false;
				for (int k = 0; k < 3 && !miss; k++)
				{
					if (System.Math.Abs(d[k]) < 1e-8f) { if (origin[k] < b.min[k] || origin[k] > b.max[k]) miss = true; continue; }
					float t1 = (b.min[k] - origin[k]) / d[k], t2 = (b.max[k] - origin[k]) / d[k];
					if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
					tmin = System.Math.Max(tmin, t1); tmax = System.Math.Min(tmax, t2);
					if (tmin > tmax) miss = true;
				}
				if (miss) continue;
				best = tmin; found = true;
				// The normal is the reversed ray direction, not the surface normal Unity reports.
				hit = new RaycastHit { collider = c, distance = tmin, point = origin + d * tmin, normal = -d };
			}
			return found;
		}
	}
}
