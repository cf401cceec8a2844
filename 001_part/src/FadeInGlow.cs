/*
 * Blends the FXGlow on this object toward a fixed blurred look. EnterBlur and ExitBlur set a
 * target of 1 or 0. Update moves m_CurrentBlur toward that target at m_FadeSpeed per second,
 * reapplies the world glow settings from m_Glow, and then lerps each glow value toward its blur
 * target by m_CurrentBlur.
 */
using UnityEngine;

public class FadeInGlow : MonoBehaviour
{
    public GameObject m_Glow;
    public float m_FadeSpeed = 2;
    private float m_CurrentBlur = 0;
    private float m_DestBlur = 0;
    
    public FadeInGlow() {}
    
    public void EnterBlur()
    {
        m_DestBlur = 1;
    }

    public void ExitBlur()
    {
        m_DestBlur = 0;
    }

    void Update()
    {
        if (m_DestBlur > m_CurrentBlur)
        {
            // The clamp below stops the value exactly on the target; with m_FadeSpeed 2, a full
            // fade takes 0.5 seconds.
            m_CurrentBlur += Time.deltaTime * m_FadeSpeed;
            if (m_CurrentBlur > m_DestBlur)
            {
                m_CurrentBlur = m_DestBlur;
            }
        }
        else if (m_DestBlur < m_CurrentBlur)
        {
            m_CurrentBlur -= Time.deltaTime * m_FadeSpeed;
            if (m_CurrentBlur < m_DestBlur)
            {
                m_CurrentBlur = m_DestBlur;
            }
        }

        FXGlow g = GetComponent(typeof(FXGlow)) as FXGlow;
        WorldDependantGlow wdg = m_Glow.GetComponent(typeof(WorldDependantGlow)) as WorldDependantGlow;
        wdg.Apply(g);
        // Each lerp starts from the value Apply leaves this frame. At 0 the glow stays as applied,
        // and at 1 each value equals its target.
        g.m_GlareBrightness = Mathf.Lerp(g.m_GlareBrightness, 1, m_CurrentBlur);
        g.m_SourceBrightness = Mathf.Lerp(g.m_SourceBrightness, 0, m_CurrentBlur);
        g.m_Threshold = Mathf.Lerp(g.m_Threshold, 0, m_CurrentBlur);
        g.m_AlphaScale = Mathf.Lerp(g.m_AlphaScale, 0, m_CurrentBlur);
        g.m_Size = Mathf.Lerp(g.m_Size, 0.05f, m_CurrentBlur);
        g.m_Strength = Mathf.Lerp(g.m_Strength, 1, m_CurrentBlur);
        g.m_Falloff = Mathf.Lerp(g.m_Falloff, 1, m_CurrentBlur);
    }
}
