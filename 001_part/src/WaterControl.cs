/*
 * Each frame, packs four wave phases into the "_waveTime" colour, one per channel, as (time ×
 * speed + offset) mod 1. For example, speed1 0.2 at time 7 gives r = 0.4.
 */
using UnityEngine;

public class WaterControl : MonoBehaviour
{
	public float offset1;

	public float offset2 = 0.2f;

	public float offset3;

	public float offset4;

	public float speed1 = 0.2f;

	public float speed2 = 0.15f;

	public float speed3 = 0.4f;

	public float speed4 = 0.4f;

	public void Update()
	{
		float r = (Time.time * speed1 + offset1) % 1f;
		float g = (Time.time * speed2 + offset2) % 1f;
		float b = (Time.time * speed3 + offset3) % 1f;
		float a = (Time.time * speed4 + offset4) % 1f;
		base.renderer.material.SetColor("_waveTime", new Color(r, g, b, a));
	}
}
