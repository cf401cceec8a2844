/*
 * Reports reaching the goal to the game manager on every collision event.
 */
using UnityEngine;

public class GoalTrigger : MonoBehaviour {
	
	private bool CollisionEvent(Collider other) {
		GameManager.singleton.ReachedGoal();
		return true;
	}
}
