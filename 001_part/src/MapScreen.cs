using UnityEngine;
using System;
using System.Collections;

public partial class MapScreen : MonoBehaviour
{
	/**
		Front-end management.  Manages the drawing of state maps and the selection of a level on them.
	
		Public vars:
			m_LineWidth - the width of the lines joining level dots
			m_CompletedMaterial - material for dots for levels that can't be selected
			m_SelectableMaterial - material for dots for levels you can select
			m_SelectedMaterial - material for a level dot that's currently selected
			m_LineColor - the color of lines that connect two selectable levels
			m_Picture - the renderer for the backdrop of each state map
			m_NewMexico - texture for the New Mexico picture
			m_Underwater - similar
			m_Montezuma - similar
			m_Screampark - similar
			m_TheMonster - similar
			m_Ancient - similar
		Private vars:
			m_World - the world map that's currently being shown
			m_PlayerState - the data structure we're using to keep track of played levels
			m_LevelDots - list of objects that you can select to choose a level in the current state

		Startup:
			Awake() collects the level dots and screenshots into arrays and finds the camera.
		Escape:
			* StopPlay() removes the lines between the level dots.
	*/
	public float m_LineWidth = 10.0f;
	public Material m_CompletedMaterial;
	public Material m_SelectableMaterial;
	public Material m_SelectedMaterial;
	public Color m_LineColor;
	private Color m_LineColorFading = Color.white;
	public Renderer m_Picture;
	public Texture m_NewMexico;
	public Texture m_Underwater;
	public Texture m_Montezuma;
	public Texture m_Screampark;
	public Texture m_TheMonster;
	public Texture m_Ancient;
	
	private Camera m_Camera;
	
	public Level.World m_DebugWorld = Level.World.newmexico;
	
	public int m_DebugLastLevel;
	
	/** The TextMeshes to display the name and score of the currently highlighted level */
	public TextMesh m_LevelName;
	public TextMesh m_LevelScore;
	
	/** The GUILayer that shows the screenshot of the highlighted level */
	public GUILayer m_LevelShot;
	
	/** Private copies of the world and player state */
	private Level.World m_World;
	private PlayerState m_PlayerState;
	
	/** The array of level definitions for constructing the map */
	private Level[] m_Levels;
	
	/** The level dots attached to the map */
	private GameObject[] m_LevelDots;
	
	/** The screenshots of the levels */
	private Texture[] m_LevelShots;
	
	/** The indices of the levels that can be selected */
	private ArrayList m_NewLevels;
	
	// keeps track of selections
	private bool buttonPressedBefore = false;
	private Level buttonPressedOver;
	private Level highlighted = null;
	private Vector3 oldMousePosition;
	
	public static MapScreen singleton;
	
	/** The level dots and screenshots, hooked up in the inspector */
	public GameObject m_LevelDot0;
	public GameObject m_LevelDot1;
	public GameObject m_LevelDot2;
	public GameObject m_LevelDot3;
	public GameObject m_LevelDot4;
	public GameObject m_LevelDot5;
	public GameObject m_LevelDot6;
	public GameObject m_LevelDot7;
	public GameObject m_LevelDot8;
	public GameObject m_LevelDot9;
	public GameObject m_LevelDot10;
	public GameObject m_LevelDot11;
	public GameObject m_LevelDot12;
	public GameObject m_LevelDot13;
	public GameObject m_LevelDot14;
	public GameObject m_LevelDot15;
	public GameObject m_LevelDot16;
	public GameObject m_LevelDot17;
	public GameObject m_LevelDot18;
	public GameObject m_LevelDot19;
	public GameObject m_LevelDot20;
	public GameObject m_LevelDot21;
	public GameObject m_LevelDot22;
	public GameObject m_LevelDot23;
	public GameObject m_LevelDot24;
	public GameObject m_LevelDot25;
	public GameObject m_LevelDot26;
	public GameObject m_LevelDot27;
	public GameObject m_LevelDot28;
	public GameObject m_LevelDot29;
	public GameObject m_LevelDot30;
	public GameObject m_LevelDot31;
	public GameObject m_LevelDot32;
	public GameObject m_LevelDot33;
	public GameObject m_LevelDot34;
	public GameObject m_LevelDot35;
	public GameObject m_LevelDot36;
	public GameObject m_LevelDot37;
	public GameObject m_LevelDot38;
	public GameObject m_LevelDot39;
	public GameObject m_LevelDot40;
	public GameObject m_LevelDot41;
	public GameObject m_LevelDot42;
	public GameObject m_LevelDot43;
	public GameObject m_LevelDot44;
	public GameObject m_LevelDot45;
	public GameObject m_LevelDot46;
	public GameObject m_LevelDot47;
	public GameObject m_LevelDot48;
	public GameObject m_LevelDot49;
	public GameObject m_LevelDot50;
	public GameObject m_LevelDot51;
	public GameObject m_LevelDot52;
	public GameObject m_LevelDot53;
	public GameObject m_LevelDot54;
	public GameObject m_LevelDot55;
	public GameObject m_LevelDot56;
	public GameObject m_LevelDot57;
	public GameObject m_LevelDot58;
	public GameObject m_LevelDot59;
	public GameObject m_LevelDot60;
	public GameObject m_LevelDot61;
	public GameObject m_LevelDot62;
	public GameObject m_LevelDot63;
	public GameObject m_LevelDot64;
	public GameObject m_LevelDot65;
	public GameObject m_LevelDot66;
	public GameObject m_LevelDot67;
	public GameObject m_LevelDot68;
	public GameObject m_LevelDot69;
	public Texture m_LevelShot0;
	public Texture m_LevelShot1;
	public Texture m_LevelShot2;
	public Texture m_LevelShot3;
	public Texture m_LevelShot4;
	public Texture m_LevelShot5;
	public Texture m_LevelShot6;
	public Texture m_LevelShot7;
	public Texture m_LevelShot8;
	public Texture m_LevelShot9;
	public Texture m_LevelShot10;
	public Texture m_LevelShot11;
	public Texture m_LevelShot12;
	public Texture m_LevelShot13;
	public Texture m_LevelShot14;
	public Texture m_LevelShot15;
	public Texture m_LevelShot16;
	public Texture m_LevelShot17;
	public Texture m_LevelShot18;
	public Texture m_LevelShot19;
	public Texture m_LevelShot20;
	public Texture m_LevelShot21;
	public Texture m_LevelShot22;
	public Texture m_LevelShot23;
	public Texture m_LevelShot24;
	public Texture m_LevelShot25;
	public Texture m_LevelShot26;
	public Texture m_LevelShot27;
	public Texture m_LevelShot28;
	public Texture m_LevelShot29;
	public Texture m_LevelShot30;
	public Texture m_LevelShot31;
	public Texture m_LevelShot32;
	public Texture m_LevelShot33;
	public Texture m_LevelShot34;
	public Texture m_LevelShot35;
	public Texture m_LevelShot36;
	public Texture m_LevelShot37;
	public Texture m_LevelShot38;
	public Texture m_LevelShot39;
	public Texture m_LevelShot40;
	public Texture m_LevelShot41;
	public Texture m_LevelShot42;
	public Texture m_LevelShot43;
	public Texture m_LevelShot44;
	public Texture m_LevelShot45;
	public Texture m_LevelShot46;
	public Texture m_LevelShot47;
	public Texture m_LevelShot48;
	public Texture m_LevelShot49;
	public Texture m_LevelShot50;
	public Texture m_LevelShot51;
	public Texture m_LevelShot52;
	public Texture m_LevelShot53;
	public Texture m_LevelShot54;
	public Texture m_LevelShot55;
	public Texture m_LevelShot56;
	public Texture m_LevelShot57;
	public Texture m_LevelShot58;
	public Texture m_LevelShot59;
	public Texture m_LevelShot60;
	public Texture m_LevelShot61;
	public Texture m_LevelShot62;
	public Texture m_LevelShot63;
	public Texture m_LevelShot64;
	public Texture m_LevelShot65;
	public Texture m_LevelShot66;
	public Texture m_LevelShot67;
	public Texture m_LevelShot68;
	public Texture m_LevelShot69;
		
	// Caches the level dots, the screenshots and the camera
	public void Awake()
	{
		// Dots and screenshots are collected first, because the editor preview below works with
		// the level arrays.
		HarvestLevelDots();
		
		m_Camera = GetComponentInChildren(typeof(Camera)) as Camera;
		if (m_Camera == null)
		{
			// Update casts its pick ray through this camera, so the screen can't work without one.
			throw new Exception("Failed to find the camera");
		}
		
		RolloverInfoClear();
		
		// In the editor the map opens straight away on m_DebugWorld with a fresh PlayerState.
		if (Application.isEditor)
		{
			SelectPracticeLevel(m_DebugWorld, new PlayerState());
		}
	}
	
	private void Reset()
	{
		// Unity calls Reset when the component is added or reset in the editor; the map then
		// starts disabled until something enables it.
		enabled = false;
	}
	
	/** Stop playing and clear out the lines */
	public void StopPlay()
	{
		FlushLines();
	}
		
	/** The material to be displayed for dots corresponding to levels that are currently not selected */
	private Material CurrentDeselectedMaterial(int number)
	{
		// Inaccessible levels get the completed material; every other state gets the selectable
		// one.
		if (m_Levels[number].state == Level.State.inaccessible)
		{
			return m_CompletedMaterial;
		}
		return m_SelectableMaterial;
	}
	
	/** The material corresponding to levels that are currently selected */
	private Material CurrentSelectedMaterial(int number)
	{
		return m_SelectedMaterial;
	}
	
	/** Reset the rollover info */
	private void RolloverInfoClear()
	{
		m_LevelName.text = "";
		m_LevelScore.text = "";
		m_LevelShot.GetTexture("main").color = Color.clear;
	}
	
	/**
	 *	@brief Update the rollover info to show the given level
	 */
	private void RolloverInfoDisplay(Level level)
	{
		// display the new text
		m_LevelName.text = level.title;
		// Gray tint shows the screenshot; RolloverInfoClear sets it to clear, which hides it.
		m_LevelShot.GetTexture("main").color = Color.gray;
		m_LevelShot.GetTexture("main").SetTexture(m_LevelShots[level.index]);

		// A missing record reads as 10000, so anything below 9999 is taken as a real lap time.
		float fastest = PlayerPrefs.GetFloat("LapRecords " + level.index, 10000f);
		if (fastest < 9999f)
		{
			string timestr = "Lap Record " + HUDCountDown.FormatTimeDeciseconds(fastest);
			string who = PlayerPrefs.GetString("LapRecords Name " + level.index);
			// The record holder's name is added only when one was stored.
			if (who != "") timestr += " by " + who;
			this.m_LevelScore.text = timestr;
		}
		else
		{
			this.m_LevelScore.text = "";
		}
	}
    
    /** Act on button selections, arrow keys and highlight levels that are under the mouse */
	void Update()
	{
		// Look under the mouse and find out what it's over
		Vector3 mouse = Input.mousePosition;
		// The pick ray reaches 1000 units and uses a layer mask of -1, so every layer is tested;
		// whatever collider it hits first decides which dot is under the mouse.
		Ray mouseRay = m_Camera.ScreenPointToRay(mouse);
		RayCollision collision = Dynamics.CastRay(mouseRay.origin, mouseRay.direction, 1000.0f, -1);

		bool mousePressed = Input.GetMouseButton(0);
		
		// becomes true if this frame's mouse input landed on something
		bool mouseOverSomething = false;
		
		// mouse input - are we over anything?
		if (mousePressed != buttonPressedBefore || oldMousePosition != Input.mousePosition)
		{
			if (collision != null && collision.collider.gameObject != null)
			{
				mouseOverSomething = true;
				GameObject target = collision.collider.gameObject;
	            
				// if it's a level thing, highlight the level, and check if we're attempting to select it
				foreach (Level level in m_Levels)
				{
					if (level == null)
					{
						// empty level definition
						continue;
					}
					
					// m_LevelDots is indexed by level.index, while m_Levels and the highlight keys
					// go by level.number; keep the two apart when changing lookups.
					if (target == m_LevelDots[level.index])
					{
						// found which level dot we're over
						
						// skip if it's a level we can't play
						if (level.state == Level.State.inaccessible || level.world != m_World)
						{
							// A hit on a dot that can't be played ends the search without changing
							// the highlight, so the previous highlight stays shown.
							break;
						}
						
						SetHighlighted(level);
						
						// Handle the click itself - if the same level was pressed and released, it counts
						if (!mousePressed && buttonPressedBefore)
						{
							// Did we select the same level we clicked on?
							if (buttonPressedOver == highlighted)
							{
								// Selected?  Then don't take further input until it's unloaded later
								enabled = false;
								
								SequenceController.singleton.AttemptSequence("MapScreenDidSelectLevel", gameObject, highlighted.index);
								
								// Returning here skips the bookkeeping below, leaving
								// buttonPressedBefore true; it no longer matters because the
								// component is disabled.
								return;
							}
							
							// Was anything selected?  If not, ignore it
							buttonPressedOver = null;
						}
						else if (mousePressed && !buttonPressedBefore)
						{
							// Remember the level we went over first
							buttonPressedOver = highlighted;
						}
						
						break;
					}
				}
			}
		}
		
		// If we pressed but then moved off of something with the mouse, nothing should be selected
		if (!mouseOverSomething)
		{
			if (!mousePressed)
			{
				buttonPressedOver = null;
			}
			else if (!buttonPressedBefore)
			{
				buttonPressedOver = null;
			}
		}
		
		// buttons
		oldMousePosition = Input.mousePosition;
		// These must be stored after the mouse handling above, because that handling compares
		// against last frame's values.
		buttonPressedBefore = mousePressed;
		
		bool pressedLeft = Input.GetKeyDown("left");
		bool pressedRight = Input.GetKeyDown("right");
		
		// GetKey is true on every frame the key is held, so this sequence is asked for repeatedly
		// until something disables or unloads the map.
		if (Input.GetKey("escape"))
		{
			SequenceController.singleton.AttemptSequence("BackToMainMenu", gameObject);
		}
		
		// did key presses
		if (pressedLeft)
		{
			// previous
			int new_highlighted = SelectPrevious(highlighted.number);
			SetHighlighted(m_Levels[new_highlighted]);
		}
		if (pressedRight)
		{
			// next
			int new_highlighted = SelectNext(highlighted.number);
			SetHighlighted(m_Levels[new_highlighted]);
		}
		
		// check for key presses
		if (Input.GetKeyDown("enter") || Input.GetKeyDown("return") || Input.GetButton("StateUp"))
		{
			// As with a mouse click, input is switched off before the selection is sent.
			enabled = false;
			SequenceController.singleton.AttemptSequence("MapScreenDidSelectLevel", gameObject, highlighted.index);
		}
	}
	
	/** Get the number of the next level */
	private int SelectNext(int current)
	{
		// Scans upward by level number for the next level that is in this world, has an active dot
		// and has been played (any level counts in the editor). If none follows, it wraps and
		// scans again from number 0.
		for (int j = current + 1; j < m_Levels.Length; j++)
		{
			Level level = m_Levels[j];
			
			if (level == null) continue;

			// A level index was found that doesn't belong to the same world
			if (level.world != m_World || level.index >= m_LevelDots.Length ||
				m_LevelDots[level.index] == null || m_LevelDots[level.index].active == false ||
				level.world != m_World)
			{
				continue;
			}
			
			// skip levels that haven't been opened
			if (!(PlayerState.singleton.IsLevelPlayed(level.index) || Application.isEditor))
			{
				continue;
			}
			
			return level.number;
		}
		
		// Wrap
		return SelectNext(-1);
	}
	
	/** Get the number of the previous level */
	private int SelectPrevious(int current)
	{
		// Mirror of SelectNext, scanning downward and wrapping to the top of the list when nothing
		// lower qualifies.
		for (int j = current - 1; j >= 0; j--)
		{
			Level level = m_Levels[j];

			if (level == null) continue;

			// A level index was found that doesn't belong to the same world
			if (level.index >= m_LevelDots.Length || m_LevelDots[level.index] == null ||
				m_LevelDots[level.index].active == false || level.world != m_World)
			{
				continue;
			}
			
			// skip levels that haven't been opened
			if (!(PlayerState.singleton.IsLevelPlayed(level.index) || Application.isEditor))
			{
				continue;
			}
			
			return level.number;
		}
		
		// Wrap
		return SelectPrevious(m_Levels.Length - 1);
	}

	/**
	 * Set the currently selected level to be a new one
	 */
	private void SetHighlighted(Level level)
	{
		if (highlighted != null)
		{
			// The old dot gets its normal material back before the new one is marked, so at most
			// one dot shows the selected material.
			m_LevelDots[highlighted.index].renderer.material = CurrentDeselectedMaterial(highlighted.number);
		}
		m_LevelDots[level.index].renderer.material = CurrentSelectedMaterial(level.number);
		RolloverInfoDisplay(level);
		
		// If we're replacing one with a new one, show this level is different
		if (highlighted != level)
		{
			ArrayList dots = new ArrayList();
			dots.Add(m_LevelDots[level.index]);
			(GetComponent(typeof(MapScreenStarNotifier)) as MapScreenStarNotifier).Queue(dots);
		}

		highlighted = level;
	}
	
	/**
	 * @brief Actually changes the background
	 */
	private void AssignTexture(Texture tex)
	{
		m_Picture.material.SetTexture("_MainTex", tex);
	}
	
	/**
	 * Figures out which background texture to use and asigns it
	 */
	private void PrepareBackground(Level.World world)
	{
		switch(world)
		{
			case Level.World.newmexico:
				AssignTexture(m_NewMexico);
				break;

			case Level.World.underwater:
				AssignTexture(m_Underwater);
				break;

			case Level.World.montezuma:
				AssignTexture(m_Montezuma);
				break;

			case Level.World.screampark:
				AssignTexture(m_Screampark);
				break;
				
			case Level.World.themonster:
				AssignTexture(m_TheMonster);
				break;
				
			case Level.World.ancient:
				AssignTexture(m_Ancient);
				break;
		}
	}

	/** Turn off all the lines */
	private void FlushLines()
	{
		// Before ProcessLevels or the map setup has filled m_Levels there are no lines to remove.
		if (m_Levels == null)
		{
			return;
		}
		
		LineRenderer render = GetComponent(typeof(LineRenderer)) as LineRenderer;
		// Walks a fixed 70 entries, so m_Levels must hold at least 70 entries here. Only levels
		// whose linePtr isn't -1 have a line to remove.
		for (int j = 0; j < 70; j++)
		{
			Level level = m_Levels[j];
			
			if (level != null)
			{
				if (level.linePtr != -1)
				{
					render.RemoveLine(level.linePtr);
				}
			}
		}
	}
	
	/** Mark the levels of the current state as selectable or inaccessible */
	public static void ProcessLevels(Level[] levels)
	{
		// Static entry point; it works through singleton, which must be set before it is called.
		// m_NewLevels is created on first use and emptied on every call, so it only lists the
		// selectable levels of the latest world.
		if (singleton.m_NewLevels == null)
		{
			singleton.m_NewLevels = new ArrayList();
		}
		ArrayList levelsPassed = singleton.m_NewLevels;
		levelsPassed.Clear();

		Level.World world;
		
		// In the editor every level of the world counts as played, so the whole map can be tried
		// without save data.
		if (Application.isEditor)
		{
			// In an editor, use the world you're specifying at the inspector
			world = singleton.m_DebugWorld;
		}
		else
		{
			// Use the state set by the sequence
			world = SequenceController.singleton.GetPracticeWorld();
		}
		
		foreach (Level level in levels)
		{
			if (level == null || level.world != world)
			{
				// Skip empty level descriptions and ones that don't belong to this state
				continue;
			}
			
			if (PlayerState.singleton.IsLevelPlayed(level.index) || Application.isEditor)
			{
				level.state = Level.State.selectable;
				// m_NewLevels stores level indices, not level numbers.
				levelsPassed.Add(level.index);
			}
			else
			{
				level.state = Level.State.inaccessible;
			}
		}
	}

	/** Label the level dots */
	void ProcessLevelDots()
	{
		foreach (Level level in m_Levels)
		{
			if (level == null || level.world != m_World)
			{
				// not this level
				continue;
			}

			// Assign level dot materials
			if (m_LevelDots.Length <= level.index || m_LevelDots[level.index] == null)
			{
				// Every level of the shown world needs a dot; a missing one stops setup here
				// rather than failing later in Update.
				throw new Exception("Attempt to add level that isn't hooked up (index " + level.index + ")");
			}
			m_LevelDots[level.index].renderer.material = CurrentDeselectedMaterial(level.number);
		}

		// Turn off unused level dots
		for (int j=0; j<m_LevelDots.Length; ++j)
		{
			if (m_LevelDots[j] == null)
			{
				continue;
			}
			
			// Dots are hidden when no level has their index, when the level is inaccessible, or
			// when it belongs to another world. Hidden dots are also skipped by the arrow-key
			// search.
			Level level = MapInfo.LevelWithIndex(j);
			if (level == null)
			{
				m_LevelDots[j].active = false;
			}
			else if (level.state == Level.State.inaccessible || level.world != m_World)
			{
				m_LevelDots[j].active = false;
			}
		}
	}
	
	/** Connect the level dots with lines */
	void VisualizeLevels()
	{
		LineRenderer render = GetComponent(typeof(LineRenderer)) as LineRenderer;
		
		// Add in the lines
		foreach (Level level in m_Levels)
		{
			if (level == null || level.world != m_World)
			{
				// If the state is wrong, then skip this one
				continue;
			}
			
			if (level.state == Level.State.selectable)
			{
				m_LevelDots[level.index].renderer.material = m_SelectableMaterial;
			}
			
			// Each level is joined only to the level with the next number, and only when that
			// level is in the same world. So numbers 3 and 4 in one world give one line, and the
			// last level of a world gives none.
			int next = level.number + 1;
			if (next >= m_Levels.Length || m_Levels[next] == null || m_Levels[next].world != m_World) continue;
			
			// Connect with the next level
			Level prev = m_Levels[next];
			
			int line;
			
			// draw single line
			line = 0;
			// No line is drawn between two inaccessible levels.
			if (prev.state == Level.State.inaccessible && level.state == Level.State.inaccessible)
			{
				continue;
			}
			else if (prev.state == Level.State.inaccessible)
			{
				// The line starts at the inaccessible dot with m_LineColorFading and ends at the
				// playable dot with m_LineColor. The weights 0 and 1 just pick one dot: 0*A + 1*B
				// is B. Here the line goes from the next level's dot to this level's dot.
				line = render.AddLine(m_LineColorFading, m_LineColor);
				render.AddPosition(line, 0.0f*m_LevelDots[level.index].transform.position + 1.0f*m_LevelDots[prev.index].transform.position);
				render.AddPosition(line, 1.0f*m_LevelDots[level.index].transform.position + 0.0f*m_LevelDots[prev.index].transform.position);
			}
			else if (level.state == Level.State.inaccessible)
			{
				// Here this level is the inaccessible one, so the line starts at its own dot and
				// the faded end sits on it.
				line = render.AddLine(m_LineColorFading, m_LineColor);
				render.AddPosition(line, 1.0f*m_LevelDots[level.index].transform.position + 0.0f*m_LevelDots[prev.index].transform.position);
				render.AddPosition(line, 0.0f*m_LevelDots[level.index].transform.position + 1.0f*m_LevelDots[prev.index].transform.position);
			}
			else
			{
				// Both ends are playable, so both ends use m_LineColor.
				line = render.AddLine(m_LineColor, m_LineColor);
				render.AddPosition(line, 0.0f*m_LevelDots[level.index].transform.position + 1.0f*m_LevelDots[prev.index].transform.position);
				render.AddPosition(line, 1.0f*m_LevelDots[level.index].transform.position + 0.0f*m_LevelDots[prev.index].transform.position);
			}

			render.SetWidth(line, m_LineWidth, m_LineWidth);
			// The line handle is kept on the level so FlushLines can remove it.
			level.linePtr = line;
		}
	}

	/** Collect the level dots from the level designators */
	private void HarvestLevelDots()
	{
		// Assign level indicators
		m_LevelDots = new GameObject[70];
		m_LevelDots[0] = m_LevelDot0;
		m_LevelDots[1] = m_LevelDot1;
		m_LevelDots[2] = m_LevelDot2;
		m_LevelDots[3] = m_LevelDot3;
		m_LevelDots[4] = m_LevelDot4;
		m_LevelDots[5] = m_LevelDot5;
		m_LevelDots[6] = m_LevelDot6;
		m_LevelDots[7] = m_LevelDot7;
		m_LevelDots[8] = m_LevelDot8;
		m_LevelDots[9] = m_LevelDot9;
		m_LevelDots[10] = m_LevelDot10;
		m_LevelDots[11] = m_LevelDot11;
		m_LevelDots[12] = m_LevelDot12;
		m_LevelDots[13] = m_LevelDot13;
		m_LevelDots[14] = m_LevelDot14;
		m_LevelDots[15] = m_LevelDot15;
		m_LevelDots[16] = m_LevelDot16;
		m_LevelDots[17] = m_LevelDot17;
		m_LevelDots[18] = m_LevelDot18;
		m_LevelDots[19] = m_LevelDot19;
		m_LevelDots[20] = m_LevelDot20;
		m_LevelDots[21] = m_LevelDot21;
		m_LevelDots[22] = m_LevelDot22;
		m_LevelDots[23] = m_LevelDot23;
		m_LevelDots[24] = m_LevelDot24;
		m_LevelDots[25] = m_LevelDot25;
		m_LevelDots[26] = m_LevelDot26;
		m_LevelDots[27] = m_LevelDot27;
		m_LevelDots[28] = m_LevelDot28;
		m_LevelDots[29] = m_LevelDot29;
		m_LevelDots[30] = m_LevelDot30;
		m_LevelDots[31] = m_LevelDot31;
		m_LevelDots[32] = m_LevelDot32;
		m_LevelDots[33] = m_LevelDot33;
		m_LevelDots[34] = m_LevelDot34;
		m_LevelDots[35] = m_LevelDot35;
		m_LevelDots[36] = m_LevelDot36;
		m_LevelDots[37] = m_LevelDot37;
		m_LevelDots[38] = m_LevelDot38;
		m_LevelDots[39] = m_LevelDot39;
		m_LevelDots[40] = m_LevelDot40;
		m_LevelDots[41] = m_LevelDot41;
		m_LevelDots[42] = m_LevelDot42;
		m_LevelDots[43] = m_LevelDot43;
		m_LevelDots[44] = m_LevelDot44;
		m_LevelDots[45] = m_LevelDot45;
		m_LevelDots[46] = m_LevelDot46;
		m_LevelDots[47] = m_LevelDot47;
		m_LevelDots[48] = m_LevelDot48;
		m_LevelDots[49] = m_LevelDot49;
		m_LevelDots[50] = m_LevelDot50;
		m_LevelDots[51] = m_LevelDot51;
		m_LevelDots[52] = m_LevelDot52;
		m_LevelDots[53] = m_LevelDot53;
		m_LevelDots[54] = m_LevelDot54;
		m_LevelDots[54] = m_LevelDot54;
		m_LevelDots[55] = m_LevelDot55;
		m_LevelDots[56] = m_LevelDot56;
		m_LevelDots[57] = m_LevelDot57;
		m_LevelDots[58] = m_LevelDot58;
		m_LevelDots[59] = m_LevelDot59;
		m_LevelDots[60] = m_LevelDot60;
		m_LevelDots[61] = m_LevelDot61;
		m_LevelDots[62] = m_LevelDot62;
		m_LevelDots[63] = m_LevelDot63;
		m_LevelDots[64] = m_LevelDot64;
		m_LevelDots[65] = m_LevelDot65;
		m_LevelDots[66] = m_LevelDot66;
		m_LevelDots[67] = m_LevelDot67;
		m_LevelDots[68] = m_LevelDot68;
		m_LevelDots[69] = m_LevelDot69;
		
		// Screenshots are laid out in the same index order as the dots, so RolloverInfoDisplay can
		// read m_LevelShots[level.index].
		m_LevelShots = new Texture[70];
		m_LevelShots[0] = m_LevelShot0;
		m_LevelShots[1] = m_LevelShot1;
		m_LevelShots[2] = m_LevelShot2;
		m_LevelShots[3] = m_LevelShot3;
		m_LevelShots[4] = m_LevelShot4;
		m_LevelShots[5] = m_LevelShot5;
		m_LevelShots[6] = m_LevelShot6;
		m_LevelShots[7] = m_LevelShot7;
		m_LevelShots[8] = m_LevelShot8;
		m_LevelShots[9] = m_LevelShot9;
		m_LevelShots[10] = m_LevelShot10;
		m_LevelShots[11] = m_LevelShot11;
		m_LevelShots[12] = m_LevelShot12;
		m_LevelShots[13] = m_LevelShot13;
		m_LevelShots[14] = m_LevelShot14;
		m_LevelShots[15] = m_LevelShot15;
		m_LevelShots[16] = m_LevelShot16;
		m_LevelShots[17] = m_LevelShot17;
		m_LevelShots[18] = m_LevelShot18;
		m_LevelShots[19] = m_LevelShot19;
		m_LevelShots[20] = m_LevelShot20;
		m_LevelShots[21] = m_LevelShot21;
		m_LevelShots[22] = m_LevelShot22;
		m_LevelShots[23] = m_LevelShot23;
		m_LevelShots[24] = m_LevelShot24;
		m_LevelShots[25] = m_LevelShot25;
		m_LevelShots[26] = m_LevelShot26;
		m_LevelShots[27] = m_LevelShot27;
		m_LevelShots[28] = m_LevelShot28;
		m_LevelShots[29] = m_LevelShot29;
		m_LevelShots[30] = m_LevelShot30;
		m_LevelShots[31] = m_LevelShot31;
		m_LevelShots[32] = m_LevelShot32;
		m_LevelShots[33] = m_LevelShot33;
		m_LevelShots[34] = m_LevelShot34;
		m_LevelShots[35] = m_LevelShot35;
		m_LevelShots[36] = m_LevelShot36;
		m_LevelShots[37] = m_LevelShot37;
		m_LevelShots[38] = m_LevelShot38;
		m_LevelShots[39] = m_LevelShot39;
		m_LevelShots[40] = m_LevelShot40;
		m_LevelShots[41] = m_LevelShot41;
		m_LevelShots[42] = m_LevelShot42;
		m_LevelShots[43] = m_LevelShot43;
		m_LevelShots[44] = m_LevelShot44;
		m_LevelShots[45] = m_LevelShot45;
		m_LevelShots[46] = m_LevelShot46;
		m_LevelShots[47] = m_LevelShot47;
		m_LevelShots[48] = m_LevelShot48;
		m_LevelShots[49] = m_LevelShot49;
		m_LevelShots[50] = m_LevelShot50;
		m_LevelShots[51] = m_LevelShot51;
		m_LevelShots[52] = m_LevelShot52;
		m_LevelShots[53] = m_LevelShot53;
		m_LevelShots[54] = m_LevelShot54;
		m_LevelShots[54] = m_LevelShot54;
		m_LevelShots[55] = m_LevelShot55;
		m_LevelShots[56] = m_LevelShot56;
		m_LevelShots[57] = m_LevelShot57;
		m_LevelShots[58] = m_LevelShot58;
		m_LevelShots[59] = m_LevelShot59;
		m_LevelShots[60] = m_LevelShot60;
		m_LevelShots[61] = m_LevelShot61;
		m_LevelShots[62] = m_LevelShot62;
		m_LevelShots[63] = m_LevelShot63;
		m_LevelShots[64] = m_LevelShot64;
		m_LevelShots[65] = m_LevelShot65;
		m_LevelShots[66] = m_LevelShot66;
		m_LevelShots[67] = m_LevelShot67;
		m_LevelShots[68] = m_LevelShot68;
		m_LevelShots[69] = m_LevelShot69;
	}
}
