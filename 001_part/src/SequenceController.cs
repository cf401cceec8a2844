/*
 * Runs the game's top-level flow between the logos, menus, map screen, chapter screens, demo loop
 * and play. Requests arrive through AttemptSequence, which starts a fade or short delay and then
 * invokes the named method; while that invoke is pending, IsLocked refuses new requests and
 * background level loads. The invoked methods destroy the requesting object, update PlayerState,
 * set m_State and switch scene through Application.loadedLevel. LevelWasLoaded then acts on
 * m_State and creates a GameManager when play begins. Playable level n lives in scene n +
 * kFirstPlayLevel.
 */
using UnityEngine;

//
//	  State
//
//
//   PublisherLogos  <--->  HiScore    ---.
//     |    ^                 /|\         |
//    \|/   |                  |         \|/
//   MainMenu   <--------------+------> MapScreen <------.
//     |    ^                 |            |            |
//    \|/   |                 |           \|/           |
// DemoLoop -+-------+         +----> PlayingGame -------+
//                   |         `---------^              |
//                   |                                  |
//                   `---> AdventureChapterScreen <-----'
//

public partial class SequenceController : MonoBehaviour {

	private const float kDisplayBackgroundLevelCycle = 15.0f;

	/// <summary>
	/// Scene indices for the non-gameplay screens; kFirstPlayLevel offsets every level index.
	/// </summary>
	public const int kGameLoaderLevel = -1;
	public const int kMapscreenLevel = 0;
	public const int kAdventureChapterScreenLevel = 1;
	public const int kChapterWelcomeScreen = 2;
	public const int kFirstPlayLevel = 3;

	public GameManager m_GameManagerPrefab;
	public GameObject m_IntroLogosPrefab;
	public GameObject m_MainMenuPrefab;
	public MapScreen m_MapScreenPrefab;
	public GameObject m_DemoLoopPrefab;
	public GameObject m_DemoVersionCompletePrefab;
	public GameObject m_HighScore;

	private BackgroundLevelCamera m_BackgroundCamera;
	private GameManager m_GameManager;
	private PlayerState m_PlayerState;

	private float m_DemoLoopTime = 0;
	/// <summary>
	/// Stored by AttemptSequence for the method it invokes later. Most of those methods destroy the
	/// sender, and MapScreenDidSelectLevel reads the info as the chosen level index.
	/// </summary>
	private GameObject m_DelayedSender;
	private object m_DelayedInfo;
	private GameObject m_MainMenu;
	/// <summary>
	/// Only MapScreenState.Mode.adventure makes the ending screens ask for a high-score entry.
	/// </summary>
	private MapScreenState.Mode m_SelectedGameType;
	private Level.World m_SelectedPracticeWorld;

	private enum State {
		PublisherLogos,
		HiScore,
		MapScreen,
		MainMenu,
		SetupMenu,
		DemoLoop,
		PlayingGame,
		AdventureChapterScreen,
		ChapterWelcome,
		DemoFinishedRegisterGameLoop,
	}

	/// <summary>
	/// LevelWasLoaded reads this to decide what the new scene needs.
	/// </summary>
	private State m_State;

	public Level.World GetPracticeWorld () {
		return m_SelectedPracticeWorld;
	}

	private bool IsLocked () {
		// True while any Invoke on this component is pending, that is, while a transition is in
		// flight.
		return IsInvoking();
	}

	public bool AttemptSequence (string name, GameObject sender) {
		return AttemptSequence(name, sender, null);
	}
	
	/// <summary>
	/// name must match a method on this class, because Invoke calls it by name. EnterDemoLoop waits
	/// 0.3 seconds, DemoLoopFinished blurs the background and waits 0.1, and every other name waits
	/// for the fade time returned by Fadeout.Fade(). When locked, nothing is scheduled or stored
	/// and the call returns false.
	/// </summary>
	public bool AttemptSequence (string name, GameObject sender, object state) {
		if (IsLocked()) {
			return false;
		}
		if (name == "EnterDemoLoop") {
			Invoke(name, 0.3f);
		} else if (name != "DemoLoopFinished") {
    		var fadeTime = Fadeout.Fade();
			Invoke(name, fadeTime);
		} else {
			(m_BackgroundCamera.GetComponent(typeof(FadeInGlow)) as FadeInGlow).EnterBlur();
			Invoke(name, 0.1f);
		}
		m_DelayedSender = sender;
		m_DelayedInfo = state;
		return true;
	}

	/// <summary>
	/// Copies lives and stars from the running game into the persistent player state.
	/// </summary>
	private void SavePlayerState (bool completedLevel) {
		m_PlayerState.lives = m_GameManager.GetLives();
		m_PlayerState.stars = m_GameManager.GetStars();
	}

	//
	//  LevelIsFinished : because all levels are in the gameplay scene, we can't
	//                    use animation/scene transitions in a unity way. That's
	//                    why it is done here.
	//
	public void LevelIsFinished () {
		SavePlayerState(m_PlayerState.playmode == PlayMode.adventure);
		// Every non-practice mode follows the level progression.
		if (m_PlayerState.playmode != PlayMode.practice) {
			if (MapInfo.IsFinalLevel(m_PlayerState.currentLevel)) {
				
				// Completed Adventure game!
				if (Application.isPanther) {
					GameCompleted();
				} else {
					DemoCompleted();
				}

			} else if (MapInfo.IsFirstLevelInChapter(MapInfo.NextLevel(m_PlayerState.currentLevel))) {

				// Chapter is completed!
				m_State = State.ChapterWelcome;
				// The next level opens a chapter, so it becomes the current level, the chapter
				// count advances and the welcome scene loads; ContinueAfterChapterWelcome later
				// loads that level.
				m_PlayerState.currentLevel = MapInfo.NextLevel(m_PlayerState.currentLevel);
				++PlayerState.singleton.currentChapter;
				DontDisplayBackgroundLevel();
				Application.showCursor = false;
				Application.loadedLevel = kChapterWelcomeScreen;

			} else {
				StartLevel(MapInfo.NextLevel(m_PlayerState.currentLevel));
			}
		} else {
			// Practice returns to the map screen; LevelWasLoaded then selects the practice level
			// for m_SelectedPracticeWorld.
			Application.showCursor = true;
			KillSender(m_DelayedSender);
			m_State = State.MapScreen;
			Application.loadedLevel = kMapscreenLevel;
		}
	}

	public void ContinueAfterChapterWelcome() {
		m_State = State.PlayingGame;
		DontDisplayBackgroundLevel();
		// For example, currentLevel 4 loads scene 7.
		Application.loadedLevel = kFirstPlayLevel + m_PlayerState.currentLevel;
	}

//
//  Delegate Methods
//

	void FromPracticeToMapScreen () {

		// Leaving practice calls StatsFile.EscapePlay, saves lives and stars, destroys the
		// GameManager and loads scene 0.
		StatsFile.singleton.EscapePlay();

		SavePlayerState(false);
		
		KillSender(m_GameManager.gameObject);
		m_GameManager = null;

		Application.showCursor = true;
		m_State = State.MapScreen;
		Application.loadedLevel = 0;
	}

	void StartTravelmodeGame () {
		KillSender(m_DelayedSender);
		// Travel and hardcore keep the current player state and go straight to chapter selection.
		m_PlayerState.playmode = PlayMode.travel;
		m_State = State.AdventureChapterScreen;
		Application.showCursor = true;
		Application.loadedLevel = kAdventureChapterScreenLevel;
	}

	void StartHardcoreGame () {
		KillSender(m_DelayedSender);
		m_PlayerState.playmode = PlayMode.hardcore;
		m_State = State.AdventureChapterScreen;
		Application.showCursor = true;
		Application.loadedLevel = kAdventureChapterScreenLevel;
	}

	void StartAdventureGame () {
		KillSender(m_DelayedSender);
		m_PlayerState.ResetPlayerState();
		m_PlayerState.playmode = PlayMode.adventure;
		m_SelectedGameType = MapScreenState.Mode.adventure;
		var lastChapter = MapInfo.LastUnlockedChapter();
		// When LastUnlockedChapter is 0, the chapter screen is skipped and chapter 0's welcome
		// screen loads.
		if (lastChapter == 0) {
			m_PlayerState.currentChapter = 0;
			m_State = State.ChapterWelcome;
			Application.showCursor = false;
			Application.loadedLevel = kChapterWelcomeScreen;
		} else {
			m_State = State.AdventureChapterScreen;
			Application.showCursor = true;
			Application.loadedLevel = kAdventureChapterScreenLevel;
		}
	}

	public void StartChapter () {
		KillSender(m_DelayedSender);
		m_PlayerState.ResetPlayerState();
		m_SelectedGameType = MapScreenState.Mode.adventure;
		// The chapter's first level becomes current before the welcome screen loads.
		m_PlayerState.currentLevel = MapInfo.GetFirstLevel(m_PlayerState.currentChapter);
		m_State = State.ChapterWelcome;
		Application.showCursor = false;
		Application.loadedLevel = kChapterWelcomeScreen;
	}

	void StartPracticeNewMexico () {
		StartPractice (Level.World.newmexico);
	}

	void StartPracticeUnderwater () {
		StartPractice (Level.World.underwater);
	}

	void StartPracticeMontezuma () {
		StartPractice (Level.World.montezuma);
	}

	void StartPracticeScreampark () {
		StartPractice (Level.World.screampark);
	}

	void StartPracticeTheMonster () {
		StartPractice (Level.World.themonster);
	}

    void StartPracticeAncient () {
		StartPractice(Level.World.ancient);
	}

	void StartPractice (Level.World world) {
		Application.showCursor = true;
		KillSender(m_DelayedSender);
		m_PlayerState.ResetPlayerState();
		m_PlayerState.playmode = PlayMode.practice;
		m_State = State.MapScreen;
		m_SelectedGameType = MapScreenState.Mode.practice;
		// Kept so that LevelWasLoaded can hand the world to the map screen once scene 0 loads.
		m_SelectedPracticeWorld = world;
		Application.loadedLevel = kMapscreenLevel;
	}

	void MapScreenDidSelectLevel() {
		KillSender(m_DelayedSender);
		// The state given to AttemptSequence must be a boxed int level index; any other value
		// makes this unboxing cast throw.
		var level = (int)m_DelayedInfo;
		StartLevel(level);
	}

	void GameOverToPracticeMode() {
		KillSender(m_DelayedSender);
		if (m_GameManager != null) {
			KillSender(m_GameManager.gameObject);
		}
		m_PlayerState.ResetPlayerState();
		m_PlayerState.playmode = PlayMode.practice;
		m_State = State.MapScreen;
		m_SelectedGameType = MapScreenState.Mode.practice;
		m_SelectedPracticeWorld = MapInfo.GetWorld();
		// Replays the loaded level in practice mode: the scene index minus kFirstPlayLevel gives
		// the level index that StartLevel maps back.
		StartLevel(Application.loadedLevel - kFirstPlayLevel);
	}

	void EnterDemoLoop() {
		// The demo loop starts before the sender and any GameManager are destroyed.
		StartDemoLoop();
		KillSender(m_DelayedSender);
		if (m_GameManager != null) {
			KillSender(m_GameManager.gameObject);
		}
	}

	void DemoLoopFinished() {
		StartMainMenu("MainMenu");
		KillSender(m_DelayedSender);
	}

	void BackToMainMenu() {
		StartMainMenu("MainMenu");
		KillSender(m_DelayedSender);
	}

	void BackToPracticeWorldSelection() {
		StartMainMenu("Practice");
		KillSender(m_DelayedSender);
	}

	void SelectHiScore () {
		m_State = State.HiScore;
		KillSender(m_DelayedSender);
		m_BackgroundCamera.Enable();
		// The background camera shows behind the high-score screen.
		GameObject v = Instantiate(m_HighScore) as GameObject;
	}

	void GameOver() {
		System.Console.WriteLine("Game Over!");
		KillSender(m_DelayedSender);
		KillSender(m_GameManager.gameObject);
		m_BackgroundCamera.Enable();
		m_GameManager = null;
		GameObject v = Instantiate(m_HighScore) as GameObject;
		// The high-score object shows the game-over message and, in adventure play, receives the
		// score for entry.
		v.BroadcastMessage("DisplayGameOver");	
		if (m_SelectedGameType == MapScreenState.Mode.adventure) {
			v.BroadcastMessage("EnterHighScore", m_PlayerState.score);
		}
	}

	void GameCompleted() {
		System.Console.WriteLine("Completed Game!");
		KillSender(m_DelayedSender);
		KillSender(m_GameManager.gameObject);
		m_GameManager = null;
		m_BackgroundCamera.Enable();
		GameObject v = Instantiate(m_HighScore) as GameObject;
		v.BroadcastMessage("DisplayGameCompleted");
		if (m_SelectedGameType == MapScreenState.Mode.adventure) {
			v.BroadcastMessage("EnterHighScore", m_PlayerState.score);
		}
	}

	void DemoCompleted() {
		System.Console.WriteLine("Completed Demo!");
		KillSender(m_DelayedSender);
		KillSender(m_GameManager.gameObject);
		m_GameManager = null;
		m_BackgroundCamera.Enable();
		GameObject v = Instantiate(m_HighScore) as GameObject;
		v.BroadcastMessage("DisplayDemoEnded");
		if (m_SelectedGameType == MapScreenState.Mode.adventure) {
			v.BroadcastMessage("EnterHighScore", m_PlayerState.score);
		}
	}

	void DemoCompletedDisplayDemoLevels() {
		m_BackgroundCamera.Disable();
		KillSender(m_DelayedSender);
		// Hides the background level and shows the demo-complete screen.
		m_State = State.DemoFinishedRegisterGameLoop;
		Instantiate(m_DemoVersionCompletePrefab);
	}

	void SelectQuit() {
		StatsFile.singleton.Save();
		Application.Quit();
	}

	public static void ShowTitleScreen () {
		// Static entry points look up the tagged controller through singleton on each call.
		singleton.m_BackgroundCamera.FadeinBackgroundImage();
	}

	public static void ShowLevel () {
		// The background image fades out only when a random level load actually started.
		if (singleton.DisplayNewBackgroundLevel()) {
			singleton.m_BackgroundCamera.FadeoutBackgroundImage();
		}
	}
	
//
//   Environment setup
//
	void Awake() {
		// Both lookups need objects with these tags; the controller starts on the publisher logos.
		m_BackgroundCamera = GameObject.FindGameObjectWithTag("BackgroundCamera").GetComponent(typeof(BackgroundLevelCamera)) as BackgroundLevelCamera;;
		m_PlayerState = GameObject.FindGameObjectWithTag("PlayerState").GetComponent(typeof(PlayerState)) as PlayerState;
		Instantiate(m_IntroLogosPrefab);
		m_State = State.PublisherLogos;
		m_PlayerState.ResetPlayerState();
		StatsFile.singleton.StartingUpgame();
	}

	private void StartMainMenu (string menu) {
		Application.showCursor = true;
		m_State = State.MainMenu;
		m_MainMenu = Instantiate(m_MainMenuPrefab) as GameObject;
		m_BackgroundCamera.Enable();
		(m_BackgroundCamera.GetComponent(typeof(FadeInGlow)) as FadeInGlow).EnterBlur();
		// The menu survives scene loads; menu names the page to open, such as "MainMenu" or
		// "Practice".
		Application.DontDestroyOnLoad(m_MainMenu);
		MenuController.singleton.SwitchTo(menu);
	}

	private void StartDemoLoop () {
		Application.showCursor = false;
		m_State = State.DemoLoop;
		GameObject demoLoop = Instantiate(m_DemoLoopPrefab) as GameObject;
		m_BackgroundCamera.Enable();
		(m_BackgroundCamera.GetComponent(typeof(FadeInGlow)) as FadeInGlow).ExitBlur();
		// In a gameplay scene the background image fades out so the level shows; anywhere else it
		// fades in.
		if (Application.loadedLevel >= kFirstPlayLevel) {
			m_BackgroundCamera.FadeoutBackgroundImage();
		} else {
			m_BackgroundCamera.FadeinBackgroundImage();
		}
		Application.DontDestroyOnLoad(demoLoop);
	}

	private void KillSender (GameObject menu) {
		if (menu != null) {
			// Deactivates the whole hierarchy before destroying it.
			DeactivateDeep(menu);
		}
		DestroyObject(menu);
	}

	private void StartLevel(int level) {
		DontDisplayBackgroundLevel();
		m_State = State.PlayingGame;
    	// Level 0 loads scene 3; LevelWasLoaded then creates the GameManager because the state is
    	// PlayingGame.
    	Application.loadedLevel = level+kFirstPlayLevel;
		Application.showCursor = false;
	}

	private void LevelWasLoaded (int level) {
		// Given the loaded scene index. During play, a fresh GameManager is created and the level
		// index is recorded and passed in through PlayerState. Scenes below kFirstPlayLevel hide
		// the background camera, and the map screen must have registered its singleton.
		if (m_State == State.PlayingGame) {
			if (level == kMapscreenLevel) {
				Debug.Log("Level is map screen! Something wrong in setup?");
			} else if (level == kAdventureChapterScreenLevel) {		
				Debug.Log("Level is adventure chapter selection screen! Something wrong in setup?");
			}

			m_GameManager = Instantiate(m_GameManagerPrefab) as GameManager;
			m_PlayerState.currentLevel = level-kFirstPlayLevel;
			m_PlayerState.AddPlayedLevel(level-kFirstPlayLevel);
			m_GameManager.Initialize(m_PlayerState);
		}

		if (level < kFirstPlayLevel) {
			m_BackgroundCamera.Disable();
		}

		if (level == kMapscreenLevel) {
			if (MapScreen.singleton == null) {
				throw new System.Exception("Mapscreen is not loaded!!!!!");
			}
			MapScreen.singleton.SelectPracticeLevel(m_SelectedPracticeWorld, m_PlayerState);
		}
	}

	private void DontDisplayBackgroundLevel() {
		m_BackgroundCamera.Disable();
	}

	private bool DisplayNewBackgroundLevel () {
		// No random background level loads while a transition is pending.
		if (IsLocked()) {
			return false;
		}
		LoadRandomLevel();
		return true;
	}

	private void LoadRandomLevel () {
    	Application.loadedLevel = MapInfo.RandomLevel() + kFirstPlayLevel;
	}

	public static SequenceController singleton {
		get  {
			// Found by tag on every access; null when no object carries the tag.
			var controllerObject = GameObject.FindGameObjectWithTag ("SequenceController");
			if (controllerObject != null) {
				return controllerObject.GetComponent(typeof(SequenceController)) as SequenceController;
			}
			return null;
		}
	}
}
