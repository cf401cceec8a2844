/*
 * Each frame, moves the object to where the ray through the top center of the ActualCamera view
 * meets a horizontal plane. The plane's height comes from pos, which is taken from the negated
 * local position until the camera is found.
 */
using UnityEngine;

public class WaterPlacer : MonoBehaviour
{
	Vector3 pos = new Vector3(0.001f, 0, 0);
	Camera m_Camera;
	// Update is called once per frame
	void LateUpdate ()
	{
		if (m_Camera == null)
		{
			pos = -transform.localPosition;
			
			GameObject game = GameObject.FindGameObjectWithTag("ActualCamera");
			if (game != null && game.camera != null)
			{	
				m_Camera = game.camera;
			}
			else
			{
				return;
			}
		}
	
		Ray ray = m_Camera.ViewportPointToRay(new Vector3(0.5f, 1, 1));
		float y = transform.parent.TransformPoint(pos).y;
		float denom = ray.direction.y;
	    float num = -Vector3.Dot(ray.origin, new Vector3(0,1,0)) - y;
	
		// The hit point's y works out to -y.
		float dist = num / denom;
		Vector3 vec = ray.origin + ray.direction * dist;
		
		transform.position = vec;
	}
}
