// The loader scene (level -1) and the prefabs that SequenceController, the menus and the high-score
// screen instantiate: blank placeholders holding what the scripts look up or read.
using UnityEngine;

public static partial class Content
{
	// MouseGUI casts its ray on this layer mask.
	const int kGUILayerMask = 8;

	public static void BuildLoader()
	{
		// Built first, so it awakes first: its stats file sets up the level table that the glow
		// reads when it awakes.
		SequenceController sequence = Add<SequenceController>(Make("SequenceController", null, "SequenceController"));
		Add<PlayerState>(Make("PlayerState", null, "PlayerState"));
		GameObject background = BuildBackgroundCamera();
		BuildMusicPlayer();
		Add<ApplySettings>(Make("ApplySettings"));
		BuildFadeout();

		sequence.m_GameManagerPrefab = GameManagerPrefab();
		sequence.m_IntroLogosPrefab = IntroLogosPrefab();
		sequence.m_MainMenuPrefab = MainMenuPrefab();
		sequence.m_DemoLoopPrefab = DemoLoopPrefab();
		sequence.m_DemoVersionCompletePrefab = DemoFinishedPrefab(background);
		sequence.m_HighScore = HighScorePrefab();
	}

	// Orbits the play level shown behind the menus; off until SequenceController enables it.
	public static GameObject BuildBackgroundCamera()
	{
		GameObject go = Make("BackgroundCamera", null, "BackgroundCamera");
		Camera camera = Add<Camera>(go);
		camera.depth = -1;
		camera.enabled = false;
		Add<GUILayer>(go).GetTexture("background").SetTexture(Tex("title"));
		Add<Skybox>(go);

		FXGlow glow = Add<FXGlow>(go);
		glow.m_EffectType = FXGlow.Mode.Glow;
		glow.m_TextureScale = 1;
		glow.m_Mat1 = Mat("glow blur");

		// The same plain glow for every world.
		WorldDependantGlow worlds = Add<WorldDependantGlow>(go);
		foreach (string w in new string[] { "nm", "mz", "mo", "uw", "sp", "an" })
		{
			SetField(worlds, w + "AlphaScale", 1.0f);
			SetField(worlds, w + "Threshold", 0.2f);
			SetField(worlds, w + "Size", 0.1f);
			SetField(worlds, w + "Strength", 0.1f);
			SetField(worlds, w + "Falloff", 1.0f);
			SetField(worlds, w + "GlareBrightness", 1.0f);
			SetField(worlds, w + "SourceBrightness", 1.0f);
		}

		FadeInGlow fade = Add<FadeInGlow>(go);
		fade.m_Glow = go;
		fade.m_FadeSpeed = 2;

		Add<BackgroundLevelCamera>(go).enabled = false;
		return go;
	}

	static void SetField(Object target, string name, float value)
	{
		target.GetType().GetField(name).SetValue(target, value);
	}

	public static void BuildMusicPlayer()
	{
		GameObject go = Make("MusicPlayer");
		Add<AudioSource>(go);
		MusicPlayer music = Add<MusicPlayer>(go);
		music.m_MusicVolume = 1;
		music.m_DefaultMainMusic = Sound("main music", 120);
		music.m_IntroMusic = Sound("intro music", 60);
		music.m_GameOverMusic = Sound("game over music", 30);
		music.m_UnderwaterMusic = Sound("underwater music", 120);
		music.m_NewMexicoMusic = Sound("new mexico music", 120);
		music.m_ScreamparkMusic = Sound("screampark music", 120);
		music.m_TheMonsterMusic = Sound("the monster music", 120);
		music.m_MontezumaMusic = Sound("montezuma music", 120);
		music.m_AncientMusic = Sound("ancient music", 120);
	}

	// A camera drawing one coloured layer over everything; Fadeout's Reset tags it and turns it off.
	public static void BuildFadeout()
	{
		GameObject go = Make("Fadeout");
		Add<Camera>(go).depth = 10;
		Add<ShaderLayer>(go).material = Mat("fadeout");
		Add<Fadeout>(go).m_DefaultFadeColor = Color.white;
	}

	// The publisher's logo, then the game's: a camera each, the second off until IntroLogos swaps.
	public static GameObject IntroLogosPrefab()
	{
		GameObject root = Make("IntroLogos");
		IntroLogos logos = Add<IntroLogos>(root);
		logos.m_Ambrosia = LogoCamera("publisher logo", root, "PUBLISHER LOGO", true);
		logos.m_Gooball = LogoCamera("game logo", root, "GAME LOGO", false);
		return Host.MakePrefab(root);
	}

	// The label stands for the logo picture, so the terminal shows the intro.
	static GameObject LogoCamera(string name, GameObject parent, string label, bool on)
	{
		GameObject go = Make(name, parent);
		Add<Camera>(go).enabled = on;
		Text("label", go, label);
		return go;
	}

	public static GameObject DemoLoopPrefab()
	{
		GameObject root = Make("DemoLoop");
		Add<DemoLoop>(root);
		DemoLoopText texts = Add<DemoLoopText>(root);
		texts.m_Copyright = Text("copyright", root, "COPYRIGHT").gameObject;
		texts.m_Copyright2 = Text("copyright 2", root, "COPYRIGHT 2").gameObject;
		texts.m_Unity = Text("engine", root, "MADE WITH THE ENGINE").gameObject;
		texts.m_Credits = Text("credits", root, "CREDITS 1").gameObject;
		texts.m_Credits2 = Text("credits 2", root, "CREDITS 2").gameObject;
		texts.m_Credits3 = Text("credits 3", root, "CREDITS 3").gameObject;
		texts.m_PlayGame = Text("play game", root, "PRESS ANY KEY TO PLAY").gameObject;
		texts.m_HighScore = Text("high score", root, "HIGH SCORES").gameObject;
		// Saved hidden: DemoLoopText shows one at a time.
		foreach (Transform text in root.transform)
			text.gameObject.active = false;
		return Host.MakePrefab(root);
	}

	public static GameObject MainMenuPrefab()
	{
		GameObject root = Make("MainMenu", null, "MenuController");
		SetUpMenu(Add<MainMenu>(root));
		return Host.MakePrefab(root);
	}

	// The menu escape opens during play (the game manager instantiates it).
	public static GameObject GamePlayMenuPrefab()
	{
		GameObject root = Make("GamePlayMenu", null, "MenuController");
		SetUpMenu(Add<GamePlayMenu>(root));
		return Host.MakePrefab(root);
	}

	// Camera, spacing, materials and item prefabs of a menu; its Reset left it off, on it reads keys.
	static void SetUpMenu(MenuController menu)
	{
		menu.enabled = true;
		Camera camera = Add<Camera>(Make("menu camera", menu.gameObject));
		camera.depth = 5;
		menu.m_MenuCamera = camera;
		menu.m_VerticalSpacing = 0.08f;
		menu.m_ColumnSpacing = 0.2f;
		menu.m_HighlightedMaterial = Mat("highlighted");
		menu.m_NormalMaterial = Mat("normal");
		menu.m_InactiveMaterial = Mat("inactive");
		menu.m_ItemPrefab = MenuItemPrefab("menu item", menu.m_NormalMaterial);
		menu.m_LastItemPrefab = MenuItemPrefab("menu last item", menu.m_NormalMaterial);
		menu.m_TogglePrefab = MenuItemPrefab("menu toggle", menu.m_NormalMaterial);
	}

	// An item: a text child that shakes when highlighted and forwards the mouse from its box.
	public static GameObject MenuItemPrefab(string name, Material material)
	{
		GameObject root = Make(name);
		GameObject text = Text("text", root, "", material).gameObject;
		Add<AnimationComponent>(text).AddClip(Clip("shake", 0.5f));
		Add<MouseForwarder>(text);
		Add<Collider>(text).boxHalfExtents = new Vector3(0.14f, 0.04f, 0.02f);
		text.layerMask = kGUILayerMask;
		return Host.MakePrefab(root);
	}

	// The table (names and scores) that flies in, with the groups shown when a game has ended.
	public static GameObject HighScorePrefab()
	{
		GameObject root = Make("HighScore");
		HighScoreTable table = Add<HighScoreTable>(root);
		table.m_NameMesh = Text("names", root);
		table.m_ScoreMesh = Text("scores", root);
		AnimationComponent fly = Add<AnimationComponent>(root);
		fly.AddClip(Clip("flyin"));
		fly.AddClip(Clip("flyout"));
		GameEndedHighScore ended = Add<GameEndedHighScore>(root);
		ended.enabled = true;
		ended.m_GameOverGroup = FlyGroup("game over", root);
		ended.m_GameCompletedGroup = FlyGroup("game completed", root);
		ended.m_GoToPracticeMode = FlyGroup("go to practice", root);
		return Host.MakePrefab(root);
	}

	static GameObject FlyGroup(string name, GameObject parent)
	{
		GameObject go = Make(name, parent);
		AnimationComponent fly = Add<AnimationComponent>(go);
		fly.AddClip(Clip("flyin gameover"));
		fly.AddClip(Clip("flyout gameover"));
		return go;
	}

	// Cycles demo levels behind a countdown; it drives the loader's background camera.
	public static GameObject DemoFinishedPrefab(GameObject backgroundCamera)
	{
		GameObject root = Make("DemoFinished");
		DemoFinishedLoop loop = Add<DemoFinishedLoop>(root);
		loop.m_BackGroundCamera = backgroundCamera;
		loop.counter = Text("counter", root);
		return Host.MakePrefab(root);
	}
}
