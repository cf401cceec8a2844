// Stand-in for the engine: the component that plays animation clips by name. State only: a playing
// clip advances with game time (Time.time), worked out lazily when asked; it stops once its length has
// passed unless it loops, and then the next queued clip starts where it ended.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationComponent : GOComponent
	{
		// Overrides each clip's own wrap mode unless Default.
		public WrapMode wrapMode { get; set; }

		// Named clips; the first is the default. Current and queue are indices into it.
		List<Animation> m_Clips = new List<Animation>();
		List<int> m_Queue = new List<int>();
		int m_Current = -1;
		bool m_Playing;
		float m_Start;	// game time the current clip started, while playing
		float m_Held;	// clip time, while not playing

		// Host: adds a clip (once); the first one added is the default.
		internal void AddClip(Animation clip) { if (clip != null && !m_Clips.Contains(clip)) m_Clips.Add(clip); }

		internal Animation Internal_Current => m_Current < 0 ? null : m_Clips[m_Current];

		public Animation GetAnimation(string name)
		{
			int i = Find(name);
			return i < 0 ? null : m_Clips[i];
		}

		public bool isPlaying { get { Advance(); return m_Playing; } }

		// Plays the default clip from its start.
		public void Play() { if (m_Clips.Count > 0) Begin(0); }

		// Plays the named clip from its start, dropping the queue; an unknown name does nothing.
		public void Play(string name) { int i = Find(name); if (i >= 0) Begin(i); }

		// Plays the given clip from its start, adding it first if it is not one of the clips.
		internal void Play(Animation clip) { if (clip == null) return; AddClip(clip); Begin(m_Clips.IndexOf(clip)); }

		// Plays the named clip once the current one (and those queued before it) ended, or now if none plays.
		public void PlayQueued(string name)
		{
			int i = Find(name);
			if (i < 0) return;
			Advance();
			if (m_Playing) m_Queue.Add(i); else Begin(i);
		}

		// Stops playing and drops the queue; the clip keeps its time.
		public void Stop() { m_Held = ClipTime(); m_Playing = false; m_Queue.Clear(); }

		// Back to the start of the current clip.
		public void Rewind() { Advance(); if (m_Playing) m_Start = Time.time; else m_Held = 0f; }

		// Applies the current clip at its current time (no pose to apply here).
		public void Sample() { }

		int Find(string name)
		{
			for (int i = 0; i < m_Clips.Count; i++)
				if (m_Clips[i] != null && m_Clips[i].name == name) return i;
			return -1;
		}

		void Begin(int i) { m_Queue.Clear(); m_Current = i; m_Start = Time.time; m_Playing = true; }

		bool Loops(Animation clip) { return (wrapMode != WrapMode.Default ? wrapMode : clip.wrapMode) == WrapMode.Loop; }

		// Ends the current clip if its length has passed (starting queued ones at their turn).
		void Advance()
		{
			while (m_Playing && !Loops(m_Clips[m_Current])) {
				float end = m_Start + m_Clips[m_Current].length;
				if (Time.time < end) return;
				if (m_Queue.Count > 0) { m_Current = m_Queue[0]; m_Queue.RemoveAt(0); m_Start = end; }
				else { m_Playing = false; m_Held = m_Clips[m_Current].length; }
			}
		}

		float ClipTime()
		{
			Advance();
			if (!m_Playing) return m_Held;
			float t = Time.time - m_Start, len = m_Clips[m_Current].length;
			return len > 0f && Loops(m_Clips[m_Current]) ? t % len : t;
		}

		// A clone gets its own clip list and queue.
		protected internal override void Internal_OnCloned()
		{
			base.Internal_OnCloned();
			m_Clips = new List<Animation>(m_Clips); m_Queue = new List<int>(m_Queue);
		}
	}
}
