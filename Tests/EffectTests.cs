// Effects in a level: the background camera's glow in each mode and its blur fade, then parts a
// designer adds to a play level (grabber, reflection and test render textures, shadow projector,
// movie texture, gradient colours, streaks and particles on a camera, HUD widths), driven through
// the engine's frames and camera callbacks from the start.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class EffectTests
{
	// Sees, for each camera drawing, the target it draws into and the state set around it.
	class Probe : MonoBehaviour
	{
		internal static List<string> s_Seen = new List<string>();
		internal static List<RenderTexture> s_Targets = new List<RenderTexture>();
		void Render()
		{
			RenderTexture t = RenderTexture.active;
			s_Targets.Add(t);
			s_Seen.Add(Camera.GetCurrent().gameObject.name + ":" + (t == null ? "screen" : t.Internal_Width + "x" + t.Internal_Height) + ":" + GL.Internal_FrontFace + ":" + Light.pixelLightCount);
		}
	}

	static GameObject Background { get { return GameObject.FindGameObjectWithTag("BackgroundCamera"); } }
	static FXGlow Glow { get { return Background.GetComponent(typeof(FXGlow)) as FXGlow; } }
	static Transform Find(string name) { return World.LiveObjects().First(g => g.name == name).transform; }
	static T Get<T>(string name) where T : Component { return Find(name).GetComponent(typeof(T)) as T; }
	static Texture Global(string name) { return ShaderProperties.Internal_Textures[name]; }
	static bool Near(Quaternion a, Quaternion b) { return Mathf.Abs(a.x - b.x) + Mathf.Abs(a.y - b.y) + Mathf.Abs(a.z - b.z) + Mathf.Abs(a.w - b.w) < 1e-4f; }

	// From a fresh start until the demo loop shows a play level, which gets the extra parts.
	static void DemoLevel(System.Action extra = null)
	{
		Run.Start();
		Host.sceneBuilder = level =>
		{
			Content.BuildScene(level);
			if (level >= SequenceController.kFirstPlayLevel && extra != null)
				extra();
		};
		Assert.True(Run.Until(() => Application.loadedLevel >= SequenceController.kFirstPlayLevel && GameObject.FindGameObjectWithTag("LevelCenter") != null, 20));
		Run.Frames(2);
	}

	// The glow's shared texture t by its field name, else by its size.
	static string Name(Texture t)
	{
		if ((object)t == null)
			return "screen";
		foreach (string f in new[] { "handle", "m_MedHandle", "handle2", "handle3" })
			if (typeof(FXGlow).GetField(f, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null) == (object)t)
				return f;
		return ((RenderTexture)t).Internal_Width + "x" + ((RenderTexture)t).Internal_Height;
	}

	// This frame's draws as "material>target", repeats counted.
	static string Draws()
	{
		List<string> runs = new List<string>();
		string last = null;
		int count = 0;
		foreach (string d in GL.Internal_Draws.Select(draw => draw.material.name + ">" + Name(draw.target)).Append(null))
		{
			if (d == last) { count++; continue; }
			if (last != null)
				runs.Add(count > 1 ? last + " x" + count : last);
			last = d;
			count = 1;
		}
		return string.Join(" ", runs);
	}

	[Fact]
	public void GlowRendersTheSceneThroughItsTexturesAndMaterialsInEachMode()
	{
		DemoLevel();
		FXGlow glow = Glow;
		Assert.Equal(FXGlow.Mode.Glow, glow.m_EffectType);
		RenderTexture full = (RenderTexture)Global("RenderTex");
		Assert.Equal("handle", Name(full));
		Assert.Equal((800, 600, 24, true), (full.Internal_Width, full.Internal_Height, full.Internal_Depth, full.Internal_Created));
		RenderTexture small = (RenderTexture)Global("SmallRenderTex");
		Assert.Equal(("handle2", 200, 200), (Name(small), small.Internal_Width, small.Internal_Height));
		Assert.Equal("SourceGlow>m_MedHandle GlowCopyMater>handle2 glow blur>handle3 x4 glow blur>handle2 x4 DestGlow>screen", Draws());
		Assert.Null(RenderTexture.active);
		Assert.Equal(glow.m_Threshold, ShaderProperties.Internal_Floats["_Threshold"]);
		Assert.Equal(glow.m_SourceBrightness, ShaderProperties.Internal_Floats["_SourceBrightness"]);
		// Each blur pass clears with its first batch and adds the rest; eight samples fade out along it.
		Assert.Equal(new[] { 0, 1, 1, 1, 0, 1, 1, 1 }, GL.Internal_Draws.Where(d => d.material == glow.m_Mat1).Select(d => d.blend));
		for (int unit = 0; unit < 4; unit++)
			Assert.Equal(glow.m_Strength * (1 - (4 + unit) / 8f), GL.Internal_UnitColors[unit].r, 5);

		glow.m_EffectType = FXGlow.Mode.Star;
		Run.Frames(1);
		Assert.Equal("SourceGlow>handle2 glow blur>handle3 x8 DestGlow>screen", Draws());
		Assert.Equal("handle3", Name(Global("SmallRenderTex")));

		// The after-image alternates its history buffers.
		glow.m_EffectType = FXGlow.Mode.AfterImage;
		Run.Frames(1);
		Assert.Equal("AfterImage>handle2 DestGlow>screen", Draws());
		Assert.Equal("handle2", Name(Global("SmallRenderTex")));
		Run.Frames(1);
		Assert.Equal("AfterImage>handle3 DestGlow>screen", Draws());
		Assert.Equal("handle3", Name(Global("SmallRenderTex")));

		glow.m_EffectType = FXGlow.Mode.RadialBlur;
		glow.m_Mat2 = Content.Mat("radial blur");
		Run.Frames(1);
		Assert.Equal("radial blur>screen", Draws());

		// Without render textures the shared ones are freed, and made anew when they come back.
		glow.m_EffectType = FXGlow.Mode.Glow;
		RenderTexture.enabled = false;
		Run.Frames(1);
		RenderTexture.enabled = true;
		Assert.Equal("", Draws());
		Assert.True(full == null);
		Run.Frames(1);
		Assert.NotSame(full, Global("RenderTex"));
		Assert.EndsWith("glow blur>handle2 x4 radial blur>screen", Draws());
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void FadeInGlowBlendsTheWorldGlowTowardTheBlurPresetAndBack()
	{
		DemoLevel();
		FXGlow glow = Glow;
		WorldDependantGlow worlds = Background.GetComponent(typeof(WorldDependantGlow)) as WorldDependantGlow;
		foreach (FieldInfo f in typeof(WorldDependantGlow).GetFields().Where(f => f.Name.EndsWith("SourceBrightness")))
			f.SetValue(worlds, 0.8f);
		Run.Frames(1);
		Assert.Equal((1f, 0.8f, 0.2f, 1f, 0.1f, 0.1f, 1f), (glow.m_GlareBrightness, glow.m_SourceBrightness, glow.m_Threshold, glow.m_AlphaScale, glow.m_Size, glow.m_Strength, glow.m_Falloff));
		Assert.Equal(0.8f, ShaderProperties.Internal_Floats["_SourceBrightness"]);

		// A key leaves the demo loop for the menu, which blurs the background.
		Run.Tap("space");
		Run.Frames(3);
		float blur = 1 - glow.m_SourceBrightness / 0.8f;
		Assert.InRange(blur, 0.1f, 0.9f);
		Assert.Equal(0.2f * (1 - blur), glow.m_Threshold, 4);
		Assert.Equal(0.1f + (0.05f - 0.1f) * blur, glow.m_Size, 4);
		Run.Seconds(0.5f);
		Assert.Equal((1f, 0f, 0f, 0f, 0.05f, 1f, 1f), (glow.m_GlareBrightness, glow.m_SourceBrightness, glow.m_Threshold, glow.m_AlphaScale, glow.m_Size, glow.m_Strength, glow.m_Falloff));
		Assert.Equal(0f, ShaderProperties.Internal_Floats["_AlphaScale"]);

		// Escape goes back to the demo loop, which fades back at m_FadeSpeed 2 per second: its first
		// frame and four more, 0.1 s, take a fifth off.
		Run.Tap("escape");
		Assert.True(Run.Until(() => Run.Texts() == "COPYRIGHT", 1));
		Run.Frames(4);
		Assert.Equal(0.8f * 0.2f, glow.m_SourceBrightness, 4);
		Run.Seconds(0.5f);
		Assert.Equal(0.8f, glow.m_SourceBrightness);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void GrabberReflectionAndTestTexturesRenderIntoTheirTargets()
	{
		Probe.s_Seen.Clear();
		Probe.s_Targets.Clear();
		DemoLevel(() =>
		{
			GameObject grab = Content.Make("Grab");
			Content.Add<Renderer>(grab);
			Content.Add<Grabber>(grab).radius = 0.5f;
			Content.Add<Probe>(grab);
			GameObject water = Content.Make("Water");
			Content.Add<Camera>(water).depth = -2;
			Content.Add<Renderer>(water).material = Content.Mat("water");
			ReflectionRenderTexture mirror = Content.Add<ReflectionRenderTexture>(water);
			mirror.texture = new RenderTexture(256, 256, 16);
			mirror.m_SourceCamera = Background.camera;
			GameObject test = Content.Make("TestCamera");
			Content.Add<Camera>(test).depth = 1;
			Content.Add<TestRenderTex>(test).m_TextureScale = 2;
		});
		Probe.s_Seen.Clear();
		Run.Frames(1);
		Assert.Contains("Water:256x256:2305:0", Probe.s_Seen);
		Assert.Contains("TestCamera:320x240:2304:1", Probe.s_Seen);
		Assert.Null(RenderTexture.active);
		Assert.Equal(2304, GL.Internal_FrontFace);
		Assert.Equal(1, Light.pixelLightCount);
		Camera water = Get<Camera>("Water");
		// It views the source camera's world mirrored in its own plane (y = 0 here).
		Matrix4x4 mirrorY = Matrix4x4.identity;
		mirrorY.m11 = -1;
		Assert.Equal(Background.camera.worldToCameraMatrix * mirrorY, water.worldToCameraMatrix);
		Assert.Equal(Background.camera.projectionMatrix, water.projectionMatrix);
		Assert.True(Get<Renderer>("Water").material.Internal_Matrices.ContainsKey("_RefTex"));

		// The grabber copies from every render texture but the 256-wide reflection into its own.
		Assert.Equal(2, GL.Internal_Draws.Count(d => d.material.name == "CopyMater"));
		Assert.StartsWith("CopyMater>192x192 SourceGlow>m_MedHandle", Draws());
		Texture grabbed = Global("_GrabTexture");
		Assert.Equal(GL.Internal_Draws.First().target, grabbed);
		Assert.Contains("_GrabTexture", Texture.Internal_Spherical);

		// The reflection camera runs only with render textures, expensive water and vertex programs.
		PlayerPrefs.SetInt("ExpensiveWater", 0);
		Run.Frames(1);
		Assert.False(water.enabled);
		PlayerPrefs.SetInt("ExpensiveWater", 1);
		Run.Frames(1);
		Assert.True(water.enabled);
		Graphics.Internal_SupportsVertexProgram = false;
		Run.Frames(1);
		Graphics.Internal_SupportsVertexProgram = true;
		Assert.False(water.enabled);
		RenderTexture.enabled = false;
		Run.Frames(1);
		RenderTexture.enabled = true;
		Assert.False(water.enabled);
		Assert.True(grabbed == null);
		Get<ReflectionRenderTexture>("Water").texture = null;
		Run.Frames(1);
		Assert.False(water.enabled);

		// Turned off, the test texture frees its render texture.
		RenderTexture testTexture = Probe.s_Targets.Last();
		Get<TestRenderTex>("TestCamera").enabled = false;
		Probe.s_Seen.Clear();
		Run.Frames(1);
		Assert.True(testTexture == null);
		Assert.Equal("BackgroundCamera:800x600:2304:1 TestCamera:screen:2304:1", string.Join(" ", Probe.s_Seen));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void ShadowMovieAndGradientsKeepTheirSettingsAndRunWithTime()
	{
		Material shared = Content.Mat("gradient");
		FileTexture movie = new FileTexture { name = "movie", Internal_FrameCount = 24 };
		DemoLevel(() =>
		{
			GameObject shadow = Content.Make("Shadow");
			Shadow s = Content.Add<Shadow>(shadow);
			s.m_Radius = 0.4f;
			s.m_MaxDist = 3;
			GameObject projector = Content.Make("Projector", shadow);
			projector.transform.rotation = Quaternion.AxisAngle(Vector3.right, 1.5f);
			Content.Add<Projector>(projector);
			Content.Add<Light>(projector);
			Content.Add<MoviePlayer>(Content.Make("Screen")).m_Texture = movie;
			foreach (string name in new[] { "Repeat", "PingPong", "Once" })
			{
				GameObject go = Content.Make(name);
				Content.Add<Renderer>(go).material = shared;
				GradientMaterialColor g = Content.Add<GradientMaterialColor>(go);
				// A grey ramp: red reads the gradient position.
				g.m_Color0 = new Color(0, 0, 0, 1);
				g.m_Color1 = new Color(0.25f, 0.25f, 0.25f, 1);
				g.m_Color2 = new Color(0.5f, 0.5f, 0.5f, 1);
				g.m_Color3 = new Color(0.75f, 0.75f, 0.75f, 1);
				g.m_Color4 = new Color(1, 1, 1, 1);
				g.m_AnimationLength = name == "Once" ? 0.5f : 1;
				g.m_PingPong = name == "PingPong";
				g.m_StopAtEnd = name == "Once";
			}
		});
		// The projector keeps its world rotation and settings however its parent turns.
		Projector p = Get<Projector>("Projector");
		Quaternion q = p.transform.rotation;
		Find("Shadow").rotation = Quaternion.AxisAngle(Vector3.up, 0.7f);
		Run.Frames(1);
		Assert.True(Near(q, p.transform.rotation));
		Assert.Equal((3f, 0f, 0.4f, true), (p.far, p.near, p.spotAngle, p.ortho));
		Assert.Same(Get<Light>("Projector"), p.castlight);

		// Two seconds: the movie shows each of its 24 frames once at 12 a second, in a loop; the
		// gradients run on their own copies of the material.
		List<int> frames = new List<int>();
		Dictionary<string, List<float>> reds = new[] { "Repeat", "PingPong", "Once" }.ToDictionary(n => n, n => new List<float>());
		for (int i = 0; i < 100; i++)
		{
			Run.Frames(1);
			frames.Add(movie.frame);
			foreach (var pair in reds)
				pair.Value.Add(Get<Renderer>(pair.Key).material.Internal_Colors["_Color"].r);
		}
		Assert.Equal(Enumerable.Range(0, 24), frames.Distinct().OrderBy(f => f));
		Assert.Equal(24, frames.Zip(frames.Skip(1), (a, b) => (b - a + 24) % 24).Sum());
		Assert.All(frames.Zip(frames.Skip(1), (a, b) => (b - a + 24) % 24), step => Assert.InRange(step, 0, 1));

		Assert.False(shared.Internal_Colors.ContainsKey("_Color"));
		float[] steps = reds["Repeat"].Zip(reds["Repeat"].Skip(1), (a, b) => b - a).ToArray();
		Assert.All(steps, d => Assert.True(Mathf.Abs(d - 0.02f) < 1e-3f || d < -0.9f));
		Assert.Equal(2, steps.Count(d => d < -0.9f));
		steps = reds["PingPong"].Zip(reds["PingPong"].Skip(1), (a, b) => b - a).ToArray();
		Assert.All(steps, d => Assert.True(Mathf.Abs(d) < 0.021f));
		Assert.True(reds["PingPong"].Max() > 0.98f && reds["PingPong"].Min() < 0.02f);
		Assert.False(Get<GradientMaterialColor>("Once").enabled);
		Assert.True(reds["Once"].Last() > 0.95f && reds["Once"].Skip(50).Distinct().Count() == 1);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void CameraStreaksAndParticlesFollowTheCameraAndHudItemsScaleToTheAspect()
	{
		Screen.s_Width = 1280;
		Screen.s_Height = 720;
		try
		{
			DemoLevel(() =>
			{
				GameObject camera = Content.Make("HudCamera");
				Content.Add<Camera>(camera).enabled = false;
				Content.Make("HudItem", Content.Make("HudPivot", camera)).transform.localPosition = new Vector3(0.5f, 0.2f, 1);
				Content.Add<HUDScreenWidth>(Find("HudItem").gameObject);
				GameObject loose = Content.Make("LooseItem");
				loose.transform.localPosition = new Vector3(-0.3f, 0, 1);
				Content.Add<HUDScreenWidth>(loose).m_Camera = camera.camera;
			});
		}
		finally
		{
			Screen.s_Width = 800;
			Screen.s_Height = 600;
		}
		Assert.Equal(new Vector3(0.5f / 1.33f * (1280f / 720f), 0.2f, 1), Find("HudItem").localPosition);
		Assert.Equal(-0.3f / 1.33f * (1280f / 720f), Find("LooseItem").localPosition.x);

		// Added under the orbiting background camera, as on the game's camera.
		Transform camera = Background.transform;
		GameObject streaks = Content.Make("Streaks", camera.gameObject);
		CameraStreaks s = Content.Add<CameraStreaks>(streaks);
		s.m_Animation = Content.Clip("streaks", 30);
		CameraParticles particles = Content.Add<CameraParticles>(Content.Make("Particles", camera.gameObject));
		particles.m_LookAhead = 0.5f;
		GameObject dust = Host.MakePrefab(Content.Make("Dust"));
		foreach (FieldInfo f in typeof(WorldDependantInstancer).GetFields())
			f.SetValue(particles, dust);
		Run.Frames(2);
		Vector3 from = camera.position;
		Run.Frames(1);
		Vector3 velocity = (camera.position - from) * (1 / 0.02f);
		Assert.True(velocity.magnitude > 1);
		Assert.Same(s.m_Animation, streaks.Internal_SampledAnimation);
		Assert.Equal(velocity.magnitude, streaks.Internal_SampledTime, 2);
		Assert.True((particles.transform.position - (camera.position + velocity * 0.5f)).magnitude < 0.01f);
		Assert.True(Near(Quaternion.identity, particles.transform.rotation));
		Transform spawned = particles.transform.Cast<Transform>().Single();
		Assert.Equal(("Dust", Vector3.zero), (spawned.gameObject.name, spawned.localPosition));
		Assert.Empty(Host.errors);
	}
}
