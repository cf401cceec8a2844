/*
 * When collected, this pickup broadcasts DoActivateTrigger to the target and its children, if a
 * target is set.
 */
using UnityEngine;


public class TriggerPickup : PickupController {
	public GameObject m_Target;
	
	protected override void DidPickup (GameManager manager) {
		if (m_Target != null) {
			m_Target.BroadcastMessage ("DoActivateTrigger");
		}
	}
}
