/*
 * Animates the "_Color" of this renderer's material along a five-stop gradient built from the
 * inspector colors. Start loads the stops and records the start time. Update turns the elapsed
 * time into a position from 0 to 1, looping or ping-ponging over m_AnimationLength, and samples
 * the gradient.
 */
using UnityEngine;

public class GradientMaterialColor : MonoBehaviour {
	public Color m_Color0 = Color.white;
	public Color m_Color1 = Color.white;
	public Color m_Color2 = Color.white;
	public Color m_Color3 = Color.white;
	public Color m_Color4 = Color.white;
	public float m_AnimationLength = 5.0f;
	public bool m_PingPong = false;
	public bool m_StopAtEnd = false;
	
	private float m_BaseTime;
	
	public class Gradient
	{
		public Color[] m_Colors = {
			Color.white, Color.white, Color.white, Color.white, Color.white
		};
		
		public Color Sample (float position)
		{
			// Subtracting 1.00001 instead of 1 keeps the index at 3 or less when the position is
			// 1: 1 * 3.99999 gives index 3 and a weight near 1, so index + 1 stays in range.
			float maxCount = m_Colors.Length - 1.00001f;
			
			position = Mathf.Clamp(position, 0.0f, 1.0f);
			position *= maxCount;
			int index = (int)position;
			float weight = position - index;
			
			return Color.Lerp(m_Colors[index], m_Colors[index + 1], weight);
		}
	};
	
	private Gradient m_Gradient = new Gradient();

	void Start ()
	{
		m_Gradient.m_Colors[0] = m_Color0;
		m_Gradient.m_Colors[1] = m_Color1;
		m_Gradient.m_Colors[2] = m_Color2;
		m_Gradient.m_Colors[3] = m_Color3;
		m_Gradient.m_Colors[4] = m_Color4;
		m_BaseTime = Time.time;

		// Color changes are applied to this copied material.
		renderer.material = (Material)Instantiate(renderer.material);
	}

	void Update ()
	{
		// With m_StopAtEnd set, the component disables itself after one length and leaves the last
		// color in place.
		if (m_StopAtEnd && Time.time >= m_BaseTime + m_AnimationLength)
		{
			enabled = false;
			return;
		}
		
		float weight;
		
		if (m_PingPong)
		{
			// With a length of 5 and 7 s elapsed, PingPong returns 3, giving a weight of 0.6 on
			// the way back down.
			weight = PingPong(Time.time - m_BaseTime, m_AnimationLength) / m_AnimationLength;
		}
		else
		{
			weight = Repeat(Time.time - m_BaseTime, m_AnimationLength) / m_AnimationLength;
		}
		
		Color color = m_Gradient.Sample(weight);
		
		renderer.material.SetColor("_Color", color);
	}
		
	static float Repeat(float t, float length)
	{
		return t - Mathf.Floor(t / length) * length;
	}
	static float PingPong(float t, float length)
	{
		t = Repeat(t, length * 2.0f);
		return length - Mathf.Abs(t - length);			
	}
	static float UnitPingPong(float t, float length)
	{
		return PingPong(t, length) / length;
	}
	static float SmoothUnitPingPong(float t, float length)
	{
		float c = PingPong(t, length) / length;
		c *= Mathf.PI;
		float c2 = Mathf.Cos(c + Mathf.PI) + 1.0f;
		return c2 * 0.5f;			
	}
}
