/*
 * Drives a player-controlled ball from two loops that share state. Each fixed step applies gravity
 * and a speed cap, and while play is active it reads the sticky button, resizes the sphere
 * collider, finds the contact normal and the ground object, steers, clings and handles jumps and
 * bumps. Each frame spins the visible surface, turns the forward vector toward the travel
 * direction and orients the critter and roll effects; while active it also feeds the goo lattice,
 * tilts the level and recomputes the jump direction. Ground contact comes from inAirTimer,
 * stickTimer and jumpTimer through HasGroundContact, and stickyness and stickynessLook ramp
 * between 0 and 1 to blend collider size, friction, drag and lattice shape. StartPlay and StopPlay
 * switch the active loop on and off, and collision callbacks reset the air timer through
 * GenericCollisionEvent.
 */
using UnityEngine;
using System;

/**
 * This is the main script of the Goo Ball game.
 * 
 * It controls the ball movemente with physics forces steering and jumps
 * and handles the ball being sticky aka Goo Ball.
 * 
 * The following subsystems are managed from this script:
 *  - GooLattice communication. The BallController tells the GooLattice
 *    motion. Plus other states affecting the Goo look.
 *  - Level tilt mirroring. It tells the Level when to tilt, and where to tilt
 *    to, so that the ball will always face downhill. This improves playability.
 *  - The use/configuration of a Sphere collider representing the ball
 *    (It is attached to a child GameObject, together with the spring collider
 *    of the GooLattice, which must resize along with the ball).
 *  - Movement (ball control forces)
 *  - Sticking/Unsticking ("Goo Ball")
 *  - Jumping
 *  - Gravity
 *  - Critter animations. This class sets up a critter root transform, while
 *    itself handles the critter's forwards direction. The critter alignment to
 *    the ball surface is left to the critter's standalone gravity up (or down)
 *    script; while the rotation of the critter around its own z-axis   
 *    is done from this script.
 *  - Roll FX. The particle systems are controlled from here.
 */
public partial class BallController : MonoBehaviour
{
	/// <summary>
	/// Input axis names: the first two steer the ball and orient the critter, and the tilt pair
	/// only feeds UpdateTiltLevel.
	/// </summary>
	private const string verticalAxis = "Vertical";
	private const string horizontalAxis = "Horizontal";
	private const string verticalTiltAxis = "VerticalTilt";
	private const string horizontalTiltAxis = "HorizontalTilt";

	public GameObject surface;
	public TransformComponent critterPivot;

	public bool debug = false;	
	public float stickyStartTime;
	public float stickyStopTime;
	public float steerPower;
	public float steerWhileFlyingTime;
	public float steerMaxFwdSpeed;
	public float steerMaxSideSpeed;
	public float steerBreakingFactor;
	public float steerMaxSpeedSticky;
	/// <summary>
	/// Target crawl speed used in place of steerMaxSpeedSticky once SetTravelMode has been called.
	/// </summary>
	public float steerMaxSpeedStickyTravelmode = 1.6f;
	public float steerTiltDeg;
	public float maxSpeed;
	
	public float surfaceSlideWhenHard;
	
	public float groundContactBias;	// Amount of time in air until we regard ourselves inAir.
	
	public float bumpSpeed;
	public float critterLevelSpeed;
	public float critterTumbleSpeed;
	public float directionSpeedGamma;
	public float directionSpeedGammaFwd;
	public float directionSpeedGammaNosteer;
	public float directionChangeSpeed;
	public float critterDrag;
	public float critterStickyDrag;

	public float stickyColliderSquash;
	/// <summary>
	/// In degrees; FixedStick converts it to radians and releases grip when the untilted contact
	/// normal lies within this angle of world down.
	/// </summary>
	public float stickyLoseGripAngle = 45;
	public float stickySnapBack;	// Undeformed length/size divisor for lattice points that are snapping back
	public float stickyForceScale;

	public float latticeWidthBase;
	public float latticeWidthMid;
	public float latticeWidthTop;
	
	public float jumpForceHard;
	public float jumpForceSticky;
	public float jumpUpAngle; // Angle from the world up direction.
	public float gravityOnGround;
	public float gravityInAir;
	public float gravityStickyFactor;

	public float rollSparksThreshold; // meters/s
	public float rollSparksTop; // meters/s
	public float stopPlayBrake;
	public float stickyRegainScale;
	public float stickyRegainThreshold;
	
	GameObject rollSparks;
	GameObject rollSplats;
	
	bool isActive = false;
	
	bool beforePlay;

	float baseElasticity;
	float baseBounce;
	float baseRadius;
	float baseFriction;
	float baseCircumference;
	
	/// <summary>
	/// stickyness drives the physics (drag, friction, how much ground motion carries the ball) and
	/// on release falls twice as fast as stickynessLook, which drives collider squash and lattice
	/// shape; FixedUpdateState clamps both to 0..1.
	/// </summary>
	float stickyness = 0;
	float stickynessLook = 0;
	
	bool isSticky = false;
	
	/// <summary>
	/// Grows while sticky with a defined contact normal and ground contact, and is zeroed otherwise
	/// and during the jump lock; any value above 0 selects crawl steering.
	/// </summary>
	float stickTimer = 0;
	/// <summary>
	/// Idle-clinging time that UpdateFwd keeps in 0..4; PreparingForJump maps its 1..2 band to
	/// 0..1.
	/// </summary>
	float noSteerTimer = 0;
	/// <summary>
	/// Grows by deltaTime every active fixed step and is reset to 0 by GenericCollisionEvent;
	/// values below groundContactBias count as on the ground.
	/// </summary>
	float inAirTimer = 0;
	
	float baseConstantDrag = 0;

	/// <summary>
	/// Squared thresholds, precomputed in MemorizeDefaults so they can be compared with
	/// sqrMagnitude without a square root.
	/// </summary>
	float sqrBumpSpeed;
	float sqrCritterTumbleSpeed;
	
	/// <summary>
	/// Facing direction shared by the critter, the jump and the accessors; UpdateFwd normalizes it
	/// every frame.
	/// </summary>
	Vector3 fwd;
	
	Vector3 contactNormal;
	/// <summary>
	/// contactNormal with the current level tilt removed by FactorOutLevelTilt, so angle tests are
	/// made in untilted level space.
	/// </summary>
	Vector3 contactNormalUntilted;
	/// <summary>
	/// While sticky it eases toward contactNormal by at most PI/3 radians (60 degrees) per second,
	/// so the critter pivot turns smoothly around edges.
	/// </summary>
	Vector3 crawlNormal;
	Vector3 latticeUp;
	
	TransformComponent cameraTransform;
	LevelTilter levelPivot;
	
	TransformComponent critterPivotInverse;
	
	TransformComponent critter;
	
	Vector3 surfaceAngularVel = Vector3.zero;
	Vector3 tumbleAngularVel = Vector3.zero;
	
	Vector3 lastVelocity = Vector3.zero;
	
	/// <summary>
	/// The instance returned by GetBall; because the constructor assigns it, the most recently
	/// constructed ball wins.
	/// </summary>
	static BallController currentBall;

	public BallController()
	{
		currentBall = this;
	}
	
	/// <summary>
	/// Surface spin, facing, critter and roll effects update even while inactive, whereas the
	/// lattice, level tilt and jump direction update only during play.
	/// </summary>
	public void Update()
	{
		if(rigidbody == null)
			return;
			
		UpdateBallSurface();
		UpdateFwd();
		UpdateCritter();
		UpdateRollFX();
		
		if(!isActive)
			return;
			
		UpdateLattice();
		UpdateTiltLevel();
		CalculateJumpDirection();
		
		// Stored after UpdateLattice, so the next frame's lattice force compares velocities one
		// frame apart; contactPosition is cleared so a frame without a collision event falls back
		// to the ball position when tilting.
		lastVelocity = rigidbody.velocity;
		contactPosition = Vector3.zero;
	}

	public void LateUpdate()
	{
		// Runs after every Update, so a collision flag only extends HasGroundContact until the end
		// of the frame in which it was raised.
		didCollide = false;
		collisionSinceLastFrame = false;
	}

	void FixedUpdate()
	{

		// Gravity also runs before play starts and while a falling stop waits for its first
		// contact, not only during play.
		if(isActive || beforePlay || stopPlayFalling)
			FixedDoGravity();
		// Speed cap that runs even while inactive: with maxSpeed 10 and speed 12.5 the velocity is
		// scaled by 0.8 to a magnitude of 10.
		float speed = rigidbody.velocity.magnitude;
		if( speed > maxSpeed )
			rigidbody.velocity *= maxSpeed/speed;

		if(!isActive)
			return;
		
		// Order matters: the sticky state is settled first so the collider size and contact normal
		// use this step's mode, and FixedInJump counts the jump lock down before stick timing
		// reads it.
		FixedUpdateState();

		FixedColliderSetup();
			
		FixedInJump();
		FixedCalculateContactNormal();
		
		if( contactNormalDefined && isSticky && HasGroundContact() )
			stickTimer += Time.deltaTime;
		else
			stickTimer = 0;

		if(isSticky)
		{
			// Sticky rolling without slip: the axis is normal × tangential velocity and the
			// magnitude is tangential speed over radius, e.g. 2 m/s on a 0.5 m radius gives 4
			// rad/s.
			rigidbody.angularVelocity = Vector3.Cross(contactNormal,
				Vector3.Exclude(contactNormal, rigidbody.velocity)) / GetRadius();
		}
			
		FixedSteerBall();
		FixedStick();

		if(contactNormalDefined)
			GenericCollisionEvent();
		
		// Only the press edge of "StateUp" jumps, so holding the button jumps once.
		bool jumpButtonState = Input.GetButton("StateUp");
		if(jumpButtonState && !jumpButtonSavedState)
			FixedDoJump();
		jumpButtonSavedState = jumpButtonState;
		FixedDidBump();
		
		// Incremented after GenericCollisionEvent may have zeroed it, so on steady ground it stays
		// at one step's deltaTime, below a positive groundContactBias.
		inAirTimer += Time.deltaTime;
		
		lastVelFixed = rigidbody.velocity;
		
		// While sticky mode is being released on the ground, drag is 20 × stickyness (0.5 gives
		// 10), which brakes the ball as it hardens.
		if(!isSticky && stickyness > 0 && HasGroundContact())
			constantForce.constantDrag = 20*stickyness;
		else
			constantForce.constantDrag = baseConstantDrag;
		
		if(debug)
			DebugOutput();
	}
	
	/// <summary>
	/// Squashes the collider as stickynessLook rises: newRadius = (1 − look·(1 −
	/// squash))·baseRadius, so squash 0.8, look 1 and base 0.5 give 0.4. Angular velocity is
	/// multiplied by radius/newRadius (0.5→0.4 gives 1.25) to keep the surface speed ω·r unchanged.
	/// </summary>
	void FixedColliderSetup()
	{
		float radius = GetRadius();
		
		float newRadius = (1-stickynessLook*(1-stickyColliderSquash))*baseRadius;
		float radiusGrowth = (newRadius-radius)/radius;
		if(Mathf.Abs(radiusGrowth) > float.Epsilon)
			rigidbody.angularVelocity *= 1/(1+radiusGrowth);
			
		primitiveCollider.GetPrimitive(0).radius = newRadius;
	}

	/// <summary>
	/// Sets contactNormal, crawlNormal, the surface-tag flags and the ground object. Sticky mode
	/// overlaps a sphere of baseRadius and averages the contact normals; hard mode only casts a ray
	/// down and forces the normal to world up.
	/// </summary>
	void FixedCalculateContactNormal()
	{
		Collider[] cols;
		
		if(isSticky)
		{
			SphereCollision[] colWith;
			
			colWith = Dynamics.CollideSphere(transform.position, baseRadius, 1);
			cols = new Collider[colWith.Length];
			for(int i=0; i<colWith.Length; i++)
				cols[i] = colWith[i].collider;
			
			if( colWith.Length > 0)
			{					
				contactNormalDefined = true;
							
				contactNormal =
					Dynamics.CalculateAverageContactNormal( colWith );
	
				contactNormalUntilted = FactorOutLevelTilt(contactNormal);
				
				// RotateTowards with a zero magnitude delta only turns the vector, by at most
				// PI/3·deltaTime radians per step.
				crawlNormal = Vector3.RotateTowards(crawlNormal, contactNormal,
					(float)(Math.PI/3)*Time.deltaTime, 0);
			} else
			{
				contactNormalDefined = false;
				contactNormal = Vector3.up;
				contactNormalUntilted = contactNormal;
				
				crawlNormal = contactNormal;
			}

			// Each flag stays true only when every contact carries that tag; with no contacts both
			// stay true.
			bool nonsticky = true;
			bool semisticky = true;
			foreach(SphereCollision con in colWith)
			{
				if(con.collider.tag != "Nonsticky")
					nonsticky = false;
				if(con.collider.tag != "Semisticky")
					semisticky = false;
			}
			
			onNonstickySurface = nonsticky;
			onSemistickySurface = semisticky;
		} else
		{
			// Perform a very flat ray cast just beneath the ball in
			// order to determine maximum ground contact.
			float radius = GetRadius();
			// The ray starts one radius above the centre and runs 2.1 radii, so it ends 1.1 radii
			// below the centre, reaching 0.1 radius under the ball's bottom.
			RayCollision rayCol = Dynamics.CastRay( transform.position
				+ Vector3.up * radius, -Vector3.up, radius*2.1f , 1 );
			
			if(rayCol)
			{
				cols = new Collider[1];
				cols[0] = rayCol.collider;
			} else
				cols = new Collider[0];
				
			if(rayCol)
				contactNormalDefined = true;
			else
				contactNormalDefined = false;
			
			contactNormal = Vector3.up;
			crawlNormal = contactNormal;
			contactNormalUntilted = contactNormal;
			onNonstickySurface = false;
			onSemistickySurface = false;
		}
		
		// The ball is carried by the ground only when every contact belongs to the same
		// GameObject; mixed contacts clear standingOn.
		if(cols.Length > 0)
		{
			GameObject theGround = cols[0].gameObject;
			foreach(Collider el in cols)
				if( el.gameObject != theGround)
				{
					theGround = null;
					break;
				}
			
			if(theGround != null)
			{
				// Carrying needs the same object as last step: the first step on a new object only
				// records the anchor point.
				if(theGround == standingOn)
				{
					// surfaceMove is how far the anchor point, stored in the ground's local space,
					// has moved in world space since the last step.
					Vector3 newPos = theGround.transform.TransformPoint( standingOnLocalPos );
					Vector3 surfaceMove = newPos - standingOnPos;
					
					// Above 0.8 stickyness, fwd is turned by the rotation that takes the anchor's
					// offset (ground rotation × local point) to its moved position, so the critter
					// turns with rotating ground.
					if(stickyness > 0.8)
					{
						Vector3 offCenter = theGround.transform.rotation * standingOnLocalPos;

						Quaternion turnTheBall = 
							Quaternion.FromToRotation(offCenter, offCenter + surfaceMove);
						fwd = turnTheBall * fwd;
					}

					surfaceVelocity = surfaceMove / Time.deltaTime;

					// Horizontal carry scales from 10% at stickyness 0 to 100% at 1 (0.5 gives
					// 55%), while vertical ground motion is always followed in full.
					surfaceMove.x *= stickyness*0.9f + 0.1f;
					surfaceMove.z *= stickyness*0.9f + 0.1f;
					
					transform.position += surfaceMove;
					
					// A nearly hard ball also picks up a small share of the ground velocity, so it
					// drifts with moving ground instead of being dragged along by position.
					if(stickyness < 0.2f)
						rigidbody.velocity += surfaceVelocity * Time.deltaTime * 0.3f * (1-stickyness);
	
				}
				
				// Re-anchored every step, so next step's surfaceMove covers one step only.
				standingOnPos = transform.position;
				standingOnLocalPos = theGround.transform.InverseTransformPoint(standingOnPos);

				
			}
			standingOn = theGround;
			
		} else {
			standingOn = null;
		}
		
	}
	
	/// <summary>
	/// Gravity blends from gravityOnGround to gravityInAir over the first 0.15 s in the air (0.075
	/// s gives the midpoint), and a jump forces the full air value. factor2 removes gravity while
	/// clinging, except on Nonsticky surfaces where it becomes gravityStickyFactor·5. Multiplying
	/// by mass makes the values accelerations.
	/// </summary>
	void FixedDoGravity()
	{
	
		float grav = 0.15f;
		float factor = Mathf.Clamp(inAirTimer / grav, 0, 1);
		if(inJump)
			factor = 1;
		float gravity =
			Mathf.Lerp( gravityOnGround, gravityInAir, factor );
		float factor2;

		{
			if( inAirTimer < groundContactBias && stickTimer > 0)
			{
				if(onNonstickySurface)
					factor2 = gravityStickyFactor*5;
				else
					factor2 = 0;
			} else
			{
				factor2 = 1;
				if(HasGroundContact())
					factor2 -= Mathf.Gamma(rigidbody.velocity.y, 3, 2) / 30;
			}
		}
		
		float gravityForce = gravity*factor2;
		
		rigidbody.AddForce(new Vector3(0, -gravityForce*rigidbody.mass, 0));
	}	

	/// <summary>
	/// Diagonal input is scaled back to unit length, e.g. (1, 1) becomes (0.707, 0.707). Clinging
	/// without jump lock sets velocity toward a camera-relative target on the crawl plane;
	/// otherwise, on the ground, forces push along the flattened camera axes.
	/// </summary>
	void FixedSteerBall()
	{
		
		float steerVertical   = Mathf.Clamp(
			Input.GetAxis(verticalAxis),-1,1)  ;
		float steerHorizontal = Mathf.Clamp(
			Input.GetAxis(horizontalAxis),-1,1);
			
		steerAcceleration = Vector3.zero;
		
		Vector3 steerDir = Vector3.zero;
		{	
			// Prevent the problem of knowing in which direction to
			// steer in, if the input is at the corners, i.e. up-left,
			// up-right and so on.
			// This problem is generally solved the following way:
			
			float steerTotal = Mathf.Sqrt(
				steerHorizontal * steerHorizontal
				+steerVertical    * steerVertical             );
				
			if(steerTotal > 1)
			{
				steerVertical   /= steerTotal;
				steerHorizontal /= steerTotal;
			}
			
		}

		if(stickTimer > 0 && jumpTimer == 0)
		{
		
			// forward = crawlNormal × camera right lies in the crawl plane, and right = forward ×
			// crawlNormal completes the basis, so input maps onto whichever surface the ball
			// clings to.
			Vector3 forward = Vector3.Normalize(Vector3.Cross(crawlNormal,
				cameraTransform.TransformDirection(Vector3.right)
				));
			Vector3 right = Vector3.Normalize(Vector3.Cross(forward, crawlNormal));
			
			Vector3 target =
				(
				 Mathf.Gamma(steerHorizontal, 0.5f, 2) * right
				-Mathf.Gamma(steerVertical,   0.5f, 2) * forward
				) ;
			
			if(travelMode)
				target *= steerMaxSpeedStickyTravelmode;
			else
				target *= steerMaxSpeedSticky;
			
			// Below the target speed the velocity jumps straight to it; above it, each step closes
			// 3·stickyness·deltaTime of the gap, e.g. 6% at stickyness 1 and a 0.02 s step.
			if(rigidbody.velocity.sqrMagnitude < target.sqrMagnitude)
				rigidbody.velocity = target;
			else
			{
				Vector3 missing = target - rigidbody.velocity;
				
				rigidbody.velocity += Time.deltaTime * 3 * stickyness * missing;
			}
			
			/*
			 * With this the player can steer surface slopes more easily;
			 * otherwize the component along the slope would be so felt
			 * so great as to exceed the target speed strongly.
			 */
			if(onNonstickySurface)
			{
				if(rigidbody.velocity.y > -0.5f)
					rigidbody.velocity =
						new Vector3(rigidbody.velocity.x, -0.5f, rigidbody.velocity.z);
			}
		} else
		{

			if(HasGroundContact())
			{

				// Local camera forward that shadows the fwd field; the critter facing is untouched
				// here.
				Vector3 fwd = cameraTransform.TransformDirection(Vector3.fwd);

				if(steerHorizontal != 0)
				{
					Vector3 right = cameraTransform.TransformDirection(Vector3.right);
					right.y = 0;

					// Side force is scaled by the remaining headroom from MaxSpeedScale, with a
					// side limit of steerMaxSideSpeed × forward speed × 3; a zero or negative
					// scale adds no side force.
					float speedScale = MaxSpeedScale(rigidbody.velocity,
							right, steerHorizontal,
							steerMaxSideSpeed 
								* Vector3.Dot(rigidbody.velocity, fwd) * 3 );

					if(speedScale > 0)
						steerDir = steerHorizontal * right * speedScale;
				}
				
				if(steerVertical != 0)
				{
					fwd.y = 0;
					
					float fwdDirLength = fwd.magnitude;
					// Normalized only when the flattened length exceeds 0.1, so a camera looking
					// almost straight down does not blow the vector up.
					if(fwdDirLength > 0.1f)
						fwd /= fwdDirLength;
					
					float fwdSpeed =
						Vector3.Dot(rigidbody.velocity, fwd);
					
					float breakingScale = 1;
					
					// Pushing fades as forward speed nears steerMaxFwdSpeed (max 5 at speed 4
					// gives 0.2); pulling back while already moving backward adds nothing; all
					// other cases use steerBreakingFactor.
					bool pushing = steerVertical > 0 && fwdSpeed > 0;
					bool breaking = steerVertical < 0 && fwdSpeed < 0;
					
					if(pushing)
						breakingScale = Mathf.Clamp(
							(steerMaxFwdSpeed - fwdSpeed) / steerMaxFwdSpeed,
							0, 1);
					else if(breaking)
						breakingScale = 0;
					else
						breakingScale = steerBreakingFactor;
						
					steerDir +=
						steerVertical * fwd  * breakingScale;
				}

				// Scaled by mass so steerPower acts as an acceleration regardless of the body's
				// mass.
				rigidbody.AddForce(steerDir * steerPower * rigidbody.mass);

			}
			// Stays zero in crawl mode, and in the air too because steerDir is only filled on the
			// ground.
			steerAcceleration =
				steerDir / rigidbody.mass * Time.deltaTime;
		}
	}

	void FixedStick()
	{
		if(contactNormalDefined && isSticky && jumpTimer == 0)
		{
			// Clinging but past the contact grace time: the velocity off the surface plane is
			// removed and the speed is capped at 4.
			if(inAirTimer > groundContactBias)
			{
				rigidbody.velocity =
					Vector3.Exclude(contactNormal, rigidbody.velocity);
				
				float mag = rigidbody.velocity.magnitude;
				if(mag > 4)
					rigidbody.velocity = rigidbody.velocity / mag * 4;

			} else
			{
				// Within the grace time the velocity is turned into the surface plane while
				// keeping its magnitude; a zero velocity stays zero instead of normalizing a zero
				// vector.
				Vector3 remove =
					Vector3.Exclude(contactNormal, rigidbody.velocity);
				
				float origMag = rigidbody.velocity.magnitude;
				Vector3 target = Vector3.Normalize(remove) * origMag;
				float mag = target.magnitude;
				
				if(origMag < float.Epsilon)
					target = Vector3.zero;
				else if(mag > origMag)
					target *= origMag / mag;
				
				rigidbody.velocity = target;

				// Outside travel mode, grip is released when the untilted normal is within
				// stickyLoseGripAngle of world down.
				if( !travelMode && Vector3.AngleBetween(contactNormalUntilted, Vector3.down) <
					stickyLoseGripAngle * (float)(Math.PI/180) )
				{
					UnStick();
				} else
				{
					// This is necessary to sometimes force the ball to lose contact
					// so that jumping inside a corner works and cannot be abused.
					SphereCollision[] anyCol =
					Dynamics.CollideSphere(transform.position,
					Mathf.Lerp(GetRadius(), baseRadius, 0.5f), 1);
					
					if(anyCol.Length == 0)
						rigidbody.position += -contactNormal * 0.01f;
				}
			}
		}
	}

	/// <summary>
	/// Jumps only within the ground grace time. Sticky jumps zero vertical velocity, push along
	/// jumpDirection and swing fwd 80% toward it, while hard jumps push straight up. A force of
	/// acceleration·mass/deltaTime over one step changes velocity by jumpAcceleration, e.g.
	/// jumpForceHard 5 gives +5 m/s up.
	/// </summary>
	void FixedDoJump()
	{
		if(inAirTimer < groundContactBias)
		{
			inJump = true;

			Vector3 jumpAcceleration;			

			if(isSticky)
			{
				rigidbody.velocity = 
					new Vector3(rigidbody.velocity.x, 0, rigidbody.velocity.z);

				jumpAcceleration = jumpDirection * jumpForceSticky;
				
				fwd = Vector3.Slerp(fwd, jumpDirection, 0.8f);
			} else
			{
				jumpAcceleration = Vector3.up * jumpForceHard;
			}
			// UnStick starts the jump lock, so ground contact and collision resets stay off while
			// the ball leaves the surface.
			UnStick();
			
			if(standingOn != null)
			{
				// Only a sticky jump inherits the ground's velocity; either way the ground link is
				// dropped.
				if(isSticky)
					rigidbody.velocity += surfaceVelocity;
					
				surfaceVelocity = Vector3.zero;
				standingOn = null;
			}
			
			rigidbody.AddForce(
				jumpAcceleration * rigidbody.mass / Time.deltaTime);
			
			// isSticky is unchanged by UnStick, so listeners learn which mode jumped.
			BroadcastMessage("BallJumped", isSticky);
		}	
	}
	
	/// <summary>
	/// Moves inAirTimer just past the grace time so ground checks fail at once, and sets a 0.15 s
	/// jumpTimer that keeps HasGroundContact false and blocks GenericCollisionEvent resets until
	/// FixedInJump counts it down.
	/// </summary>
	public void UnStick()
	{
		inAirTimer = groundContactBias + 0.001f;
		stickTimer = 0;
		constantForce.constantDrag = 0;
		noSteerTimer = 0;
		jumpTimer = 0.15f;
	}

	Vector3 lastVelFixed = Vector3.zero;
	
	/// <summary>
	/// Compares the squared velocity change since the end of the previous fixed step with bumpSpeed
	/// squared; info.speed carries that squared value.
	/// </summary>
	void FixedDidBump()
	{
		float velDiffSqr = (lastVelFixed - rigidbody.velocity).sqrMagnitude;
		
		if(velDiffSqr > sqrBumpSpeed && HasGroundContact())
		{
			BumpInfo info;
		
			info.speed = velDiffSqr;
			info.state = GetState();
		
			BroadcastMessage("BallBumped", info);
			
		}
	}
	
	/// <summary>
	/// Leans the facing toward the velocity. In the air it follows the direction of travel unless
	/// fwd points nearly up (dot ≥ 0.8); on the ground it turns unless the ball clings without
	/// input, at a rate that grows with speed and with how closely fwd already matches the
	/// velocity.
	/// </summary>
	void UpdateFwd()
	{
	
		float lookVertical = Mathf.Clamp(
			Input.GetAxis(verticalAxis), -1,1);
		float lookHorizontal = Mathf.Clamp(
			Input.GetAxis(horizontalAxis),-1,1);
		
		bool steeringVert = System.Math.Abs(lookVertical) > 0.1f;
		bool steeringHori = System.Math.Abs(lookHorizontal) > 0.1f;
		
		bool steering = steeringHori || steeringVert;
		bool steeringOnlyVert = steeringVert && !steeringHori;
		
		float speed = rigidbody.velocity.magnitude;
		if(speed > 0.01f)
		{
			
			Vector3 direction = rigidbody.velocity;
			
			Vector3 directionN = rigidbody.velocity / speed;
			direction.y = 0;
			float dirLength = direction.magnitude;
			
			if(!HasGroundContact())
			{
				if(Vector3.Dot(fwd, Vector3.up) < 0.8f)
					fwd = Vector3.ClampedSlerp( 
						fwd, directionN, speed * directionChangeSpeed * Time.deltaTime);
			} else
			{
				
			// The gamma chosen depends on whether the input is only forward/back, pushes sideways
			// along the velocity's x component, or neither.
			if( !isSticky || steering)
			{

				if(dirLength > 0.01f)
				{
	
					float speedFactor;
					if(steeringOnlyVert)
					{
						speedFactor = directionSpeedGammaFwd;
					} else
					if(steering && lookHorizontal * Vector3.Dot(rigidbody.velocity, Vector3.right) > 0)
					{
						speedFactor = directionSpeedGamma;
					} else
					{
						speedFactor = directionSpeedGammaNosteer;
					}

					float dotProd = Mathf.Clamp( Mathf.Gamma(speed, 1, speedFactor) - 0.04f,
						0, 3);
						
					float newOldDirection = Vector3.Dot(fwd, directionN);
					
					// Reversing straight back with only vertical input treats a nearly opposite
					// facing (dot below −0.925) as fully opposite.
					if( Mathf.Abs(lookHorizontal) < 0.1f &&
						Mathf.Abs(lookVertical) > 0 &&
						newOldDirection < -0.925f)
						newOldDirection = -1;		
					
					float mix = 0.6f;
					float multi = Mathf.Gamma(1 + newOldDirection, 2, mix);
								
					fwd = Vector3.ClampedSlerp( 
						fwd, directionN, dotProd * multi * directionChangeSpeed * Time.deltaTime);
				}
			}
			
			}
		}
				{
			// The double cross product keeps fwd's part perpendicular to the untilted normal; if
			// fwd is parallel to the normal the projection vanishes and camera forward is
			// projected instead.
			if(inAirTimer < groundContactBias)
			{
				// try project the 'fwd' vector onto a basis perpendicular to the
				// contactNormal vector...
				Vector3 newFwd = Vector3.Normalize(
					Vector3.Cross(
					  Vector3.Cross(contactNormalUntilted, fwd), 
					  contactNormalUntilted));
				
				if(newFwd.sqrMagnitude > float.Epsilon)
				{
					fwd = Vector3.RotateTowards(fwd, newFwd,
						Time.deltaTime*2, 0);
				} else
				{
					newFwd = Vector3.Cross(
						Vector3.Cross(contactNormalUntilted, cameraTransform.TransformDirection(Vector3.fwd)),
						contactNormalUntilted);
					
					if(newFwd.sqrMagnitude > float.Epsilon)
					{
						fwd = newFwd;
					}
				}
			}
		}

		
		fwd = Vector3.Normalize(fwd);
		
		// Not clinging resets it to 0; steering subtracts 2·deltaTime and drops anything below 2
		// to 0; idling adds deltaTime and jumps past 2 straight to 4. From 4, one second of
		// steering brings it back to 0.
		if(stickTimer == 0)
			noSteerTimer = 0;
		else if( steering)
		{
			noSteerTimer -= Time.deltaTime*2;
			if(noSteerTimer < 2)
				noSteerTimer = 0;
		} else
		{
			noSteerTimer += Time.deltaTime;
			if(noSteerTimer > 2)
				noSteerTimer = 4;
		}
		noSteerTimer = Mathf.Clamp(noSteerTimer, 0, 4);
	}
		
	
	/// <summary>
	/// Clinging and awake, the critter eases toward looking opposite jumpDirection with an up
	/// vector that is world up leaned 1% toward −fwd; hard, it eases to face fwd upright. Both only
	/// happen while the tumble is slow and the ball is grounded. The tumble spin then chases the
	/// surface spin by a drag rate, e.g. critterDrag 5 at 0.02 s closes 10% of the gap per frame.
	/// </summary>
	void UpdateCritter()
	{
		if(isSticky && !isSleeping)
		{
			// Inspect driving/steering input. The critter fwd axis is
			// only auto-aligned while the user is not steering forwards
			// or backwards, or while steering sideways.
			float steerVertical = Mathf.Clamp(
				Input.GetAxis(verticalAxis),-1,1)  ;
			float steerHorizontal = Mathf.Clamp(
				Input.GetAxis(horizontalAxis),-1,1);

					
			if(tumbleAngularVel.sqrMagnitude < sqrCritterTumbleSpeed
				&& inAirTimer < groundContactBias)
			{
				if( !(Mathf.Abs(steerVertical) >= 0.1f)
					|| Mathf.Abs(steerHorizontal) > 0.1f )
				{
					Vector3 crit = Vector3.Lerp(-fwd, Vector3.up, 0.99f);
									
					Quaternion critRot = Quaternion.LookRotation( -jumpDirection,
						crit);
						
					critter.transform.rotation =
					Quaternion.Lerp(
						critter.transform.rotation,
						critRot,						
						critterLevelSpeed * Time.deltaTime);
				}
			}

		} else
		{
			if(tumbleAngularVel.sqrMagnitude < sqrCritterTumbleSpeed
				&& inAirTimer < groundContactBias)
			{
						
				Quaternion critRot = Quaternion.LookRotation( fwd, Vector3.up);
								
				critter.transform.rotation =
				Quaternion.Lerp(
					critter.transform.rotation,
					critRot,
					critterLevelSpeed * Time.deltaTime);
			}
		}
		
		{
			Vector3 angVel = surfaceAngularVel - tumbleAngularVel;
			if(isSticky)
				tumbleAngularVel += angVel * critterStickyDrag * Time.deltaTime;
			else
				tumbleAngularVel += angVel * critterDrag * Time.deltaTime;
		}
		
		critter.transform.RotateAround(
			tumbleAngularVel,
			tumbleAngularVel.magnitude * Time.deltaTime);
		
		// The pivot follows the ball's position and its inverse rotation is kept alongside for use
		// by other components.
		critterPivot.transform.position = transform.position;
		critterPivot.rotation.SetAxisAngle(crawlNormal, 0);
		
		critterPivotInverse.rotation = Quaternion.Inverse(critterPivot.rotation);
	}
	
	/// <summary>
	/// Roll speed is the velocity less the part of ground velocity the ball is not stuck to, mapped
	/// linearly between the two thresholds: threshold 1, top 5 and speed 3 give 0.5. Sparks show
	/// when hard and splats when sticky, each set by sampling the animation at that time.
	/// </summary>
	void UpdateRollFX()
	{
		if(HasGroundContact())
		{
			Vector3 rollDir = rigidbody.velocity - surfaceVelocity *
				(1-stickynessLook);
			
			float speed = rollDir.magnitude;
			
			float factor = Mathf.Clamp( (speed-rollSparksThreshold) /
				(rollSparksTop - rollSparksThreshold), 0, 1);
			
			if(isSticky)
			{
				rollSparks.SampleAnimation(rollSparksAnim, 0);
				rollSplats.SampleAnimation(rollSparksAnim, factor);
			} else
			{
				rollSparks.SampleAnimation(rollSparksAnim, factor);
				rollSplats.SampleAnimation(rollSparksAnim, 0);
			}
									
			if(rollDir.sqrMagnitude > 0.001f)
			{	
				// (rollDir × up) × rollDir is perpendicular to rollDir in its vertical plane, so
				// the effects point along the roll with their up side upward.
				rollSparks.transform.rotation = Quaternion.LookRotation(rollDir,
					Vector3.Cross(Vector3.Cross(rollDir, Vector3.up), rollDir));
				rollSplats.transform.rotation = Quaternion.LookRotation(rollDir,
					Vector3.Cross(Vector3.Cross(rollDir, Vector3.up), rollDir));
			}
 			
 			// A zero contactPosition means no collision point was recorded, so the effects keep
 			// their previous position.
 			if(contactPosition != Vector3.zero)
 			{
 				rollSparks.transform.position = contactPosition;
				rollSplats.transform.position = contactPosition;
			}
		} else
		{
			rollSparks.SampleAnimation(rollSparksAnim, 0);
			rollSplats.SampleAnimation(rollSparksAnim, 0);
		}		
	}
	
	/// <summary>
	/// While grounded the spin is normal × rollDir / baseCircumference, e.g. 3 m/s perpendicular to
	/// the normal with a 1.5 m circumference gives magnitude 2. Sticky takes it directly, while
	/// hard eases toward it by surfaceSlideWhenHard so the shell can slip. In the air the last spin
	/// is kept.
	/// </summary>
	void UpdateBallSurface()
	{
		if(inAirTimer < groundContactBias)
		{
			Vector3 rollDir = rigidbody.velocity - surfaceVelocity *
				(1-stickynessLook);
			
			Vector3 angVel = 
				 Vector3.Cross(contactNormal, rollDir / baseCircumference);
			
			if(isSticky)
				surfaceAngularVel = angVel;
			else
				surfaceAngularVel = Vector3.ClampedLerp(surfaceAngularVel,
					angVel, surfaceSlideWhenHard);
		}
		
		surface.transform.RotateAround(surfaceAngularVel,
			surfaceAngularVel.magnitude * Time.deltaTime);
		surface.transform.position = transform.position;
	}
	
	/// <summary>
	/// The press edge turns on the lattice and goo collider and zeroes friction; the release edge
	/// hands back 80% of ground velocity faster than 0.1 m/s and leans fwd toward the surface
	/// normal by PreparingForJump. Holding raises both values by deltaTime/stickyStartTime, five
	/// times faster in the air.
	/// </summary>
	void FixedUpdateState()
	{
		
		bool stickyButtonState = Input.GetButton("StateDown");
		if( stickyButtonState && !isSticky )
		{
			isSticky = true;
			
			BroadcastMessage("BecomingSticky");
			
			surface.gooLattice.enabled = true;
			surface.gooballCollider.enabled = true;
			
			primitiveCollider.friction = 0;
			
			// Adds a full second on the ground so crawl steering starts in the same step.
			if(HasGroundContact())
				stickTimer += 1;
				
		} else if( !stickyButtonState && isSticky )
		{
			isSticky = false;
			
			BroadcastMessage("BecomingHard");

			if(standingOn != null)
			{
				if(surfaceVelocity.sqrMagnitude > 0.01f)
					rigidbody.velocity += surfaceVelocity * 0.8f;
				surfaceVelocity = Vector3.zero;
			}
			
			fwd = Vector3.Lerp(fwd,
				contactNormalUntilted,
				PreparingForJump());		
		}
		
		if(stickyButtonState && isSticky)
		{
			float delta = Time.deltaTime / stickyStartTime;
			
			if(!HasGroundContact())
				delta *= 5;
			
			stickyness += delta;
			stickynessLook += delta;
		} else
		{
			// On release stickyness falls twice as fast as the look: with stickyStopTime 0.5 the
			// physics clears in 0.25 s and the look in 0.5 s.
			float delta = Time.deltaTime / stickyStopTime;
			stickyness -= delta*2;
			stickynessLook -= delta;	
		}
		
		stickyness = Mathf.Clamp(stickyness, 0, 1);
		stickynessLook = Mathf.Clamp(stickynessLook, 0, 1);
		
		// The lattice and goo collider switch off only once the look has fully faded, so the shape
		// can relax visibly first.
		if(stickynessLook == 0)
		{
			surface.gooLattice.enabled = false;
			surface.gooballCollider.enabled = false;			
		}
		
		// While hard, friction comes back in proportion to lost stickyness, e.g. half of
		// baseFriction at stickyness 0.5.
		if(!isSticky)
			primitiveCollider.friction = baseFriction * (1-stickyness);
	}
	
	/// <summary>
	/// The lattice up vector eases toward the contact normal at 2·deltaTime per frame, and its
	/// three widths and snap-back lerp from 1 toward their sticky values as stickynessLook rises.
	/// </summary>
	void UpdateLattice()
	{
		// Update lattice up vector to be slowly interpolated
		// from the recent 'up' vector to the current 'up' vector.
		latticeUp = Vector3.Lerp( latticeUp, contactNormal,
			Time.deltaTime*2);

		surface.gooLattice.SetUpVector(latticeUp);
		
		float factor = Mathf.Gamma( stickynessLook, 1, 0.5f);
		
		surface.gooLattice.baseSize = Mathf.Lerp(1,
			latticeWidthBase, factor);
		surface.gooLattice.midSize = Mathf.Lerp(1,
			latticeWidthMid, factor);
		surface.gooLattice.topSize = Mathf.Lerp(1,
			latticeWidthTop, factor);
		
		surface.gooLattice.snapBack = Mathf.Lerp(1, stickySnapBack, factor);

		
		// Apply lattice forces:
		
		Vector3 forces = lastVelocity - rigidbody.velocity;
		if(forces.y > 0)
		{
			forces.y--;
			if(forces.y < 0)
				forces.y = 0;
		} else
		{
			forces.y++;
			if(forces.y > 0)
				forces.y = 0;
		}

		forces *= stickyForceScale;
		
		float forceMagnitude = forces.magnitude;
		if(forceMagnitude > 0)
		{
			if(forceMagnitude > 10)
				forces = forces / forceMagnitude * 10;
			
			surface.gooLattice.AddForce(forces);
		}
		
	}
	
	/// <summary>
	/// Tilts around flattened camera right and camera back by input × steerTiltDeg converted to
	/// radians, e.g. 10 degrees at half input gives 5 degrees; the pivot point is the last contact
	/// point, or the ball centre when none was recorded.
	/// </summary>
	void UpdateTiltLevel()
	{
	
		Vector3 theRight = cameraTransform.TransformDirection(Vector3.right);
		theRight.y = 0;
		Vector3 theForw  = cameraTransform.TransformDirection(Vector3.fwd);
		theForw.y = 0;
		
		float lookVertical = Mathf.Clamp(
			Input.GetAxis(verticalTiltAxis), -1,1);
		float lookHorizontal = Mathf.Clamp(
			Input.GetAxis(horizontalTiltAxis),-1,1);
			
		Quaternion rotVertical = Quaternion.AxisAngle(theRight,
			lookVertical*(float)(Math.PI/180)*steerTiltDeg );
		Quaternion rotHorizontal = Quaternion.AxisAngle(-theForw,
			lookHorizontal*(float)(Math.PI/180)*steerTiltDeg );
		
		// Also read by FactorOutLevelTilt, so untilted normals refer to the tilt set in the latest
		// frame.
		levelPivotTilt = rotVertical * rotHorizontal;
		
		if(contactPosition == Vector3.zero)
			levelPivot.Tilt( transform.position, levelPivotTilt );
		else
			levelPivot.Tilt( contactPosition,
				levelPivotTilt );
	}
	
	/// <summary>
	/// Counts the jump lock down to exactly 0 and holds stickTimer at 0 while it runs, so clinging
	/// cannot restart mid-jump.
	/// </summary>
	void FixedInJump()
	{
		if(jumpTimer > 0)
		{
			jumpTimer -= Time.deltaTime;
			if(jumpTimer < 0)
				jumpTimer = 0;
				
			stickTimer = 0;
		}
	}

	/// <summary>
	/// Captures the reference values for later scaling; baseRadius comes from the live collider, so
	/// it must be read before any sticky squash changes the radius.
	/// </summary>
	void MemorizeDefaults()
	{
		baseElasticity = surface.gooLattice.elasticity;
		baseBounce = primitiveCollider.bounce;
		baseRadius = GetRadius();
		baseConstantDrag = constantForce.constantDrag;
		baseCircumference = (float)(2*Math.PI) * baseRadius;
		sqrBumpSpeed = bumpSpeed * bumpSpeed;
		sqrCritterTumbleSpeed = critterTumbleSpeed * critterTumbleSpeed;
		baseFriction = primitiveCollider.friction;
	}
	
	/// <summary>
	/// Applies the inverse of the current level tilt rotation.
	/// </summary>
	Vector3 FactorOutLevelTilt( Vector3 normal )
	{
		return Quaternion.Inverse(levelPivotTilt) * normal;
	}
	
	/// <summary>
	/// True during the release ramp, after the button is let go but before stickyness reaches 0.
	/// </summary>
	bool GoingOutOfStickyMode()
	{
		return !isSticky && stickyness > 0;
	}
	
	/// <summary>
	/// Returns (maxSpeed − speed along direction) / maxSpeed capped at 1, with the speed sign
	/// flipped for negative input: max 6 and speed 3 give 0.5, and speeds above the limit give a
	/// negative value.
	/// </summary>
	float MaxSpeedScale(Vector3 velocity, Vector3 direction, float movement,
		float maxSpeed)
	{
		float movementSpeed = Vector3.Dot(rigidbody.velocity, direction);
		if(movement < 0)
			movementSpeed = - movementSpeed;
		
		float remainingSpeed = maxSpeed - movementSpeed;
		
		float factor = remainingSpeed / maxSpeed;

		factor = Mathf.Min(1, factor);

		return factor;
	}
	
	void DebugOutput()
	{
 		Debug.DrawRay(transform.position, contactNormal,
			Color.blue * 0.5f);
		Debug.DrawRay(transform.position, crawlNormal,
			Color.blue );

		Debug.DrawRay(transform.position, fwd,
			Color.green);
		if(count % 1 == 66)
		{
			Console.WriteLine(
			"OnGround: {0:S}, " +
			"IsSticking: {1:S}, " +
			"speed: {2:F3}, angVel: {5:F3}, " +
			"state: {3:S}, " +
			"inAirTimer: {4:F2}, " +
			"" + transform.position.y,
			(HasGroundContact() ?"true":"false" ),
			(stickTimer > 0 ?"true":"false" ),
			rigidbody.velocity.magnitude,
			(!isSticky ?"hard":"sticky"),
			inAirTimer,
			rigidbody.angularVelocity.magnitude);
		}
		count++;
	}
	
	bool collisionSinceLastFrame = false;
	bool stopPlayFalling = false;
	
	bool jumpButtonSavedState = false;
	
	/// <summary>
	/// Seconds of jump lock left after UnStick; 0 means no lock.
	/// </summary>
	float jumpTimer = 0;
	/// <summary>
	/// Set by a jump and cleared by the first collision after the lock; while set, gravity uses its
	/// full air value.
	/// </summary>
	bool inJump = false;
	
	/// <summary>
	/// Ground object carrying the ball, plus the anchor point in world and local space used to
	/// measure its motion each step.
	/// </summary>
	GameObject standingOn;
	Vector3 standingOnPos; 
	Vector3 standingOnLocalPos; 
	Quaternion standingOnRot; 
		
	/// <summary>
	/// Ground velocity measured over the last fixed step, inherited on jumps and when turning hard.
	/// </summary>
	Vector3 surfaceVelocity;
		
	bool onNonstickySurface = false;
	bool onSemistickySurface = false;
	
	bool contactNormalDefined = false;
	
	Quaternion levelPivotTilt;
	
	/// <summary>
	/// Vector3.zero marks that no point was recorded; CollisionEvent sets the average, and Update
	/// clears it every frame.
	/// </summary>
	Vector3 contactPosition = Vector3.zero; 
	/// <summary>
	/// During the jump lock contacts do not reset the air timer, so the ball can leave the surface.
	/// After a falling stop, the first contact applies the brake drag once.
	/// </summary>
	void GenericCollisionEvent()
	{
		if(jumpTimer == 0)
		{
			inAirTimer = 0;
			collisionSinceLastFrame = true;
			inJump = false;
		}
		
		didCollide = true;
	
		if(stopPlayFalling)
		{
			stopPlayFalling = false;
			constantForce.constantDrag = stopPlayBrake;
		}
	}
	/// <summary>
	/// Collisions reported through the goo collider count as ground contact as well.
	/// </summary>
	void GooballCollision()
	{
		GenericCollisionEvent();
	}
	
	/// <summary>
	/// Ignores objects whose layerMask lacks its lowest bit, then averages the contact points:
	/// contacts at (0,0,0) and (2,0,0) give (1,0,0).
	/// </summary>
	void CollisionEvent(Collider collision)
	{
		if( (collision.gameObject.layerMask & 1) == 0)
			return;

		GenericCollisionEvent();
			
		contactPosition = Vector3.zero;		
		for(int contact = Dynamics.contactCount-1; contact >= 0; contact--)
		{
			contactPosition += Dynamics.GetContact(contact).position;
		}
		
		contactPosition /= Dynamics.contactCount;
	}
	
	bool didCollide = false;
	int count = 0;
	
	bool travelMode = false;

	bool isSleeping = false;
	
	public void StartPlay()
	{
		isActive = true;
		beforePlay = false;
	}
	
	/// <summary>
	/// A falling stop keeps gravity running and defers the brake drag to the next contact;
	/// otherwise the brake applies at once.
	/// </summary>
	public void StopPlay(bool falling)
	{
		isActive = false;
		
		if(falling)
		{
			stopPlayFalling = true;
		} else
		{
			constantForce.constantDrag = stopPlayBrake;
		}
	}

	Vector3 jumpDirection = Vector3.up;
	/// <summary>
	/// Starts from the untilted contact normal. Within jumpUpAngle of up it jumps straight up,
	/// within it of down straight down; otherwise it turns toward up so it ends 40 degrees from
	/// vertical, e.g. a 90 degree wall normal turns 50 degrees. Vertical input then leans it 10
	/// degrees toward flattened camera forward, or away from it for negative input.
	/// </summary>
	Vector3 CalculateJumpDirection()
	{
		jumpDirection = contactNormal;
		jumpDirection = FactorOutLevelTilt(jumpDirection);

		float angleOfGroundNormal =
			Vector3.AngleBetween( jumpDirection, Vector3.up );
		float lookVertical = Mathf.Clamp(
			Input.GetAxis(verticalAxis), -1,1);

		bool facingOppositeFwd = Mathf.Abs(lookVertical) > 0.001f;
		
		if( angleOfGroundNormal < jumpUpAngle * (float)(Math.PI/180) )
		{
			jumpDirection = Vector3.up;
		} else if( angleOfGroundNormal > (180-jumpUpAngle) * (float)(Math.PI/180) )
		{
			jumpDirection = Vector3.down;
		} else
		{
			jumpDirection = Vector3.RotateTowards( jumpDirection, Vector3.up,
				angleOfGroundNormal - 40 * (float)(Math.PI/180) , 0);
		}
		
		if(facingOppositeFwd)
		{
			Vector3 fwdFlat =
				Vector3.Exclude(Vector3.up, cameraTransform.TransformDirection(Vector3.fwd));
				
			jumpDirection = Vector3.RotateTowards( jumpDirection, fwdFlat,
				10 * (float)(Math.PI/180)  * Mathf.Sign(lookVertical), 0);

			
		}
		
		return jumpDirection;
	}
	
	// PUBLIC interface
	
	public bool IsSticky()
	{
		return isSticky;
	}
	
	public BallState GetState()
	{
		if(!isSticky) 
			return BallState.Hard;
		else
			return BallState.Sticky;
	}
	
	public class SoundState
	{
		public BallState state;
		public float speed;
		public float angularSpeed;
	}
	
	/// <summary>
	/// In the air wins over everything; on the ground, zero speed or zero spin reports lying still,
	/// otherwise hard or sticky.
	/// </summary>
	public SoundState GetSoundState()
	{
		BallController other = this;
		SoundState ret = new SoundState();
		
		ret.speed = rigidbody.velocity.magnitude;
		ret.angularSpeed = rigidbody.angularVelocity.magnitude;
		if(!other.HasGroundContact( ))
		{
			ret.state = BallState.InAir;
		} else if(ret.speed == 0 || ret.angularSpeed == 0)
		{
			ret.state = BallState.LyingStill;
		} else
		{
			ret.state = other.GetState();
		}
		
		return ret;	
	}
	
	/// <summary>
	/// Grounded means within the grace time or collided this frame, and never during the jump lock.
	/// </summary>
	public bool HasGroundContact()
	{
		return ( inAirTimer < groundContactBias || didCollide) && jumpTimer == 0;
	}
	
	public void SetCameraTC(TransformComponent tc)
	{
		cameraTransform = tc;
	}
	
	public void SetParticleGOs(GameObject sparks, GameObject splats, Animation anim)
	{
		rollSparks = sparks;
		rollSplats = splats;
		rollSparksAnim = anim;
	}
	
	Animation rollSparksAnim;
	
	public Vector3 GetContactNormal()
	{
		return contactNormal;
	}
	
	public Vector3 GetContactNormalUntilted()
	{
		return contactNormalUntilted;
	}
	
	public Vector3 GetCrawlNormalUntilted()
	{
		return FactorOutLevelTilt(crawlNormal);
	}
	
	public float GetInAirTime()
	{
		return inAirTimer;
	}
	
	public Vector3 GetJumpDirection()
	{
		return jumpDirection;
	}
	
	/// <summary>
	/// 0 until one second of idle clinging and 1 from two seconds, rising linearly in between.
	/// </summary>
	public float PreparingForJump()
	{
		return Mathf.Clamp(noSteerTimer - 1, 0, 1);
	}
	
	public Vector3 GetCritterFwd()
	{
		return fwd;
	}
	
	public float GetStickyness()
	{
		return stickyness;
	}
	
	/// <summary>
	/// Reads the live collider radius, which is squashed while sticky, unlike baseRadius.
	/// </summary>
	public float GetRadius()
	{
		return primitiveCollider.GetPrimitive(0).radius;
	}
	
	public Vector3 GetSteerAcceleration()
	{
		return steerAcceleration;
	}
	
	Vector3 steerAcceleration = Vector3.zero;
	/// <summary>
	/// Velocity at the end of the previous Update, not the current one.
	/// </summary>
	public Vector3 GetRecentVelocity()
	{
		return lastVelocity;
	}
	
	/// <summary>
	/// Uses the same 0.1 dead zone as UpdateFwd.
	/// </summary>
	public bool IsSteering()
	{
		bool steeringInput =
			System.Math.Abs( Input.GetAxis(verticalAxis) ) > 0.1f ||
			System.Math.Abs( Input.GetAxis(horizontalAxis) ) > 0.1f;
		
		return steeringInput;
	}
	
	public bool IsActive()
	{
		return isActive;
	}
	
	/// <summary>
	/// speed holds the squared velocity change from FixedDidBump.
	/// </summary>
	public struct BumpInfo
	{
		public float speed;
		public BallState state;
	}

	private struct ContactPoint
	{
	    public bool valid;
	    public float depth;
	    public Vector3 normal;
	}

	private struct AvgPenetration
	{
	    public bool valid;
	    public float depth;
	    public Vector3 normal;
	}
	
	public static BallController GetBall()
	{
		return currentBall;
	}
	
	/// <summary>
	/// Raises the sticky crawl speed and stops FixedStick from releasing grip at overhangs.
	/// </summary>
	public void SetTravelMode()
	{
		travelMode = true;
	}
	
	/// <summary>
	/// While sleeping, the sticky critter alignment in UpdateCritter is skipped.
	/// </summary>
	public void SetSleeping(bool state)
	{
		isSleeping = state;
	}
	
	public bool IsSleeping()
	{
		return isSleeping;
	}

}
