/*
 * Animates a foam material: each frame, three sine waves of time with separate speeds and phase
 * offsets go into the _waveTime color, with a constant offset in alpha.
 */
using UnityEngine;

public class FoamController : MonoBehaviour {
	public float offset1 = 0.0f;
	public float offset2 = 0.2f;
	public float offset3 = 0.0f;
	public float offset = 0.0f;
	public float speed1 = 0.2f;
	public float speed2 = 0.15f;
	public float speed3 = 0.4f;
	public float speed4 = 0.4f;

	public FoamController () {}

	public void Update () {
		// Wrapping at 2π keeps the sine argument small as Time.time grows, without changing the
		// sine's value.
		float timeValue = (Time.time * this.speed1 + this.offset1) % 6.2831855f;
		float timeValue2 = (Time.time * this.speed2 + this.offset2) % 6.2831855f;
		float timeValue3 = (Time.time * this.speed3 + this.offset3) % 6.2831855f;
		renderer.material.SetColor("_waveTime",
		                           new Color(Mathf.Sin(timeValue), Mathf.Sin(timeValue2), Mathf.Sin(timeValue3), this.offset));
	}
}
