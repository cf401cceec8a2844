using UnityEngine;

/// <summary>
/// Stays disabled from Awake until StartPlay runs, so LateUpdate never touches a null ball before
/// SetBall.
/// </summary>
internal class CameraManager : MonoBehaviour {
	// To the designer: don't set this below the range of 2..10
	public float kCastDistance = 2.0f;
	public float kCastDistanceMaxLookDown = 0.3f; // limit the lookdown value for cast distance by this
	public float kCastDistanceLookDownScale = 1.0f; // scales the effect of lookdown on casting distance

	// How much the camera should be looking down onto the critter in relation
	// to the camera forward vector
	// If 0.5 then the camera is positioned at 30 degree angle behind the critter.
	// If 1.0 then the camera is positioned 45 degree angle behind the critter.
	// If -0.25 then the camera moves half the distance of the distance away from the critter on the same horizontal plane.
	public float kNormalOffset = 0.3f;

	// The distance from the camera to the critter.
	public float kCameraDistance = 2.0f;

	const float kNormalSmooth = 10f;
	const bool kTiltCameraOnStartup = true;
	public float kScreenCenterMinFlying = 0.25f;
	public float kScreenCenterMaxFlying = 0.75f;
	public float kScreenCenterNormal = 0.25f; // The normalized distance on screen that the ball is being situated on when grounded

	//movement type handling
	private BallController m_Ball = null;
	private TransformComponent m_LevelTilt = null;

	// Current camera target position
	private Vector3 m_CurrentPosition = Vector3.zero;
	private Vector3 m_LastPosition = new Vector3();
	
	/**
	 * The minimum on-screen distance allowed between the
	 * view focus point and the ball.
	 * The focus point is converted into window coordinates where
	 * (0, 0) is bottom left corner and (1, 1) is upper right corner.
	 * At (0.5, 0.5) the ball is directly in the center of the screen.
	 */
	private float m_ScreenCenterMin = 0.0f;

	/**
	 * The maximum on-screen distance allowed between the
	 * view focus point and the ball.
	 * The focus point is converted into window coordinates where
	 * (0, 0) is bottom left corner and (1, 1) is upper right corner.
	 * At (0.5, 0.5) the ball is directly in the center of the screen.
	 */
	private float m_ScreenCenterMax = 0.0f;

	private void Awake() {
		enabled = false;
	}

	/// <summary>
	/// Called by name, not from this class; enabling here starts the per-frame LateUpdate.
	/// </summary>
	private void StartPlay() {
		enabled = true;
	}

	// The camera manager only gets active when the game is started, which means
	// that the ball GameObject has already been created.
	public void SetBall(BallController ball, TransformComponent levelTilt) {
		// Must be called before the component is enabled, since LateUpdate and StartupCamera
		// dereference m_Ball.
		this.m_Ball = ball;
		this.m_LevelTilt = levelTilt;
		StartupCamera ();
	}

	/// <summary>
	/// Places the camera kCameraDistance behind the critter's flattened forward, raised by the
	/// normalized offset; with kNormalOffset 0.3 and distance 2 the height is about 2*0.3/1.044 =
	/// 0.57 above the ball.
	/// </summary>
	private void StartupCamera() {
		// predefined positions for easier startup positioning
		TransformComponent critter = m_Ball.transform;
		Vector3 ballPosition = critter.position;
		Vector3 ballReverseForward = critter.TransformDirection(Vector3.fwd);
		// Flattening first keeps a pitched critter from shortening the horizontal distance.
		ballReverseForward.y = 0;
		ballReverseForward = Vector3.Normalize(ballReverseForward);
		m_CurrentPosition = ballPosition - ballReverseForward * kCameraDistance;
		ballReverseForward.y = -kNormalOffset;
		ballReverseForward = Vector3.Normalize(ballReverseForward);
		m_CurrentPosition.y += -ballReverseForward.y * kCameraDistance;
		m_LastPosition = m_CurrentPosition;
		
		m_ScreenCenterMin = kScreenCenterNormal;
		m_ScreenCenterMax = kScreenCenterNormal;
		
		// fix start-up position
		PositionEuler positionEuler = GetComponent(typeof(PositionEuler)) as PositionEuler;
		// Seeds PositionEuler with the same position so its damping starts from here instead of
		// snapping from the origin.
		positionEuler.SetCurrentPosition(m_CurrentPosition, m_LastPosition, ballPosition);
		transform.position = m_CurrentPosition;
		
		LooseCameraRotator looseCameraRotator = GetComponent(typeof(LooseCameraRotator)) as LooseCameraRotator;
		// Limit the rotation on startup so that the ball is exactly in the center
		looseCameraRotator.m_HardMinLimit = kScreenCenterNormal;
		looseCameraRotator.m_HardMaxLimit = kScreenCenterNormal;
		transform.rotation = looseCameraRotator.UpdateRotation(ballPosition, m_ScreenCenterMin, m_ScreenCenterMax);
		// Restored to the full viewport range; leaving them pinned would override all later
		// damping.
		looseCameraRotator.m_HardMinLimit = 0.0f;
		looseCameraRotator.m_HardMaxLimit = 1.0f;
	}
	
	private Vector3 ExtrapolateBallPosition ( Rigidbody ball ) {
		Vector3 ballPos = ball.position;
		Vector3 ballVelocity = ball.velocity;
		
		return ( ballPos );
	}
	
	// Late update is called once per frame
	// The camera should not be moved any more of this frame after LateUpdate()
	private void LateUpdate () {
		// The returned position is the rigidbody position as is; the velocity read inside is not
		// applied.
		Vector3 ballPosition = ExtrapolateBallPosition ( m_Ball.rigidbody );
		
		PositionEuler positionEuler = GetComponent(typeof(PositionEuler)) as PositionEuler;
		FixCamera fixCamera = GetComponent(typeof(FixCamera)) as FixCamera;
		
		Vector3 forwardDir = CalculateDirection();
		float distance = CalculateDistance();
		Debug.DrawRay(ballPosition, -forwardDir * distance, Color.yellow);
		
		// Position
		Vector3 position = positionEuler.UpdatePosition (ballPosition, forwardDir, distance, m_Ball.HasGroundContact());
		// Last and current are shifted before FixCamera may override the transform, so they hold
		// the unconstrained result.
		m_LastPosition = m_CurrentPosition;
		m_CurrentPosition = position;
		transform.position = position;

		// Position Check
		if (fixCamera.IsConstraining()) {
			// FixCamera replaces the damped position only while it reports constraining.
			transform.position = fixCamera.UpdatePosition(ballPosition, forwardDir, distance);
		}
		
		// Clamp center of screen to a pre-defined level
		UpdateMinMaxCameraCenter();
		
		// Rotation
		LooseCameraRotator looseCameraRotator = GetComponent(typeof(LooseCameraRotator)) as LooseCameraRotator;
		Quaternion rotation = looseCameraRotator.UpdateRotation(ballPosition, m_ScreenCenterMin, m_ScreenCenterMax);
		transform.rotation = rotation;

		// Rotation Check
		if (fixCamera.IsConstraining()) {
			// Rotation is overridden separately, using the same band as the loose rotator.
			transform.rotation = fixCamera.UpdateRotation(ballPosition, m_ScreenCenterMin, m_ScreenCenterMax);
		}
	}

	private void UpdateMinMaxCameraCenter() {
		// On ground min equals max so the ball is held at one screen height; in the air any height
		// in the flying band needs no tilt.
		if (m_Ball.HasGroundContact()) {
			// Lock 2D on ground
			m_ScreenCenterMin = kScreenCenterNormal;
			m_ScreenCenterMax = kScreenCenterNormal;
		} else {
			// relax constraints in mid-air pp
			m_ScreenCenterMin = kScreenCenterMinFlying;
			m_ScreenCenterMax = kScreenCenterMaxFlying;		
		}
	}
	
	private float CalculateDistance() {
		return(kCameraDistance);
	}

	// calculate the direction a.k.a. offset between critter center and camera position
	private Vector3 CalculateDirection () {
		Rigidbody ballRigidbody = m_Ball.rigidbody;
		TransformComponent critterTr = m_Ball.transform;
		Vector3 critterPosition = critterTr.position;

		Vector3 critterFwd = m_Ball.GetCritterFwd();
		Vector3 lastJumpDir = m_Ball.GetJumpDirection();
		//value between 0 (not prepping) and 1 (just about to jump)
		float preparingForJumpScalar = m_Ball.PreparingForJump();
		critterFwd.y = 0;
		
		// With stickiness 1 on ground the unnormalized forward is used as is; off ground it is
		// always normalized.
		Vector3 forwardDir = Vector3.Lerp(critterFwd, Vector3.Normalize(critterFwd), 1-(m_Ball.HasGroundContact() ? m_Ball.GetStickyness() : 0.0f));

		// Subtracting the crawl normal lifts the camera above the surface; larger kNormalOffset
		// means a steeper look down.
		forwardDir -= m_Ball.GetCrawlNormalUntilted() * kNormalOffset;
		forwardDir = Vector3.Normalize (forwardDir);
		
		// presumably useful in a very small number of cases only
		if ( Vector3.Dot( lastJumpDir, Vector3.up ) < 0.9f )
		{
			// While preparing to jump the direction turns up to fully toward a point 60% of the
			// way from the jump direction to straight down.
			forwardDir = Vector3.ClampedSlerp(
				forwardDir, 
				Vector3.ClampedSlerp(lastJumpDir, Vector3.down, 0.6f),
				preparingForJumpScalar);
		}
		
		return ( forwardDir );
	}
}
