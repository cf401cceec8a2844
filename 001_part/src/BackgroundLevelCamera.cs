/*
 * Orbits the camera around a focus point that glides back and forth between the level center and
 * the respawn point, while fading a GUILayer background texture in or out over the view. Enable
 * and Disable switch both the camera and this component. LevelWasLoaded refreshes the focus points
 * and the skybox through RebuildCameraInfo. Each Update advances the shared clock and steps the
 * fade, then derives the focus, distance and orbit angle from that clock.
 */
using UnityEngine;

// A camera that rotates around and focuses on important points in the level.
// It has a background image thats renders before it renders anything so that it can cover up when levels have not yet been generated.
public class BackgroundLevelCamera : MonoBehaviour
{
	/// <summary>
	/// Seconds per full orbit: the angle in Update is time * 2π / 20, so after 5 s the camera has
	/// turned a quarter circle.
	/// </summary>
	private const float kOneRevolution = 20.0f;
	/// <summary>
	/// Half-period in seconds of the focus glide: SmoothUnitPingPong rises from 0 to 1 over 4.12 s
	/// and falls back over the next 4.12 s.
	/// </summary>
	private const float kRespawnLevelCenterMove = 4.12f;
	
	/// <summary>
	/// Pitch in radians, applied after the yaw, that tilts the orbit out of the horizontal plane.
	/// </summary>
	private const float kUpAngle = -0.4f;
	private const float kRespawnPointDistance = 10.0f;

	private const int kNoFade = 0, kFadein = 1, kFadeout = 2;

	public const float kBackgroundFadeLength = 0.8f;
	
	private bool kDebugBackgroundCamera = false;
	
	private float m_Time;
	private float m_Distance = 60.0f;
	private float m_LevelCenterDistance = 60.0f;
	private float m_Fade = 0.0f;
	private int m_FadeState = kNoFade;
	
	private Vector3 m_LevelCenter;
	private Vector3 m_Respawn;
	
	public void Enable ()
	{
		camera.enabled = true;
		enabled = true;
		
		// Only scene index 3 and up starts fading the background out; lower indices leave the fade
		// state unchanged.
		if (Application.loadedLevel >= 3)
		{
			m_Fade = 0.0f;
			m_FadeState = kFadeout;
		}
	}
	
	public void Disable ()
	{
		camera.enabled = false;
		enabled = false;
	}

	void Awake()
	{
		var gui = GetComponent(typeof(GUILayer)) as GUILayer;
		if (gui != null)
		{
			// The background starts grey and fully transparent, so the first fade-in rises from
			// invisible.
			gui.GetTexture("background").color = new Color(0.5f, 0.5f, 0.5f, 0.0f);
			gui.enabled = false;
		}
		
		if (kDebugBackgroundCamera)
		{
			RebuildCameraInfo();
			
			Enable();
			FadeoutBackgroundImage();
		}
	}
	
	void RebuildCameraInfo()
	{
		m_Time = 0.0f;
		
		var respawn = GameObject.FindGameObjectWithTag("Respawn");
		if (respawn != null)
		{
			m_Respawn = respawn.transform.position;
		}
		else
		{
			m_Respawn = new Vector3 (0.0f, 0.0f, 0.0f);
			Debug.Log("Level " + (Application.loadedLevel - 3) + " has no respawn point!");
		}
		
		var levelCenter = GameObject.FindGameObjectWithTag("LevelCenter");
		if (levelCenter != null)
		{
			m_LevelCenter = levelCenter.transform.position;
		}
		else
		{
			// Without a LevelCenter object both focus points coincide, so the camera only zooms in
			// and out around the respawn point.
			m_LevelCenter = m_Respawn;
		}
		
		var levelInfo = LevelInfo.singleton;
		var skybox = (Skybox)this.GetComponent(typeof(Skybox));	
		if (levelInfo != null)
		{
			skybox.material = levelInfo.skybox;
			// With no LevelInfo, m_LevelCenterDistance keeps its previous value.
			m_LevelCenterDistance = levelInfo.levelRadius * 1.4f;
		}
		else
		{
			skybox.material = null;
		}	
	}
	
	public void FadeinBackgroundImage()
	{
		m_FadeState = kFadein;
	}
	
	public void FadeoutBackgroundImage()
	{
		m_FadeState = kFadeout;
	}
	
	void UpdateFade()
	{
		if (m_FadeState == kNoFade)
			return;
		
		var gui = GetComponent(typeof(GUILayer)) as GUILayer;
		if (gui != null)
		{
			var texture = gui.GetTexture("background");
			
			if (m_FadeState == kFadein)
			{
				gui.enabled = true;
				
				// m_Fade rises by 1/0.8 per second; at 60 fps each frame adds about 0.0208,
				// reaching 1 after about 48 frames.
				m_Fade += Time.deltaTime / kBackgroundFadeLength;
				if (m_Fade > 1.0f)
				{
					m_Fade = 1.0f;
					m_FadeState = kNoFade;
				}
			}
			else
			{
				m_Fade -= Time.deltaTime / kBackgroundFadeLength;
				if (m_Fade < 0.0f)
				{
					m_Fade = 0.0f;
					m_FadeState = kNoFade;
					// The GUILayer is switched off only once the texture is fully transparent.
					gui.enabled = false;
				}
			}
		
			Color color = texture.color;
			color.a = m_Fade;
			texture.color = color;
		}
	}

	void Update()
	{
		m_Time += Time.smoothDeltaTime;	
		UpdateFade();
		
		float respawnWeight = SmoothUnitPingPong(m_Time, kRespawnLevelCenterMove);
		Vector3 focus = Vector3.Lerp(m_LevelCenter, m_Respawn, respawnWeight);
		
		Debug.DrawLine(m_Respawn, focus, Color.white);
		
		// Zooms from the level-radius distance at weight 0 down to 10 units at the respawn point.
		m_Distance = Mathf.Lerp(m_LevelCenterDistance, kRespawnPointDistance, respawnWeight);
		
		float angle = (m_Time * 2.0f * Mathf.PI) / kOneRevolution;
		
		Quaternion q = Quaternion.AxisAngle(Vector3.up, angle);
		q *= Quaternion.AxisAngle(Vector3.right, kUpAngle);

		// The camera sits m_Distance along the rotated forward axis from the focus and looks back
		// along its negation, so it always faces the focus.
		transform.position = q * (Vector3.forward * m_Distance) + focus;
		transform.rotation = Quaternion.LookRotation(q * -Vector3.forward, Vector3.up);
	}
	
	public void LevelWasLoaded(int level)
	{
		// Play scenes, index 3 and up as in Enable, rebuild focus points.
		if (level >= 3)
		{
			RebuildCameraInfo();
		}
	}

	static float Repeat(float t, float length)
	{
		// This floor-based modulo stays in [0, length) even for negative t; for example,
		// Repeat(-1, 4) = -1 - (-1 * 4) = 3.
		return t - Mathf.Floor(t / length) * length;
	}
	static float PingPong(float t, float length)
	{
		t = Repeat(t, length * 2.0f);
		// Triangle wave: with length 4 and t 5, Repeat gives 5, and 4 - |5 - 4| = 3, on the way
		// back down.
		return length - Mathf.Abs(t - length);			
	}
	static float UnitPingPong(float t, float length)
	{
		return PingPong(t, length) / length;
	}
	static float SmoothUnitPingPong(float t, float length)
	{
		// Cosine easing maps c from 0 to 1 onto (1 - cos πc) / 2; c = 0.5 gives 0.5, and the slope
		// is zero at both ends.
		float c = PingPong(t, length) / length;
		c *= Mathf.PI;
		float c2 = Mathf.Cos(c + Mathf.PI) + 1.0f;
		return c2 * 0.5f;			
	}
}
