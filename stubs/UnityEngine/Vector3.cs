// Stand-in for the engine: 3D vector math, written from the game's callers.
namespace UnityEngine
{
#pragma warning disable CS0660, CS0661 // == compares components exactly; the default Equals does the same
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 down => new Vector3(0, -1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 fwd => new Vector3(0, 0, 1);
		public static Vector3 forward => new Vector3(0, 0, 1);

		public float sqrMagnitude => x * x + y * y + z * z;
		public float magnitude => System.MathF.Sqrt(sqrMagnitude);

		public void Normalize() { this = Normalize(this); }

		// Vectors too short to have a trustworthy direction normalize to zero.
		public static Vector3 Normalize(Vector3 v)
		{
			float m = v.magnitude;
			return m > 1e-5f ? v / m : zero;
		}

		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

		// v without its component along n.
		public static Vector3 Exclude(Vector3 n, Vector3 v)
		{
			float nn = Dot(n, n);
			return nn > 0 ? v - n * (Dot(n, v) / nn) : v;
		}

		// Radians, 0 when either vector is zero.
		public static float AngleBetween(Vector3 a, Vector3 b)
		{
			if (a.sqrMagnitude == 0 || b.sqrMagnitude == 0) return 0;
			return System.MathF.Atan2(Cross(a, b).magnitude, Dot(a, b));
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;
		public static Vector3 ClampedLerp(Vector3 a, Vector3 b, float t) => Lerp(a, b, Mathf.Clamp(t, 0, 1));

		// Turns the direction through the angle between a and b and blends the lengths.
		public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
		{
			float ma = a.magnitude, mb = b.magnitude;
			if (ma < 1e-6f || mb < 1e-6f) return Lerp(a, b, t);
			Vector3 ua = a / ma, ub = b / mb;
			float angle = AngleBetween(ua, ub);
			if (angle < 1e-6f) return Lerp(a, b, t);
			return Turn(ua, TurnAxis(ua, ub), angle * t) * (ma + (mb - ma) * t);
		}
		public static Vector3 ClampedSlerp(Vector3 a, Vector3 b, float t) => Slerp(a, b, Mathf.Clamp(t, 0, 1));

		// Turns current toward target by at most maxRadians (a negative angle turns away, no further
		// than opposite) and moves its length toward target's by at most maxMagnitude.
		public static Vector3 RotateTowards(Vector3 current, Vector3 target, float maxRadians, float maxMagnitude)
		{
			float ma = current.magnitude, mb = target.magnitude;
			if (ma < 1e-6f || mb < 1e-6f)
			{
				Vector3 d = target - current;
				float dm = d.magnitude;
				return dm <= maxMagnitude || dm == 0 ? target : current + d * (maxMagnitude / dm);
			}
			Vector3 ua = current / ma, ub = target / mb;
			float angle = AngleBetween(ua, ub);
			float step = System.MathF.Max(System.MathF.Min(maxRadians, angle), angle - System.MathF.PI);
			float m = mb > ma ? System.MathF.Min(ma + maxMagnitude, mb) : System.MathF.Max(ma - maxMagnitude, mb);
			if (angle < 1e-6f && step <= 0) return ua * m;
			return Turn(ua, TurnAxis(ua, ub), step) * m;
		}

		// Unit axis that turns unit a toward unit b under a positive angle.
		static Vector3 TurnAxis(Vector3 a, Vector3 b)
		{
			Vector3 c = Cross(a, b);
			return c.sqrMagnitude > 1e-12f ? c / c.magnitude : Perpendicular(a);
		}

		// Rotates v about the unit axis k by angle radians (same sense as Quaternion.AxisAngle).
		static Vector3 Turn(Vector3 v, Vector3 k, float angle)
		{
			float c = System.MathF.Cos(angle), s = System.MathF.Sin(angle);
			return v * c + Cross(k, v) * s + k * (Dot(k, v) * (1 - c));
		}

		// Some unit vector perpendicular to v.
		internal static Vector3 Perpendicular(Vector3 v)
		{
			Vector3 p = Cross(v, System.MathF.Abs(v.x) < 0.9f * v.magnitude ? right : up);
			return p / p.magnitude;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public static Vector3 operator *(float f, Vector3 a) => new Vector3(a.x * f, a.y * f, a.z * f);
		public static Vector3 operator /(Vector3 a, float f) => new Vector3(a.x / f, a.y / f, a.z / f);
		public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
	}
}
