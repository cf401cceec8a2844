// Stand-in for the engine: the host's screen.
namespace UnityEngine
{
	public class Screen
	{
		internal static int s_Width = 800, s_Height = 600;

		public static int width { get { return s_Width; } }
		public static int height { get { return s_Height; } }
		public static bool fullScreen { get; set; }
		public static bool showCursor { get; set; }
	}
}
