// Stand-in for the engine: game time, advanced by the frame.
namespace UnityEngine
{
	public class Time
	{
		internal static float s_Time, s_DeltaTime, s_SmoothDeltaTime, s_TimeScale = 1.0f;
		internal static int s_FrameCount, s_FixedFrameCount;

		public static float time { get { return s_Time; } }
		public static float deltaTime { get { return s_DeltaTime; } }
		public static float smoothDeltaTime { get { return s_SmoothDeltaTime; } }
		public static float timeScale { get { return s_TimeScale; } set { s_TimeScale = value; } }
		public static int frameCount { get { return s_FrameCount; } }
		public static int fixedFrameCount { get { return s_FixedFrameCount; } }
	}
}
