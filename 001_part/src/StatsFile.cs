/*
 * Keeps per-level play statistics (deaths, timeouts, completion times, stars collected and frame
 * rates) as FloatStat entries indexed by level index. It logs play events through
 * PlayerDictionary.PrintEvent and stores the totals with PlayerDictionary. The lazily built
 * singleton loads stored values on first use. The event methods add samples for PlayerState's
 * current level, and FinishedLevel and EscapePlay save. Save, Load and every event method except
 * StartingUpgame and FinishedLevel return at once in the editor, so nothing is saved from there.
 */
using UnityEngine;

public class StatsFile {

	/// <summary>
	/// Running min, max, last and sum of one statistic; a min of -1 marks a stat with no samples,
	/// and Save then writes no keys.
	/// </summary>
	public struct FloatStat {
		public float min;
		public float max;
		public float last;
		public float sum;
		
		/// <summary>
		/// Example: on an empty stat Add(3) gives min = max = last = sum = 3, and a following
		/// Add(1) gives min 1, max 3, last 1, sum 4.
		/// </summary>
		public void Add (float v) {
			if (min == -1f) {
				min = v;
				max = v;
			} else {
				min = Mathf.Min (v, min);
				max = Mathf.Max (v, max);
			}
			last = v;
			sum += v;
		}
		
		public void Save (string name) {
			if (min != -1f) {
				PlayerDictionary.SetFloat (name + " - min", min);
				PlayerDictionary.SetFloat (name + " - max", max);
				PlayerDictionary.SetFloat (name + " - last", last);
				PlayerDictionary.SetFloat (name + " - sum", sum);
			}
		}
		
		/// <summary>
		/// Missing keys load as -1, marking the stat empty, while sum starts at 0 so later Adds
		/// accumulate from zero.
		/// </summary>
		public void Load (string name) {
			min = PlayerDictionary.GetFloat (name + " - min", -1f);
			max = PlayerDictionary.GetFloat (name + " - max", -1f);
			last = PlayerDictionary.GetFloat (name + " - last", -1f);
			sum = PlayerDictionary.GetFloat (name + " - sum", 0f);
		}
	};

	private static StatsFile singletonVariable;
	
	/// <summary>
	/// Indexed by level.index, so every level index must be below 1000.
	/// </summary>
	private FloatStat[] m_PlayerDie = new FloatStat[1000];
	private FloatStat[] m_Timeout = new FloatStat[1000];
	private FloatStat[] m_CompletionTime = new FloatStat[1000];
	private FloatStat[] m_StarsCollected = new FloatStat[1000];
	
	private FloatStat[] m_FrameRate = new FloatStat[1000];
	private FloatStat[] m_AvgFramerate = new FloatStat[1000];
	/// <summary>
	/// Time of the last logged frame-rate sample; starting at -5 lets the first sample be logged
	/// once Time.time is above 0.
	/// </summary>
	private float m_LastFramerateSample = -5f;
	
	private int m_LostLifes = 0;
	
	
	public void Save () {
		if (Application.isEditor)
			return;
		
		// Clearing first leaves only the keys written below in the dictionary.
		PlayerDictionary.Clear ();
		
		foreach (Level level in MapInfo.levels) {
			if (level == null) continue;
			m_PlayerDie[level.index].Save ("PlayerDie " + level.index);
			m_Timeout[level.index].Save ("Timeout " + level.index);
			m_CompletionTime[level.index].Save ("CompletionTime " + level.index);
			m_StarsCollected[level.index].Save ("StarsCollected " + level.index);
			
			m_FrameRate[level.index].Save ("Framerate " + level.index);
			m_AvgFramerate[level.index].Save ("AverageFramerate " + level.index);
		}

		// Writes the same stats again under title-based keys; Load reads only the index-based
		// ones.
		foreach (Level level in MapInfo.levels) {
			if (level == null) continue;
			m_PlayerDie[level.index].Save (MapInfo.GetTitle(level.index) + " PlayerDie");
			m_Timeout[level.index].Save (MapInfo.GetTitle(level.index) + " Timeout");
			m_CompletionTime[level.index].Save (MapInfo.GetTitle(level.index) + " CompletionTime");
			m_StarsCollected[level.index].Save (MapInfo.GetTitle(level.index) + " StarsCollected");

			m_FrameRate[level.index].Save (MapInfo.GetTitle(level.index) + " Framerate");
			m_AvgFramerate[level.index].Save (MapInfo.GetTitle(level.index) + " AverageFramerate");
		}



		PlayerDictionary.Write ();
	}
	
	void Load () {
		if (Application.isEditor)
			return;

		foreach (Level level in MapInfo.levels) {
			if (level == null) continue;
			m_PlayerDie[level.index].Load ("PlayerDie " + level.index);
			m_Timeout[level.index].Load ("Timeout " + level.index);
			m_CompletionTime[level.index].Load ("CompletionTime " + level.index);
			m_StarsCollected[level.index].Load ("StarsCollected " + level.index);

			m_FrameRate[level.index].Load ("Framerate " + level.index);
			m_AvgFramerate[level.index].Load ("AverageFramerate " + level.index);
		}	}

	public void UpdateFramerate() {
		if (Application.isEditor)
			return;

		// Instantaneous rate from the last frame: a deltaTime of 0.02 s gives 50.
		float framerate = 1.0f / Time.deltaTime;
		m_FrameRate[PlayerState.singleton.currentLevel].Add(framerate);
		
		// Logs at most one sample per 5 seconds of Time.time, while every frame still feeds the
		// stat.
		if (Mathf.Abs(Time.time - m_LastFramerateSample) > 5f) {
			m_LastFramerateSample = Time.time;
			PlayerDictionary.PrintEvent ("\tFramerateSample " + framerate + " \n");
		}
	}
	
	static string LevelName () {
		return MapInfo.GetTitle (PlayerState.singleton.currentLevel);
	}
	
	static string LevelNameBraced () {
		return "(" + MapInfo.GetTitle (PlayerState.singleton.currentLevel) + ")";
	}
	
	public void Fallout () {
		if (Application.isEditor)
			return;

		// Each fall adds a sample of 1, so sum counts deaths on the level while min, max and last
		// stay 1.
		m_PlayerDie[PlayerState.singleton.currentLevel].Add (1);
		PlayerDictionary.PrintEvent ("Fallout \n");
		m_LostLifes++;
	}
	
	public void Timeout () {
		if (Application.isEditor)
			return;

		m_Timeout[PlayerState.singleton.currentLevel].Add (1);
		PlayerDictionary.PrintEvent ("Timeout \n");
		m_LostLifes++;
	}
	
	public void AddStar () {
		if (Application.isEditor)
			return;

		PlayerDictionary.PrintEvent ("StarPickup \n");
	}
	
	public void BonusLife () {
		if (Application.isEditor)
			return;

		PlayerDictionary.PrintEvent ("BonusLife \n");
	}
	
	public void EscapePlay () {
		if (Application.isEditor)
			return;

		PlayerDictionary.PrintEvent ("Escape play " + (LevelNameBraced ()) + "\n");
		Save ();
	}
	
	public void StartLevel () {
		if (Application.isEditor)
			return;

		PlayerDictionary.PrintEvent ("\n\n\nStartLevel " + (LevelNameBraced ()));
		switch (PlayerState.singleton.playmode) {
		case PlayMode.adventure:
			PlayerDictionary.PrintEvent (" -Adventuremode");
			break;
		case PlayMode.practice:
			PlayerDictionary.PrintEvent (" -PracticeMode");
			break;
		case PlayMode.travel:
			PlayerDictionary.PrintEvent (" -TravelMode");
			break;
		case PlayMode.hardcore:
			PlayerDictionary.PrintEvent (" -HardcoreMode");
			break;
		default:
			PlayerDictionary.PrintEvent (" -UnknownMode");
			break;
		}
				ApplySettings.singleton.PrintToStatsFile ();
		PlayerDictionary.PrintEvent ("\n");
		
		m_LastFramerateSample = 0;
		// Lives lost are counted from here and reported by FinishedLevel.
		m_LostLifes = 0;
	}
	
	public void StartingUpgame () {
		PlayerDictionary.PrintEvent ("\n\nStarting up game beta 4");
	}

	
	/// <summary>
	/// Has no editor check, but the closing Save returns in the editor, so these samples stay in
	/// memory only.
	/// </summary>
	public void FinishedLevel (float time, int stars, float avgFrameRate) {
		m_CompletionTime[PlayerState.singleton.currentLevel].Add (time);
		m_StarsCollected[PlayerState.singleton.currentLevel].Add (stars);
		m_AvgFramerate[PlayerState.singleton.currentLevel].Add (avgFrameRate);
		
		PlayerDictionary.PrintEvent ("FinishLevel " + LevelNameBraced ());
		PlayerDictionary.PrintEvent (" -completionTime " + time);
		PlayerDictionary.PrintEvent (" -lostLifes " + m_LostLifes);
		PlayerDictionary.PrintEvent (" -stars " + stars);
		PlayerDictionary.PrintEvent (" -avgFrameRate " + avgFrameRate);
		PlayerDictionary.PrintEvent ("\n");
		
		Save ();
	}
	
	//
	// Singleton setup
	//
	
	public static StatsFile singleton {
		get {
			// First access creates the instance and loads stored stats into it.
			if (singletonVariable == null) {
				singletonVariable = new StatsFile ();
				singletonVariable.Load ();
			}
			
			return singletonVariable;
		}
	}
}
