// Stand-in for the engine: rotations as unit quaternions, written from the game's callers.
namespace UnityEngine
{
	public struct Quaternion
	{
		public float x, y, z, w;

		Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		// Angle in radians; positive turns forward (0,0,1) toward right (1,0,0) about up.
		public static Quaternion AxisAngle(Vector3 axis, float angle)
		{
			Vector3 n = Vector3.Normalize(axis);
			if (n.sqrMagnitude == 0) return identity;
			float s = System.MathF.Sin(angle * 0.5f);
			return new Quaternion(n.x * s, n.y * s, n.z * s, System.MathF.Cos(angle * 0.5f));
		}

		public void SetAxisAngle(Vector3 axis, float angle) { this = AxisAngle(axis, angle); }

		public static Quaternion Inverse(Quaternion q)
		{
			float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
			return n > 0 ? new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n) : identity;
		}

		// Normalized blend along the shorter way; t is not clamped.
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			float sign = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1;
			float u = 1 - t, v = t * sign;
			return Normalized(new Quaternion(a.x * u + b.x * v, a.y * u + b.y * v, a.z * u + b.z * v, a.w * u + b.w * v));
		}

		// Rotation whose forward (0,0,1) is along forward and whose up is as close to up as possible.
		public static Quaternion LookRotation(Vector3 forward, Vector3 up)
		{
			Vector3 z = Vector3.Normalize(forward);
			if (z.sqrMagnitude == 0) return identity;
			Vector3 x = Vector3.Cross(up, z);
			x = x.sqrMagnitude > 1e-12f ? x / x.magnitude : Vector3.Perpendicular(z);
			Vector3 y = Vector3.Cross(z, x);
			return FromBasis(x, y, z);
		}

		// Shortest rotation taking the direction of from to the direction of to.
		public static Quaternion FromToRotation(Vector3 from, Vector3 to)
		{
			Vector3 a = Vector3.Normalize(from), b = Vector3.Normalize(to);
			if (a.sqrMagnitude == 0 || b.sqrMagnitude == 0) return identity;
			float d = Vector3.Dot(a, b);
			if (d < -0.999999f) return AxisAngle(Vector3.Perpendicular(a), System.MathF.PI);
			Vector3 c = Vector3.Cross(a, b);
			return Normalized(new Quaternion(c.x, c.y, c.z, 1 + d));
		}

		// From the orthonormal columns of a rotation matrix.
		static Quaternion FromBasis(Vector3 c0, Vector3 c1, Vector3 c2)
		{
			float m00 = c0.x, m10 = c0.y, m20 = c0.z, m01 = c1.x, m11 = c1.y, m21 = c1.z, m02 = c2.x, m12 = c2.y, m22 = c2.z;
			float tr = m00 + m11 + m22, s;
			Quaternion q;
			if (tr > 0) { s = System.MathF.Sqrt(tr + 1) * 2; q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, s / 4); }
			else if (m00 > m11 && m00 > m22) { s = System.MathF.Sqrt(1 + m00 - m11 - m22) * 2; q = new Quaternion(s / 4, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s); }
			else if (m11 > m22) { s = System.MathF.Sqrt(1 + m11 - m00 - m22) * 2; q = new Quaternion((m01 + m10) / s, s / 4, (m12 + m21) / s, (m02 - m20) / s); }
			else { s = System.MathF.Sqrt(1 + m22 - m00 - m11) * 2; q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, s / 4, (m10 - m01) / s); }
			return Normalized(q);
		}

		static Quaternion Normalized(Quaternion q)
		{
			float n = System.MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return n > 0 ? new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n) : identity;
		}

		// a * b rotates by b first, then by a.
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}
	}
}
