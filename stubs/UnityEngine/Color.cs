// Stand-in for the engine: RGBA colour, written from the game's callers.
namespace UnityEngine
{
	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white => new Color(1, 1, 1, 1);
		public static Color gray => new Color(0.5f, 0.5f, 0.5f, 1);
		public static Color red => new Color(1, 0, 0, 1);
		public static Color green => new Color(0, 1, 0, 1);
		public static Color blue => new Color(0, 0, 1, 1);
		/// <summary>
		/// Pure yellow in this stub, unlike Unity, whose Color.yellow is (1, 0.92, 0.016, 1).
		/// </summary>
		public static Color yellow => new Color(1, 1, 0, 1);
		public static Color clear => new Color(0, 0, 0, 0);

		// Component-wise blend; t is not clamped.
		public static Color Lerp(Color a, Color b, float t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);

		public static Color operator *(Color c, float f) => new Color(c.r * f, c.g * f, c.b * f, c.a * f);
	}
}
