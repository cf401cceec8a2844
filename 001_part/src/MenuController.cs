/*
 * Abstract base for keyboard and mouse driven menus. A subclass fills SetupMenu by calling
 * PrepareMenus, then AddMenu and AddItem (with SetEscapeItem and SetSelectedItem) for each menu,
 * then EndMenus, and Awake runs this before showing menu 0. Menus live in parallel arrays indexed
 * by menu number. SwitchTo rebuilds the visible menu by instantiating one prefab per item and
 * wiring its MouseForwarder back to the item. LateUpdate moves the highlight with up/down or W/S,
 * activates with Enter, and on escape runs the menu's escape item or its last item.
 */
using UnityEngine;
using System.Collections;

abstract public class MenuController : MonoBehaviour
{	
	public float m_VerticalSpacing;
	public float m_ColumnSpacing;
	
	
	public enum Layout
	{
		vertical, horizontal, splitvertical
	}
	
	public Camera m_MenuCamera;
	public GameObject m_ItemPrefab;
	public GameObject m_TogglePrefab;
	public GameObject m_LastItemPrefab;
	
	public Material m_HighlightedMaterial;
	public Material m_NormalMaterial;
	public Material m_InactiveMaterial;
	
	private bool m_UseMouse = true;
	
	public void Awake()
	{
		SetupMenu();
		SwitchTo(0);
	}
	
	void Reset(){
		this.enabled = false;
	}
	
	abstract public void SetupMenu();
	
	public abstract class MenuItem
	{
		public string text;
		public GameObject go;
		/// <summary>
		/// Index of the item inside its menu, assigned by AddItem and passed to SetActiveItem on
		/// mouse-over.
		/// </summary>
		public int number;
		
		public abstract void Activated();
		
		public bool useMouse = true;
		
		public MenuItem(string t)
		{
			text = t;
		}
		
		public void MouseEnter()
		{
			if (useMouse && AcceptFocus())
			{
				MenuController.singleton.SetActiveItem(number);
			}
		}
		
		public void MouseExit()
		{
		}
		
		public virtual void Highlight()
		{
			go.renderer.material = MenuController.singleton.m_HighlightedMaterial;
			// Only starts the shake when no animation is running, so repeated highlighting does
			// not restart it.
			if (!go.animation.isPlaying){
				go.animation.Play("shake");
			}
			
		}
		
		public virtual void UnHighlight()
		{
			go.renderer.material = MenuController.singleton.m_NormalMaterial;
		}
		
		public void MouseClick()
		{
			if (useMouse && AcceptFocus())
			{
				Activated();
			}
		}
		
		public virtual bool AcceptFocus()
		{
			return true;
		}
	}
	
	public class MenuToggle : MenuItem
	{
		public string[] options;
		public int current;
		public string prefName;
		
		public TextMesh toggleText = null;
		
		
		public MenuToggle(string t, string[] o)
		: base(t)
		{
			prefName = t;
			options = o;
			// A stored index past the options, for example 3 with two options, falls back to the
			// first option.
			current = PlayerPrefs.GetInt(prefName, 0);
			
			if (current >= options.Length){
				current = 0;
			}
		}
		
		public MenuToggle(string t, string[] o, string p)
		: base(t)
		{
			prefName = p;
			options = o;
			current = PlayerPrefs.GetInt(prefName, 0);
			
			if (current >= options.Length){
				current = 0;
			}
		}
		
		public override void Activated()
		{
			// Cycles through the options and saves the choice before ApplySettings runs. With
			// three options, index 2 wraps to 0.
			current ++;
			
			if (current >= options.Length){
				current = 0;
			}
			
			PlayerPrefs.SetInt(prefName, current);
			
			ApplySettings.singleton.Apply();
			
			UpdateToggleText();
		}
		
		public void UpdateToggleText(){
			toggleText.text = options[current];
		}
	}
	
	public class MenuCommand : MenuItem
	{
		private string action;
		public MenuCommand(string t, string a)
		: base(t)
		{action = a;}
		
		public override void Activated()
		{
			SequenceController.singleton.AttemptSequence(action, MenuController.singleton.gameObject);
		}
	}
	
	public class MenuInactiveItem : MenuItem
	{
		public MenuInactiveItem(string t)
		: base(t)
		{}
		
		public override void Activated()
		{}
		
		public override void Highlight()
		{
		}
		
		public override void UnHighlight()
		{
			go.renderer.material = MenuController.singleton.m_InactiveMaterial;
		}
		
		/// <summary>
		/// Refusing focus makes keyboard navigation skip this item and blocks its mouse hover and
		/// click.
		/// </summary>
		public override bool AcceptFocus()
		{
			return false;
		}
	}
	
	public class MenuCommandMessage : MenuItem
	{
		private string action;
		public MenuCommandMessage(string t, string a)
		: base(t)
		{action = a;}
		
		public override void Activated()
		{
			MenuController.singleton.SendMessage(action);
		}
	}
	
	public class MenuGoto : MenuItem
	{
		private string menu;
		public MenuGoto(string t, string m)
		: base(t)
		{menu = m;}
		
		public override void Activated()
		{
			MenuController.singleton.SwitchTo(menu);
		}
	}
	
	static public MenuController singleton
	{
		get
		{
			// Looks up the object tagged MenuController on every access, so that object must exist
			// whenever an item reacts.
			return (MenuController)GameObject.FindGameObjectWithTag("MenuController").GetComponent(typeof(MenuController));
		}
	}
	
	/// <summary>
	/// Parallel arrays of length count from PrepareMenus, all indexed by menu number.
	/// </summary>
	private MenuItem[][] m_Menus;
	private MenuItem[] m_EscapeItems;
	private Layout[] m_MenuLayout;
	private string[] m_MenuNames;
	/// <summary>
	/// Remembered selection for each menu, kept when switching away and back.
	/// </summary>
	private int[] m_MenuCurrentItem;
	
	private int m_MenuCurrent;
	private MenuItem[] m_ActiveMenu;
	
	private GameObject[] m_MenuObjects;
	private GameObject[] m_MenuToggleObjects;
	
	
	
	private void SelectPrevious()
	{
		// Wraps from the first item to the last, then scans downward for an item that accepts
		// focus, and reaching -1 keeps the current item. With items 0 to 3, current 1 and item 0
		// inactive, prev goes 0, then -1, then back to 1.
		int prev = m_MenuCurrentItem[m_MenuCurrent] - 1;
		if (prev < 0)
			prev = m_ActiveMenu.Length - 1;
		
		while (!m_ActiveMenu[prev].AcceptFocus())
		{
			prev --;
			if (prev < 0)
			{
				prev = m_MenuCurrentItem[m_MenuCurrent];
				break;
			}
		}
		SetActiveItem(prev);
	}
	
	
	private void SelectNext()
	{
		// Mirror of SelectPrevious. It wraps from the last item to 0, scans upward, and keeps the
		// current item if the scan passes the end.
		int next = m_MenuCurrentItem[m_MenuCurrent] + 1;
		if (next > m_ActiveMenu.Length - 1)
			next = 0;
		
		while (!m_ActiveMenu[next].AcceptFocus())
		{
			next ++;
			if (next > m_ActiveMenu.Length - 1)
			{
				next = m_MenuCurrentItem[m_MenuCurrent];
				break;
			}
		}
		SetActiveItem(next);
	}
	
	
	
	protected int m_FrameSetup;
	void LateUpdate()
	{
		// No menu input is handled in the frame recorded in m_FrameSetup.
		if (m_FrameSetup == Time.frameCount)
			return;
		
		var down = Input.GetKeyDown("down") || Input.GetKeyDown("s");
		var up = Input.GetKeyDown("up") || Input.GetKeyDown("w");
		var activate = Input.GetKeyDown("enter") || Input.GetKeyDown("return");
		var escape = Input.GetKeyDown("escape");
		if (down && ! up)
			SelectNext();
		else if (up && ! down)
			SelectPrevious();
				
		if (activate){
			m_ActiveMenu[m_MenuCurrentItem[m_MenuCurrent]].Activated();
		}
		
		if (escape){
			if (m_EscapeItems != null && m_EscapeItems[m_MenuCurrent] != null){
				m_EscapeItems[m_MenuCurrent].Activated();
			} else {
				// Without an escape item for this menu, the last item is activated.
				m_ActiveMenu[m_ActiveMenu.Length - 1].Activated();
			}
		}

	}
	
	
	
	// Used in the initialization phase
	protected void PrepareMenus(int count)
	{
		m_Menus = new MenuItem[count][];
		m_EscapeItems = new MenuItem[count];
		m_MenuLayout = new Layout[count];
		m_MenuNames = new string[count];
		m_MenuCurrentItem = new int[count];
		// -1 marks that no menu is open yet, so the first AddMenu does not call EndMenu.
		m_CurrentMenu = -1;
	}
	
	protected void AddMenu(string name, Layout layout)
	{
		if (m_CurrentMenu != -1)
		{
			EndMenu();
		}
		
		// Menus are numbered in the order they are added, so the number of AddMenu calls must not
		// exceed the count given to PrepareMenus.
		m_MenuNames[++m_CurrentMenu] = name;
		m_MenuLayout[m_CurrentMenu] = layout;
		m_TempItems = new ArrayList();
	}
	
	private ArrayList m_TempItems;
	private int m_CurrentMenu;
	
	
	protected void AddItem(MenuItem item)
	{
		item.number = m_TempItems.Count;
		m_TempItems.Add(item);
		
		// Items take the mouse setting current when they are added, and SetUseMouse also updates
		// items already added.
		item.useMouse = m_UseMouse;
	}
	protected void SetEscapeItem(MenuItem item)
	{
		m_EscapeItems[m_CurrentMenu] = item;
	}
	protected void SetSelectedItem(int no)
	{
		m_MenuCurrentItem[m_CurrentMenu] = no;
	}
	
	
	protected void EndMenus()
	{
		// Closes the last open menu, because only a following AddMenu closes the earlier ones.
		EndMenu();
		m_CurrentMenu = -1;
		m_TempItems = null;
	}
	
	private void EndMenu()
	{
		m_Menus[m_CurrentMenu] = new MenuItem[m_TempItems.Count];
		
		for (int i = 0; i < m_TempItems.Count; i++)
			m_Menus[m_CurrentMenu][i] = (MenuItem)m_TempItems[i];
	}
	
	protected void SetUseMouse(bool use)
	{
		m_UseMouse = use;
		
		if (m_Menus != null){
			foreach (MenuItem[] items in m_Menus){
				if (items != null){
					foreach (MenuItem item in items){
						if (item != null){
							item.useMouse = use;
						}
					}
				}
			}
		}
	}
	
	public void SwitchTo(string menu)
	{
		// Linear search by name. The first menu with a matching name wins, and an unknown name
		// throws.
		for (int i = 0; i < m_Menus.Length; i++)
			if (m_MenuNames[i] == menu)
			{
				SwitchTo(i);
				return;
			}
		
		throw new System.Exception("Attempt to switch to non-existant menu");
	}
	
	
	public void SwitchTo(int menu)
	{
		m_MenuCurrent = menu;
		m_ActiveMenu = m_Menus[menu];
		
		// A menu whose remembered selection is its last item opens with the first item selected
		// instead.
		if (m_MenuCurrentItem[m_MenuCurrent] == m_ActiveMenu.Length - 1)
			m_MenuCurrentItem[m_MenuCurrent] = 0;
		
		if (m_MenuObjects != null)
		{
			foreach (GameObject item in m_MenuObjects)
			{
				// The previous menu's objects are destroyed before the new ones are built. Toggle
				// slots are null for non-toggle items, hence the null check below.
				DestroyObject(item);
			}
		}
		
		if (m_MenuToggleObjects != null)
		{
			foreach (GameObject item in m_MenuToggleObjects)
			{
				if (item != null){
					DestroyObject(item);
				}
			}
		}
		
		
		m_MenuObjects = new GameObject[m_ActiveMenu.Length];
		m_MenuToggleObjects = new GameObject[m_ActiveMenu.Length];
		
		
		int i = 0;
		foreach (MenuItem item in m_ActiveMenu)
		{
			// Stacks items downward with index: with four items and spacing 0.1, item 0 sits at
			// viewport height 0.7 and item 3 at 0.4.
			float textCoordinate = 0.5f + (m_ActiveMenu.Length * 0.5f - i) * m_VerticalSpacing;
			
			Vector3 viewPos;
			switch (m_MenuLayout[menu])
			{
			case Layout.vertical: 	viewPos = m_MenuCamera.ViewportToWorldPoint(new Vector3(0.5f, textCoordinate, 0.99f)); break;
			case Layout.horizontal: viewPos = m_MenuCamera.ViewportToWorldPoint(new Vector3(0.5f, textCoordinate, 0.99f)); break;
			case Layout.splitvertical: viewPos = m_MenuCamera.ViewportToWorldPoint(new Vector3(0.4f, textCoordinate, 0.99f)); break;
			default: viewPos = Vector3.zero; break;
			}
			
			if (i == m_ActiveMenu.Length - 1)
				m_MenuObjects[i] = (GameObject)Instantiate(m_LastItemPrefab, viewPos, transform.rotation);
			else
				m_MenuObjects[i] = (GameObject)Instantiate(m_ItemPrefab, viewPos, transform.rotation);
			
			if (m_MenuObjects[i] == null)
				throw new System.Exception("Wrongly set-up menu-prefabs (failed to instantiate)");
			
			m_MenuObjects[i].transform.parent = transform;
			
			
				
			
			(m_MenuObjects[i].GetComponentInChildren(typeof(TextMesh)) as TextMesh).text = m_ActiveMenu[i].text;
			
			MouseForwarder mf = m_MenuObjects[i].GetComponentInChildren(typeof(MouseForwarder)) as MouseForwarder;
			if (mf == null)
				throw new System.Exception("Wrongly set-up menu-prefabs *missing MouseForwarder behaviour");
			
			mf.target = m_ActiveMenu[i];
			mf.theCamera = m_MenuCamera;
			
			// go is the TextMesh object, which Highlight and UnHighlight recolor.
			m_ActiveMenu[i].go = m_MenuObjects[i].GetComponentInChildren(typeof(TextMesh)).gameObject;
			
			m_ActiveMenu[i].UnHighlight();
			
			
			// This is an exact type test, so only MenuToggle itself, not a subclass, gets a value
			// object beside its label.
			if (m_ActiveMenu[i].GetType() == typeof(MenuToggle))
			{
				Vector3 pos2;
				switch (m_MenuLayout[menu])
				{
				case Layout.vertical: 	
					pos2 = m_MenuCamera.ViewportToWorldPoint(new Vector3(0.5f, textCoordinate, 0.99f));
					break;
				case Layout.horizontal:
					pos2 = m_MenuCamera.ViewportToWorldPoint(new Vector3(0.5f, textCoordinate, 0.99f));
					break;
				case Layout.splitvertical:
					// In the split layout, labels sit at 0.4 and values at 0.6 of the viewport
					// width. Other layouts put both at the center.
					pos2 = m_MenuCamera.ViewportToWorldPoint(new Vector3(0.6f, textCoordinate, 0.99f));
					break;
				default:
					pos2 = Vector3.zero; break;
					
				}
				
				m_MenuToggleObjects[i] = (GameObject)Instantiate(m_TogglePrefab, pos2, transform.rotation);
				
				m_MenuToggleObjects[i].transform.parent = transform;
				
				((MenuToggle)m_ActiveMenu[i]).toggleText = m_MenuToggleObjects[i].GetComponentInChildren(typeof(TextMesh)) as TextMesh;
				
				(m_MenuToggleObjects[i].GetComponentInChildren(typeof(MouseForwarder)) as MouseForwarder).target = m_ActiveMenu[i];
				(m_MenuToggleObjects[i].GetComponentInChildren(typeof(MouseForwarder)) as MouseForwarder).theCamera = m_MenuCamera;
				
				((MenuToggle)m_ActiveMenu[i]).UpdateToggleText();
			}
			
			i ++;
		}
		
		// Clamps a selection set by SetSelectedItem into the item range before highlighting.
		if (m_MenuCurrentItem[m_MenuCurrent] < 0){
			SetActiveItem(0);
		} else if (m_MenuCurrentItem[m_MenuCurrent] > m_ActiveMenu.Length - 1){
			SetActiveItem(m_ActiveMenu.Length - 1);
		} else {
			SetActiveItem(m_MenuCurrentItem[m_MenuCurrent]);
		}
	}
	
	public void SetActiveItem(int number)
	{
		m_MenuCurrentItem[m_MenuCurrent] = number;
		// Every item is unhighlighted first, so only the chosen item can keep the highlight
		// material.
		for (int i = 0; i < m_ActiveMenu.Length; i++)
		{
			m_ActiveMenu[i].UnHighlight();
		}
		m_ActiveMenu[m_MenuCurrentItem[m_MenuCurrent]].Highlight();
	}
}
