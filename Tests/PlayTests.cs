// Playing levels from the main menu: the chapter welcome, steering, pickups, fall-out and time-out,
// the goal and the levels after it, the in-game menu, the full game to its end, stats and sounds;
// then the game manager's star rule.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test ends by asserting that Host.errors is empty.
/// </summary>
public class PlayTests
{
	/// <summary>
	/// The ball is looked up again on each use, so after a fall-out it refers to the respawned
	/// ball. FallOff relies on this to tell the old ball from the new one.
	/// </summary>
	static BallController Ball { get { return BallController.GetBall(); } }
	static bool Shows(string text) { return Run.Texts().Contains(text); }
	/// <summary>
	/// Playing needs a game manager, a ball, and that ball being active. The ball is still inactive
	/// when the level's name first shows, as the adventure test asserts.
	/// </summary>
	static bool Playing() { return GameManager.singleton != null && Ball != null && Ball.IsActive(); }
	/// <summary>
	/// HUD texts are found by object name; LINQ's First throws if no live text mesh has that name.
	/// </summary>
	static string Hud(string name) { return World.Live<TextMesh>().First(t => t.gameObject.name == name).text; }
	/// <summary>
	/// Both files are read from the run's folder, the one Run.Start returns.
	/// </summary>
	static string Log(string folder) { return System.IO.File.ReadAllText(System.IO.Path.Combine(folder, "events.log")); }
	static string Stats(string folder) { return System.IO.File.ReadAllText(System.IO.Path.Combine(folder, "stats.json")); }

	static void ToMainMenu()
	{
		Assert.True(Run.Until(() => Run.Texts() == "COPYRIGHT"));
		Run.Tap("space");
		Assert.True(Run.Until(() => Shows("ADVENTURE [highlighted]"), 1));
	}

	// From a fresh start, ADVENTURE by keys until level 0 is being played.
	static string StartAdventure()
	{
		// The folder is returned so that tests can read events.log and stats.json from it later.
		string folder = Run.Start();
		ToMainMenu();
		Run.Tap("return");
		// Twenty seconds covers the chapter welcome screen, the move into level 0 and the
		// get-ready countdown.
		Assert.True(Run.Until(Playing, 20));
		return folder;
	}

	// A fresh start of the full game (the purchase check passed) on folder.
	static void StartFullGame(string folder)
	{
		// A new process on the same folder keeps the PlayerPrefs written there, as the full-game
		// test relies on. isPanther is set before the loader is built.
		Run.NewProcess();
		Host.Start(folder);
		Application.isPanther = true;
		Host.sceneBuilder = Content.BuildScene;
		Host.BuildLoader(Content.BuildLoader);
	}

	// Seconds shown by the countdown ("m:ss" or "m:ss.d").
	static float Clock(string text)
	{
		// For example, "1:14" gives 1 * 60 + 14 = 74 and "0:30.5" gives 30.5. The invariant
		// culture reads the dot as the decimal point whatever the machine's locale.
		string[] parts = text.Split(':');
		return int.Parse(parts[0]) * 60 + float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture);
	}

	static Transform Find(string name) { return World.LiveObjects().First(g => g.name == name).transform; }

	// Puts the ball on the goal after a second of play.
	static void ToGoal()
	{
		Run.Seconds(1);
		// The ball is moved straight onto the Goal object, not steered there.
		Ball.transform.position = Find("Goal").position;
	}

	// Reaches the goal and waits for the next scene, typing a name if asked.
	static void ReachGoal(string name = "")
	{
		// The scene index is taken before the goal, so the wait below ends only once a different
		// scene has loaded.
		int scene = Application.loadedLevel;
		ToGoal();
		// Either the score tally or a name prompt may show first. With the default empty name only
		// the newline is typed.
		Assert.True(Run.Until(() => Shows("Total Score") || Shows("Enter your name"), 10));
		Host.Type(name + "\n");
		Assert.True(Run.Until(() => Application.loadedLevel != scene, 20));
	}

	// Puts the ball beside the ground and waits for the respawned one.
	static void FallOff()
	{
		BallController old = Ball;
		// x = 12 at ball height is off the ground. The wait then needs FALL OUT and a new active
		// ball object.
		old.transform.position = new Vector3(12, 0.25f, 0);
		Assert.True(Run.Until(() => Shows("FALL OUT"), 2));
		// The wait ends on a different BallController that is playing, not on the old one.
		Assert.True(Run.Until(() => Ball != old && Playing(), 10));
	}

	// A key past the ended game's group, then the name typed into the table, saved with the score.
	static void EnterHighScore(string name)
	{
		// The score is read before typing so that it can be compared with what the table saves.
		int score = PlayerState.singleton.score;
		Host.Type("q");
		Run.Seconds(1);
		Host.Type(name + "\n");
		Run.Frames(1);
		// Slot 0 is checked because these runs start with an empty table. The name is stored
		// upper-cased.
		Assert.Equal(name.ToUpper(), PlayerPrefs.GetString("HighScore Name 0"));
		Assert.Equal(score, PlayerPrefs.GetInt("HighScore Score 0"));
	}

	[Fact]
	public void AdventureWelcomesTheChapterThenFliesIntoLevelZero()
	{
		Run.Start();
		ToMainMenu();
		Run.Tap("return");
		// ADVENTURE first shows the welcome screen with chapter 0's unlock text and the New Mexico
		// music. Within eight seconds the first play level loads.
		Assert.True(Run.Until(() => Shows("Introduction -Unlocked!"), 3));
		Assert.Equal(SequenceController.kChapterWelcomeScreen, Application.loadedLevel);
		Assert.Equal("new mexico music", MusicPlayer.singleton.audio.clip.name);
		Assert.True(Run.Until(() => Application.loadedLevel == SequenceController.kFirstPlayLevel, 8));
		Assert.True(Run.Until(() => Shows("Welcome"), 1));
		// The level's name shows while the ball is still inactive. Play starts only after GET
		// READY! and GO !.
		Assert.False(Ball.IsActive());
		Assert.True(Run.Until(() => Shows("GET READY!"), 5));
		Assert.True(Run.Until(() => Shows("GO !"), 3));
		Assert.True(Run.Until(Playing, 1));
		// Starting play marks level 0 as played; the menus and the map read these keys.
		Assert.Equal(1, PlayerPrefs.GetInt("PlayedLevels 0"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void PlaySteersSticksJumpsTiltsAndCountsDown()
	{
		StartAdventure();
		// The countdown is read first so that the end of the test can check it fell by more than
		// two seconds.
		float left = Clock(Hud("CountDown"));
		Vector3 start = Ball.transform.position;
		Host.Press("up");
		Run.Seconds(1);
		Host.Release("up");
		// One second of up rolls the ball more than one unit along +z while its height changes by
		// less than 0.05.
		Assert.True(Ball.transform.position.z > start.z + 1);
		Assert.True(Mathf.Abs(Ball.transform.position.y - start.y) < 0.05f);

		// Holding x makes the ball sticky with a radius under 0.25, and the goo meter's slider
		// gets some height. Half a second after release, stickiness is off again.
		Host.Press("x");
		Run.Seconds(0.5f);
		Assert.True(Ball.IsSticky());
		Assert.True(Ball.GetRadius() < 0.25f);
		Rect slider = (Find("GooMeter").GetComponent(typeof(GUILayer)) as GUILayer).GetPosition("slider");
		Assert.True(slider.yMax > slider.yMin);
		Host.Release("x");
		Run.Seconds(0.5f);
		Assert.False(Ball.IsSticky());

		float ground = Ball.transform.position.y;
		Run.Tap("space");
		// Space lifts the ball more than 0.5 above where it sat, and it touches ground again
		// within two seconds.
		Assert.True(Run.Until(() => Ball.transform.position.y > ground + 0.5f, 1));
		Assert.True(Run.Until(() => Ball.HasGroundContact(), 2));

		Transform pivot = GameObject.FindGameObjectWithTag("GooLevelPivot").transform;
		// Holding u tilts the level pivot away from identity. Two frames after release it is back
		// at identity exactly.
		Host.Press("u");
		Run.Frames(5);
		Assert.NotEqual(Quaternion.identity, pivot.rotation);
		Host.Release("u");
		Run.Frames(2);
		Assert.Equal(Quaternion.identity, pivot.rotation);
		Assert.True(Clock(Hud("CountDown")) < left - 2);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void EasyDifficultyRunsSlowerWithFifteenSecondsMoreForEveryLife()
	{
		string folder = Run.NewFolder();
		Host.Start(folder);
		// DIFFICULTY 0 is saved in the folder before the game starts on it.
		PlayerPrefs.SetInt("DIFFICULTY", 0);
		Run.Start(folder);
		ToMainMenu();
		Run.Tap("return");
		Assert.True(Run.Until(Playing, 20));
		// Easy runs at time scale 0.9. The countdown reads 73 to 75 seconds both at the start and
		// after a fall-out.
		Assert.True(Run.Until(() => Mathf.Abs(Time.timeScale - 0.9f) < 0.001f, 2));
		Assert.InRange(Clock(Hud("CountDown")), 73, 75);
		FallOff();
		Assert.InRange(Clock(Hud("CountDown")), 73, 75);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void PickupsRaiseTheStarCountAndSlowTimeForAWhile()
	{
		StartAdventure();
		Assert.Equal("0", Hud("Stars"));
		Host.Press("up");
		// Rolling forward picks up stars, 1 and then 3, and time slows below 0.8. Once up is
		// released, time returns above 0.99.
		Assert.True(Run.Until(() => Hud("Stars") == "1", 5));
		Assert.True(Run.Until(() => Hud("Stars") == "3", 5));
		Assert.True(Run.Until(() => Time.timeScale < 0.8f, 5));
		Host.Release("up");
		Assert.True(Run.Until(() => Time.timeScale > 0.99f, 5));
		// Three stars add no life; a life takes ten, as the last test shows.
		Assert.Equal("5", Hud("Lives"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void FalloutAndTimeoutCostLivesUntilGameOverTakesANameIntoTheTable()
	{
		StartAdventure();
		// A first goal makes the score positive and answers the name prompt with ANN.
		ReachGoal("ANN");
		Assert.True(Run.Until(Playing, 10));
		FallOff();
		Assert.Equal("4", Hud("Lives"));
		// Up to 62 seconds are allowed for the countdown to run out. The time-out then costs the
		// next life, and a new ball plays.
		Assert.True(Run.Until(() => Shows("TIME OUT"), 62));
		Assert.True(Run.Until(() => Hud("Lives") == "3" && Playing(), 10));
		// Three more fall-outs take the lives from 3 to 0, each checked after its respawn. The
		// next fall, with no life left, ends the game.
		for (int lives = 2; lives >= 0; lives--)
		{
			FallOff();
			Assert.Equal(lives.ToString(), Hud("Lives"));
		}
		Ball.transform.position = new Vector3(12, 0.25f, 0);
		// Game over shows the high score table, whose empty rows read Empty.
		Assert.True(Run.Until(() => Shows("Empty / Empty"), 10));
		Assert.True(PlayerState.singleton.score > 0);
		EnterHighScore("zed");
		Assert.True(Run.Until(() => Shows("ADVENTURE [highlighted]"), 5));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void GoalTalliesAndGoesOnThroughTheChaptersToTheDemoEnd()
	{
		StartAdventure();
		Host.Press("up");
		Assert.True(Run.Until(() => Hud("Stars") == "2", 5));
		Host.Release("up");
		ToGoal();
		// A first finish of level 0 asks for a lap record name.
		Assert.True(Run.Until(() => Shows("New Lap Record! / Enter your name"), 1));
		int stars = int.Parse(Hud("Stars"));
		Host.Type("ann\n");
		Assert.True(Run.Until(() => Shows("Total Score"), 5));
		float lap = PlayerPrefs.GetFloat("LapRecords 0");
		Assert.Equal("ANN", PlayerPrefs.GetString("LapRecords Name 0"));
		// The score is 20 per star plus the seconds under 60 of the lap, rounded up. With 2 stars
		// and a 41.3 s lap this gives 40 + ceil(18.7) = 59. PlayPoints is 1 + stars + 5, so 8 with
		// 2 stars.
		Assert.Equal(stars * 20 + (int)Mathf.Ceil(60 - lap), PlayerState.singleton.score);
		Assert.Equal(1 + stars + 5, PlayerPrefs.GetInt("PlayPoints"));

		// The name is asked once a game; later records show it.
		Assert.True(Run.Until(() => Application.loadedLevel == SequenceController.kFirstPlayLevel + 2, 5));
		Assert.True(Run.Until(Playing, 10));
		ReachGoal();
		// Only a newline was typed at level 2's goal, yet its record holder is ANN from the first
		// prompt.
		Assert.Equal("ANN", PlayerPrefs.GetString("LapRecords Name 2"));
		Assert.True(Run.Until(Playing, 10));
		ReachGoal();
		// Chapter 1, Area 51, unlocks after the third goal. Its levels play as 9 and then 7, not
		// in index order.
		Assert.True(Run.Until(() => Shows("Area 51 -Unlocked!"), 2));
		foreach (int level in new[] { 9, 7 })
		{
			Assert.True(Run.Until(() => Application.loadedLevel == SequenceController.kFirstPlayLevel + level && Playing(), 10));
			ReachGoal();
		}
		Assert.True(Run.Until(() => Shows("Montezuma -Unlocked!"), 2));
		Assert.True(Run.Until(Playing, 10));
		// Montezuma begins at play level 17.
		Assert.Equal(SequenceController.kFirstPlayLevel + 17, Application.loadedLevel);

		// The demo's last level: the table takes a name, then the demo-version screen cycles levels.
		ToGoal();
		Assert.True(Run.Until(() => Shows("Empty / Empty"), 15));
		// A bare newline answers the table's name entry. The demo-finished loop follows, and one
		// key there counts one register request.
		Host.Type("\n");
		Assert.True(Run.Until(() => World.Live<DemoFinishedLoop>().Any(), 5));
		Run.Tap("space");
		Assert.Equal(1, Application.s_RegisterRequests);
		Assert.True(Run.Until(() => Shows("Register Now"), 5));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void InGameMenuPausesContinuesAndAbortsToTheDemoLoop()
	{
		StartAdventure();
		Run.Tap("escape");
		// Escape opens the in-game menu with Continue highlighted and time scale 0. The countdown
		// text is unchanged a second later.
		Assert.True(Shows("Continue [highlighted] | Settings [normal] | Abort Game [normal]"));
		Assert.Equal(0, Time.timeScale);
		string left = Hud("CountDown");
		Run.Seconds(1);
		Assert.Equal(left, Hud("CountDown"));
		// Continue restores time scale 1 and removes the menu's texts.
		Run.Tap("return");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Shows("Continue"));

		Run.Tap("escape");
		Run.Tap("down"); Run.Tap("down");
		Assert.True(Shows("Abort Game [highlighted]"));
		Run.Tap("return");
		Assert.True(Run.Until(() => Run.Texts() == "COPYRIGHT", 2));
		Assert.True(GameManager.singleton == null);
		// The level played is the background, its skybox on the background camera.
		Assert.Equal(SequenceController.kFirstPlayLevel, Application.loadedLevel);
		Assert.Same(LevelInfo.singleton.skybox, (GameObject.FindGameObjectWithTag("BackgroundCamera").GetComponent(typeof(Skybox)) as Skybox).material);
		Assert.Equal(1, Time.timeScale);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void FullGameUnlocksTravelAndHardcoreWhichRunsFasterAndSetsNoLapRecord()
	{
		string folder = Run.NewFolder();
		StartFullGame(folder);
		ToMainMenu();
		// Without level 58 played, the full game shows no TRAVEL, no HARDCORE and no Register Now.
		Assert.False(Shows("TRAVEL") || Shows("HARDCORE") || Shows("Register Now"));

		// Chapter 10 (the eleventh) is reached once its first level was played.
		PlayerPrefs.SetInt("PlayedLevels 58", 1);
		StartFullGame(folder);
		ToMainMenu();
		// With level 58 played, PRACTICE, TRAVEL and HARDCORE follow ADVENTURE in that order.
		Assert.StartsWith("ADVENTURE [highlighted] | PRACTICE [normal] | TRAVEL [normal] | HARDCORE [normal]", Run.Texts());
		// Three downs reach HARDCORE, whose chapter list holds Evil Finale, Space and Dementia.
		// Hardcore then runs at time scale 1.4.
		Run.Tap("down"); Run.Tap("down"); Run.Tap("down"); Run.Tap("return");
		Assert.True(Run.Until(() => Shows("Evil Finale"), 3));
		Assert.True(Shows("Space") && Shows("Dementia"));
		Run.Tap("return");
		Assert.True(Run.Until(Playing, 20));
		Assert.Equal(PlayMode.hardcore, PlayerState.singleton.playmode);
		Assert.True(Run.Until(() => Mathf.Abs(Time.timeScale - 1.4f) < 0.001f, 1));

		// At the goal no lap record asks for a name; the gems and the time left that the stopped
		// countdown shows (whole seconds) go to the score.
		Host.Press("up");
		Assert.True(Run.Until(() => Hud("Stars") == "1", 5));
		Host.Release("up");
		ToGoal();
		Assert.True(Run.Until(() => Shows("Total Score"), 10));
		// The score minus 20 per gem minus the shown time lies between 0 and 1 because the clock
		// shows tenths while whole seconds were scored. With 1 gem and 41.6 shown, 20 + 42 = 62
		// leaves 0.4.
		Assert.InRange(PlayerState.singleton.score - int.Parse(Hud("Stars")) * 20 - Clock(Hud("CountDown")), 0, 1);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void StatsLogTheLevelsEventsAndAreReadBackAfterARestart()
	{
		string folder = StartAdventure();
		// One fall-out before the goal gives the log one lost life and sets the PlayerDie 0 sum to
		// 1.
		FallOff();
		ReachGoal("ANN");
		string log = Log(folder);
		Assert.Contains("StartLevel (Welcome) -Adventuremode", log);
		Assert.Contains("Fallout", log);
		Assert.Contains("FinishLevel (Welcome) -completionTime", log);
		Assert.Contains("-lostLifes 1 -stars 0", log);
		Assert.Contains("\"PlayerDie 0 - sum\":1", Stats(folder));

		// A new run saves what it read back, so the counts stay in the file.
		Run.Start(folder);
		ToMainMenu();
		// Up wraps to Quit. The file saved then still holds the first run's die count and
		// Welcome's last completion time.
		Run.Tap("up"); Run.Tap("return");
		Assert.True(Run.Until(() => Host.quitRequested, 2));
		Assert.Contains("\"PlayerDie 0 - sum\":1", Stats(folder));
		Assert.Contains("\"Welcome CompletionTime - last\"", Stats(folder));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void SoundsFollowTheWorldTheRollJumpsStickinessAndBumps()
	{
		StartAdventure();
		AudioSource music = MusicPlayer.singleton.audio;
		Assert.Equal("new mexico music", music.clip.name);
		Transform sounds = Ball.transform.Cast<Transform>().First(t => t.gameObject.name == "BallSounds");
		AudioSource[] sources = sounds.Cast<Transform>().Select(t => t.gameObject.audio).ToArray();
		// The roll source is the one playing hardRoll1. The source with no clip is the one whose
		// one-shots are checked below.
		AudioSource roll = sources.First(s => s.clip != null && s.clip.name == "hardRoll1");
		AudioSource shots = sources.First(s => s.clip == null);
		// The roll volume starts at 0 and is above 0.5 after a second of rolling forward.
		Assert.Equal(0, roll.volume);
		Host.Press("up");
		Run.Seconds(1);
		Assert.True(roll.volume > 0.5f);
		Host.Release("up");
		// Tapping x softens the ball and hardens it again, then space jumps. The one-shots come in
		// exactly that order.
		Run.Tap("x");
		Run.Tap("space");
		Assert.Equal(new[] { "stateToSoft", "stateToHard", "jumpTakeoff" }, shots.Internal_OneShots.Select(s => s.clip.name));
		// Get-ready picks any of its three clips.
		AudioSource events = Find("EventSounds").gameObject.audio;
		// Sixty GetReady messages are sent, and all three distinct getReady clips must appear
		// among the one-shots.
		for (int i = 0; i < 60; i++)
			events.gameObject.SendMessage("GetReady");
		Assert.Equal(3, events.Internal_OneShots.Select(s => s.clip.name).Where(n => n.StartsWith("getReady")).Distinct().Count());

		// A drop from high up bumps hard: the critter says ouch.
		Run.Seconds(1);
		// Raising the ball 5 units drops it onto the floor. The critter's current animation
		// becomes Ouch, and the ball plays an m_Hit one-shot.
		Ball.transform.position += new Vector3(0, 5, 0);
		AnimationComponent critter = Find("Critter").animation;
		Assert.True(Run.Until(() => critter.Internal_Current != null, 2));
		Assert.Equal("Ouch", critter.Internal_Current.name);
		Assert.Contains(Ball.audio.Internal_OneShots, s => s.clip.name.StartsWith("m_Hit"));

		// Fall-out fades the music out, get-ready brings it back.
		float volume = music.volume;
		// Moving the ball off the ground fades the music to 0. The next get-ready brings back the
		// earlier volume exactly.
		Ball.transform.position = new Vector3(12, 0.25f, 0);
		Assert.True(Run.Until(() => music.volume == 0, 2));
		Assert.True(Run.Until(() => music.volume == volume, 5));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TheFullGamesLastLevelCompletesTheGameAndTheTableTakesTheScore()
	{
		string folder = Run.NewFolder();
		Host.Start(folder);
		// PlayedLevels 58 is written after Host.Start and before the full-game start, so chapter
		// 10 is offered.
		PlayerPrefs.SetInt("PlayedLevels 58", 1);
		StartFullGame(folder);
		ToMainMenu();
		Run.Tap("return");
		Assert.True(Run.Until(() => Shows("Evil Finale"), 3));
		// Down steps two chapters at a time: 2, 4, 6, 8, 10.
		for (int i = 0; i < 5; i++)
		{
			Run.Tap("down");
			Run.Seconds(0.2f);
		}
		Run.Tap("return");
		// The last chapter's levels play in the order 58, 60, 61, 62, 65, and then 64 last.
		foreach (int level in new[] { 58, 60, 61, 62, 65 })
		{
			Assert.True(Run.Until(() => Application.loadedLevel == SequenceController.kFirstPlayLevel + level && Playing(), 20));
			ReachGoal("ann");
		}
		Assert.True(Run.Until(() => Application.loadedLevel == SequenceController.kFirstPlayLevel + 64 && Playing(), 20));
		// Console output is captured around the final goal to look for the Completed Game! line,
		// then restored.
		System.IO.TextWriter output = System.Console.Out;
		System.IO.StringWriter console = new System.IO.StringWriter();
		System.Console.SetOut(console);
		ToGoal();
		Assert.True(Run.Until(() => World.Live<GameEndedHighScore>().Any(), 15));
		System.Console.SetOut(output);
		Assert.Contains("Completed Game!", console.ToString());
		EnterHighScore("bea");
		Assert.Empty(Host.errors);
	}

	// ---- rules ----

	[Fact]
	public void GameManagerTurnsTenStarsIntoALife()
	{
		// Level 0 straight away, without the menus.
		Run.Start();
		SequenceController.singleton.AttemptSequence("MapScreenDidSelectLevel", null, 0);
		Assert.True(Run.Until(() => GameManager.singleton != null, 3));
		GameManager manager = GameManager.singleton;
		// Nine stars add no life. The tenth resets the count to 0 and makes six lives, and the HUD
		// shows 6 at once.
		for (int i = 1; i <= 9; i++)
			manager.PickedupStar();
		Assert.Equal(9, manager.GetStars());
		Assert.Equal(5, manager.GetLives());
		manager.PickedupStar();
		Assert.Equal(0, manager.GetStars());
		Assert.Equal(6, manager.GetLives());
		Assert.Equal("6", Hud("Lives"));
		Assert.Empty(Host.errors);
	}
}
