/*
 * Plays one of ten assigned Animations on this object through PlayAnimation while the matching
 * number key 0 to 9 is held. Slots left unassigned are ignored.
 */
using UnityEngine;

public class DemoCameraAnimator : MonoBehaviour
{
	public Animation a0;

	public Animation a1;

	public Animation a2;

	public Animation a3;

	public Animation a4;

	public Animation a5;

	public Animation a6;

	public Animation a7;

	public Animation a8;

	public Animation a9;

	private void Update()
	{
		// Each held key is checked separately. If several are held, every matching animation is
		// played in key order 0 to 9 within the same frame, and this repeats each frame they stay
		// down.
		if (Input.GetKey("0") && a0 != null)
		{
			gameObject.PlayAnimation(a0);
		}
		if (Input.GetKey("1") && a1 != null)
		{
			gameObject.PlayAnimation(a1);
		}
		if (Input.GetKey("2") && a2 != null)
		{
			gameObject.PlayAnimation(a2);
		}
		if (Input.GetKey("3") && a3 != null)
		{
			gameObject.PlayAnimation(a3);
		}
		if (Input.GetKey("4") && a4 != null)
		{
			gameObject.PlayAnimation(a4);
		}
		if (Input.GetKey("5") && a5 != null)
		{
			gameObject.PlayAnimation(a5);
		}
		if (Input.GetKey("6") && a6 != null)
		{
			gameObject.PlayAnimation(a6);
		}
		if (Input.GetKey("7") && a7 != null)
		{
			gameObject.PlayAnimation(a7);
		}
		if (Input.GetKey("8") && a8 != null)
		{
			gameObject.PlayAnimation(a8);
		}
		if (Input.GetKey("9") && a9 != null)
		{
			gameObject.PlayAnimation(a9);
		}
	}
}
