/*
 * Computes a camera rotation that yaws toward a target and tilts it so the target's viewport
 * height lands in a band. UpdateRotation sets the camera transform to a yaw-plus-current-pitch
 * rotation, then CalculateTiltAngle probes tilts against that rotation and restores it before
 * returning.
 */
using UnityEngine;

internal class LooseCameraRotator : MonoBehaviour {
	public float m_Damping = 1f;
	
	public float m_HardMinLimit = 0f;
	public float m_HardMaxLimit = 1f;

	public Quaternion UpdateRotation(Vector3 targetPosition, float minScreenCenter, float maxScreenCenter) {
		Camera cam = camera;
		TransformComponent camTransform = cam.transform;
		Quaternion openRotation = camTransform.rotation;
		
		Vector3 cameraForward = EulerHelper.XYAngleFromDirection(camTransform.TransformDirection(Vector3.fwd));
		Vector3 targetPosition2target = EulerHelper.XYAngleFromDirection(targetPosition - camTransform.position);
		// Yaw comes from the direction to the target, pitch from the camera's current forward.
		Quaternion rotation = Quaternion.AxisAngle(Vector3.up, targetPosition2target.x * Mathf.Deg2Rad);
		rotation *= Quaternion.AxisAngle(Vector3.right, cameraForward.y * Mathf.Deg2Rad);
		camTransform.rotation = rotation;
		
		float rotationAngleForMin = CalculateTiltAngle(minScreenCenter, maxScreenCenter, targetPosition, rotation);
		// The band correction is scaled by m_Damping*deltaTime, capped at 1; with damping 1 at 60
		// fps about 1/60 of it is applied.
		rotationAngleForMin *= Mathf.Min(m_Damping * Time.deltaTime, 1.0f);
		
		// Soften rotation
		float rotationAngleForMax = CalculateTiltAngle(m_HardMinLimit, m_HardMaxLimit, targetPosition, rotation);

		// The hard-limit correction is undamped and wins when larger, so the target is pulled back
		// inside the hard range at once while the band is reached gradually.
		if(Mathf.Abs(rotationAngleForMax) > Mathf.Abs(rotationAngleForMin)) {
			// Don't dampen the rotation at hard limits
			return (rotation * Quaternion.AxisAngle(Vector3.right, rotationAngleForMax));
		} else {
			return (rotation * Quaternion.AxisAngle(Vector3.right, rotationAngleForMin));
		}
	}

	private float CalculateTiltAngle(float min, float max, Vector3 targetPosition, Quaternion currentRotation) {
		Camera cam = camera;
		TransformComponent camTransform = cam.transform;
		Quaternion openRotation = camTransform.rotation;
		camTransform.rotation = currentRotation;

		// calculate angle to tilt upwards or downwards to reach border of screencenter
		Vector3 screenPosition = cam.WorldToViewportPoint(targetPosition);
		
		// if (>) min and <= max, then no rotation needed
		float rotationAngle = 0.0f;
		if( screenPosition.y < min || screenPosition.y > max)
		{
			float targetBorder = screenPosition.y < min ? min : max;
			// rotate until we get as close as possible to either the max or min screen boundaries
			for ( int i = 0;
				Mathf.Abs( screenPosition.y - targetBorder ) > 0.001f && i < 10;
				i++ )
			{
				// Each step adds the remaining viewport error directly to the angle and
				// re-measures, stopping within 0.001 of the border or after 10 steps; inside the
				// band the angle stays 0.
				rotationAngle += targetBorder - screenPosition.y;
				camTransform.rotation = currentRotation * Quaternion.AxisAngle(Vector3.right, rotationAngle);
				screenPosition = cam.WorldToViewportPoint(targetPosition);
			}
		}
		camTransform.rotation = openRotation;
		return(rotationAngle);
	}
}
