// Stand-in for the engine: 4D vector (planes, homogeneous points), written from the game's callers.
namespace UnityEngine
{
	public struct Vector4
	{
		public float x, y, z, w;

		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public float this[int i] => i switch { 0 => x, 1 => y, 2 => z, 3 => w, _ => throw new System.IndexOutOfRangeException() };

		public static float Dot(Vector4 a, Vector4 b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		public static Vector4 operator *(Vector4 a, float f) => new Vector4 { x = a.x * f, y = a.y * f, z = a.z * f, w = a.w * f };
	}
}
