// Stand-in for the engine: tilts the level pivot.
namespace UnityEngine
{
	public static class Tilter
	{
		// From the reset pose (origin, no rotation), turns t by r about the world point p.
		public static void Tilt(TransformComponent t, Vector3 p, Quaternion r)
		{
			t.rotation = r;
			t.position = p - r * p;
		}
	}
}
