// The start program's jobs, run from the loader scene: intro, demo loop, main menu, settings, the
// high score table and quit; then the menu rules they rest on.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test begins with its own Run.Start and ends by asserting that Host.errors is empty.
/// </summary>
public class MenuTests
{
	/// <summary>
	/// The whole main-menu text as Run.Texts reports it, with items joined by " | " and a state tag
	/// after each. Equality with it shows that ADVENTURE is highlighted and that no PRACTICE,
	/// TRAVEL or HARDCORE item was added.
	/// </summary>
	const string kMenu = "ADVENTURE [highlighted] | HIGHSCORE [normal] | SETTINGS [normal] | Register Now [normal] | Quit [normal]";

	// From the demo loop's first text, a key opens the main menu.
	static void ToMainMenu()
	{
		// No timeout is passed here, so this first wait uses Run.Until's default limit.
		Assert.True(Run.Until(() => Run.Texts() == "COPYRIGHT"));
		Run.Tap("space");
		// Only the presence of ADVENTURE is checked; callers compare the exact text with kMenu
		// where it matters.
		Assert.True(Run.Until(() => Run.Texts().Contains("ADVENTURE"), 1));
	}

	static bool Shows(string text) { return Run.Texts().Contains(text); }

	[Fact]
	public void StartUpPlaysTheIntroLogosThenEntersTheDemoLoop()
	{
		Run.Start();
		IntroLogos logos = World.Live<IntroLogos>().Single();
		// The Gooball camera comes on while the Ambrosia camera is still off, so the two logos are
		// not shown together.
		Assert.True(Run.Until(() => logos.m_Gooball.camera.enabled, 5));
		Assert.False(logos.m_Ambrosia.camera.enabled);
		Assert.True(Run.Until(() => Run.Texts() == "COPYRIGHT", 10));
		Assert.Empty(World.Live<IntroLogos>());
		Assert.Single(World.Live<DemoLoop>());
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void DemoLoopCyclesTextsAndBackgroundLevelsAndAKeyOpensTheMainMenu()
	{
		Run.Start();
		Assert.True(Run.Until(() => Run.Texts() == "COPYRIGHT"));
		Assert.Equal(-1, Application.loadedLevel);
		Assert.True(Run.Until(() => Shows("COPYRIGHT 2"), 5));
		int first = Application.loadedLevel;
		Assert.True(first >= SequenceController.kFirstPlayLevel);
		Assert.True(Run.Until(() => Shows("HIGH SCORES"), 10));
		// Waiting for a different index, then checking that it is still a play level, shows the
		// loop moves on to another background level.
		Assert.True(Run.Until(() => Application.loadedLevel != first, 20));
		Assert.True(Application.loadedLevel >= SequenceController.kFirstPlayLevel);
		// x is used as an arbitrary key. It opens the menu just as space does, and the DemoLoop
		// object is gone afterwards.
		Run.Tap("x");
		Assert.True(Run.Until(() => Shows("ADVENTURE [highlighted]"), 1));
		Assert.Empty(World.Live<DemoLoop>());
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void MainMenuKeysMoveAndRunItemsAndAClickRunsOne()
	{
		Run.Start();
		ToMainMenu();
		Assert.Equal(kMenu, Run.Texts());
		Run.Tap("down");
		Assert.True(Shows("HIGHSCORE [highlighted]"));
		// s and w move the highlight as down and up do.
		Run.Tap("s");
		Assert.True(Shows("SETTINGS [highlighted]"));
		Run.Tap("w");
		Assert.True(Shows("HIGHSCORE [highlighted]"));
		Run.Tap("up");
		// Up from HIGHSCORE brings back exactly the starting text, so moving the highlight changes
		// nothing else in the menu.
		Assert.Equal(kMenu, Run.Texts());

		// Return runs SETTINGS; escape there runs its last item, BACK.
		Run.Tap("down"); Run.Tap("down"); Run.Tap("return");
		Assert.StartsWith("DIFFICULTY [highlighted] | Casual [normal] | GRAPHICS QUALITY [normal]", Run.Texts());
		Run.Tap("escape");
		Assert.True(Shows("SETTINGS [highlighted]"));

		// Escape in the main menu runs its escape item: back to the demo loop.
		Run.Tap("escape");
		Assert.True(Run.Until(() => Run.Texts() == "COPYRIGHT", 1));

		// Hovering highlights an item, a click runs it; a press held from outside is no click.
		ToMainMenu();
		MenuController menu = MenuController.singleton;
		TextMesh item = World.Live<TextMesh>().Single(t => t.text == "HIGHSCORE");
		// The button is pressed before the pointer reaches HIGHSCORE, so the press starts outside
		// the item. Hovering alone highlights it.
		Host.MouseButton(true);
		Host.MoveMouse(menu.m_MenuCamera.WorldToScreenPoint(item.transform.position));
		Run.Frames(1);
		Assert.True(Shows("HIGHSCORE [highlighted]"));
		// Releasing a press that began outside leaves HIGHSCORE highlighted but does not run it.
		Host.MouseButton(false); Run.Frames(1);
		Assert.True(Shows("HIGHSCORE [highlighted]"));
		// A press and a release both over the item run it. The high score screen appears, with
		// empty rows in this fresh run.
		Host.MouseButton(true); Run.Frames(1);
		Host.MouseButton(false); Run.Frames(1);
		Assert.True(Run.Until(() => Run.Texts().StartsWith("Empty / Empty"), 2));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void SettingsTogglesCycleSaveAndApply()
	{
		// A quality saved after start-up applies when the demo loop loads its first level.
		Run.Start();
		// The quality is set after Run.Start, so render textures are still on here. The saved
		// value 0 shows only once a level has loaded: texture limit 1 and no render textures.
		PlayerPrefs.SetInt("UnityGraphicsQuality", 0);
		Assert.True(RenderTexture.enabled);
		Assert.True(Run.Until(() => GameObject.FindGameObjectWithTag("LevelCenter") != null));
		Assert.Equal(1, Texture.masterTextureLimit);
		Assert.False(RenderTexture.enabled);
		// A volume of 0.7 holds while no SOUND VOLUME has been saved in this run.
		Assert.Equal(0.7f, Audio.volume);
		Run.Tap("space");
		Assert.True(Run.Until(() => Shows("ADVENTURE [highlighted]"), 1));
		Run.Tap("down"); Run.Tap("down"); Run.Tap("return");
		// The saved quality, index 0, is shown as Fastest.
		Assert.True(Shows("GRAPHICS QUALITY [normal] | Fastest"));

		// One down reaches GRAPHICS QUALITY, and return moves it from Fastest to Fast. Index 1 is
		// saved and applied at once: texture limit 0, while render textures stay off.
		Run.Tap("down"); Run.Tap("return");
		Assert.True(Shows("GRAPHICS QUALITY [highlighted] | Fast ["));
		Assert.Equal(1, PlayerPrefs.GetInt("UnityGraphicsQuality"));
		Assert.Equal(0, Texture.masterTextureLimit);
		Assert.False(RenderTexture.enabled);

		// Two more downs reach SOUND VOLUME. One return sets it to index 1, QUIET, which is saved
		// and gives a volume of 0.3.
		Run.Tap("down"); Run.Tap("down"); Run.Tap("return");
		Assert.True(Shows("SOUND VOLUME [highlighted] | QUIET"));
		Assert.Equal(1, PlayerPrefs.GetInt("SOUND VOLUME"));
		Assert.Equal(0.3f, Audio.volume);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void HighScoreShowsTheSavedTableAndATypedKeyReturns()
	{
		Run.Start();
		// The scores are stored out of order (ANNA 500 in slot 0, BOB 900 in slot 1). The table
		// lists BOB first, so the higher score leads, and unfilled rows read Empty with 0.
		PlayerPrefs.SetString("HighScore Name 0", "ANNA");
		PlayerPrefs.SetInt("HighScore Score 0", 500);
		PlayerPrefs.SetString("HighScore Name 1", "BOB");
		PlayerPrefs.SetInt("HighScore Score 1", 900);
		ToMainMenu();
		Run.Tap("down"); Run.Tap("return");
		Assert.True(Run.Until(() => Run.Texts().StartsWith("BOB / ANNA / Empty"), 2));
		// The text's second " | " part is the score column, in the same order as the names.
		Assert.StartsWith("900 / 500 / 0", Run.Texts().Split(" | ")[1]);
		// Host.Type sends a typed character, unlike Run.Tap, and here it leaves the table for the
		// main menu.
		Host.Type("q");
		Assert.True(Run.Until(() => Run.Texts() == kMenu, 2));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void QuitSavesTheStatsAndEndsTheRun()
	{
		string folder = Run.Start();
		ToMainMenu();
		// Up from ADVENTURE wraps round to the last item, Quit.
		Run.Tap("up"); Run.Tap("return");
		// The quit is not requested on the same step as the return. It comes within two seconds,
		// and by then stats.json exists in the run's folder.
		Assert.False(Host.quitRequested);
		Assert.True(Run.Until(() => Host.quitRequested, 2));
		Assert.True(System.IO.File.Exists(System.IO.Path.Combine(folder, "stats.json")));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void MenuStepsOverRefusedItemsWrapsAndTogglesIgnoreAnOutOfRangeIndex()
	{
		Run.Start();
		// Level 9 having been played adds PRACTICE as the second main-menu item. DIFFICULTY 7 is
		// past the end of its options.
		PlayerPrefs.SetInt("PlayedLevels 9", 1);
		PlayerPrefs.SetInt("DIFFICULTY", 7);
		ToMainMenu();
		Run.Tap("down"); Run.Tap("return");
		Assert.Equal("NEW MEXICO [highlighted] | ANCIENT MONTEZUMA [inactive] | MONTEZUMA [inactive] | SCREAMPARK [inactive]"
			+ " | UNDERWATER [inactive] | THE MONSTER [inactive] | BACK [normal]", Run.Texts());
		// Down from NEW MEXICO jumps over the five inactive worlds to BACK, and down again wraps
		// to the top. Up does the same in reverse.
		Run.Tap("down");
		Assert.True(Shows("BACK [highlighted]"));
		Run.Tap("down");
		Assert.True(Shows("NEW MEXICO [highlighted]"));
		Run.Tap("up");
		Assert.True(Shows("BACK [highlighted]"));
		Run.Tap("up");
		Assert.True(Shows("NEW MEXICO [highlighted]"));

		// A saved index past the options shows the first one.
		Run.Tap("up"); Run.Tap("return");
		// After BACK, the two downs land on SETTINGS, with PRACTICE now in the main menu.
		Run.Tap("down"); Run.Tap("down"); Run.Tap("return");
		Assert.StartsWith("DIFFICULTY [highlighted] | Casual [normal]", Run.Texts());
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void MainMenuOffersNoPracticeWithoutAPlayedChapterStartAndRegistersWhileUnregistered()
	{
		// A played level that starts no chapter unlocks nothing.
		Run.Start();
		PlayerPrefs.SetInt("PlayedLevels 7", 1);
		ToMainMenu();
		// The exact match with kMenu shows that no PRACTICE item appeared for level 7.
		Assert.Equal(kMenu, Run.Texts());
		// Two ups wrap past Quit to Register Now. Its return counts one register request and drops
		// back to the demo loop.
		Run.Tap("up"); Run.Tap("up"); Run.Tap("return");
		Assert.Equal(1, Application.s_RegisterRequests);
		Assert.True(Run.Until(() => Run.Texts() == "COPYRIGHT", 1));
		Assert.Empty(Host.errors);
	}
}
