/*
 * Constrains a position, and optionally a rotation, to a plane set by this object's local
 * transform. Entering the trigger passes this component to the FixCamera singleton's
 * StartConstrain, and leaving calls EndConstrain. ConstrainPosition and ConstrainRotation compute
 * the constrained values. The plane's normal is the local forward, up or right axis turned by the
 * local rotation. m_Offset, turned the same way, shifts the result off the plane.
 */
using UnityEngine;
using System;

public class ConstrainToPlane : EnterExitTrigger {

	/// <summary>
	/// Selects which local axis serves as the plane normal; FixXAndZDistance uses no plane and
	/// zeroes x and z instead.
	/// </summary>
	public enum ConstrainMode {

		FixZDistance,
		FixYDistance,
		FixXDistance,

		FixXAndZDistance
	}

	public ConstrainMode m_ConstrainMode;
	public Vector3 m_Offset = Vector3.zero;
	public bool m_FixRotation = false;
	
	/// <summary>
	/// Self-check of Plane.ProjectPoint: the plane through (0,3,0) with normal up has d = -3, so
	/// (0,10,5) moves down by 10 - 3 = 7 to (0,3,5); any other result throws.
	/// </summary>
	ConstrainToPlane () {
		Plane p = new Plane(Vector3.up, Vector3.up * 3);
		
		Vector3 projected = p.ProjectPoint(Vector3.up * 10 + Vector3.fwd*5);
		if (projected != Vector3.up*3 + Vector3.fwd*5)
			throw new Exception("Failed Plane unit test");
	}
	
	public override void EnterTrigger () {
		FixCamera fixCamera = FixCamera.singleton;
		if (fixCamera != null) {
			fixCamera.StartConstrain (this);
		}
	}
	
	public override void ExitTrigger () {
		FixCamera fixCamera = FixCamera.singleton;
		if (fixCamera != null) {
			fixCamera.EndConstrain ();
		}
	}
	
	/// <summary>
	/// The plane passes through localPosition and is turned by localRotation, so position is taken
	/// in the same space; a mode value not listed below returns position unchanged.
	/// </summary>
	public virtual Vector3 ConstrainPosition (Vector3 position) {
	

		if (m_ConstrainMode == ConstrainMode.FixZDistance)
		{
			Vector3 normal = Vector3.fwd;
			Plane localPlane = new Plane(transform.localRotation * normal, transform.localPosition);
			return localPlane.ProjectPoint(position) + transform.localRotation * m_Offset;
		}
		else if (m_ConstrainMode == ConstrainMode.FixYDistance) 
		{
			Vector3 normal = Vector3.up;
			Plane localPlane = new Plane(transform.localRotation * normal, transform.localPosition);
			return localPlane.ProjectPoint(position) + transform.localRotation * m_Offset;
		}
		else if (m_ConstrainMode == ConstrainMode.FixXAndZDistance)
		{ 
			// Keeps only y of the input and ignores the transform's position, adding just the
			// rotated offset.
			Vector3 pos = position;
			pos.z =0;
			pos.x = 0;
			return pos + transform.localRotation * m_Offset;
		}
		else if (m_ConstrainMode == ConstrainMode.FixXDistance)
		{
			Vector3 normal = Vector3.right;
			Plane localPlane = new Plane(transform.localRotation * normal, transform.localPosition);
			return localPlane.ProjectPoint(position) + transform.localRotation * m_Offset;
		}
		return position;
	}

	/// <summary>
	/// Faces along the negated offset component on the mode's axis: FixZDistance with m_Offset.z =
	/// -10 looks 10 units down local forward. Every mode other than FixZDistance and FixYDistance
	/// uses x.
	/// </summary>
	public virtual Quaternion ConstrainRotation (Vector3 targetPosition, Quaternion rotation, float minScreen, float maxScreen) {
		if (!m_FixRotation)
			return rotation;
		
		Vector3 targetDirection;
		Vector3 up;
		
		if (m_ConstrainMode == ConstrainMode.FixZDistance) {
			targetDirection = -Vector3.fwd * m_Offset.z;
			up = Vector3.up;
		} else if (m_ConstrainMode == ConstrainMode.FixYDistance) {
			targetDirection = -Vector3.up * m_Offset.y;
			up = Vector3.fwd;
		} else {
			targetDirection = -Vector3.right * m_Offset.x;
			up = Vector3.up;
		}
		
		return Quaternion.LookRotation (transform.localRotation * targetDirection, transform.localRotation *up);
	}
	
	/// <summary>
	/// Marks the offset point in world space with green rays along the local up and right axes.
	/// </summary>
	void DrawGizmos () {
		
		Vector3 position = transform.TransformPoint (m_Offset);
		Vector3 up = transform.TransformDirection (Vector3.up);
		Vector3 left = transform.TransformDirection (Vector3.right);
		
		Gizmos.color = Color.green;
		Gizmos.DrawRay (position, up);
		Gizmos.DrawRay (position, left);
	}
	
	
}
