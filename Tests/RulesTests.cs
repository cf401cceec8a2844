// Rules the game rests on, without scene content: the level table, the high score table, the
// player's saved progress, time formats, name typing, stats and the time scale.
using System.Linq;
using UnityEngine;
using Xunit;

public class RulesTests
{
	static string Fresh()
	{
		string folder = Run.NewFolder();
		Run.NewProcess();
		Host.Start(folder);
		return folder;
	}

	static PlayerState State(int level, PlayMode mode)
	{
		PlayerState state = Host.Add<PlayerState>(new GameObject("state"));
		state.currentLevel = level;
		state.playmode = mode;
		return state;
	}

	[Fact]
	public void DemoTableRunsThreeChaptersInOrderAndUnlocksByPlayedFirstLevels()
	{
		Fresh();
		try
		{
			PlayerState state = State(0, PlayMode.adventure);
			Level[] levels = MapInfo.levels;
			Assert.Equal(new[] { 0, 2, 3, 9, 7, 17 }, levels.Where(l => l != null).Select(l => l.index));
			Assert.Equal(new[] { 0, 0, 0, 1, 1, 2 }, levels.Where(l => l != null).Select(l => l.chapter));
			Assert.Equal("Area 51", MapInfo.GetChapterTitle(1));
			Assert.Equal("Into the bowl", MapInfo.GetTitle(9));
			Assert.Equal(Level.World.ancient, MapInfo.GetWorld(17));

			// Running order, not scene index; an unknown scene and the last level have no next level.
			Assert.Equal(2, MapInfo.NextLevel(0));
			Assert.Equal(9, MapInfo.NextLevel(3));
			Assert.Equal(-1, MapInfo.NextLevel(5));
			Assert.Equal(-1, MapInfo.NextLevel(17));
			state.currentLevel = 3;
			Assert.Equal(9, MapInfo.NextLevel());

			Assert.True(MapInfo.IsFinalLevel(17));
			Assert.False(MapInfo.IsFinalLevel(7));
			Assert.True(MapInfo.IsFirstLevelInChapter(9));
			Assert.False(MapInfo.IsFirstLevelInChapter(2));

			// Chapters unlock by their first level played in adventure; practice plays don't count.
			Assert.Equal(0, MapInfo.LastUnlockedChapter());
			Assert.False(state.HasPracticeMode());
			state.playmode = PlayMode.practice;
			state.AddPlayedLevel(9);
			Assert.Equal(0, MapInfo.LastUnlockedChapter());
			state.playmode = PlayMode.adventure;
			state.AddPlayedLevel(17);
			Assert.Equal(2, MapInfo.LastUnlockedChapter());
			Assert.True(state.HasPracticeMode());
			Assert.False(state.HasTravelMode());

			// The bought game builds eleven chapters; hardcore needs the last one unlocked.
			Run.NewProcess();
			Application.isPanther = true;
			state = State(0, PlayMode.adventure);
			Assert.Equal(61, (MapInfo.levels).Count(l => l != null));
			Assert.True(MapInfo.IsFinalLevel(64));
			Assert.False(MapInfo.IsFinalLevel(17));
			Assert.Equal(15, MapInfo.NextLevel(7));
			Assert.Equal(3, MapInfo.LastUnlockedChapter());
			state.AddPlayedLevel(30);
			Assert.True(state.HasTravelMode());
			Assert.False(state.HasHardcore());
			state.AddPlayedLevel(58);
			Assert.Equal(10, MapInfo.LastUnlockedChapter());
			Assert.True(state.HasHardcore());
		}
		finally
		{
			Application.isPanther = false;
		}
	}

	static HighScoreTable Table()
	{
		GameObject go = new GameObject("scores");
		HighScoreTable table = Host.Add<HighScoreTable>(go);
		table.m_NameMesh = Host.Add<TextMesh>(new GameObject("names"));
		table.m_ScoreMesh = Host.Add<TextMesh>(new GameObject("numbers"));
		Host.Frame(0.02f);
		return table;
	}

	static HighScoreTable.Entry Entry(int score, string name)
	{
		return new HighScoreTable.Entry { score = score, name = name };
	}

	static string Lines(params object[] items) { return string.Join("\n", items); }

	[Fact]
	public void HighScoreTableKeepsTenBestInOrderAndSavesThem()
	{
		string folder = Fresh();
		PlayerPrefs.SetString("HighScore Name 0", "AL");
		PlayerPrefs.SetInt("HighScore Score 0", 50);
		PlayerPrefs.SetString("HighScore Name 3", "BO");
		PlayerPrefs.SetInt("HighScore Score 3", 300);
		PlayerPrefs.SetString("HighScore Name 5", "ZERO");
		HighScoreTable table = Table();
		Assert.Equal(1, table.InsertEntry(Entry(100, "")));
		table.ChangeName(1, "CY");
		foreach (int s in new[] { 90, 80, 70, 60, 40, 30, 20 })
			table.InsertEntry(Entry(s, "N" + s));
		// Full of better scores: cut off, nothing changes.
		Assert.Equal(-1, table.InsertEntry(Entry(10, "LOW")));
		Assert.Equal(0, table.InsertEntry(Entry(400, "TOP")));
		Assert.Equal(Lines(400, 300, 100, 90, 80, 70, 60, 50, 40, 30), table.m_ScoreMesh.text);
		Assert.Equal(Lines("TOP", "BO", "CY", "N90", "N80", "N70", "N60", "AL", "N40", "N30"), table.m_NameMesh.text);
		Assert.Equal("CY", PlayerPrefs.GetString("HighScore Name 2"));
		Assert.Equal(30, PlayerPrefs.GetInt("HighScore Score 9"));

		// A restart loads the same table.
		Host.Start(folder);
		HighScoreTable again = Table();
		Assert.Equal(table.m_NameMesh.text, again.m_NameMesh.text);
		Assert.Equal(table.m_ScoreMesh.text, again.m_ScoreMesh.text);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void PlayerStateKeepsLapRecordsPerLevelAndPlayPointsOnlyInAdventure()
	{
		string folder = Fresh();
		PlayerState state = State(9, PlayMode.practice);
		Assert.False(state.DoesLapRecordExist());
		Assert.Equal(10000f, state.GetLapRecord());
		state.AddLapRecord(42.5f, "ANN");
		// A record near the 10000 default does not count as one.
		state.currentLevel = 7;
		state.AddLapRecord(9995f, "SLOW");
		Assert.False(state.DoesLapRecordExist());

		state.playPoints = 5;
		Assert.Equal(0, state.playPoints);
		state.playmode = PlayMode.adventure;
		state.AddPlayedLevel(9);

		Host.Start(folder);
		state = State(9, PlayMode.practice);
		Assert.True(state.DoesLapRecordExist());
		Assert.Equal(42.5f, state.GetLapRecord());
		Assert.Equal("ANN", state.GetLapRecordName());
		Assert.True(state.IsLevelPlayed(9));
		Assert.False(state.IsLevelPlayed(7));
	}

	[Fact]
	public void CountDownTruncatesAndShowsDecisecondsUnderTenSeconds()
	{
		Assert.Equal("1:15", HUDCountDown.FormatTime(75.36f));
		Assert.Equal("0:09.4", HUDCountDown.FormatTime(9.46f));
		Assert.Equal("0:10", HUDCountDown.FormatTime(10.0f));
		Assert.Equal("10:05", HUDCountDown.FormatTime(605.9f));
		Assert.Equal("1:15.3", HUDCountDown.FormatTimeDeciseconds(75.36f));

		// The display counts down and holds at zero.
		Fresh();
		GameObject go = new GameObject("countdown");
		TextMesh text = Host.Add<TextMesh>(go);
		Host.Add<HUDCountDown>(go);
		go.SendMessage("SetFinishTime", 12.5f);
		Run.Frames(6, 0.5f);
		Assert.Equal("0:09.5", text.text);
		Run.Frames(30, 0.5f);
		Assert.Equal("0:00.0", text.text);
		Assert.Empty(Host.errors);
	}

	// Applies what was typed this frame, then ends the frame.
	static bool Typed(ref string name, string chars)
	{
		Host.Type(chars);
		bool more = GameEndedHighScore.ModifyStringWithInput(ref name, 15);
		Host.Frame(0.02f);
		return more;
	}

	[Fact]
	public void TypedNameIsUpperCaseEditsWithBackspaceStopsAtReturnAndCutsAtFifteen()
	{
		Fresh();
		string name = "";
		Assert.True(Typed(ref name, "\u007Fab"));
		Assert.Equal("AB", name);
		Assert.True(Typed(ref name, "c\u007F\u007Fd"));
		Assert.Equal("AD", name);
		Assert.True(Typed(ref name, ""));
		Assert.Equal("AD", name);
		Assert.True(Typed(ref name, "abcdefghijklmnopq"));
		Assert.Equal("ADABCDEFGHIJKLM", name);
		// Return ends the entry; what follows it is left unread.
		Assert.False(Typed(ref name, "\u007F\nxyz"));
		Assert.Equal("ADABCDEFGHIJKL", name);
	}

	[Fact]
	public void StatsKeepTheMinimumMaximumLastAndSumPerLevel()
	{
		Fresh();
		State(9, PlayMode.adventure);
		StatsFile stats = StatsFile.singleton;
		stats.FinishedLevel(40f, 3, 60f);
		stats.FinishedLevel(30f, 5, 50f);
		stats.FinishedLevel(35f, 1, 50f);
		Assert.Equal(30f, PlayerDictionary.GetFloat("CompletionTime 9 - min", -5f));
		Assert.Equal(40f, PlayerDictionary.GetFloat("CompletionTime 9 - max", -5f));
		Assert.Equal(35f, PlayerDictionary.GetFloat("CompletionTime 9 - last", -5f));
		Assert.Equal(105f, PlayerDictionary.GetFloat("CompletionTime 9 - sum", -5f));
		Assert.Equal(5f, PlayerDictionary.GetFloat("StarsCollected 9 - max", -5f));
	}

	static TimeScaleManager TimeScale(int difficulty)
	{
		State(0, PlayMode.adventure);
		PlayerPrefs.SetInt("DIFFICULTY", difficulty);
		TimeScaleManager tsm = Host.Add<TimeScaleManager>(new GameObject("manager"));
		Host.Frame(0.02f);
		return tsm;
	}

	static bool Near(float goal) { return System.Math.Abs(Time.timeScale - goal) < 1e-4f; }

	[Fact]
	public void TimeScaleFollowsDifficultySlowsOnPickupAndEasesBack()
	{
		Fresh();
		TimeScaleManager tsm = TimeScale(0);
		// Idle until told: the difficulty base applies when switched to.
		Assert.False(tsm.enabled);
		Assert.Equal(1f, Time.timeScale);
		tsm.SwitchToBaseTimeScale();
		Host.Frame(0.02f);
		Assert.Equal(0.9f, Time.timeScale);
		Assert.False(tsm.enabled);

		// Slow motion eases in, a second pickup restarts its timer, then it eases back.
		tsm.PickedupSlowmo(2f);
		float start = Time.time;
		Assert.True(Run.Until(() => Near(0.7f), 1.5f));
		Assert.True(Run.Until(() => Time.time >= start + 1.5f, 5f));
		tsm.PickedupSlowmo(2f);
		float again = Time.time;
		Assert.True(Run.Until(() => Time.time >= start + 3f, 5f));
		Assert.True(Near(0.7f));
		Assert.True(Run.Until(() => Time.timeScale > 0.71f, 5f));
		Assert.True(Time.time >= again + 2f);
		Assert.True(Run.Until(() => Near(0.9f), 3f));

		// Pause stops time and gives back the eased value.
		tsm.PausePlay(true);
		float paused = Time.time;
		Run.Frames(10);
		Assert.Equal(paused, Time.time);
		tsm.PausePlay(false);
		Assert.True(Near(0.9f));

		// Hardcore replaces the difficulty base and scales every goal.
		tsm.SetHardcore(true);
		tsm.ResetToDifficultyBase(2);
		tsm.SwitchToBaseTimeScale();
		Assert.True(Run.Until(() => Near(1.4f), 0.06f));
		tsm.PickedupSlowmo(2f);
		Assert.True(Run.Until(() => Near(0.98f), 2f));
		// The master scale jumps to its goal instead of easing.
		tsm.SetMasterTimeScale(1f);
		Assert.True(Run.Until(() => Near(1.4f), 0.06f));
		// When a slowmo ends, the hardcore speed comes back.
		tsm.PickedupSlowmo(1f);
		Assert.True(Run.Until(() => Time.timeScale < 1.2f, 1f));
		Assert.True(Run.Until(() => Near(1.4f), 5f));
		Assert.Empty(Host.errors);
	}
}
