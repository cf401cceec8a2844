/*
 * Tilts this level root through Tilter and moves the tagged background so it follows only
 * vertically. Awake finds the background and throws if it is absent. DoReset zeroes the
 * background, this root and the first child.
 */
using UnityEngine;

public class LevelTilter : MonoBehaviour {
	TransformComponent m_Background;

	void Awake()
	{
		m_Background = GameObject.FindGameObjectWithTag("GooBackground")?.transform;
		if (m_Background == null)
		{
			throw new System.Exception("Level tilter background pivot can't be found. Needs to be tagged GooBackground" );
		}
		DoReset();
	}
	
	public void DoReset()
	{
		m_Background.position = Vector3.zero;
		transform.position = Vector3.zero;
		transform.rotation = Quaternion.identity;
		transform.GetChild(0).rotation = Quaternion.identity;
		transform.GetChild(0).position = Vector3.zero;
	}

	public void Tilt(Vector3 position, Quaternion rotation)
	{
		bool useTilter = true;
		if (useTilter)
		{
			Tilter.Tilt(transform, position, rotation);
			Vector3 targetWorldPosition = transform.GetChild(0).position;

			Vector3 vectorPivotToBackground = targetWorldPosition-position;
			// Subtracting the offset again leaves position, so this un-rotates the first child's
			// offset about the pivot. With identity rotation the child position is kept unchanged,
			// and then x and z are zeroed.
			targetWorldPosition = Quaternion.Inverse(rotation)*vectorPivotToBackground+(targetWorldPosition-vectorPivotToBackground);
			targetWorldPosition.x = 0.0f;
			targetWorldPosition.z = 0.0f;
			m_Background.position = targetWorldPosition;
		}
		else
		{
			Vector3 targetWorldPosition = transform.GetChild(0).position;
			transform.position = position;
			transform.GetChild(0).position = targetWorldPosition;
			m_Background.position = targetWorldPosition;
			transform.rotation = rotation;
		}
	}
	
}
