// Stand-in for the engine: float math helpers, written from the game's callers.
namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = System.MathF.PI;
		public const float Deg2Rad = System.MathF.PI / 180f;

		public static float Abs(float f) => System.MathF.Abs(f);
		public static float Sign(float f) => f > 0 ? 1 : f < 0 ? -1 : 0;
		public static float Floor(float f) => System.MathF.Floor(f);
		public static float Ceil(float f) => System.MathF.Ceiling(f);
		public static float Sqrt(float f) => System.MathF.Sqrt(f);
		public static float Pow(float f, float p) => System.MathF.Pow(f, p);
		public static float Sin(float f) => System.MathF.Sin(f);
		public static float Cos(float f) => System.MathF.Cos(f);
		public static float Acos(float f) => System.MathF.Acos(f);
		public static float Min(float a, float b) => a < b ? a : b;
		public static float Max(float a, float b) => a > b ? a : b;
		public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
		public static int Clamp(int v, int min, int max) => v < min ? min : v > max ? max : v;

		// t is not clamped.
		public static float Lerp(float a, float b, float t) => a + (b - a) * t;
		public static float ClampedLerp(float a, float b, float t) => Lerp(a, b, Clamp(t, 0, 1));

		// Keeps the sign of v; |v| within absmax is curved to absmax * (|v| / absmax)^gamma.
		public static float Gamma(float v, float absmax, float gamma)
		{
			float a = System.MathF.Abs(v);
			if (absmax <= 0 || a > absmax) return v;
			float r = absmax * System.MathF.Pow(a / absmax, gamma);
			return v < 0 ? -r : r;
		}
	}
}
