// Stand-in for the engine: a sound asset. State only (no audio data); the host gives name and length.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		// Seconds.
		public float length { get; internal set; }

		internal AudioClip(string name, float length) { this.name = name; this.length = length; }
	}
}
