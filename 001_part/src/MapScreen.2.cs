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
		
		// Update reads highlighted for the arrow keys and return, so the first selectable level
		// of this world starts highlighted.
		foreach (Level level in m_Levels)
		{
			if (level != null && level.world == m_World && level.state == Level.State.selectable)
			{
				SetHighlighted(level);
				break;
			}
		}
		
		// Reset leaves the map disabled until a world is shown.
		enabled = true;
	}
}
