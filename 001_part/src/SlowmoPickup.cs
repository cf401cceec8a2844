/*
 * On pickup, asks the manager's TimeScaleManager to slow time for m_SlowDownLength seconds.
 */
using UnityEngine;

public class SlowmoPickup : PickupController
{
	public float m_SlowDownLength = 3.0f;
    
	protected override void DidPickup(GameManager manager)
	{
		TimeScaleManager tsm = manager.GetComponent(typeof(TimeScaleManager)) as TimeScaleManager;
		tsm.PickedupSlowmo(m_SlowDownLength);
	}
}
