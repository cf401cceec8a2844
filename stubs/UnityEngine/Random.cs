// Stand-in for the engine: random numbers, written from the game's callers.
namespace UnityEngine
{
	public static class Random
	{
		static readonly System.Random rng = new System.Random();

		// a .. b-1 (a when the range is empty).
		public static int RandomRange(int a, int b) => b > a ? rng.Next(a, b) : a;

		// a .. b.
		public static float RandomRange(float a, float b) => a + (b - a) * rng.NextSingle();
	}
}
