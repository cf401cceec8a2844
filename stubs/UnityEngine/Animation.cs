// Stand-in for the engine: an animation clip asset. State only (no curves); the host gives name,
// length and, for a clip that loops by itself, its wrap mode.
namespace UnityEngine
{
	public enum WrapMode { Default, Loop, ClampForever }

	public class Animation : Object
	{
		// Seconds.
		public float length { get; internal set; }
		// Used when the playing component's wrapMode is Default.
		internal WrapMode wrapMode;

		internal Animation(string name, float length, WrapMode wrapMode = WrapMode.Default) { this.name = name; this.length = length; this.wrapMode = wrapMode; }
	}
}
