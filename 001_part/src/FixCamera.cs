/*
 * Holds an optional ConstrainToPlane. While one is set, camera position and rotation updates are
 * delegated to it.
 */
using UnityEngine;

public class FixCamera : MonoBehaviour 
{
	ConstrainToPlane m_Constrain;
	static public FixCamera singleton;
	
	public void StartConstrain(ConstrainToPlane constrain)
	{
		m_Constrain = constrain;
	}
	
	public void EndConstrain()
	{
		m_Constrain = null;
	}
	
	public bool IsConstraining()
	{
		return m_Constrain != null;
	}
	
	public Vector3 UpdatePosition(Vector3 targetPosition, Vector3 targetDirection, float cameraDistance)
	{
		// Needs StartConstrain first; with no constraint this throws.
		return m_Constrain.ConstrainPosition(targetPosition);
	}
	
	public Quaternion UpdateRotation(Vector3 targetPosition, float screenCenterMin, float screenCenterMax)
	{
		return m_Constrain.ConstrainRotation(targetPosition, transform.rotation, screenCenterMin, screenCenterMax);
	}
	

	FixCamera()  
	{
		// Each construction overwrites the static reference, so the last instance wins.
		singleton = this;
	}	


}
