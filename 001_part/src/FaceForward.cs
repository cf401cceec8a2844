/*
 * Turns the object each frame to look along its change in local position since it last moved,
 * using world up.
 */
using System;
using UnityEngine;

public class FaceForward : MonoBehaviour
{
	private Vector3 oldPos;

	public float stiffness = 1f;

	private void Awake()
	{
		oldPos = base.transform.localPosition;
	}

	public void Update()
	{
		Vector3 localPosition = base.transform.localPosition;
		// Rotation changes only after movement, so a still object keeps its heading and no zero
		// vector is normalized.
		if (localPosition != oldPos)
		{
			Vector3 dir = Vector3.Normalize(localPosition - oldPos);
			Quaternion to = Quaternion.LookRotation(dir, Vector3.up);
			base.transform.localRotation = to;
			oldPos = localPosition;
		}
	}
}
