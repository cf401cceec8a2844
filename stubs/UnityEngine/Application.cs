// Stand-in for the engine: the application, its levels and the publisher's services.
namespace UnityEngine
{
	public class Application
	{
		internal static int s_LoadedLevel = -1;
		internal static int s_RegisterRequests;

		public static bool isEditor { get { return false; } }
		public static bool isPlayer { get { return true; } }
		// A purchase check: the full game is not bought here, and only a test's own call sets it.
		public static bool isPanther { get; internal set; }
		public static bool showCursor { get; set; }

		// The getter answers the last level asked for; the load happens at the next frame.
		public static int loadedLevel
		{
			get { return s_LoadedLevel; }
			set { s_LoadedLevel = value; World.s_LevelPending = true; }
		}

		public static void DontDestroyOnLoad(Object obj) { World.MakePersistent(obj); }
		public static void Quit() { World.s_Quit = true; }

		// Stand-ins for the publisher's registration and download services: recorded, nothing more.
		public static void RegisterAmbrosiaNow() { s_RegisterRequests++; }
		public static void DownloadLatestVersionNow() { }
		public static string LatestVersionOfGooball() { return null; }
	}
}
