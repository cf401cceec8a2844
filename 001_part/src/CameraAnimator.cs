/*
 * Drives the level camera with a small mode machine: LevelStart, RespawnBall, FallOut and TimeOut
 * call SetMode, which resets the shared timer m_Time and re-enables the component. Each LateUpdate
 * advances m_Time and, depending on the mode, either places the fly-in camera or waits out a clip.
 * It then broadcasts GetReady, StartPlay, FallOutDone or TimeOutDone from the hierarchy root. Mode
 * 0 is idle.
 */
using UnityEngine;

public class CameraAnimator: MonoBehaviour {
	private const int kNewLevel1 = 1;
	private const int kNewLevel2 = 2;
	private const int kNewLevel3 = 3;
	private const int kFallOut = 4;
	private const int kTimeOut = 5;
	private const int kTimeOutFade = 6;
	private const int kRespawn1 = 9;
	private const int kRespawn2 = 10;
	private const int kFallOutFade = 11;

	private const float kFadeSpeed = 1.0f;
	private const float kLevelStartDistance = 50.0f;

	/// <summary>
	/// Fly-in length in seconds; Awake replaces this default with the fly-in clip length when the
	/// level has one.
	/// </summary>
	private float m_LevelStartTime = 12.0f;

	private int m_Mode;
	private float m_Time = 0;
	private TransformComponent m_LevelCenter;
	private Material m_Material;
	private Animation m_FlyinAnimation;

	private bool m_AnyKeyPressedInFlyin = false;

	
	void Awake () {
		var levelCenterTag = GameObject.FindGameObjectWithTag ("LevelCenter");
		if (levelCenterTag == null) {
			// Without a LevelCenter tag, the Respawn object becomes the fly-in centre.
			levelCenterTag = GameObject.FindGameObjectWithTag("Respawn");
		}
		m_LevelCenter = levelCenterTag.transform;
		m_FlyinAnimation = LevelInfo.singleton.flyinAnimation;
		if (m_FlyinAnimation != null) {
			m_LevelStartTime = m_FlyinAnimation.length;
		}
	}

	private void AncestorMessage(string message) {
		TransformComponent t = this.transform;
		// Climbing to the root lets the broadcast reach the whole hierarchy, this object included.
		while (t.parent != null) {
			t = t.parent;
		}
		t.BroadcastMessage(message);
	}

	float AdvanceTimer(float timeRange) {
		var dt = Time.smoothDeltaTime;
		var key = Input.anyKeyDown;
		if (key == true && Input.GetKey("escape"))
			key = false;

		m_AnyKeyPressedInFlyin |= key;

		// Any non-escape key latches the flag and triples the first fly-in mode's speed, so a key
		// at the start turns a 12 second fly-in into 4.
		if (m_AnyKeyPressedInFlyin && (m_Mode == kNewLevel1)) {
			dt *= 3;
		}
		m_Time += dt;
		m_Time = Mathf.Min(m_Time, timeRange);
		// Cosine ease from 1 at m_Time 0 to 0 at timeRange; halfway gives (cos(π/2)+1)/2 = 0.5.
		float fade = m_Time/timeRange;
		fade = Mathf.Cos(fade*Mathf.PI);
		fade = (fade+1)*0.5f;
		return fade;
	}

	void PlaceIntroCamera(float time) {
		if (m_Mode == 0) {
			throw new System.Exception("wtf");
		}

		// time runs from 1 down to 0. At exactly 0 the procedural branch runs even when there is a
		// clip, and it leaves the level at the mover's pose with identity local rotation and zero
		// local offset.
		if (m_FlyinAnimation != null && time != 0.0f) {
			var level = transform.parent;
			var level_origin = level.parent;

			level.position = level_origin.position;
			level.rotation = level_origin.rotation;
			transform.camera.fov = 40 + (1-time)*20;
			gameObject.SampleAnimation(m_FlyinAnimation, m_FlyinAnimation.length*(1-time));
		} else {
			var levelinfo = m_LevelCenter.GetComponent(typeof(LevelInfo)) as LevelInfo;
			// t_from rises from 0 to 1 over the fly-in; with flyinGamma 2 it is still 0.25
			// halfway.
			float t_from = Mathf.Pow(1-time,levelinfo.flyinGamma);
			// Yaw starts at π·flyinRotation (3π with the default 3), and pitch starts at
			// π·heightDiff; both unwind to 0 by the end.
			Quaternion rot = Quaternion.AxisAngle(Vector3.up, Mathf.Pow(time,1.3f)*Mathf.PI*levelinfo.flyinRotation);
			rot *= Quaternion.AxisAngle(Vector3.right, (1-t_from)*Mathf.PI*levelinfo.heightDiff);
			transform.localRotation = rot;

			TransformComponent level = transform.parent;
			TransformComponent mainamover = level.parent;

			Vector3 xz,pos,dir;
			var mainamoverPos = m_LevelCenter.position;
			xz = new Vector3(mainamoverPos.x,0,m_LevelCenter.position.z);
			pos = Vector3.Lerp(xz,mainamover.position, Mathf.Pow(1-time, 1.0f));
			{
				var mainamoverY = m_LevelCenter.position;
				pos.y = Mathf.Lerp(mainamoverY.y+levelinfo.levelRadius*-0.1f,mainamover.position.y,t_from);
				level.position = pos;

				
				dir = mainamover.TransformDirection(Vector3.fwd);
				dir.y = 0;
				float t = Mathf.Min(time*5,1);
				level.rotation = Quaternion.Lerp(mainamover.rotation, Quaternion.LookRotation(dir,Vector3.up), t);

				// The camera starts 2·levelRadius behind along rot (100 units for radius 50) and
				// closes to 0.
				float distance = levelinfo.levelRadius*2;
				transform.localPosition = rot * (Vector3.fwd * -time*distance);
			}
		}
	}
	
	void LateUpdate () {
        // Idle mode switches the component off; SetMode switches it back on.
        if (m_Mode == 0) {
        	this.enabled = false;
			return;
		}

		if (m_Mode == kNewLevel1 || m_Mode == kNewLevel2 || m_Mode == kNewLevel3) {
			var fade = AdvanceTimer(m_LevelStartTime);
			PlaceIntroCamera(fade);
		}

		switch (m_Mode) {
        case kNewLevel1:
        	// GetReady goes out with two seconds left; kNewLevel3 then finishes the fly-in,
        	// restores time scale 1 and starts play.
        	if (m_LevelStartTime - m_Time < 2) {
				AncestorMessage("GetReady");
				m_Mode = kNewLevel3;
			}
			break;
        case kNewLevel2:
        	if (m_Time >= m_LevelStartTime-1) {
				m_Mode = kNewLevel3;
				AncestorMessage("GetReady");
			}
			break;
        case kNewLevel3:
        	if (m_Time >= m_LevelStartTime) {
        		m_Mode = 0;
				TimeScaleManager.singleton.SetMasterTimeScale(1.0f);
				AncestorMessage("StartPlay");
			}
			break;
		case kRespawn1:
			AncestorMessage("GetReady");
			SetMode(kRespawn2);
			break;
		case kRespawn2:
			// A range of 1000 only lets m_Time count up, since the returned fade is ignored;
			// respawn waits one "getready" clip length before StartPlay.
			AdvanceTimer(1000);
			if (m_Time > animation.GetAnimation("getready").length) {
				m_Mode = 0;
				AncestorMessage("StartPlay");
			}
			break;
        case kFallOut:
			AdvanceTimer(1000);
			// Holding any key, or reaching one second before the clip ends, moves on to the fade.
			if (Input.anyKey || m_Time > animation.GetAnimation("fallout").length-1)
			{
        		SetMode(kFallOutFade);
			}
			break;
        case kFallOutFade:
			AdvanceTimer(1000);
			if (m_Time > 1) {
				AncestorMessage("FallOutDone");
			}
			break;
        case kTimeOut:
			AdvanceTimer(1000);
			if (Input.anyKey || m_Time > animation.GetAnimation("timeout").length-1)
			{
        		SetMode(kTimeOutFade);
			}
			break;
        case kTimeOutFade:
			AdvanceTimer(1000);
			if (m_Time > 1) {
				AncestorMessage("TimeOutDone");
			}
			break;
		}
	}

	void SetMode(int mode) {
		m_Mode = mode;
		m_Time = 0;
		enabled = true;
		// Fade modes broadcast FadeOut once on entry; LateUpdate reports completion once more than
		// one second has passed.
		if (mode == kFallOutFade || mode == kTimeOutFade) {
			AncestorMessage("FadeOut");
		}
	}
	
	void LevelStart () {
		SetMode(kNewLevel1);
	}

	void RespawnBall() {
		SetMode(kRespawn1);
	}	

	void FallOut () {
		animation.Play("fallout");
		SetMode(kFallOut);
	}

	void TimeOut () {
		animation.Play("timeout");
		SetMode(kTimeOut);
	}

	void LevelComplete () {
		animation.Play("levelcomplete");
	}
	
	void FadeOut () {
	}
}
