using UnityEngine;

/// <summary>
/// Sends DoActivateTrigger to the target and all its children, either when touched or when
/// ActivateDelayed is invoked (DelayedTrigger does that by name). Without a target, nothing
/// happens.
/// </summary>
public class ActivateTrigger : MonoBehaviour {
	public GameObject m_Target;
	private bool m_Activated = false;
	
	public void ActivateDelayed () {
		if (m_Target != null) {
			m_Target.BroadcastMessage ("DoActivateTrigger");
		}
	}
	
	/// <summary>
	/// Contacts repeat every physics step, so only the first one activates; otherwise a platform
	/// would be hastened on every step the ball stays on the trigger.
	/// </summary>
	bool CollisionEvent (Collider other) {
		if (!m_Activated) {
			m_Activated = true;
			ActivateDelayed ();
		}
		return true;
	}
}
