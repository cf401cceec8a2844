using UnityEngine;

/// <summary>
/// Control the position of the goo meter.
/// </summary>
public class HUDGooMeter : MonoBehaviour 
{
    Rect m_FullSize;
    GUILayer gl;

    void Awake()
    {
        gl = GetComponent(typeof(GUILayer)) as GUILayer;
        // The full slider rect is read once here, before Update rewrites it, so each frame starts
        // from the original size.
        m_FullSize = gl.GetPosition("slider");
    }

    void Update() 
    {
        gl = GetComponent(typeof(GUILayer)) as GUILayer;
        BallController ball = BallController.GetBall();
        if (ball != null && gl != null)
        {
            Rect r;
            r = new Rect();
            r.xMin = m_FullSize.xMin;
            r.xMax = m_FullSize.xMax;
            r.yMin = m_FullSize.yMin;
            // The slider's top rises with the ball's stickyness.
            r.yMax = Mathf.Lerp(m_FullSize.yMin, m_FullSize.yMax, ball.GetStickyness());
            gl.SetPosition("slider", r);
        }
    }
}
