/*
 * Runs a subclass's Action on the Rigidbody of each collider given to CollisionEvent, skipping
 * colliders that have none.
 */
using System;
using UnityEngine;

public abstract class AreaAction : Behaviour
{
	protected abstract void Action(Rigidbody rb);

	private bool CollisionEvent(Collider other)
	{
		Rigidbody rigidbody = other.GetComponent(typeof(Rigidbody)) as Rigidbody;
		if (rigidbody != null)
		{
			Action(rigidbody);
		}
		return true;
	}
}
