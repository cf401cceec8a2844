/*
 * Holds the first child's Projector at the world rotation it had at Start, so it ignores the
 * parent's turns. Every LateUpdate it reapplies orthographic settings: near 0, far m_MaxDist,
 * spotAngle m_Radius.
 */
using UnityEngine;

public class Shadow : MonoBehaviour
{
	public float m_Radius = 1f;

	public float m_MaxDist = 5f;

	private Quaternion q;

	private Projector projector;

	private void Start()
	{
		q = base.transform.GetChild(0).rotation;
		projector = (base.transform.GetChild(0).GetComponent(typeof(Projector)) as Projector);
		projector.castlight = (projector.GetComponent(typeof(Light)) as Light);
	}

	private void LateUpdate()
	{
		projector.transform.rotation = q;
		projector.far = m_MaxDist;
		projector.near = 0f;
		projector.spotAngle = m_Radius;
		projector.ortho = true;
	}
}
