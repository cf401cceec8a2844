/*
 * Keeps this object at its parent camera's position, pushed ahead along camera velocity, and
 * unrotated.
 */
using UnityEngine;

public class CameraParticles : WorldDependantInstancer
{
	public float m_LookAhead = 1;
	
	private void Update()
	{
		TransformComponent parent = transform.parent;
		Camera cam = parent.camera;
		transform.position = parent.position + cam.velocity*m_LookAhead;
		transform.rotation = Quaternion.identity;
	}
}
