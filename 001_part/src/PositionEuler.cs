using UnityEngine;

/**
 * controls position of camera relative to player, in euler angles
 * instead of a Quaternion (for Quaternion interpolation somewhat
 * superior, but allows only interpolation of 180 degree difference)
 */
internal class PositionEuler : MonoBehaviour {
	// Parameters
	private float m_HeightDamping;

	/** delay factor for 'catching up' behind the player 
	 * the closer the slower the camera moves behind the player
	 **/
	public float kAngularDamping = 10.0f;
	
	// Maximal angular deviation of camera per second, in Euler-Angle degrees
	public float kMaxAngularSpeed = 500.0f;
	
	// Amount of damping on the up-down position
	public float kHeightDamping = 4.0f;
	/// <summary>
	/// Used while airborne; on regaining contact the damping eases back toward kHeightDamping.
	/// </summary>
	public float kHeightDampingInAir = 1f;

	// Maximum allowed height position of camera above representative camera
	// target position
	public float kMaxHeightDistance = 2.0f;
		
	//'RELATIVE' angle towards z axis
	private float m_Rotation = 0.0f;
	//ABSOLUTE height of camera position
	private float m_Height = 0.0f;

	/// <summary>
	/// Rate at which the working distance approaches the requested distance each second.
	/// </summary>
	private float kDistanceDamping = 2f;
	private float m_CurrentCameraDistance = 0f;

	private void Awake() {
		m_HeightDamping = kHeightDamping;
	}
	
	/// <summary>
	/// Sets the current position.
	/// </summary>
	/// <param name='curPos'>
	/// Current camera position according to the camera transform.
	/// </param>
	/// <param name='lastPos'>
	/// This is the last calculated position from the camera transform, 
	/// which may not equal the projected position based on the oldTargetPosition to curPos, but
	/// will often do so. If only one position is available, it can be assigned to both positions.
	/// </param>
	/// <param name='targetPos'>
	/// The position of the target (e.g. the critter), not the focus.
	/// </param>
	public void SetCurrentPosition(Vector3 curPos, Vector3 lastPos, Vector3 targetPos)
	{
		Vector3 diff = targetPos - curPos;
		diff.y = 0;
		
		m_Height = curPos.y;
		m_CurrentCameraDistance = diff.magnitude;
		
		// Below 0.01 the direction is too short to normalize reliably, so the heading falls back
		// to 0.
		if(m_CurrentCameraDistance > 0.01f)
			m_Rotation = EulerHelper.XAngleFromDirection(Vector3.Normalize(diff));
		else
			m_Rotation = 0.0f;
	}
	
	/// <summary>
	/// Recalculates camera position.
	/// </summary>
	/// <param name='targetPosition'>
	/// Ball position.
	/// </param>
	/// <param name='targetDirection'>
	/// Critter movement direction.
	/// </param>
	/// <param name='cameraDistance'>
	/// Distance between the camera and the critter.
	/// </param>
	public Vector3 UpdatePosition(Vector3 targetPosition, Vector3 targetDirection, float cameraDistance, bool hasContact) {
		// Order matters: heading and height update the state that UpdatePlacement then reads.
		float elapsed = Time.deltaTime;
		
		//damping factors scale with elapsed time
		m_CurrentCameraDistance = Mathf.ClampedLerp(m_CurrentCameraDistance, cameraDistance, elapsed * kDistanceDamping);
		
		RotateSmoothly(targetDirection);
		SmoothHeight(targetPosition, targetDirection, cameraDistance, hasContact);
		return (UpdatePlacement(targetPosition));
	}
	
	/**
	 * Smoothly rotates the camera to face the given target direction.
	 **/
	private void RotateSmoothly(Vector3 targetDirection) {
		// Heading is kept before the vertical check only for the early return below.
		float targetRotation = EulerHelper.XAngleFromDirection(targetDirection);
		// A nearly vertical direction has no stable heading, so the previous heading is kept.
		if(Mathf.Abs(Vector3.Dot(targetDirection, Vector3.up)) > 0.99f)
			return;
		
		// adjust angles before damping, for smooth fly-over
		EulerHelper.FixAngle(targetRotation, ref m_Rotation);
			       
		float damping = kAngularDamping * Time.deltaTime;
		float newRotation = Mathf.ClampedLerp(m_Rotation, targetRotation, damping);
		
		float diffRot = newRotation-m_Rotation;
		// Caps turning at kMaxAngularSpeed degrees per second; at 500 and 60 fps that is about 8.3
		// degrees per frame.
		float maxdiff = kMaxAngularSpeed*Time.deltaTime;
		diffRot = Mathf.Clamp(diffRot, -maxdiff, maxdiff);
		
		m_Rotation += diffRot;
	}
	
	private void SmoothHeight(Vector3 targetPosition, Vector3 targetDirection, float cameraDistance, bool hasContact) {
		// determine target position height
		float targetHeight = targetPosition.y - targetDirection.y * cameraDistance;
		// damp height
		if(hasContact) {			
			// After landing the damping returns gradually at rate 1.3 per second instead of
			// snapping stiff.
			m_HeightDamping = Mathf.ClampedLerp(m_HeightDamping, kHeightDamping, Time.deltaTime * 1.3f);
		} else {
			m_HeightDamping = kHeightDampingInAir;
		}
		
		float damping = m_HeightDamping * Time.deltaTime;
		m_Height = Mathf.ClampedLerp(m_Height, targetHeight, damping);
	}
	
	// Calculate the placement in world space relative from the ball
	// Multiply the result with the rotation vector to get the rotational
	// coordinates.
	// "Transform" the configuration into the world space by adding the
	// ball's world position to the transformed ball position
	private Vector3 UpdatePlacement(Vector3 targetPosition) {
		// m_Rotation is in degrees while AxisAngle takes radians.
		Quaternion rotation = Quaternion.AxisAngle(Vector3.up, m_Rotation*Mathf.Deg2Rad);
		Quaternion rotationInv = rotation;
		Vector3 vectorRelCameraPosition;
		Vector3 vectorCameraPosition;
		
		Vector3 offsetDir = new Vector3(0, 0, m_CurrentCameraDistance);

		vectorRelCameraPosition = rotationInv * offsetDir;
		vectorCameraPosition = targetPosition - vectorRelCameraPosition;
		// Height comes from the damped value, not from the rotated offset, which stays horizontal.
		vectorCameraPosition.y = m_Height;
		
		return (vectorCameraPosition);
	}
	
	
}
