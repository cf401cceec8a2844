/*
 * Reports every collision event to GameManager as a fall-out and returns true.
 */
using UnityEngine;

public class FalloutCollider : MonoBehaviour { 
	void Reset()
	{
		gameObject.layerMask = 0;
		if (primitiveCollider != null)
		{
			primitiveCollider.collidesWith = 2;
		} 
	}
	
	bool CollisionEvent() {
		GameManager.singleton.FalloutColliderWasHit();
		return true;
	}
}
