// Stand-in for the engine: axis-aligned rectangle kept as its four edges, written from the game's callers.
namespace UnityEngine
{
	public struct Rect
	{
		float x0, y0, x1, y1;

		// Setting an edge moves only that edge.
		public float xMin { get => x0; set => x0 = value; }
		public float xMax { get => x1; set => x1 = value; }
		public float yMin { get => y0; set => y0 = value; }
		public float yMax { get => y1; set => y1 = value; }
	}
}
