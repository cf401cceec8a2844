// Practice (world menu and map screen) and the adventure chapter selection, run from the main
// menu; then the rules they rest on: stepping between dots, and the chapter order outside the full
// game.
using System.Linq;
using UnityEngine;
using Xunit;

public class MapTests
{
	static bool Shows(string text) { return Run.Texts().Contains(text); }

	// A fresh start with these levels played (as adventure play stores them), on to the main menu.
	static void StartWithPlayed(params int[] levels)
	{
		Run.Start();
		foreach (int level in levels)
			PlayerPrefs.SetInt("PlayedLevels " + level, 1);
		Assert.True(Run.Until(() => Run.Texts() == "COPYRIGHT"));
		Run.Tap("space");
		Assert.True(Run.Until(() => Shows("ADVENTURE [highlighted]"), 1));
	}

	// Hover, press and release over a target, as seen through the camera.
	static void Click(Camera camera, GameObject target)
	{
		Host.MoveMouse(camera.WorldToScreenPoint(target.transform.position));
		Run.Frames(1);
		Host.MouseButton(true);
		Run.Frames(1);
		Host.MouseButton(false);
		Run.Frames(1);
	}

	// Holds the keys one after another (the axes read nothing for keys held since the start).
	static void Steer(params string[] keys)
	{
		foreach (string key in keys)
		{
			Run.Seconds(0.5f);
			Host.Press(key);
		}
	}

	static Camera CameraOf(Component screen) { return screen.GetComponentInChildren(typeof(Camera)) as Camera; }

	static void OpenNewMexicoMap()
	{
		Run.Tap("down");
		Assert.True(Shows("PRACTICE [highlighted]"));
		Run.Tap("return");
		Assert.StartsWith("NEW MEXICO [highlighted] | ANCIENT MONTEZUMA [inactive] | MONTEZUMA [inactive]", Run.Texts());
		Run.Tap("return");
		Assert.True(Run.Until(() => Application.loadedLevel == 0 && Run.Texts() == "Welcome", 3));
	}

	// Return on ADVENTURE (or a chapter screen asked for) opens the chapter selection.
	static ChapterSelector ChapterScreen(bool fromMenu = true)
	{
		if (fromMenu)
			Run.Tap("return");
		Assert.True(Run.Until(() => World.Live<ChapterSelector>().Any(), 3));
		Run.Frames(1);
		return World.Live<ChapterSelector>().Single();
	}

	[Fact]
	public void PracticeMapShowsPlayedLevelsAndPlaysOneByKeyOrClickThenComesBack()
	{
		StartWithPlayed(0, 2, 9);
		PlayerPrefs.SetFloat("LapRecords 9", 30);
		PlayerPrefs.SetString("LapRecords Name 9", "Bob");
		OpenNewMexicoMap();

		// Dots of played New Mexico levels only; the one full line joins Welcome (0) and Ramps (2).
		MapScreen map = MapScreen.singleton;
		Assert.Equal(new[] { true, true, false, true, false, false },
			new[] { map.m_LevelDot0, map.m_LevelDot2, map.m_LevelDot3, map.m_LevelDot9, map.m_LevelDot7, map.m_LevelDot17 }.Select(d => d.active));
		LineRenderer.Line full = (map.GetComponent(typeof(LineRenderer)) as LineRenderer).Internal_Lines.Values
			.Single(l => l.startColor.Equals(map.m_LineColor) && l.endColor.Equals(map.m_LineColor));
		Assert.Equal(new[] { map.m_LevelDot2.transform.position, map.m_LevelDot0.transform.position }, full.positions);

		Run.Tap("escape");
		Assert.True(Run.Until(() => Shows("ADVENTURE [highlighted]"), 3));
		OpenNewMexicoMap();

		// Right skips the unplayed Area 51; the rollover shows the lap record and its holder.
		Run.Tap("right");
		Assert.Equal("Ramps", Run.Texts());
		Run.Tap("right");
		Assert.Equal("Into the bowl | Lap Record 0:30.0 by Bob", Run.Texts());
		Run.Tap("left");
		Run.Tap("return");
		Assert.True(Run.Until(() => Application.loadedLevel == 5 && Shows("GO !"), 10));
		Assert.Equal(PlayMode.practice, PlayerState.singleton.playmode);

		// Veer off the side (no life lost in practice), then on into the goal and sign the record.
		Steer("up", "left");
		Assert.True(Run.Until(() => Shows("FALL OUT"), 10));
		Host.Release("up");
		Host.Release("left");
		Assert.True(Run.Until(() => Shows("GO !"), 10));
		Assert.Equal(5, World.Live<GameManager>().Single().GetLives());
		Steer("up");
		Assert.True(Run.Until(() => Shows("Enter your name"), 20));
		Host.Release("up");
		Host.Type("Ann");
		Run.Frames(1);
		Host.Type("\n");
		Assert.True(Run.Until(() => Application.loadedLevel == 0 && MapScreen.singleton != null, 20));
		Run.Frames(1);
		Assert.Matches(@"^Ramps \| Lap Record 0:\d\d\.\d by ANN$", Run.Texts());

		// A click on a dot plays its level.
		map = MapScreen.singleton;
		Click(CameraOf(map), map.m_LevelDot9);
		Assert.True(Run.Until(() => Application.loadedLevel == 12 && Shows("Into the bowl"), 5));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void ChapterSelectionOffersUnlockedChaptersAndStartsOneByKeyOrClick()
	{
		StartWithPlayed(9, 17);
		ChapterSelector selector = ChapterScreen();
		Assert.Equal("Introduction [Chapter0] | Area 51 [Chapter1] | Montezuma [Chapter3]", Run.Texts());
		GradientMaterialColor[] gradients = Enumerable.Range(0, 11).Select(i => ((GameObject)typeof(ChapterSelector)
			.GetField("m_Ch" + i).GetValue(selector)).transform.GetChild(0).GetComponent(typeof(GradientMaterialColor)) as GradientMaterialColor).ToArray();
		System.Func<int[]> focused = () => Enumerable.Range(0, 11).Where(i => gradients[i].enabled).ToArray();
		Assert.Equal(new[] { 0 }, focused());

		// Down and up step over the locked chapters; the focused title's colour runs.
		Run.Tap("down");
		Assert.Equal(new[] { 1 }, focused());
		Color before = gradients[1].renderer.material.Internal_Colors["_Color"];
		Run.Seconds(0.2f);
		Assert.NotEqual(before, gradients[1].renderer.material.Internal_Colors["_Color"]);
		Run.Tap("down");
		Assert.Equal(new[] { 3 }, focused());
		Run.Seconds(0.2f);
		Run.Tap("up");
		Assert.Equal(new[] { 0 }, focused());
		// Sideways takes the focus across the row, so return would start Area 51.
		Run.Seconds(0.2f);
		Run.Tap("right");
		Assert.Equal(new[] { 1 }, focused());

		Run.Tap("escape");
		Assert.True(Run.Until(() => Shows("ADVENTURE [highlighted]"), 3));

		// A click on a title starts its chapter through the welcome screen at its first level.
		selector = ChapterScreen();
		Click(CameraOf(selector), selector.m_Ch1.transform.GetChild(0).gameObject);
		Assert.True(Run.Until(() => Application.loadedLevel == 2 && Shows("Area 51"), 3));
		Assert.True(Run.Until(() => Application.loadedLevel == 12, 15));
		Assert.Equal(PlayMode.adventure, PlayerState.singleton.playmode);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void LeftAndRightSkipHiddenDotsAndWrap()
	{
		Run.Start();
		foreach (int level in new[] { 0, 3, 9, 17 })
			PlayerPrefs.SetInt("PlayedLevels " + level, 1);
		Run.Seconds(1);
		SequenceController.singleton.AttemptSequence("StartPracticeNewMexico", null);
		Assert.True(Run.Until(() => Application.loadedLevel == 0 && Run.Texts() == "Welcome", 3));
		Run.Tap("left");
		Assert.Equal("Into the bowl", Run.Texts());
		// The newly highlighted dot's star plays once.
		MapScreenStarNotifier notifier = MapScreen.singleton.GetComponent(typeof(MapScreenStarNotifier)) as MapScreenStarNotifier;
		Assert.True(Run.Until(() => !notifier.enabled, 2));
		Run.Tap("right");
		Assert.Equal("Welcome", Run.Texts());

		// A played level whose dot is off is skipped too.
		MapScreen.singleton.m_LevelDot9.active = false;
		Run.Tap("left");
		Assert.Equal("Area 51", Run.Texts());
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void OutsideTheFullGameChapterThreeTakesChapterTwosSlotAndLinks()
	{
		Run.Start();
		PlayerPrefs.SetInt("PlayedLevels 9", 1);
		PlayerPrefs.SetInt("PlayedLevels 17", 1);
		Run.Seconds(1);
		SequenceController.singleton.AttemptSequence("StartAdventureGame", null);
		ChapterSelector s = ChapterScreen(false);
		ChapterItem two = s.m_Ch2.GetComponent(typeof(ChapterItem)) as ChapterItem, three = s.m_Ch3.GetComponent(typeof(ChapterItem)) as ChapterItem;
		Assert.Equal(new object[] { 2, 2, "Montezuma", s.m_Ch2.transform.position, two.up, two.down, two.sideways, true },
			new object[] { three.m_Int, (s.m_Ch3.transform.GetChild(0).GetComponent(typeof(MouseClickable)) as MouseClickable).m_Int,
				s.m_Ch3.transform.GetChild(0).textMesh.text, s.m_Ch3.transform.position, three.up, three.down, three.sideways, s.m_Ch3.active });
		Assert.Equal(3, two.m_Int);
		Assert.False(s.m_Ch2.active);

		// Return on it starts chapter 2 at its first level (scene index 17).
		Run.Tap("down");
		Run.Seconds(0.2f);
		Run.Tap("down");
		Run.Seconds(0.2f);
		Run.Tap("return");
		Assert.True(Run.Until(() => Application.loadedLevel == 2, 3));
		Assert.Equal(2, PlayerState.singleton.currentChapter);
		Assert.Equal(17, PlayerState.singleton.currentLevel);
		Assert.Empty(Host.errors);
	}
}
