// Stand-in for the engine: the debug log (kept for the host) and debug lines (editor only).
namespace UnityEngine
{
	public class Debug
	{
		internal static System.Collections.Generic.List<string> s_Log = new System.Collections.Generic.List<string>();

		public static void Log(object message) { s_Log.Add(message == null ? "Null" : message.ToString()); }
		public static void Log(object message, Object context) { Log(message); }
		// Debug lines show in the editor only; a player draws none.
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}
}
