/*
 * Plays the gui_in clip by hand. GetReady fetches the clip and resets the clock. Update samples
 * the clip at the elapsed time, then holds the last frame and disables itself.
 */
using UnityEngine;

public class HUDPivot : MonoBehaviour
{
    public HUDPivot()
    {
        
    }
	private Animation m_Animation;
    private float m_Time = 0;
    void Update()
    {
        m_Time += Time.deltaTime;
        if (m_Time < m_Animation.length)
        {
            gameObject.SampleAnimation(m_Animation, m_Time);
        }
        else
        {
            gameObject.SampleAnimation(m_Animation, m_Animation.length);
            enabled = false;
        }
    }
    
    private void GetReady()
	{
		// GetReady must run before Update, because m_Animation is only assigned here.
		m_Animation = animation.GetAnimation("gui_in");
        m_Time = 0;
        enabled = true;
	}
    
	private void StopPlay(bool falling)
	{
        animation.Play("gui_out");
	}
}
