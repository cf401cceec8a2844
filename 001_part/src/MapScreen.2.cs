using UnityEngine;

public partial class MapScreen
{
	/// <summary>
	/// The most recently constructed instance becomes the singleton, so it is set before
	/// SequenceController's LevelWasLoaded looks for it.
	/// </summary>
	public MapScreen() { singleton = this; }
	
	/** Show the map of the given world and highlight its first selectable level */
	public void SelectPracticeLevel(Level.World world, PlayerState state)
	{
		m_World = world;
		m_PlayerState = state;
		m_Levels = MapInfo.levels;
		
		ProcessLevels(m_Levels);
		FlushLines();
		ProcessLevelDots();
		PrepareBackground(m_World);
		VisualizeLevels();
		
		// Update reads highlighted for the arrow keys and return, so a selectable level of this
		// world starts highlighted: the one last played (m_DebugLastLevel in the editor), so the
		// map comes back on it, else the first.
		int last = Application.isEditor ? m_DebugLastLevel : state.currentLevel;
		Level start = null;
		foreach (Level level in m_Levels)
		{
			if (level != null && level.world == m_World && level.state == Level.State.selectable
				&& (start == null || level.index == last))
			{
				start = level;
			}
		}
		if (start != null)
		{
			SetHighlighted(start);
		}
		
		// Reset leaves the map disabled until a world is shown.
		enabled = true;
	}
}
