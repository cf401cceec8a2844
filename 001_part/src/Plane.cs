using UnityEngine;

/// <summary>
/// Plane stored as unit normal and d such that dot(normal, p) + d = 0 on the plane.
/// </summary>
public struct Plane {
	public Vector3 normal;
		// the normal of the plane
	public float d;
		// the distance from the orign((0,0,0)) to the plane (traveling along the normal)
	public Plane(Vector3 inNormal, Vector3 point) {
		normal = Vector3.Normalize(inNormal);
			// the normalized normal
		d = -Vector3.Dot(normal, point);
	}
	
	public Vector3 ProjectPoint(Vector3 point) {
		float distFromPlane = Vector3.Dot(normal, point);
		// Subtracts the signed distance along the normal, which lands the point on the plane.
		return point - normal * (distFromPlane + d);
	}
	
	public float GetDistance(Vector3 point) {
		// Signed: positive on the side the normal points to.
		return Vector3.Dot(normal, point) + d;
	}
}
