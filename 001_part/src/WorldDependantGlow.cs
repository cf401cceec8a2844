/*
 * Configures the FXGlow on this object with one of six inspector-set groups of glow parameters,
 * chosen by the world that MapInfo reports. Awake looks up the component and calls Apply. Apply
 * switches on the world and copies the matching seven values through the private overload. A world
 * that matches no case leaves the glow untouched.
 */
using UnityEngine;

public class WorldDependantGlow : MonoBehaviour {
	/// <summary>
	/// The prefixes nm, mz, mo, uw, sp and an pair with the worlds newmexico, montezuma,
	/// themonster, underwater, screampark and ancient in the switch below.
	/// </summary>
	public float nmAlphaScale;
	public float nmThreshold;
	public float nmSize;
	public float nmStrength;
	public float nmFalloff;
	public float nmGlareBrightness;
	public float nmSourceBrightness;

	public float mzAlphaScale;
	public float mzThreshold;
	public float mzSize;
	public float mzStrength;
	public float mzFalloff;
	public float mzGlareBrightness;
	public float mzSourceBrightness;

	public float moAlphaScale;
	public float moThreshold;
	public float moSize;
	public float moStrength;
	public float moFalloff;
	public float moGlareBrightness;
	public float moSourceBrightness;

	public float uwAlphaScale;
	public float uwThreshold;
	public float uwSize;
	public float uwStrength;
	public float uwFalloff;
	public float uwGlareBrightness;
	public float uwSourceBrightness;

	public float spAlphaScale;
	public float spThreshold;
	public float spSize;
	public float spStrength;
	public float spFalloff;
	public float spGlareBrightness;
	public float spSourceBrightness;

	public float anAlphaScale;
	public float anThreshold;
	public float anSize;
	public float anStrength;
	public float anFalloff;
	public float anGlareBrightness;
	public float anSourceBrightness;


	public WorldDependantGlow () {}
	
	public void Update () {}

	public void Apply (FXGlow glow) {
		Level.World world = MapInfo.GetWorldForGlowHack ();

		// Each case passes its group's seven values in the order of the overload's parameters.
		switch (world) {
		case Level.World.newmexico:
			Apply (glow, nmAlphaScale, nmThreshold, nmSize, nmStrength, nmFalloff, 
			       nmGlareBrightness, nmSourceBrightness);
			break;
		case Level.World.montezuma:
			Apply (glow, mzAlphaScale, mzThreshold, mzSize, mzStrength, mzFalloff, 
			       mzGlareBrightness, mzSourceBrightness);
			break;
		case Level.World.themonster:
			Apply (glow, moAlphaScale, moThreshold, moSize, moStrength, moFalloff, 
			       moGlareBrightness, moSourceBrightness);
			break;
		case Level.World.underwater:
			Apply (glow, uwAlphaScale, uwThreshold, uwSize, uwStrength, uwFalloff, 
			       uwGlareBrightness, uwSourceBrightness);
			break;
		case Level.World.screampark:
			Apply (glow, spAlphaScale, spThreshold, spSize, spStrength, spFalloff, 
			       spGlareBrightness, spSourceBrightness);
			break;			
		case Level.World.ancient:
			Apply (glow, anAlphaScale, anThreshold, anSize, anStrength, anFalloff, 
			       anGlareBrightness, anSourceBrightness);
			break;
			
		default:
			break;
		}
	}

	public void Awake () {
		// The glow is configured only here at Awake, so later changes to these fields take effect
		// only if Apply is called again.
		FXGlow glow = GetComponent(typeof(FXGlow)) as FXGlow;
		Apply (glow);
	}
	
	/// <summary>
	/// Copies each value straight onto the matching FXGlow field, with no scaling or range checks.
	/// </summary>
	void Apply (FXGlow glow, float alphaScale, float threshold, float size, float strength, float falloff, float glareBrightness, float sourceBrightness) {
		glow.m_AlphaScale = alphaScale;
		glow.m_Threshold = threshold;
		glow.m_Size = size;
		glow.m_Strength = strength;
		glow.m_Falloff = falloff;
		glow.m_GlareBrightness = glareBrightness;
		glow.m_SourceBrightness = sourceBrightness;
	}
}
