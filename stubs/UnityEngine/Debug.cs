// Stand-in for the engine: the debug log and debug lines, which a player neither keeps nor shows.
namespace UnityEngine
{
	public class Debug
	{
		public static void Log(object message) { }
		public static void Log(object message, Object context) { }
		// Debug lines show in the editor only; a player draws none.
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}
}
