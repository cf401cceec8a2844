/*
 * Drives a full-screen colour fade through a camera and a shader-layer material. The static Fade
 * overloads reach the last constructed instance and call StartFade, which resets the clock and
 * enables Update. Update raises alpha over the fade-in and lowers it over the fade-out, then
 * switches itself and the camera off.
 */
using UnityEngine;

public class Fadeout : MonoBehaviour 
{
    const float kFadeInTime = 1.2f;
	
	static Fadeout m_Singleton;
	public Color m_DefaultFadeColor = Color.white;

	Color m_FadeoutColor;
	float m_Time;
	float m_FadeInLength;
	float m_FadeOutLength;
	
	Fadeout() 
	{
		m_Singleton = this;
	}
	
	void Reset()
	{
		enabled = false;
		camera.enabled = false;
		tag = "Fadeout";
	}
	
	static public float Fade()
	{
		// Returns only the fade-in length, the time until the colour is solid, even when no
		// instance exists.
		Fade(kFadeInTime, kFadeInTime);
        return kFadeInTime;
	}
	
	static public float Fade(float length)
	{
		Fade(length, length);
        return length;
	}
	
	static public float Fade(Color color)
	{
		Fadeout fadeout = singleton;
		if (fadeout != null)
		{
			fadeout.StartFade(color, kFadeInTime, kFadeInTime);
            return kFadeInTime;
		}
        // Unlike the other overloads, this one returns 0 when no instance exists.
        return 0.0f;
	}
	
	static public void Fade(Color color, float fadeInLength, float fadeOutLength)
	{
		Fadeout fadeout = singleton;
		if (fadeout != null)
		{
			fadeout.StartFade(color, fadeInLength, fadeOutLength);
		}
	}
	
	static public void Fade(float fadeInLength, float fadeOutLength)
	{
		Fadeout fadeout = singleton;
		if (fadeout != null)
		{
			fadeout.StartFade(singleton.m_DefaultFadeColor, fadeInLength, fadeOutLength);
		}
	}

	void Awake()
	{
		// Copying the material lets its colour change without altering the shared asset, and the
		// copy survives scene loads.
		shaderLayer.material = (Material)Instantiate(shaderLayer.material);
		Application.DontDestroyOnLoad(shaderLayer.material);
	}

	public void StartFade(Color color, float fadeInLength, float fadeOutLength)
	{
		m_FadeInLength = fadeInLength;
		m_FadeOutLength = fadeOutLength;
		m_FadeoutColor = color;
		m_Time = 0.0f;
		enabled = true;
	}

	void Update ()
	{
		m_Time += Time.deltaTime;
		if (m_Time > m_FadeInLength + m_FadeOutLength)
		{
			enabled = false;
			camera.enabled = false;
		}
		else
		{
			Color clear = new Color(m_FadeoutColor.r, m_FadeoutColor.g, m_FadeoutColor.b, 0.0f);
			Color color = new Color(m_FadeoutColor.r, m_FadeoutColor.g, m_FadeoutColor.b, 1.0f);
			camera.enabled = true;
			
			// An infinite fade-out holds the solid colour until another StartFade.
			if (m_FadeOutLength == float.PositiveInfinity)
			{
				shaderLayer.material.SetColor("_Color", color);
			}
			else
			{
				if (m_Time > m_FadeInLength)
				{
					// With 1.2 s each way, at 1.8 s alpha is 0.5, halfway back to clear.
					float alpha = (m_Time - m_FadeInLength) / m_FadeOutLength;
					Color final = Color.Lerp(color, clear, alpha);
					shaderLayer.material.SetColor("_Color", final);
				}
				else
				{
					float alpha = m_Time / m_FadeInLength;
					Color final = Color.Lerp(clear, color, alpha);
					shaderLayer.material.SetColor("_Color", final);
				}		
			}
		}
	}
	
	static Fadeout singleton
	{
		get
		{
			return m_Singleton;
		}
	}
}
