/*
 * Stretches local x from a 4:3 layout to the camera's aspect, so x 2 at 16:9 becomes about 2.67.
 */
using UnityEngine;

public class HUDScreenWidth : MonoBehaviour {
	public Camera m_Camera;
	
	void Awake () 
	{
		Vector3 wp = transform.localPosition;
		Camera camera;
		if (m_Camera != null)
		{
			camera = m_Camera;
		}
		else
		{	
			camera = transform.parent.parent.camera;
		}
		float aspect = camera.GetScreenWidth() / camera.GetScreenHeight();
		
		wp.x = wp.x / 1.33f * aspect;
		transform.localPosition = wp;
	}
	
}
