// Stand-in for the engine: a sound source. State only: it records what it is asked to play.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		// One recorded sound: the clip, and the point for PlayClipAtPoint.
		internal sealed class Shot
		{
			internal AudioClip clip; internal Vector3 position;
			internal Shot(AudioClip clip, Vector3 position) { this.clip = clip; this.position = position; }
		}

		// Every PlayClipAtPoint call, in order (static; the host or a test may clear it).
		internal static readonly List<Shot> Internal_ClipsAtPoint = new List<Shot>();

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;

		// PlayOneShot calls on this source, in order.
		internal List<Shot> Internal_OneShots = new List<Shot>();
		// Play calls: how many, and the game time of the last one.
		internal int Internal_PlayCount;
		internal float Internal_PlayStart;

		public void Play() { Internal_PlayCount++; Internal_PlayStart = Time.time; }

		public void Stop() { }

		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

		public void PlayOneShot(AudioClip clip, float volume) { Internal_OneShots.Add(new Shot(clip, default(Vector3))); }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { Internal_ClipsAtPoint.Add(new Shot(clip, position)); }

		// A clone is a new source: it has played nothing yet.
		protected internal override void Internal_OnCloned()
		{
			base.Internal_OnCloned();
			Internal_OneShots = new List<Shot>(); Internal_PlayCount = 0;
		}
	}
}
