/*
 * Turns stored player preferences into engine settings. A 0–5 graphics quality level picks
 * texture, lighting and render-texture settings and writes two derived prefs. Objects tagged
 * GraphicsChanged are then notified, the stored difficulty goes to the time-scale manager, and the
 * music and sound levels become volumes. Apply runs on Awake and again from LevelWasLoaded.
 */
using UnityEngine;

public class ApplySettings : MonoBehaviour {
	/// <summary>
	/// Assigned in the constructor, so it holds whichever instance was constructed last.
	/// </summary>
	public static ApplySettings singleton;

	ApplySettings () {
		singleton = this;
	}
	
	void Awake () {
		Apply ();
	}
	
	/// <summary>
	/// Maps a stored 0–3 level to a volume: 0→0, 1→0.3, 2→0.7, 3→1.0; any other value, including
	/// negatives, also gives full volume.
	/// </summary>
	float PrefsToSoundVolume (int level) {
		switch (level) {
		case 0:
			return 0.0f;
		case 1:
			return 0.3f;
		case 2:
			return 0.7f;
		case 3:
			return 1.0f;
		default:
			return 1.0f;
		}
	}
	
	/// <summary>
	/// Logs the engine values as they are now, so they reflect the last Apply.
	/// </summary>
	public void PrintToStatsFile () {
		PlayerDictionary.PrintEvent(" -RenderTEX "+RenderTexture.enabled);
		PlayerDictionary.PrintEvent(" -pixelLights "+Light.pixelLightCount);
		PlayerDictionary.PrintEvent(" -textureLimit "+Texture.masterTextureLimit);
	}

	public void Apply () {
		// Quality defaults to 3 when the pref is absent; the clamp keeps stored values inside the
		// switch, e.g. 9 becomes 5 and -2 becomes 0, so exactly one case runs.
		int _quality = PlayerPrefs.GetInt("UnityGraphicsQuality", 3);

		int graphicsQuality = Mathf.Clamp(_quality, 0, 5);
		
		// Each level costs more than the one before: only level 0 sets masterTextureLimit to 1,
		// which halves texture resolution. Render textures turn on from level 2, and pixel lights
		// and anisotropy start at level 3. ExpensiveWater and ParticleFX are written back to prefs
		// for other code to read.
		switch (graphicsQuality) {
		case 0:
			UnityEngine.Texture.masterTextureLimit = 1;
			UnityEngine.Texture.aniso = 0;
			UnityEngine.Light.pixelLightCount = 0;
			UnityEngine.RenderTexture.enabled = false;
			UnityEngine.PlayerPrefs.SetInt("ExpensiveWater", 0);
			UnityEngine.PlayerPrefs.SetInt("ParticleFX", 0);
			break;
		case 1:
			UnityEngine.Texture.masterTextureLimit = 0;
			UnityEngine.Texture.aniso = 0;
			UnityEngine.Light.pixelLightCount = 0;
			UnityEngine.RenderTexture.enabled = false;
			UnityEngine.PlayerPrefs.SetInt("ExpensiveWater", 0);
			UnityEngine.PlayerPrefs.SetInt("ParticleFX", 0);
			break;
		case 2:
			UnityEngine.Texture.masterTextureLimit = 0;
			UnityEngine.Texture.aniso = 0;
			UnityEngine.Light.pixelLightCount = 0;
			UnityEngine.RenderTexture.enabled = true;
			UnityEngine.PlayerPrefs.SetInt("ExpensiveWater", 0);
			UnityEngine.PlayerPrefs.SetInt("ParticleFX", 1);
			break;
		case 3:
			UnityEngine.Texture.masterTextureLimit = 0;
			UnityEngine.Texture.aniso = 1;
			UnityEngine.Light.pixelLightCount = 1;
			UnityEngine.RenderTexture.enabled = true;
			UnityEngine.PlayerPrefs.SetInt("ExpensiveWater", 1);
			UnityEngine.PlayerPrefs.SetInt("ParticleFX", 1);
			break;
		case 4:
			UnityEngine.Texture.masterTextureLimit = 0;
			UnityEngine.Texture.aniso = 1;
			UnityEngine.Light.pixelLightCount = 2;
			UnityEngine.RenderTexture.enabled = true;
			UnityEngine.PlayerPrefs.SetInt("ExpensiveWater", 1);
			UnityEngine.PlayerPrefs.SetInt("ParticleFX", 1);
			break;
		case 5:
			UnityEngine.Texture.masterTextureLimit = 0;
			UnityEngine.Texture.aniso = 2;
			UnityEngine.Light.pixelLightCount = 3;
			UnityEngine.RenderTexture.enabled = true;
			UnityEngine.PlayerPrefs.SetInt("ExpensiveWater", 1);
			UnityEngine.PlayerPrefs.SetInt("ParticleFX", 1);
			break;
		}

		// Each tagged object receives the clamped level, not the raw pref.
		foreach (GameObject g in GameObject.FindGameObjectsWithTag ("GraphicsChanged")) {
			g.SendMessage ("GraphicsChanged", graphicsQuality);
		}
		
		// Set the difficulty level
		int iDifficulty = PlayerPrefs.GetInt("DIFFICULTY", 1);
		// Difficulty defaults to 1 and is pushed only when a TimeScaleManager instance exists.
		if (TimeScaleManager.singleton != null) {
			TimeScaleManager.singleton.ResetToDifficultyBase (iDifficulty);
		}
		
		// And tell the sound settings too what they now are
		MusicPlayer.singleton.SetVolume(PrefsToSoundVolume(PlayerPrefs.GetInt("MUSIC VOLUME", 2)));
		// Both volumes default to stored level 2, which gives 0.7.
		UnityEngine.Audio.volume = PrefsToSoundVolume(PlayerPrefs.GetInt("SOUND VOLUME", 2));
	}
	
	/// <summary>
	/// Re-applies everything after a scene load, so the newly loaded tagged objects and managers
	/// get the current settings.
	/// </summary>
	public void LevelWasLoaded () {
		Apply ();
	}
}
