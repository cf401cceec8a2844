/*
 * Calls the inherited ActivateDelayed once, m_Delay seconds after Awake.
 */
using UnityEngine;

public class DelayedTrigger : ActivateTrigger
{
    public float m_Delay = 2.0f;

    public void Awake()
    {
        Invoke("ActivateDelayed", m_Delay);
    }
}
