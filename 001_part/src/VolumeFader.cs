/*
 * Starts the attached audio at zero volume and raises it linearly to its original volume over
 * m_FadeTime seconds, then disables itself.
 */
using UnityEngine;

public class VolumeFader : MonoBehaviour
{
    public float m_FadeTime = 1.0f;
    private float m_OrigVolume;
    void Awake()
    {
        m_OrigVolume = audio.volume;
        audio.volume = 0.0f;
    }
    
    private float m_StartTime = -1.0f;
    void Update()
    {
        // A negative m_StartTime marks the fade as not started, so both the fade and playback
        // begin on the first Update. After 0.25 of a 1-second fade, the volume is a quarter of the
        // original.
        if (m_StartTime < 0.0f)
        {
            m_StartTime = Time.time;
            audio.Play();
        }

        float t = (Time.time - m_StartTime) / m_FadeTime;
        if (t < 1.0f)
        {
            audio.volume = t * m_OrigVolume;
        }
        else
        {
            audio.volume = m_OrigVolume;
            enabled = false;
        }
    }
}
