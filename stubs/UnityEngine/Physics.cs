// Stands in for the Unity engine's physics (rigidbodies, sphere and box colliders, raycasts, trigger and collision messages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode
	{
		Force = 0,
		Impulse = 1,
		VelocityChange = 2,
		Acceleration = 5
	}

	public enum Space
	{
		World = 0,
		Self = 1
	}

	/// <summary>Surface values of a collider; bounciness and dynamicFriction are used when it hits something.</summary>
	public class PhysicMaterial : Object
	{
		public float dynamicFriction = 0.6f;
		public float staticFriction = 0.6f;
		public float bounciness;
	}

	public class Rigidbody : Component
	{
		public float mass = 1f;
		public bool useGravity = true;
		public bool isKinematic;

		Vector3 m_Velocity;
		internal Vector3 angularVelocity;
		/// <summary>
		/// Only Sleep sets this. Unity puts a slow body to sleep by itself once it falls below its
		/// sleep threshold, but bodies here never fall asleep on their own.
		/// </summary>
		internal bool sleeping;

		public Vector3 velocity
		{
			get { return m_Velocity; }
			set { m_Velocity = value; sleeping = false; }
		}

		public void AddForce(Vector3 force)
		{
			AddForce(force, ForceMode.Force);
		}

		/// <summary>Force and Acceleration act over one physics frame (0.02 s); Impulse and VelocityChange at once.</summary>
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic)
				return;
			float m = mass > 0f ? mass : 1f;
			switch (mode)
			{
				case ForceMode.Force: m_Velocity += force * (Physics.FixedStep / m); break;
				case ForceMode.Acceleration: m_Velocity += force * Physics.FixedStep; break;
				case ForceMode.Impulse: m_Velocity += force / m; break;
				case ForceMode.VelocityChange: m_Velocity += force; break;
			}
			sleeping = false;
		}

		/// <summary>Only spins the body (the spin does not change its path).</summary>
		public void AddTorque(Vector3 torque)
		{
			if (isKinematic)
				return;
			// Divides by mass, where Unity divides by the inertia tensor, so the collider's shape
			// and size do not change the spin here.
			angularVelocity += torque * (Physics.FixedStep / (mass > 0f ? mass : 1f));
			if (angularVelocity.magnitude > 7f)
				angularVelocity = angularVelocity.normalized * 7f;
			sleeping = false;
		}

		public void AddTorque(float x, float y, float z)
		{
			AddTorque(new Vector3(x, y, z));
		}

		/// <summary>Stops the body where it is until WakeUp, a force or a new velocity.</summary>
		public void Sleep()
		{
			m_Velocity = Vector3.zero;
			angularVelocity = Vector3.zero;
			sleeping = true;
		}

		public void WakeUp()
		{
			sleeping = false;
		}

		internal bool Moves { get { return !isKinematic && !sleeping; } }
	}

	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public PhysicMaterial material;

		/// <summary>The rigidbody on this object or the nearest parent, or null.</summary>
		internal Rigidbody FindRigidbody()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
				if (rb != null)
					return rb;
			}
			return null;
		}

		/// <summary>Distance along the ray to the surface, or -1 when missed or when the origin is inside.</summary>
		internal abstract float RayDistance(Ray ray);

		/// <summary>Smallest size of the shape in the world, for choosing the physics sub-step.</summary>
		internal abstract float MinExtent();
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public Vector3 center = Vector3.zero;

		internal Vector3 WorldCenter
		{
			get { return transform.position + transform.rotation * Vector3.Scale(center, transform.lossyScaleInternal); }
		}

		internal float WorldRadius
		{
			get
			{
				Vector3 s = transform.lossyScaleInternal;
				return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			}
		}

		internal override float RayDistance(Ray ray)
		{
			Vector3 oc = ray.origin - WorldCenter;
			float r = WorldRadius;
			float b = Vector3.Dot(oc, ray.direction);
			float c = oc.sqrMagnitude - r * r;
			if (c <= 0f)
				return -1f;
			float disc = b * b - c;
			if (disc < 0f)
				return -1f;
			float t = -b - (float)Math.Sqrt(disc);
			return t >= 0f ? t : -1f;
		}

		internal override float MinExtent()
		{
			return WorldRadius;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center = Vector3.zero;

		internal Vector3 WorldCenter
		{
			get { return transform.position + transform.rotation * Vector3.Scale(center, transform.lossyScaleInternal); }
		}

		internal Vector3 HalfExtents
		{
			get
			{
				Vector3 s = Vector3.Scale(size, transform.lossyScaleInternal) * 0.5f;
				return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
			}
		}

		internal override float RayDistance(Ray ray)
		{
			Quaternion inv = Quaternion.Inverse(transform.rotation);
			Vector3 o = inv * (ray.origin - WorldCenter);
			Vector3 d = inv * ray.direction;
			Vector3 h = HalfExtents;
			float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { h.x, h.y, h.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-8f)
				{
					if (os[i] < -hs[i] || os[i] > hs[i])
						return -1f;
					continue;
				}
				float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
				tMin = Math.Max(tMin, Math.Min(t1, t2));
				tMax = Math.Min(tMax, Math.Max(t1, t2));
			}
			if (tMax < tMin || tMin < 0f)
				return -1f;
			return tMin;
		}

		internal override float MinExtent()
		{
			Vector3 h = HalfExtents;
			return Math.Min(h.x, Math.Min(h.y, h.z));
		}
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;
	}

	/// <summary>What OnCollisionEnter receives: the other collider and where they touched.</summary>
	public class Collision
	{
		public Collider collider;
		/// <summary>
		/// This is the other collider's own object. Unity gives the object of the other collider's
		/// rigidbody when there is one, which differs when the collider sits on a child of that
		/// rigidbody.
		/// </summary>
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
		public ContactPoint[] contacts;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public struct LayerMask
	{
		// Layers 0-5 are Unity's built-in ones; 8 and up are the layers the game's scripts name.
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
			"SelectedBall", "NonSelectedBall", "HiddenPlane" };

		int m_Mask;

		public int value { get { return m_Mask; } set { m_Mask = value; } }

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int mask) { LayerMask m; m.m_Mask = mask; return m; }

		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName))
				return -1;
			return Array.IndexOf(names, layerName);
		}
	}

	public static class Physics
	{
		internal const float FixedStep = 0.02f;
		const float ContactOffset = 0.01f;    // gap under which two solids count as touching
		const float BounceThreshold = 2f;     // slower impacts do not bounce
		const float AngularDrag = 0.05f;

		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		/// <summary>Nearest hit of an enabled collider (triggers too) whose object's layer is in layerMask.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float best = maxDistance;
			bool found = false;
			foreach (Collider c in Engine.LiveComponents<Collider>())
			{
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				float t = c.RayDistance(ray);
				if (t >= 0f && t <= best)
				{
					best = t;
					found = true;
					hitInfo.distance = t;
					hitInfo.point = ray.GetPoint(t);
					hitInfo.collider = c;
				}
			}
			return found;
		}

		struct Pair : IEquatable<Pair>
		{
			public Collider a, b;
			public bool Equals(Pair o) { return ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b); }
			public override bool Equals(object o) { return o is Pair && Equals((Pair)o); }
			public override int GetHashCode()
			{
				return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(a) * 31
					+ System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(b);
			}
		}

		struct Message
		{
			public GameObject target;
			public string method;
			public object arg;
		}

		static HashSet<Pair> touching = new HashSet<Pair>();

		/// <summary>
		/// Advances the world by dt in sub-steps (no body moves more than a quarter of its size in one), pushes
		/// solid shapes apart and then sends OnTriggerEnter / OnCollisionEnter for pairs that started to touch.
		/// </summary>
		internal static void Simulate(float dt)
		{
			if (dt <= 0f)
				return;
			List<Rigidbody> bodies = new List<Rigidbody>(Engine.LiveComponents<Rigidbody>());
			List<Collider> colliders = new List<Collider>();
			foreach (Collider c in Engine.LiveComponents<Collider>())
				if (c.enabled && (c is SphereCollider || c is BoxCollider))
					colliders.Add(c);
			Dictionary<Collider, Rigidbody> owner = new Dictionary<Collider, Rigidbody>(ReferenceEqualityComparer.Instance);
			foreach (Collider c in colliders)
				owner[c] = c.FindRigidbody();

			int steps = (int)Math.Ceiling(dt / FixedStep);
			foreach (Rigidbody rb in bodies)
			{
				if (!rb.Moves)
					continue;
				float size = float.PositiveInfinity;
				foreach (Collider c in colliders)
					if (ReferenceEquals(owner[c], rb))
						size = Math.Min(size, c.MinExtent());
				if (float.IsInfinity(size) || size <= 0f)
					continue;
				float travel = (rb.velocity.magnitude + gravity.magnitude * dt) * dt;
				steps = Math.Max(steps, (int)Math.Ceiling(travel / (0.25f * size)));
			}
			steps = Math.Min(steps, 500);
			float h = dt / steps;

			List<Message> messages = new List<Message>();
			HashSet<Pair> entered = new HashSet<Pair>();
			for (int s = 0; s < steps; s++)
			{
				foreach (Rigidbody rb in bodies)
				{
					if (rb.isKinematic)
					{
						rb.velocity = Vector3.zero;
						rb.angularVelocity = Vector3.zero;
						continue;
					}
					if (rb.sleeping)
						continue;
					Vector3 v = rb.velocity;
					if (rb.useGravity)
						v += gravity * h;
					rb.velocity = v;
					rb.transform.position += v * h;
					float w = rb.angularVelocity.magnitude;
					if (w > 0f)
					{
						rb.transform.rotation = Quaternion.AngleAxis(w * h * Mathf.Rad2Deg, rb.angularVelocity) * rb.transform.rotation;
						rb.angularVelocity = rb.angularVelocity / (1f + AngularDrag * h);
					}
				}

				HashSet<Pair> now = new HashSet<Pair>();
				for (int i = 0; i < colliders.Count; i++)
				{
					for (int j = i + 1; j < colliders.Count; j++)
					{
						Collider a = colliders[i], b = colliders[j];
						Rigidbody ra = owner[a], rb = owner[b];
						if (ra == null && rb == null)
							continue;
						if (ReferenceEquals(ra, rb) || ReferenceEquals(a.gameObject, b.gameObject))
							continue;
						bool trigger = a.isTrigger || b.isTrigger;
						if (!trigger && !(ra != null && !ra.isKinematic) && !(rb != null && !rb.isKinematic))
							continue;
						Vector3 normal, point;
						float depth;
						if (!Contact(a, b, out normal, out depth, out point))
							continue;
						if (trigger ? depth < 0f : depth < -ContactOffset)
							continue;
						Pair p = new Pair { a = a, b = b };
						now.Add(p);
						if (!trigger && depth > 0f)
							Resolve(ra, rb, a, b, normal, depth, h);
						// Only Enter messages are sent. A pair that stays in touch or parts sends
						// nothing, whereas Unity also sends OnTriggerStay/OnTriggerExit and
						// OnCollisionStay/OnCollisionExit.
						if (touching.Contains(p) || !entered.Add(p))
							continue;
						if (trigger)
						{
							messages.Add(new Message { target = a.gameObject, method = "OnTriggerEnter", arg = b });
							messages.Add(new Message { target = b.gameObject, method = "OnTriggerEnter", arg = a });
						}
						else
						{
							ContactPoint[] cp = { new ContactPoint { point = point, normal = normal } };
							ContactPoint[] cpb = { new ContactPoint { point = point, normal = -normal } };
							messages.Add(new Message { target = a.gameObject, method = "OnCollisionEnter", arg = new Collision { collider = b, contacts = cp } });
							messages.Add(new Message { target = b.gameObject, method = "OnCollisionEnter", arg = new Collision { collider = a, contacts = cpb } });
						}
					}
				}
				touching = now;
			}

			foreach (Message m in messages)
				if (m.target != null)
					Engine.SendMessageTo(m.target, m.method, m.arg);
		}

		/// <summary>
		/// Contact between two shapes: normal points from b to a (the way a must move to get out), depth is the
		/// overlap (negative: the gap), point lies on b's surface. Box against box is not handled.
		/// </summary>
		static bool Contact(Collider a, Collider b, out Vector3 normal, out float depth, out Vector3 point)
		{
			normal = point = Vector3.zero;
			depth = 0f;
			SphereCollider sa = a as SphereCollider, sb = b as SphereCollider;
			if (sa != null && sb != null)
			{
				Vector3 d = sa.WorldCenter - sb.WorldCenter;
				float dist = d.magnitude;
				normal = dist > 1e-6f ? d / dist : Vector3.up;
				depth = sa.WorldRadius + sb.WorldRadius - dist;
				point = sb.WorldCenter + normal * sb.WorldRadius;
				return true;
			}
			if (sa != null && b is BoxCollider)
				return SphereBox(sa, (BoxCollider)b, out normal, out depth, out point);
			if (sb != null && a is BoxCollider)
			{
				bool ok = SphereBox(sb, (BoxCollider)a, out normal, out depth, out point);
				// The contact point moves to a's surface, the normal turns round.
				point = point - normal * depth;
				normal = -normal;
				return ok;
			}
			return false;
		}

		static bool SphereBox(SphereCollider s, BoxCollider box, out Vector3 normal, out float depth, out Vector3 point)
		{
			Quaternion rot = box.transform.rotation;
			Vector3 bc = box.WorldCenter;
			Vector3 h = box.HalfExtents;
			Vector3 local = Quaternion.Inverse(rot) * (s.WorldCenter - bc);
			float r = s.WorldRadius;
			Vector3 closest = new Vector3(Mathf.Clamp(local.x, -h.x, h.x), Mathf.Clamp(local.y, -h.y, h.y), Mathf.Clamp(local.z, -h.z, h.z));
			Vector3 d = local - closest;
			float dist = d.magnitude;
			Vector3 nLocal;
			if (dist > 1e-6f)
			{
				nLocal = d / dist;
				depth = r - dist;
			}
			else
			{
				// Centre inside the box: leave through the nearest face.
				float[] gap = { h.x - Math.Abs(local.x), h.y - Math.Abs(local.y), h.z - Math.Abs(local.z) };
				int axis = 0;
				for (int i = 1; i < 3; i++)
					if (gap[i] < gap[axis])
						axis = i;
				float sign;
				if (axis == 0)
				{
					sign = local.x < 0f ? -1f : 1f;
					nLocal = new Vector3(sign, 0f, 0f);
					closest.x = sign * h.x;
				}
				else if (axis == 1)
				{
					sign = local.y < 0f ? -1f : 1f;
					nLocal = new Vector3(0f, sign, 0f);
					closest.y = sign * h.y;
				}
				else
				{
					sign = local.z < 0f ? -1f : 1f;
					nLocal = new Vector3(0f, 0f, sign);
					closest.z = sign * h.z;
				}
				depth = r + gap[axis];
			}
			normal = rot * nLocal;
			point = bc + rot * closest;
			return true;
		}

		/// <summary>Pushes the moving bodies apart and takes out the speed into the surface (with bounce and impact friction).</summary>
		static void Resolve(Rigidbody ra, Rigidbody rb, Collider a, Collider b, Vector3 n, float depth, float h)
		{
			// A sleeping body counts as immovable here and is not woken by the hit, whereas Unity
			// wakes a sleeping body that something runs into.
			float ia = ra != null && ra.Moves ? 1f / Math.Max(ra.mass, 1e-6f) : 0f;
			float ib = rb != null && rb.Moves ? 1f / Math.Max(rb.mass, 1e-6f) : 0f;
			float sum = ia + ib;
			if (sum <= 0f)
				return;
			if (ia > 0f)
				ra.transform.position += n * (depth * ia / sum);
			if (ib > 0f)
				rb.transform.position -= n * (depth * ib / sum);

			Vector3 va = ia > 0f ? ra.velocity : Vector3.zero;
			Vector3 vb = ib > 0f ? rb.velocity : Vector3.zero;
			Vector3 rel = va - vb;
			float vn = Vector3.Dot(rel, n);
			if (vn >= 0f)
				return;
			float bounce = -vn > BounceThreshold ? (Bounciness(a) + Bounciness(b)) * 0.5f : 0f;
			float dvn = -(1f + bounce) * vn;
			Vector3 change = n * dvn;
			// A hard impact also rubs off sliding speed, at most the part a rolling ball loses (2/7).
			Vector3 vt = rel - n * vn;
			float vtm = vt.magnitude;
			if (-vn > 1f && vtm > 1e-6f)
			{
				float mu = (Friction(a) + Friction(b)) * 0.5f;
				change -= vt / vtm * Math.Min(mu * dvn, vtm * 2f / 7f);
			}
			else if (vtm > 1e-6f)
				change -= vt * (1f - 1f / (1f + AngularDrag * h));
			if (ia > 0f)
				ra.velocity = va + change * (ia / sum);
			if (ib > 0f)
				rb.velocity = vb - change * (ib / sum);
		}

		static float Bounciness(Collider c)
		{
			return c.material != null ? c.material.bounciness : 0f;
		}

		static float Friction(Collider c)
		{
			return c.material != null ? c.material.dynamicFriction : 0.6f;
		}
	}
}
