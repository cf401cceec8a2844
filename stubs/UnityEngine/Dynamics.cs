// Stand-in for the engine: plain physics (no physics package). Ray and sphere queries against
// sphere and box colliders, and the fixed step that moves rigid bodies and reports contacts.
using System.Collections.Generic;

namespace UnityEngine
{
	public class RayCollision
	{
		public Collider collider { get; }
		public Vector3 position { get; }
		public float distance { get; }

		internal RayCollision(Collider c, Vector3 p, float d) { collider = c; position = p; distance = d; }

		public static implicit operator bool(RayCollision r) { return (object)r != null; }
	}

	public class SphereCollision
	{
		public Collider collider { get; }
		public Vector3 normal { get; }

		internal SphereCollision(Collider c, Vector3 n) { collider = c; normal = n; }
	}

	public struct Contact
	{
		public Vector3 position;
	}

	public static class Dynamics
	{
		static readonly Contact[] s_None = new Contact[0];
		// The contacts of the CollisionEvent being sent; none outside it.
		static Contact[] s_Contacts = s_None;

		public static int contactCount { get { return s_Contacts.Length; } }
		public static Contact GetContact(int i) { return s_Contacts[i]; }

		public static RayCollision CastRay(Vector3 origin, Vector3 direction, float length)
		{
			return CastRay(origin, direction, length, -1);
		}

		// Nearest hit within length of a collider whose object's layerMask shares a bit with mask.
		public static RayCollision CastRay(Vector3 origin, Vector3 direction, float length, int mask)
		{
			Vector3 d = Vector3.Normalize(direction);
			RayCollision best = null;
			if (d.sqrMagnitude == 0)
				return null;
			foreach (Collider c in World.Live<Collider>())
			{
				float t;
				if (c.enabled && (c.gameObject.layerMask & mask) != 0 && Ray(c, origin, d, out t)
					&& t <= length && (best == null || t < best.distance))
					best = new RayCollision(c, origin + d * t, t);
			}
			return best;
		}

		// One entry per collider (of an object in mask) that the sphere overlaps.
		public static SphereCollision[] CollideSphere(Vector3 center, float radius, int mask)
		{
			List<SphereCollision> found = new List<SphereCollision>();
			foreach (Collider c in World.Live<Collider>())
			{
				Vector3 p, n;
				float depth;
				if (c.enabled && (c.gameObject.layerMask & mask) != 0 && Touch(c, center, radius, out p, out n, out depth))
					found.Add(new SphereCollision(c, n));
			}
			return found.ToArray();
		}

		// Unit mean of the contact normals; zero without contacts.
		public static Vector3 CalculateAverageContactNormal(SphereCollision[] contacts)
		{
			Vector3 sum = Vector3.zero;
			foreach (SphereCollision s in contacts)
				sum += s.normal;
			return Vector3.Normalize(sum);
		}

		// Two colliders touch when one's collidesWith shares a bit with the other's layerMask.
		// One side naming the other's layer is enough: FalloutCollider sits on no layer, so queries
		// miss it, and names the ball's layer in its own collidesWith.
		static bool Touches(Collider a, Collider b)
		{
			return (a.collidesWith & b.gameObject.layerMask) != 0 || (b.collidesWith & a.gameObject.layerMask) != 0;
		}

		// One fixed step, after FixedUpdate: forces, drag, motion, then each body's sphere contacts.
		internal static void Internal_Step(float dt)
		{
			// Spheres of bodies already stepped: a pair of bodies is handled once.
			List<Collider> done = new List<Collider>();
			foreach (Rigidbody rb in World.Live<Rigidbody>())
			{
				if (rb == null)
					continue;
				if (rb.mass > 0)
					rb.velocity += rb.m_Force / rb.mass * dt;
				rb.m_Force = Vector3.zero;
				ConstantForce cf = rb.constantForce;
				if (cf != null && cf.constantDrag > 0)
					rb.velocity /= 1 + cf.constantDrag * dt;
				TransformComponent t = rb.transform;
				t.position += rb.velocity * dt;
				float spin = rb.angularVelocity.magnitude;
				if (spin > 0)
				{
					// Renormalized, so that long spins do not drift from a unit rotation.
					Quaternion q = Quaternion.AxisAngle(rb.angularVelocity, spin * dt) * t.rotation;
					float len = System.MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
					q.x /= len; q.y /= len; q.z /= len; q.w /= len;
					t.rotation = q;
				}

				primitiveCollider ball = rb.primitiveCollider;
				if (ball == null || !ball.enabled)
					continue;
				done.Add(ball);
				foreach (Collider c in World.Live<Collider>())
				{
					if (rb == null || ball == null)
						break;
					Vector3 point, n;
					float depth;
					if (c == null || !c.enabled || c.gameObject == rb.gameObject || done.Contains(c) || !Touches(ball, c)
						|| !Touch(c, t.position, ball.GetPrimitive(0).radius, out point, out n, out depth))
						continue;
					s_Contacts = new Contact[] { new Contact { position = point } };
					bool trigger = c.gameObject.SendMessageAny("CollisionEvent", ball);
					if (rb != null)
						rb.gameObject.SendMessageAny("CollisionEvent", c);
					s_Contacts = s_None;
					if (trigger || rb == null || c == null)
						continue;
					Respond(rb, ball, c, n, depth);
				}
			}
		}

		// Pushes the sphere out along n and takes its speed into the surface; an impact faster
		// than 1 m/s gets bounce of it back; friction takes sliding speed in proportion to the
		// speed taken (the harder the push, the more grip), and with grip the sphere rolls: it
		// spins about n x slide at its speed over its radius.
		static void Respond(Rigidbody rb, Collider ball, Collider c, Vector3 n, float depth)
		{
			rb.transform.position += n * depth;
			Vector3 v = rb.velocity;
			float vn = Vector3.Dot(v, n);
			if (vn >= 0)
				return;
			Vector3 slide = v - n * vn;
			float bounce = System.MathF.Max(ball.bounce, c.bounce);
			float friction = System.MathF.Min(ball.friction, c.friction);
			float speed = slide.magnitude;
			if (speed > 0 && friction > 0)
				slide *= System.MathF.Max(0, speed - friction * -vn) / speed;
			if (friction > 0)
				rb.angularVelocity = Vector3.Cross(n, slide) / ((primitiveCollider)ball).GetPrimitive(0).radius;
			rb.velocity = slide + (-vn > 1 ? n * (-vn * bounce) : Vector3.zero);
		}

		// Overlap of a sphere with the collider's shape: nearest surface point, normal out of the
		// shape toward the sphere, and depth.
		static bool Touch(Collider c, Vector3 p, float r, out Vector3 point, out Vector3 normal, out float depth)
		{
			point = normal = Vector3.zero;
			depth = 0;
			TransformComponent t = c.transform;
			primitiveCollider s = c as primitiveCollider;
			if (s != null)
			{
				float sr = s.GetPrimitive(0).radius;
				Vector3 o = t.position, d = p - o;
				float dist = d.magnitude;
				if (dist >= r + sr)
					return false;
				normal = dist > 1e-6f ? d / dist : Vector3.up;
				point = o + normal * sr;
				depth = r + sr - dist;
				return true;
			}
			if (!c.hasBox)
				return false;
			Vector3 h = c.boxHalfExtents, l = t.InverseTransformPoint(p) - c.boxCenter;
			Vector3 q = new Vector3(Clamp(l.x, h.x), Clamp(l.y, h.y), Clamp(l.z, h.z));
			Vector3 ln = l - q;
			float gap = ln.magnitude;
			if (gap >= r)
				return false;
			if (gap > 1e-6f)
			{
				ln /= gap;
				depth = r - gap;
			}
			else
			{
				// Centre inside: out through the nearest face.
				int a = 0;
				float least = float.MaxValue;
				for (int i = 0; i < 3; i++)
				{
					float room = Get(h, i) - System.MathF.Abs(Get(l, i));
					if (room < least) { least = room; a = i; }
				}
				float side = Get(l, a) < 0 ? -1 : 1;
				ln = Axis(a, side);
				q += Axis(a, side * Get(h, a) - Get(q, a));
				depth = r + least;
			}
			point = t.TransformPoint(q + c.boxCenter);
			normal = t.rotation * ln;
			return true;
		}

		// Entry distance of a ray (unit d) into the collider's shape; a ray starting inside misses.
		static bool Ray(Collider c, Vector3 o, Vector3 d, out float dist)
		{
			dist = 0;
			TransformComponent t = c.transform;
			primitiveCollider s = c as primitiveCollider;
			if (s != null)
			{
				float r = s.GetPrimitive(0).radius;
				Vector3 m = o - t.position;
				float b = Vector3.Dot(m, d), k = Vector3.Dot(m, m) - r * r, disc = b * b - k;
				if (k <= 0 || b > 0 || disc < 0)
					return false;
				dist = -b - System.MathF.Sqrt(disc);
				return true;
			}
			if (!c.hasBox)
				return false;
			Quaternion inv = Quaternion.Inverse(t.rotation);
			Vector3 lo = inv * (o - t.position) - c.boxCenter, ld = inv * d, h = c.boxHalfExtents;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			int axis = -1;
			for (int i = 0; i < 3; i++)
			{
				float p = Get(lo, i), v = Get(ld, i), e = Get(h, i);
				if (System.MathF.Abs(v) < 1e-9f)
				{
					if (p < -e || p > e)
						return false;
					continue;
				}
				float t1 = (-e - p) / v, t2 = (e - p) / v;
				if (t1 > t2) { float swap = t1; t1 = t2; t2 = swap; }
				if (t1 > near) { near = t1; axis = i; }
				if (t2 < far)
					far = t2;
			}
			if (axis < 0 || near < 0 || near > far)
				return false;
			dist = near;
			return true;
		}

		static float Clamp(float v, float e) { return System.MathF.Max(-e, System.MathF.Min(e, v)); }
		static float Get(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
		static Vector3 Axis(int i, float s) { return new Vector3(i == 0 ? s : 0, i == 1 ? s : 0, i == 2 ? s : 0); }
	}
}
