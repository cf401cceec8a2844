/*
 * Loops a frame texture at a fixed rate: 24 frames at 12 per second give a 2 second loop, and a
 * time of 1.5 shows frame 18.
 */
using System;
using UnityEngine;

public class MoviePlayer : MonoBehaviour {
	public FileTexture m_Texture;

	public float m_FramesPerSecond = 12;

	void Update () {
		float framecount = m_Texture.frameCount;
		var movielength = framecount / m_FramesPerSecond;
		float t = Repeat(Time.time,movielength)/movielength;
		int f = (int)(t*framecount);
		f = Math.Min(f,m_Texture.frameCount-1);
		f = Math.Max(f,0);
		m_Texture.frame = f;
	}

	private static float Repeat(float t, float length) {
		return t - Mathf.Floor(t / length) * length;
	}
}
