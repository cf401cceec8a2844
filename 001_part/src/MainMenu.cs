/*
 * Builds the main, settings and practice menus through the MenuController builder: PrepareMenus
 * comes first, each AddMenu opens a menu that the following AddItem calls fill, and EndMenus
 * closes the set. Which entries appear depends on PlayerState unlocks, platform checks and
 * available levels. RegisterNow and DownloadLatest are the message targets of the two message
 * items.
 */
using UnityEngine;

public class MainMenu : MenuController
{
    public override void SetupMenu()
    {
        m_FrameSetup = Time.frameCount;
        // Records the frame the menus were built in before any menu is added.
        PrepareMenus(4);

        // Define the main menu.
        AddMenu("MainMenu", Layout.vertical);
        AddItem(new MenuCommand("ADVENTURE", "StartAdventureGame"));
        // Practice, travel and hardcore entries appear only when the player has unlocked them; the
        // other main entries are always present.
        if(PlayerState.singleton.HasPracticeMode())
            AddItem(new MenuGoto("PRACTICE", "Practice"));
        if(PlayerState.singleton.HasTravelMode())
            AddItem(new MenuCommand("TRAVEL", "StartTravelmodeGame"));
        if(PlayerState.singleton.HasHardcore())
            AddItem(new MenuCommand("HARDCORE", "StartHardcoreGame"));
        AddItem(new MenuCommand("HIGHSCORE", "SelectHiScore"));
        AddItem(new MenuGoto("SETTINGS", "Settings"));
        // The registration entry is added only when Application.isPanther is false.
        if(!Application.isPanther)
            AddItem(new MenuCommandMessage("Register Now", "RegisterNow"));
        string latestVersion = Application.LatestVersionOfGooball();
        // The download entry is added only for a non-null version string, which is also shown in
        // its label.
        if(latestVersion != null)
            AddItem(new MenuCommandMessage("Get Gooball " + latestVersion + " now!", "DownloadLatest"));
        AddItem(new MenuCommand("Quit", "SelectQuit"));
        // Escape on the main menu runs the EnterDemoLoop command.
        SetEscapeItem(new MenuCommand("Sequence", "EnterDemoLoop"));

        // Define the settings menu.
        AddMenu("Settings", Layout.splitvertical);
        AddItem(new MenuToggle("DIFFICULTY", new string[] { "Casual", "Cool", "Tough" }));
        AddItem(new MenuToggle("GRAPHICS QUALITY", new string[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic"}, "UnityGraphicsQuality"));
        AddItem(new MenuToggle("MUSIC VOLUME", new string[] { "OFF", "QUIET", "MELLOW", "LOUD" }));
        AddItem(new MenuToggle("SOUND VOLUME", new string[] { "OFF", "QUIET", "MELLOW", "LOUD" }));
        AddItem(new MenuGoto("BACK", "MainMenu"));

        // New Practice menu.
        AddMenu("Practice", Layout.horizontal);
        // A world with no level gets an inactive entry with the same label, so the practice menu
        // always lists six worlds plus BACK.
        if(MapInfo.HasAnyLevelFrom(Level.World.newmexico))
            AddItem(new MenuCommand("NEW MEXICO", "StartPracticeNewMexico"));
        else
            AddItem(new MenuInactiveItem("NEW MEXICO"));
        if(MapInfo.HasAnyLevelFrom(Level.World.ancient))
            AddItem(new MenuCommand("ANCIENT MONTEZUMA", "StartPracticeAncient"));
        else
            AddItem(new MenuInactiveItem("ANCIENT MONTEZUMA"));
        if(MapInfo.HasAnyLevelFrom(Level.World.montezuma))
            AddItem(new MenuCommand("MONTEZUMA", "StartPracticeMontezuma"));
        else
            AddItem(new MenuInactiveItem("MONTEZUMA"));
        if(MapInfo.HasAnyLevelFrom(Level.World.screampark))
            AddItem(new MenuCommand("SCREAMPARK", "StartPracticeScreampark"));
        else
            AddItem(new MenuInactiveItem("SCREAMPARK"));
        if(MapInfo.HasAnyLevelFrom(Level.World.underwater))
            AddItem(new MenuCommand("UNDERWATER", "StartPracticeUnderwater"));
        else
            AddItem(new MenuInactiveItem("UNDERWATER"));
        if(MapInfo.HasAnyLevelFrom(Level.World.themonster))
            AddItem(new MenuCommand("THE MONSTER", "StartPracticeTheMonster"));
        else
            AddItem(new MenuInactiveItem("THE MONSTER"));
        AddItem(new MenuGoto("BACK", "MainMenu"));

        EndMenus();
    }
	
    void RegisterNow()
    {
        // Fullscreen is turned off before the registration call, and the demo loop sequence is
        // entered afterwards.
        Screen.fullScreen = false;
        Application.RegisterAmbrosiaNow();
        SequenceController.singleton.AttemptSequence("EnterDemoLoop", gameObject);
    }
	
    void DownloadLatest()
    {
        Screen.fullScreen = false;
        Application.DownloadLatestVersionNow();
    }
}
