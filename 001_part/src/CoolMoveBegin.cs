/*
 * Records when this trigger was hit, for CoolMoveEnd to time the move; -1 means not yet.
 */
using UnityEngine;


public class CoolMoveBegin : EnterExitTrigger {
	
	[System.NonSerialized]
	public float m_EnterTime = -1;
	
	
	bool CollisionEvent (Collider other) {
		m_EnterTime = Time.time;
		return true;
	}
}
