/*
 * Builds the in-game pause menu and its settings page. SetupMenu hides the cursor, pauses play and
 * disables GameManager. Each action hides the cursor and unpauses before going on, and
 * ContinuePlaying also re-enables GameManager and destroys this menu object.
 */
using UnityEngine;

public class GamePlayMenu : MenuController  
{
	/// <summary>
	/// These handlers are named by string in SetupMenu's items, so a rename must change both.
	/// </summary>
	private void BackToMapScreen()
	{
		Screen.showCursor = false;
		TimeScaleManager.singleton.PausePlay( false );
		SequenceController.singleton.AttemptSequence("FromPracticeToMapScreen", gameObject);
	}

	private void ContinuePlaying()
	{
		Screen.showCursor = false;
		GameManager.singleton.enabled = true;
		TimeScaleManager.singleton.PausePlay( false );
		DestroyObject(this.gameObject);
	}
	
	
	private void BackToDemoLoop()
	{
		Screen.showCursor = false;
		TimeScaleManager.singleton.PausePlay( false );
		SequenceController.singleton.AttemptSequence ("EnterDemoLoop", gameObject);
	}
	
	
	public override void SetupMenu()
	{
		Screen.showCursor = false;
		m_FrameSetup = Time.frameCount;
		SetUseMouse (false);
		TimeScaleManager.singleton.PausePlay( true );
		GameManager.singleton.enabled = false;
		
		PrepareMenus(2);
		AddMenu("GameMenu", Layout.vertical);
		// Practice mode adds an entry back to the map. Both modes end with an abort that enters
		// the demo loop.
		if (PlayerState.singleton.playmode == PlayMode.practice)
		{
			AddItem(new MenuCommandMessage("Continue", "ContinuePlaying"));
			AddItem(new MenuCommandMessage("Practice Another Level", "BackToMapScreen"));
			AddItem(new MenuGoto("Settings", "Settings"));
			AddItem(new MenuCommandMessage("Abort Practice", "BackToDemoLoop"));
		}
		else
		{
			AddItem(new MenuCommandMessage("Continue", "ContinuePlaying"));
			AddItem(new MenuGoto("Settings", "Settings"));
			AddItem(new MenuCommandMessage("Abort Game", "BackToDemoLoop"));
		}
	
		// Escape acts like Continue and resumes play.
		SetEscapeItem(new MenuCommandMessage("Continue", "ContinuePlaying"));	
		
		AddMenu ("Settings", Layout.splitvertical);
		
		AddItem (new MenuToggle ("DIFFICULTY", new string[] { "Casual", "Cool", "Tough" }));
		// This toggle names the same "UnityGraphicsQuality" key that QualityDisabler reads, with
		// six choices.
		AddItem (new MenuToggle ("GRAPHICS QUALITY", new string[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" }, "UnityGraphicsQuality"));
		AddItem (new MenuToggle ("MUSIC VOLUME", new string[] { "OFF", "QUIET", "MELLOW", "LOUD" }));
		AddItem (new MenuToggle ("SOUND VOLUME", new string[] { "OFF", "QUIET", "MELLOW", "LOUD" }));
		AddItem (new MenuGoto ("BACK", "GameMenu"));
		
		EndMenus();
	}
}
