/*
 * In Awake, adds one white line from m_EndPoint to m_StartPoint to the attached LineRenderer, 3
 * wide at both ends.
 */
using UnityEngine;

public class VerticalLine : MonoBehaviour
{
	public Vector3 m_StartPoint;
    public Vector3 m_EndPoint;
    public float Width;
    
	void Awake()
	{
		LineRenderer lineRenderer = GetComponent(typeof(LineRenderer)) as LineRenderer;
		
		int index = lineRenderer.AddLine(Color.white, Color.white);
		lineRenderer.AddPosition(index, m_EndPoint);
		lineRenderer.AddPosition(index, m_StartPoint);
		lineRenderer.SetWidth(index, 3.0f, 3.0f);
	}

	void Update()
    {
    
    }
}
