// Stand-in for the Unity engine's physics, plain: rigid bodies integrate velocity and forces,
// colliders are spheres and axis-aligned boxes at their object's world position (rotation and
// scale ignored), overlaps raise the trigger and collision messages, and a solid sphere body is
// pushed out of solid boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		public float mass = 1;
		internal Vector3 acceleration;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (mode == ForceMode.Force) acceleration += force / mass;
			else if (mode == ForceMode.Acceleration) acceleration += force;
			else if (mode == ForceMode.Impulse) velocity += force / mass;
			else velocity += force;
		}
	}

	public class ConstantForce : Behaviour
	{
		public Vector3 force;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	/// <summary>
	/// Carries only the other object, unlike Unity's Collision, which also gives contact points,
	/// relative velocity and the other collider and rigid body.
	/// </summary>
	public class Collision
	{
		public GameObject gameObject { get; internal set; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform => collider.transform;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		const float Skin = 0.001f;
		/// <summary>Overlapping pairs of the last step, and whether each is a trigger pair.</summary>
		internal static readonly Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool>();

		static Rigidbody Body(Component c) =>
			c.gameObject.GetComponent<Rigidbody>() ?? (c.transform.parent == null ? null : Body(c.transform.parent));

		internal static void Step(float dt)
		{
			List<GameObject> objects = Host.Objects();
			foreach (Rigidbody rb in objects.SelectMany(o => o.components.OfType<Rigidbody>()))
			{
				Vector3 a = rb.acceleration + (rb.useGravity ? gravity : Vector3.zero);
				ConstantForce cf = rb.gameObject.GetComponent<ConstantForce>();
				if (cf != null && cf.enabled) a += cf.force / rb.mass;
				rb.velocity += a * dt;
				rb.acceleration = Vector3.zero;
				rb.transform.position += rb.velocity * dt;
			}

			List<Collider> cols = objects.SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled).ToList();
			List<Rigidbody> bodies = cols.Select(Body).ToList();
			var now = new Dictionary<(Collider, Collider), bool>();
			for (int i = 0; i < cols.Count; i++)
			{
				if (bodies[i] == null) continue;
				for (int j = 0; j < cols.Count; j++)
				{
					if (bodies[j] == bodies[i] || (bodies[j] != null && j < i)) continue;
					Collider a = cols[i], b = cols[j];
					if (!Overlap(a, b)) continue;
					bool started = !contacts.TryGetValue((a, b), out bool trigger);
					if (started) trigger = a.isTrigger || b.isTrigger;
					now[(a, b)] = trigger;
					// Only a sphere against a box is separated here; two solid spheres or two
					// solid boxes go on overlapping, unlike Unity, which resolves every solid
					// pair.
					if (!a.isTrigger && !b.isTrigger)
					{
						if (a is SphereCollider s && b is BoxCollider box) PushOut(s, box, bodies[i]);
						else if (b is SphereCollider s2 && a is BoxCollider box2 && bodies[j] != null) PushOut(s2, box2, bodies[j]);
					}
					if (!started) continue;
					if (trigger)
					{
						Host.Message(a.gameObject, "OnTriggerEnter", b);
						Host.Message(b.gameObject, "OnTriggerEnter", a);
					}
					else
					{
						Host.Message(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
						Host.Message(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
					}
				}
			}
			// Only trigger pairs get an exit message; this stub sends no OnCollisionExit and no
			// Stay messages, both of which Unity sends.
			foreach (var pair in contacts.Where(p => p.Value && !now.ContainsKey(p.Key)).ToList())
			{
				(Collider a, Collider b) = pair.Key;
				if (!cols.Contains(a) || !cols.Contains(b)) continue;
				Host.Message(a.gameObject, "OnTriggerExit", b);
				Host.Message(b.gameObject, "OnTriggerExit", a);
			}
			contacts.Clear();
			foreach (var pair in now) contacts[pair.Key] = pair.Value;
		}

		static Vector3 Half(BoxCollider b) => b.size / 2;

		static Vector3 Closest(Vector3 p, BoxCollider b)
		{
			Vector3 c = b.transform.position, h = Half(b);
			return new Vector3(Math.Clamp(p.x, c.x - h.x, c.x + h.x), Math.Clamp(p.y, c.y - h.y, c.y + h.y), Math.Clamp(p.z, c.z - h.z, c.z + h.z));
		}

		static bool Overlap(Collider a, Collider b)
		{
			if (a is BoxCollider && b is SphereCollider) return Overlap(b, a);
			Vector3 pa = a.transform.position, pb = b.transform.position;
			if (a is SphereCollider sa && b is SphereCollider sb) return (pa - pb).magnitude < sa.radius + sb.radius;
			if (a is SphereCollider s) return (pa - Closest(pa, (BoxCollider)b)).magnitude < s.radius + Skin;
			Vector3 ha = Half((BoxCollider)a), hb = Half((BoxCollider)b);
			return Math.Abs(pa.x - pb.x) < ha.x + hb.x && Math.Abs(pa.y - pb.y) < ha.y + hb.y && Math.Abs(pa.z - pb.z) < ha.z + hb.z;
		}

		/// <summary>Moves the sphere's body to the box's surface and takes away its speed into the box.</summary>
		static void PushOut(SphereCollider s, BoxCollider box, Rigidbody body)
		{
			Vector3 c = s.transform.position, d = c - Closest(c, box);
			float dist = d.magnitude;
			Vector3 n;
			float depth;
			if (dist > 1e-5f)
			{
				n = d / dist;
				depth = s.radius - dist;
			}
			else
			{
				Vector3 off = c - box.transform.position, h = Half(box);
				float px = h.x - Math.Abs(off.x), py = h.y - Math.Abs(off.y), pz = h.z - Math.Abs(off.z);
				float m = Math.Min(px, Math.Min(py, pz));
				n = m == py ? new Vector3(0, Math.Sign(off.y) >= 0 ? 1 : -1, 0)
					: m == px ? new Vector3(Math.Sign(off.x) >= 0 ? 1 : -1, 0, 0) : new Vector3(0, 0, Math.Sign(off.z) >= 0 ? 1 : -1);
				depth = m + s.radius;
			}
			if (depth <= 0) return;
			body.transform.position += n * depth;
			float into = Vector3.Dot(body.velocity, n);
			if (into < 0) body.velocity -= n * into;
		}

		/// <summary>Every enabled box and sphere collider that the ray enters.</summary>
		public static RaycastHit[] RaycastAll(Ray ray)
		{
			var hits = new List<RaycastHit>();
			foreach (Collider c in Host.Objects().SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled))
			{
				float t = c is SphereCollider s ? HitSphere(ray, s) : HitBox(ray, (BoxCollider)c);
				if (t >= 0) hits.Add(new RaycastHit { point = ray.origin + ray.direction * t, distance = t, collider = c });
			}
			return hits.ToArray();
		}

		static float HitSphere(Ray r, SphereCollider s)
		{
			Vector3 oc = r.origin - s.transform.position;
			float b = Vector3.Dot(oc, r.direction), q = Vector3.Dot(oc, oc) - s.radius * s.radius, disc = b * b - q;
			return disc < 0 ? -1 : -b - MathF.Sqrt(disc);
		}

		static float HitBox(Ray r, BoxCollider box)
		{
			Vector3 c = box.transform.position, h = Half(box);
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			float[] o = { r.origin.x, r.origin.y, r.origin.z }, d = { r.direction.x, r.direction.y, r.direction.z };
			float[] lo = { c.x - h.x, c.y - h.y, c.z - h.z }, hi = { c.x + h.x, c.y + h.y, c.z + h.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) return -1;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				tmin = Math.Max(tmin, Math.Min(t1, t2));
				tmax = Math.Min(tmax, Math.Max(t1, t2));
			}
			return tmax >= tmin ? tmin : -1;
		}
	}
}
