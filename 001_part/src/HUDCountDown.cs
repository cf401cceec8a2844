/*
 * Displays the remaining time on this object's text mesh, restarting from each SetFinishTime
 * message and counting down every enabled frame; StopPlay and StartPlay pause and resume it by
 * toggling enabled.
 */
using UnityEngine;

public class HUDCountDown : MonoBehaviour 
{
    float   m_Time = 0.0f;

    public static string FormatTime(float time)
    {
        int t = (int)time;
        int minutes = t / 60;
        int seconds = t % 60;
        // Tenths are truncated: 7.36 gives (int)73.6 % 10 = 3.
        int deciseconds = (int)(time * 10.0f) % 10;

        string text = minutes.ToString() + ':';
        if (seconds < 10)
            text += '0' + seconds.ToString();
        else
            text += seconds.ToString();

        // Tenths appear only under ten seconds: 75.36 shows 1:15 and 7.36 shows 0:07.3.
        if (time < 10.0)
            text += '.' + deciseconds.ToString();

        return text;
    }

    public static string FormatTimeDeciseconds(float time)
    {
        int t = (int)time;
        int minutes = t / 60;
        int seconds = t % 60;
        int deciseconds = (int)(time * 10.0f) % 10;
        
        string text = minutes.ToString() + ':';
        if (seconds < 10)
            text += '0' + seconds.ToString();
        else
            text += seconds.ToString();
        
        // Unlike FormatTime, tenths are always added, so 75.36 shows 1:15.3.
        text += '.' + deciseconds.ToString();
        
        return text;
    }

    void SetFinishTime(float timeLeft)
    {
        m_Time = timeLeft;
        transform.textMesh.text = FormatTime(m_Time);
    }

    void Update()
    {
        // Stops at zero rather than going negative.
        m_Time = Mathf.Max(m_Time - Time.deltaTime, 0.0f);
        transform.textMesh.text = FormatTime(m_Time);
    }

    void StopPlay()
    {
        enabled = false;
    }

    void StartPlay()
    {
        enabled = true;
    }
}
