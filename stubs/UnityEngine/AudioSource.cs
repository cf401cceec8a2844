// Stand-in for the engine: a sound source. State only: it records what it is asked to play;
// Stop forgets the clip being played.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		// One recorded sound: clip and volume as given, game time, and the point for PlayClipAtPoint.
		internal sealed class Shot
		{
			internal AudioClip clip; internal float volume, time; internal Vector3 position;
			internal Shot(AudioClip clip, float volume, Vector3 position) { this.clip = clip; this.volume = volume; time = Time.time; this.position = position; }
		}

		// Every PlayClipAtPoint call, in order (static; the host or a test may clear it).
		internal static readonly List<Shot> Internal_ClipsAtPoint = new List<Shot>();

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;

		// PlayOneShot calls on this source, in order.
		internal List<Shot> Internal_OneShots = new List<Shot>();
		// Play calls: how many, and the clip and game time of the last one (null after Stop).
		internal int Internal_PlayCount;
		internal AudioClip Internal_Playing;
		internal float Internal_PlayStart;

		public void Play() { Internal_PlayCount++; Internal_Playing = clip; Internal_PlayStart = Time.time; }

		public void Stop() { Internal_Playing = null; }

		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

		public void PlayOneShot(AudioClip clip, float volume) { Internal_OneShots.Add(new Shot(clip, volume, default(Vector3))); }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { Internal_ClipsAtPoint.Add(new Shot(clip, volume, position)); }

		// A clone is a new source: it has played nothing yet.
		protected internal override void Internal_OnCloned()
		{
			base.Internal_OnCloned();
			Internal_OneShots = new List<Shot>(); Internal_PlayCount = 0; Internal_Playing = null;
		}
	}
}
