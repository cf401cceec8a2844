// Placeholder content for play: the chapter welcome (scene 2), one blank play level for every level
// index (scenes 3 and up) and the game manager prefab with everything it instantiates by name.
using UnityEngine;

public static partial class Content
{
	// Layers: the ground is on 1 (the ball's own casts and CollisionEvent count only that), the
	// ball on 2, pickups and the goal on 4 so they are passed through without being ground.
	const int kBallLayer = 2, kPickupLayer = 4;

	public static void BuildChapterWelcome()
	{
		GameObject go = Make("ChapterWelcome");
		ChapterWelcome welcome = Add<ChapterWelcome>(go);
		welcome.m_Title = Text("Title", go);
		welcome.m_Picture = Add<Renderer>(Make("Picture", go));
		welcome.m_Picture.material = Mat("ChapterPicture");
		for (int i = 0; i <= 10; i++)
			typeof(ChapterWelcome).GetField("m_Ch" + i).SetValue(welcome, Tex("Chapter " + i));
		Add<Camera>(Make("Camera", go));
	}

	// A flat ground 16 x 40 with the respawn point near one end, three stars and a slow-motion
	// pickup on the way to the goal at the other end, and a fallout collider and plane below.
	public static void BuildPlayLevel(int level)
	{
		Make("Background", null, "GooBackground");
		GameObject pivot = Make("LevelPivot", null, "GooLevelPivot");
		GameObject ground = Make("Level", pivot);
		Box(ground, new Vector3(0, -0.5f, 0), new Vector3(8, 0.5f, 20));
		GameObject particles = Prefab(Make("PickupParticles"));
		for (int i = 0; i < 3; i++)
			Pickup<StarPickup>("Star", pivot, new Vector3(0, 0.3f, -10 + 3 * i), particles);
		Pickup<SlowmoPickup>("Slowmo", pivot, new Vector3(0, 0.3f, 0), particles).m_SlowDownLength = 2;
		GameObject goal = Make("Goal", pivot);
		goal.layerMask = kPickupLayer;
		goal.transform.position = new Vector3(0, 1, 16);
		Box(goal, Vector3.zero, new Vector3(8, 1, 0.5f));
		Add<GoalTrigger>(goal);
		Add<LevelTilter>(pivot);

		GameObject respawn = Make("Respawn", null, "Respawn");
		respawn.transform.position = new Vector3(0, 2, -16);
		Add<AutoHeightRespawn>(respawn);
		Make("FalloutHeight", null, "FalloutHeight").transform.position = new Vector3(0, -6, 0);
		GameObject fallout = Make("Fallout");
		Box(fallout, new Vector3(0, -4, 0), new Vector3(100, 0.5f, 100)).collidesWith = kBallLayer;
		Add<FalloutCollider>(fallout);

		LevelInfo info = Add<LevelInfo>(Make("LevelCenter", null, "LevelCenter"));
		info.completionTime = 60;
		info.levelRadius = 25;
		info.skybox = Mat("Skybox");
		info.flyinAnimation = Clip("flyin", 4);
	}

	// The game manager and what its VariationHolder names; every part is a prefab.
	public static GameManager GameManagerPrefab()
	{
		GameObject go = Make("GameManager");
		GameManager manager = Add<GameManager>(go);
		manager.kVariation = Add<VariationHolder>(go);
		Add<TimeScaleManager>(go);
		Add<MusicPlayerForwarder>(go);
		manager.m_GameMenuPrefab = GamePlayMenuPrefab();
		Variations(manager.kVariation,
			"player", BallPrefab(),
			"camera", CameraPrefab(),
			"soundcontroller", BallSoundPrefab(),
			"eventsoundcontroller", EventSoundPrefab(),
			"rollsparks", Prefab(Make("RollSparks")),
			"rollsplats", Prefab(Make("RollSplats")),
			"rollsparksAnim", Clip("rollsparks"),
			"levelhighscore", LevelHighScorePrefab(),
			"textcontroller", StateTextPrefab(),
			"helpsystem", HelpPrefab());
		Prefab(go);
		return manager;
	}

	// The ball: a rigid sphere with its own gravity, the goo surface and the critter inside.
	static GameObject BallPrefab()
	{
		GameObject go = Make("Ball");
		go.layerMask = kBallLayer;
		Add<Rigidbody>(go);
		primitiveCollider sphere = Add<primitiveCollider>(go);
		sphere.GetPrimitive(0).radius = 0.25f;
		sphere.friction = 0.1f;
		sphere.bounce = 0.2f;
		Add<ConstantForce>(go).constantDrag = 0.3f;
		Add<AudioSource>(go);
		GameObject surface = Make("Surface", go);
		Add<gooLattice>(surface).enabled = false;
		Add<gooballCollider>(surface).enabled = false;

		// Critter pivot > critter (turned by the ball, "Ouch") > animation pivot > model.
		GameObject pivot = Make("CritterPivot", go);
		GameObject critter = Make("Critter", pivot);
		Anims(critter, "Ouch");
		GameObject animationPivot = Make("AnimationPivot", critter);
		GameObject model = Make("Model", animationPivot);
		Anims(model, "ExitHappy", "Fallout", "Idle1", "Idle2", "Idle3", "FallingAsleep1", "FallingAsleep2", "WakingUp")
			.AddClip(Clip("Sleeping", 2, WrapMode.Loop));

		BallController ball = Add<BallController>(go);
		ball.surface = surface;
		ball.critterPivot = pivot.transform;
		ball.stickyStartTime = 0.3f;
		ball.stickyStopTime = 0.3f;
		ball.steerPower = 12;
		ball.steerWhileFlyingTime = 0.5f;
		ball.steerMaxFwdSpeed = 8;
		ball.steerMaxSideSpeed = 1;
		ball.steerBreakingFactor = 1;
		ball.steerMaxSpeedSticky = 3;
		ball.steerTiltDeg = 10;
		ball.maxSpeed = 20;
		ball.surfaceSlideWhenHard = 0.2f;
		ball.groundContactBias = 0.1f;
		ball.bumpSpeed = 3;
		ball.critterLevelSpeed = 5;
		ball.critterTumbleSpeed = 10;
		ball.directionSpeedGamma = 1;
		ball.directionSpeedGammaFwd = 1;
		ball.directionSpeedGammaNosteer = 1;
		ball.directionChangeSpeed = 2;
		ball.critterDrag = 2;
		ball.critterStickyDrag = 5;
		ball.stickyColliderSquash = 0.8f;
		ball.stickySnapBack = 2;
		ball.stickyForceScale = 0.1f;
		ball.latticeWidthBase = 1.3f;
		ball.latticeWidthMid = 1.1f;
		ball.latticeWidthTop = 0.9f;
		ball.jumpForceHard = 6;
		ball.jumpForceSticky = 6;
		ball.jumpUpAngle = 30;
		ball.gravityOnGround = 20;
		ball.gravityInAir = 20;
		ball.gravityStickyFactor = 0.5f;
		ball.rollSparksThreshold = 1;
		ball.rollSparksTop = 6;
		ball.stopPlayBrake = 3;
		ball.stickyRegainScale = 1;
		ball.stickyRegainThreshold = 0.5f;

		BallCritterController critters = Add<BallCritterController>(go);
		critters.m_Critter = model;
		critters.m_CritterPivot = critter;
		critters.m_CritterAnimationPivot = animationPivot.transform;
		Sounds(critters, "m_Hit1", "m_Hit2", "m_Hit3", "m_Fallout1", "m_Fallout2", "m_Timeout1", "m_Timeout2",
			"m_Ledge1", "m_Ledge2", "m_Ledge3", "m_Idle1", "m_Idle2", "m_Idle3", "m_snore",
			"m_Happy1", "m_Happy2", "m_YeeHaa1", "m_YeeHaa2");
		return Prefab(go);
	}

	// The follow camera on the root; under "level" the animated camera that flies in, with the HUD.
	static GameObject CameraPrefab()
	{
		GameObject go = Make("Camera", null, "Camera");
		Add<CameraManager>(go);
		Add<PositionEuler>(go);
		Add<LooseCameraRotator>(go);
		Add<FixCamera>(go);
		// Works out the view; the animated camera below draws it.
		Add<Camera>(go).enabled = false;
		GameObject animated = Make("AnimatedCamera", Make("level", go));
		Add<Camera>(animated);
		Add<Skybox>(animated);
		Anims(animated, 2, "getready", "fallout", "timeout", "levelcomplete");
		Add<CameraAnimator>(animated);

		// HUD: two pivots sliding in on GetReady, their items placed for the screen width.
		GameObject top = HudPivot("TopPivot", animated, 0.35f);
		// The countdown runs from StartPlay, not during the fly-in.
		HudItem<HUDCountDown>("CountDown", top, 0).enabled = false;
		GameObject lives = HudItem<HUDLifeCounter>("Lives", top, -0.5f).gameObject;
		Add<HUDLifeJump>(lives);
		Anims(lives, "extra_life");
		Add<AudioSource>(lives).clip = Sound("ExtraLife");
		Anims(Make("LifeIcon", lives), "life_spin");
		GameObject stars = HudItem<HUDStarCounter>("Stars", top, 0.5f).gameObject;
		Add<HUDStarJump>(stars);
		Anims(stars, "star_jump");
		Anims(Make("StarIcon", stars), "star_spin");
		GameObject bottom = HudPivot("BottomPivot", animated, -0.35f);
		HudItem<HUDLevelName>("LevelName", bottom, -0.5f);
		Anims(HudItem<HUDLapRecordText>("LapRecord", bottom, 0.3f).gameObject, "lap_record_text_in", "lap_record_text_out");
		GameObject meter = Make("GooMeter", bottom);
		GUILayer layer = Add<GUILayer>(meter);
		Rect slider = new Rect();
		slider.xMin = 0.05f;
		slider.xMax = 0.35f;
		slider.yMin = 0.02f;
		slider.yMax = 0.05f;
		layer.SetPosition("slider", slider);
		Add<HUDGooMeter>(meter);
		return Prefab(go);
	}

	static GameObject HudPivot(string name, GameObject camera, float y)
	{
		GameObject go = Make(name, camera);
		go.transform.localPosition = new Vector3(0, y, 1);
		Add<HUDPivot>(go).enabled = false;
		Anims(go, "gui_in", "gui_out");
		return go;
	}

	static T HudItem<T>(string name, GameObject pivot, float x) where T : Component
	{
		TextMesh text = Text(name, pivot);
		text.transform.localPosition = new Vector3(x, 0, 0);
		Add<HUDScreenWidth>(text.gameObject);
		return Add<T>(text.gameObject);
	}

	static GameObject BallSoundPrefab()
	{
		GameObject go = Make("BallSounds");
		BallSoundController sounds = Add<BallSoundController>(go);
		GameObject source = Make("SoundSource");
		Add<AudioSource>(source);
		sounds.soundSourceObject = Prefab(source);
		Sounds(sounds, "hardHit1", "hardHit2", "hardHit3", "hardRoll1", "hardRoll2", "hardRoll3", "softRoll",
			"softHit1", "softHit2", "softHit3", "softSteady", "falling", "stateToSoft", "stateToHard",
			"jumpTakeoff", "rollOffEdge", "alienSleepy");
		return Prefab(go);
	}

	static GameObject EventSoundPrefab()
	{
		GameObject go = Make("EventSounds");
		Add<AudioSource>(go);
		Sounds(Add<EventSoundController>(go), "getReady1", "getReady2", "getReady3", "levelComplete1",
			"levelComplete2", "levelComplete3", "fallOut", "timeOut", "hurryUp", "extraLife");
		return Prefab(go);
	}

	// The tally after the goal: score lines on its own text, the lap record and name prompt below.
	static GameObject LevelHighScorePrefab()
	{
		GameObject go = Make("LevelHighScore");
		Add<TextMesh>(go);
		Add<Renderer>(go);
		Add<AudioSource>(go).clip = Sound("TallyLine", 0.2f);
		LevelHighScore score = Add<LevelHighScore>(go);
		score.m_LapRecordClip = Sound("LapRecord");
		score.m_LapRecordText = Text("LapRecordText", go);
		Anims(score.m_LapRecordText.gameObject, "lap_record_flash");
		score.m_EnterName = Text("EnterName", go);
		return Prefab(go);
	}

	// GET READY / GO and the other state texts; kept over respawns.
	static GameObject StateTextPrefab()
	{
		GameObject go = Text("StateText", null).gameObject;
		go.tag = "DontRespawn";
		Add<HUDStateText>(go);
		Anims(go, "maintext_in", "maintext_out", "maintext_oneshot", "levelstart_in");
		return Prefab(go);
	}

	// The help text with the camera that shows it while it fades; kept over respawns.
	static GameObject HelpPrefab()
	{
		GameObject go = Make("HelpSystem", null, "DontRespawn");
		Add<Camera>(go).enabled = false;
		Add<HelpRenderer>(Text("Help", go, "", Mat("HelpText")).gameObject);
		return Prefab(go);
	}

	// ---- small helpers ----

	static GameObject Prefab(GameObject go) { return Host.MakePrefab(go); }

	// Adds a box collider with the given centre and half extents.
	static Collider Box(GameObject go, Vector3 center, Vector3 halfExtents)
	{
		Collider box = Add<Collider>(go);
		box.boxCenter = center;
		box.boxHalfExtents = halfExtents;
		return box;
	}

	// An AnimationComponent holding the named clips (one second long unless given), the first the
	// default.
	static AnimationComponent Anims(GameObject go, params string[] clips) { return Anims(go, 1, clips); }

	static AnimationComponent Anims(GameObject go, float length, params string[] clips)
	{
		AnimationComponent a = Add<AnimationComponent>(go);
		foreach (string name in clips)
			a.AddClip(Clip(name, length));
		return a;
	}

	// A pickup template: tagged Respawnable, so the game manager clones it at every respawn.
	static T Pickup<T>(string name, GameObject parent, Vector3 position, GameObject particles) where T : PickupController
	{
		GameObject go = Make(name, parent, "Respawnable");
		go.layerMask = kPickupLayer;
		go.transform.position = position;
		Box(go, Vector3.zero, new Vector3(0.3f, 0.3f, 0.3f));
		T pickup = Add<T>(go);
		pickup.m_PickupParticles = particles;
		pickup.m_SpeedAfterPickup = new Vector3(0, 3, 0);
		pickup.m_RotationSpeedAfterPickup = new Vector3(0, 720, 0);
		return pickup;
	}

	// Fills AudioClip fields with empty clips named after them.
	static void Sounds(object target, params string[] fields)
	{
		foreach (string field in fields)
			target.GetType().GetField(field).SetValue(target, Sound(field));
	}

	// Fills a VariationHolder's name/object slots in order.
	static void Variations(VariationHolder holder, params object[] pairs)
	{
		for (int i = 0; i < pairs.Length / 2; i++)
		{
			typeof(VariationHolder).GetField("name" + i).SetValue(holder, pairs[2 * i]);
			typeof(VariationHolder).GetField("object" + i).SetValue(holder, pairs[2 * i + 1]);
		}
	}
}
