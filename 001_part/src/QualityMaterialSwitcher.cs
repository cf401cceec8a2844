/*
 * Chooses the renderer's material from quality level 0 to 5: 0–1 fastest, 2 simple, 3–5 good.
 * Other levels leave the material unchanged. Awake reads the saved "UnityGraphicsQuality",
 * defaulting to 3.
 */
using UnityEngine;

public class QualityMaterialSwitcher : MonoBehaviour
{
	public Material fastest;

	public Material simple;

	public Material good;

	private void Awake()
	{
		int quality = PlayerPrefs.GetInt("UnityGraphicsQuality", 3);
		GraphicsChanged(quality);
	}

	private void Update()
	{
		// The component turns itself off after its first Update.
		base.enabled = false;
	}

	public void GraphicsChanged(int level)
	{
		switch (level)
		{
		case 0:
		case 1:
			base.renderer.material = fastest;
			break;
		case 2:
			base.renderer.material = simple;
			break;
		case 3:
		case 4:
		case 5:
			base.renderer.material = good;
			break;
		}
	}
}
