/*
 * Shows one help text, fading its alpha at 1 per second toward 0.75 while a text is set and toward
 * 0 after removal, then disabling itself. ShowHelp is ignored while another text is shown;
 * RemoveHelp clears only a matching text.
 */
using UnityEngine;

public class HelpRenderer : MonoBehaviour
{
    private const float kFadeSpeed = 1.0f;
    private const float kFadedInAlpha = 0.75f;

    float m_Alpha= 0;
    string m_Help = "";

    public static HelpRenderer singleton;
    HelpRenderer()
    {
        singleton = this;
    }

    public bool IsShowingHelp(string help)
    {
        return m_Help == help;
    }

    void Awake()
    {
        transform.renderer.material = (Material)Instantiate(transform.renderer.material);
    }

    public void ShowHelp(string help)
    {
        if (m_Help == "")
        {
            m_Help = help;
            transform.textMesh.text = m_Help;
            enabled = true;
        }
    }

    public void RemoveHelp(string help)
    {
        if (m_Help == help)
        {
            m_Help = "";
            enabled = true;
        }
    }

    void Update()
    {
        float desiredAlpha = 0.0f;
        
        if (m_Help != "")
        {
            desiredAlpha = kFadedInAlpha;
        }

        if (m_Alpha < desiredAlpha)
            m_Alpha += Time.deltaTime * kFadeSpeed;
        else
            m_Alpha -= Time.deltaTime * kFadeSpeed;
        // E.g. at 0.74 with a 0.02 step alpha reaches 0.76, is clamped to 0.75, matches the target
        // and updates stop.
        m_Alpha = Mathf.Clamp(m_Alpha, 0.0f, kFadedInAlpha);
        
        if (desiredAlpha == m_Alpha)
            enabled = false;
        // The parent camera renders only while some alpha remains.
        transform.parent.camera.enabled = m_Alpha != 0.0f;
        transform.renderer.material.SetColor("_TextColor", new Color(0.0f, 0.0f, 0.0f, m_Alpha));
    }
}
