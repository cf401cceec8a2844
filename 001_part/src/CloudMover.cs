using UnityEngine;

public class CloudMover : MonoBehaviour
{
	public Vector3 m_Speed;
	public float m_LoopAmount;
	
	private Vector3 m_Position;
	
	private Vector3 m_Offset = Vector3.zero;
	
	/// <summary>
	/// In the editor, a Light on the same object supplies its spot angle as the loop distance.
	/// </summary>
	public void Reset(){
		var light = (Light)GetComponent(typeof(Light));
		if (light != null) {
			m_LoopAmount = light.spotAngle;
		}
	}
	
	// The cloud drifts from where it was placed.
	void Awake ()
	{
		m_Position = transform.localPosition;
	}
	
	//Update is called once per frame
	void Update ()
	{
		m_Offset += m_Speed * Time.deltaTime;
		
		// Wraps x and y at twice the loop amount so the layer repeats; z keeps growing. A loop
		// amount of zero gives NaN.
		m_Offset.y = m_Offset.y % (m_LoopAmount * 2f);
		m_Offset.x = m_Offset.x % (m_LoopAmount * 2f);
		
		transform.localPosition = transform.TransformDirection(m_Offset) + m_Position;
	}
}
