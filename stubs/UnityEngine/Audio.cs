// Stand-in for the engine: the global sound settings. State only.
namespace UnityEngine
{
	public static class Audio
	{
		public static float volume { get; set; } = 1f;
	}
}
