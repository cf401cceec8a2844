// Level features and debug keys: level 0 built by Player's content with the component added as a
// designer would, played with the ball; each test puts the ball where the feature acts.
using System.Linq;
using UnityEngine;
using Xunit;

public class FeatureTests
{
	static BallController Ball { get { return BallController.GetBall(); } }
	static readonly Vector3 kZone = new Vector3(1, 0.5f, 1);
	static string s_Folder;

	// Starts level 0 with build adding its extra objects, and waits until the ball is in play.
	static void Play(System.Action build)
	{
		s_Folder = Run.Start();
		Host.sceneBuilder = level =>
		{
			Content.BuildScene(level);
			if (level >= SequenceController.kFirstPlayLevel)
				build();
		};
		SequenceController.singleton.AttemptSequence("MapScreenDidSelectLevel", null, 0);
		Assert.True(Run.Until(() => Ball != null && Ball.IsActive(), 20));
	}

	// A trigger box (on a layer that is not ground) on the ground at (x, z) holding T.
	static T Zone<T>(float x, float z, Vector3 half) where T : Component
	{
		GameObject go = Content.Make(typeof(T).Name);
		go.layerMask = 4;
		go.transform.position = new Vector3(x, 0.5f, z);
		Content.Add<Collider>(go).boxHalfExtents = half;
		return Content.Add<T>(go);
	}

	static GameObject At(string name, Vector3 position)
	{
		GameObject go = Content.Make(name);
		go.transform.position = position;
		return go;
	}

	// The ball at rest on the ground at (x, z).
	static void Put(float x, float z)
	{
		Ball.transform.position = new Vector3(x, 0.25f, z);
		Ball.rigidbody.velocity = Vector3.zero;
		Run.Frames(3);
	}

	static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
	{
		Assert.True((expected - actual).magnitude < tolerance, "expected " + expected + " got " + actual);
	}

	static Transform FollowCamera { get { return World.Live<FixCamera>().First().transform; } }

	[Fact]
	public void HelpCameraConstraintAndCoolMoveZonesActOnTheBall()
	{
		Help help = null;
		ConstrainToPlane plane = null;
		CoolMoveEnd end = null;
		Play(() =>
		{
			help = Zone<Help>(4, -12, kZone);
			help.m_Help = "Roll on";
			plane = Zone<ConstrainToPlane>(4, 8, kZone);
			plane.m_ConstrainMode = ConstrainToPlane.ConstrainMode.FixZDistance;
			plane.m_Offset = new Vector3(0, 1, -4);
			plane.m_FixRotation = true;
			end = Zone<CoolMoveEnd>(-4, -2, kZone);
			end.m_MoveBegin = Zone<CoolMoveBegin>(-4, -8, kZone);
			end.m_StarPlacement = At("StarPlacement", new Vector3(-4, 1, 2)).transform;
			// Holder > arm (the radius) > pivot that takes the star.
			GameObject holder = Content.Make("StarHolder");
			Content.Make("StarPivot", Content.Make("Arm", holder)).transform.localPosition = new Vector3(0, 0, 1.5f);
			end.m_StarsHolderPrefab = Host.MakePrefab(holder).transform;
			end.m_StarPrefab = Host.MakePrefab(Content.Make("CoolStar"));
			end.m_Sound = Content.Sound("SmoothMove");
		});

		// Help: shown while inside, kept for 3 s after entering, then faded out.
		HelpRenderer renderer = HelpRenderer.singleton;
		Put(4, -12);
		Run.Seconds(1);
		Put(4, -6);
		Assert.Contains("ROLL ON", Run.Texts());
		Assert.Equal(0.75f, renderer.renderer.material.Internal_Colors["_TextColor"].a);
		Run.Seconds(1.5f);
		Assert.True(renderer.IsShowingHelp("ROLL ON"));
		Run.Seconds(0.6f);
		Assert.False(renderer.IsShowingHelp("ROLL ON"));
		Assert.True(Run.Until(() => !renderer.transform.parent.camera.enabled, 1));
		Assert.Equal(0, renderer.renderer.material.Internal_Colors["_TextColor"].a);

		// Camera: pinned to the plane z = 8 plus the offset, looking along +z, while inside.
		Put(4, 8);
		Assert.True(FixCamera.singleton.IsConstraining());
		Vector3 ball = Ball.transform.position;
		Near(new Vector3(ball.x, ball.y + 1, 4), FollowCamera.position);
		Near(Vector3.fwd, FollowCamera.rotation * Vector3.fwd);
		Put(4, -6);
		Assert.False(FixCamera.singleton.IsConstraining());
		Assert.True(Run.Until(() => FollowCamera.position.z < -6, 2));

		// Cool move: too slow from begin to end places nothing; within 2 s it places five stars.
		Put(-4, -8);
		Put(-4, -5);
		Run.Seconds(2.1f);
		Put(-4, -2);
		Assert.Empty(end.m_StarPlacement.m_Children);
		Put(-4, -8);
		Put(-4, -2);
		GameObject[] stars = World.LiveObjects().Where(g => g.name == "CoolStar").ToArray();
		Assert.Equal(5, stars.Length);
		Assert.Equal(5, end.m_StarPlacement.m_Children.Count);
		Vector3 centre = end.m_StarPlacement.position;
		foreach (GameObject star in stars)
			Assert.Equal(1.5f, (star.transform.position - centre).magnitude, 3);
		Assert.Equal(5, stars.Select(s => System.Math.Round(System.Math.Atan2(s.transform.position.x - centre.x, s.transform.position.z - centre.z), 3)).Distinct().Count());
		Assert.Contains("Smooth Move!", Run.Texts());
		Assert.Contains(AudioSource.Internal_ClipsAtPoint, s => s.clip == end.m_Sound && s.position == centre);
		Run.Seconds(10);
		Assert.DoesNotContain(World.LiveObjects(), g => g.name == "CoolStar");
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void CatapultUnsticksAndLaunchesTheBallAndWindPushesIt()
	{
		Play(() =>
		{
			CatapultAction catapult = Zone<CatapultAction>(4, -8, kZone);
			catapult.m_Direction = Vector3.up;
			catapult.m_Force = 500;
			Zone<WindArea>(-4, -4, new Vector3(1.5f, 0.5f, 2)).m_Force = new Vector3(0, 0, 20);
		});
		Put(4, -11);
		Host.Press("x");
		Run.Seconds(0.5f);
		Assert.True(Ball.IsSticky() && Ball.HasGroundContact());
		Ball.transform.position = new Vector3(4, 0.25f, -8);
		Run.Frames(2);
		Assert.False(Ball.HasGroundContact());
		Assert.True(Run.Until(() => Ball.transform.position.y > 1.5f, 1));
		Host.Release("x");

		Put(-4, -5);
		Run.Seconds(0.2f);
		Assert.True(Ball.rigidbody.velocity.z > 2, "wind " + Ball.rigidbody.velocity);
		Assert.True(System.Math.Abs(Ball.rigidbody.velocity.x) < 0.1f);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TriggersDelayedTriggersAndTriggerPickupsStartAndHastenPlatformsAndBeatSounds()
	{
		GameObject platform = null;
		Play(() =>
		{
			platform = At("Platform", new Vector3(-6, 1, 10));
			PlatformMover mover = Content.Add<PlatformMover>(platform);
			mover.enabled = false;
			mover.frequency = 2;
			mover.direction = Vector3.up;
			Content.Add<AudioSource>(platform).clip = Content.Sound("Beat", 0.5f);
			Content.Add<SoundTrigger>(platform).m_BeatOffset = 0.4f;
			DelayedTrigger delayed = Content.Add<DelayedTrigger>(Content.Make("Delayed"));
			delayed.m_Delay = 1;
			delayed.m_Target = platform;
			Zone<ActivateTrigger>(4, -8, kZone).m_Target = platform;
			TriggerPickup pickup = Zone<TriggerPickup>(-4, -8, kZone);
			pickup.m_Target = platform;
			pickup.m_PickupParticles = Host.MakePrefab(Content.Make("Particles"));
		});
		PlatformMover platformMover = (PlatformMover)platform.GetComponent(typeof(PlatformMover));
		AudioSource audio = platform.audio;
		SoundTrigger sound = (SoundTrigger)platform.GetComponent(typeof(SoundTrigger));

		// The delayed trigger went off during the fly-in: the platform moves, the sound repeats on
		// the beat (the clip's length, 0.5 s, plus the offset).
		Assert.True(platformMover.enabled);
		Assert.Equal(2, platformMover.frequency);
		Assert.Equal(0.5f, sound.m_Beat);
		float y = platform.transform.position.y;
		Run.Frames(5);
		Assert.NotEqual(y, platform.transform.position.y);
		int plays = audio.Internal_PlayCount;
		Run.Seconds(1.1f);
		Assert.True(audio.Internal_PlayCount >= plays + 2);
		float phase = (audio.Internal_PlayStart - 0.4f) % 0.5f;
		Assert.True(phase < 0.03f || phase > 0.47f, "off the beat by " + phase);

		// Touching the trigger hastens it once, however long the ball stays; so does the pickup.
		Put(4, -8);
		Run.Seconds(0.5f);
		Assert.Equal(1.5f, platformMover.frequency);
		plays = audio.Internal_PlayCount;
		Put(-4, -8);
		Assert.Equal(1.125f, platformMover.frequency);
		Assert.True(audio.Internal_PlayCount > plays);
		Run.Seconds(2.1f);
		Assert.Empty(World.Live<TriggerPickup>());
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void WaterPlatformSinksUnderTheBallAndFloatsBackAndTheFalloutColliderEndsPlay()
	{
		WaterPlatformHit water = null;
		Play(() =>
		{
			GameObject go = At("WaterPlatform", new Vector3(12, -0.25f, 0));
			Content.Add<Collider>(go).boxHalfExtents = new Vector3(1.5f, 0.25f, 1.5f);
			water = Content.Add<WaterPlatformHit>(go);
		});
		Put(12, 0);
		Run.Seconds(0.3f);
		Assert.Equal(-0.35f, water.transform.position.y, 3);
		Put(4, 0);
		Run.Seconds(0.4f);
		Assert.Equal(-0.35f, water.transform.position.y, 3);
		Assert.True(Run.Until(() => !water.enabled, 1));
		Assert.Equal(-0.25f, water.transform.position.y, 3);

		// Well above the fall-out height, the fall-out collider alone ends play.
		Ball.transform.position = new Vector3(20, -3.4f, 0);
		Run.Frames(2);
		Assert.False(Ball.IsActive());
		Assert.Contains("FALL OUT", Run.Texts());
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void MoversRotatorsCloudsAndFaceForwardMoveAsSet()
	{
		GameObject platform = null, spinner = null, walker = null, rotator = null, cloud = null;
		Play(() =>
		{
			platform = At("Platform", new Vector3(-6, 1, 10));
			PlatformMover mover = Content.Add<PlatformMover>(platform);
			mover.frequency = 0.8f;
			mover.direction = new Vector3(0, 2, 0);
			spinner = At("Spinner", new Vector3(6, 1, 10));
			ObjectMover spin = Content.Add<ObjectMover>(spinner);
			spin.m_Speed = new Vector3(0, 0, 1);
			spin.m_RotationSpeed = new Vector3(0, 90, 0);
			walker = At("Walker", new Vector3(6, 2, -10));
			Content.Add<ObjectMover>(walker).m_Speed = new Vector3(1, 0, 1);
			Content.Add<FaceForward>(walker);
			rotator = At("Rotator", new Vector3(-6, 1, -10));
			Content.Add<Rotator>(rotator).m_Speed = 0.5f;
			cloud = At("Cloud", new Vector3(0, 5, 0));
			CloudMover clouds = Content.Add<CloudMover>(cloud);
			clouds.m_Speed = new Vector3(1, 0, 0);
			clouds.m_LoopAmount = 2;
		});

		// Platform: amplitude 2 about its start, period 0.8 s (40 fixed steps).
		float y0 = platform.transform.position.y, low = y0, high = y0;
		int step = Time.fixedFrameCount;
		Assert.True(Run.Until(() =>
		{
			low = System.Math.Min(low, platform.transform.position.y);
			high = System.Math.Max(high, platform.transform.position.y);
			return Time.fixedFrameCount == step + 40;
		}, 2));
		Assert.Equal(y0, platform.transform.position.y, 3);
		Assert.InRange(high - low, 3.95f, 4.001f);
		Assert.Equal(1, (high + low) / 2, 2);

		// One second: the spinner moved 1 along z and turned 90 degrees about y; the walker faces
		// where it goes; the rotator's angle is its speed times twice the time; the cloud wraps at 4
		// and keeps its height.
		Vector3 p = spinner.transform.position;
		Quaternion r = spinner.transform.rotation;
		float x = cloud.transform.position.x;
		Run.Seconds(1);
		Near(p + new Vector3(0, 0, 1), spinner.transform.position, 0.001f);
		Near(Vector3.right, (Quaternion.Inverse(r) * spinner.transform.rotation) * Vector3.fwd);
		Near(Vector3.Normalize(new Vector3(1, 0, 1)), walker.transform.rotation * Vector3.fwd);
		Near(new Vector3(Mathf.Sin(Time.time), 0, Mathf.Cos(Time.time)), rotator.transform.rotation * Vector3.fwd);
		Assert.Equal((x + 1) % 4, cloud.transform.position.x, 2);
		Assert.Equal(5, cloud.transform.position.y, 3);
		Run.Seconds(3);
		Assert.Equal((x + 4) % 4, cloud.transform.position.x, 2);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void WaterFoamGodraysAndQualitySwitchesFollowTimeAndSettings()
	{
		Material water = Content.Mat("Water"), foam = Content.Mat("Foam");
		Material fastest = Content.Mat("Fastest"), simple = Content.Mat("Simple"), good = Content.Mat("Good");
		GameObject rays = null, details = null;
		QualityMaterialSwitcher switcher = null;
		Play(() =>
		{
			// The lowest graphics quality is saved before the level awakes.
			PlayerPrefs.SetInt("UnityGraphicsQuality", 0);
			GameObject go = Content.Make("Water");
			Content.Add<Renderer>(go).material = water;
			Content.Add<WaterControl>(go);
			go = Content.Make("Foam");
			Content.Add<Renderer>(go).material = foam;
			Content.Add<FoamController>(go).offset = 0.5f;
			rays = At("Godrays", new Vector3(0, 3, 0));
			GodrayGenerator generator = Content.Add<GodrayGenerator>(rays);
			generator.m_Source = Host.MakePrefab(Content.Make("Godray"));
			generator.m_Interval = 0.5f;
			details = Content.Make("Details", null, "GraphicsChanged");
			Content.Make("Detail", details);
			Content.Add<QualityDisabler>(details);
			go = Content.Make("Switched", null, "GraphicsChanged");
			Content.Add<Renderer>(go);
			switcher = Content.Add<QualityMaterialSwitcher>(go);
			switcher.fastest = fastest;
			switcher.simple = simple;
			switcher.good = good;
		});

		// Water and foam: "_waveTime" from the game time at each channel's speed and offset.
		Color wave = water.Internal_Colors["_waveTime"];
		float t = Time.time;
		Assert.Equal((t * 0.2f) % 1, wave.r, 3);
		Assert.Equal((t * 0.15f + 0.2f) % 1, wave.g, 3);
		Assert.Equal((t * 0.4f) % 1, wave.a, 3);
		wave = foam.Internal_Colors["_waveTime"];
		Assert.Equal(Mathf.Sin(t * 0.2f % 6.2831855f), wave.r, 3);
		Assert.Equal(Mathf.Sin((t * 0.15f + 0.2f) % 6.2831855f), wave.g, 3);
		Assert.Equal(0.5f, wave.a);

		// Godrays: one more every interval, 10 ahead of the camera at the generator's height.
		int count = rays.transform.m_Children.Count;
		Assert.True(count > 0);
		Run.Seconds(0.5f);
		Assert.Equal(count + 1, rays.transform.m_Children.Count);
		Transform ray = rays.transform.m_Children.Last();
		Vector3 ahead = GameObject.FindGameObjectsWithTag("Camera")[0].transform.TransformPoint(new Vector3(0, 0, 10));
		Near(new Vector3(ahead.x, 3, ahead.z), ray.position, 0.2f);

		// Quality 0 hides the details and picks the fastest material; GraphicsChanged follows the setting.
		Assert.False(details.transform.GetChild(0).gameObject.active);
		Assert.Same(fastest, switcher.renderer.material);
		PlayerPrefs.SetInt("UnityGraphicsQuality", 2);
		ApplySettings.singleton.Apply();
		Assert.True(details.transform.GetChild(0).gameObject.active);
		Assert.Same(simple, switcher.renderer.material);
		PlayerPrefs.SetInt("UnityGraphicsQuality", 4);
		ApplySettings.singleton.Apply();
		Assert.Same(good, switcher.renderer.material);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void DebugKeysClearShadersPlayDemoClipsAndEndTheLevelWithNoTimeLeft()
	{
		AnimationComponent clips = null;
		DemoCameraAnimator demo = null;
		Play(() =>
		{
			Content.Add<ShaderReload>(Content.Make("ShaderReload"));
			GameObject go = Content.Make("DemoCamera");
			clips = Content.Add<AnimationComponent>(go);
			demo = Content.Add<DemoCameraAnimator>(go);
			demo.a0 = Content.Clip("demo 0");
			demo.a3 = Content.Clip("demo 3");
			demo.a9 = Content.Clip("demo 9");
		});
		Host.Press("3");
		Run.Frames(1);
		Assert.Same(demo.a3, clips.Internal_Current);
		Host.Release("3");
		Host.Press("5");
		Run.Frames(1);
		Assert.Same(demo.a3, clips.Internal_Current);
		Host.Release("5");
		Run.Tap("9");
		Assert.Same(demo.a9, clips.Internal_Current);
		Run.Tap("0");
		Assert.Same(demo.a0, clips.Internal_Current);

		// R clears the shaders every frame it is held, and keeps the chord from ending the level.
		int cleared = Shader.Internal_ClearCount;
		foreach (string key in new[] { "r", "o", "t", "e", "space" })
			Host.Press(key);
		Run.Frames(3);
		Assert.Equal(cleared + 3, Shader.Internal_ClearCount);
		Assert.True(Ball.IsActive());
		Host.Release("r");
		Run.Frames(1);
		Assert.False(Ball.IsActive());
		Assert.Matches(@"FinishLevel \(Welcome\) -completionTime 60(?![\d.])", System.IO.File.ReadAllText(System.IO.Path.Combine(s_Folder, "events.log")));
		Assert.True(Run.Until(() => Run.Texts().Contains("Enter your name"), 3));
		Assert.Empty(Host.errors);
	}
}
