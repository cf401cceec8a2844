using UnityEngine;

public class ChapterItem : MouseClickable
{
	public GameObject up; // link to others connected in this menu ------------------
	public GameObject down; // link to others connected in this menu ------------------
	public GameObject sideways; // link to others connected in this menu ------------------
	private bool hasFocus;        //is this menu item the one under the cursor/selected now? -----------------
	/// <summary>
	/// Shared by all items so one arrow press moves focus once across the whole menu.
	/// </summary>
	private static float s_LastTime = 0.0f; //when did the last use of keyboard arrows happen (used for timing)
	public Color m_Color; //the color when not selected ---------------------------------

	public void Awake()
	{
		// make sure the chapter does not jump to the chapter which remains selected since the last lauch
		s_LastTime = 0.0f;
	}

    public void Enter()
    {
        hasFocus = true;
    	GradientMaterialColor gradient = transform.GetChild(0).GetComponent(typeof(GradientMaterialColor)) as GradientMaterialColor;
        gradient.enabled = true;

        MouseEnter();  
   }
    
    public void Exit()
    {
        hasFocus = false;
    	GradientMaterialColor gradient = transform.GetChild(0).GetComponent(typeof(GradientMaterialColor)) as GradientMaterialColor;
        gradient.enabled = false;
		//restore color:
		transform.GetChild(0).renderer.material.SetColor("_Color", m_Color);

        MouseExit();  
   }

    public override void Update()
    {
        // Keys are ignored for 0.15s after a move so a held arrow steps items instead of racing
        // through them.
        if(!hasFocus || Time.time < s_LastTime + 0.15f) { //if not the selected one just update as usual (deselects on mouse off) 
        	base.Update();
            return;
        }
        
        float fa = Input.GetAxis("Vertical");
        float fh = Input.GetAxis("Horizontal");
        float go = Input.GetAxis("StateUp");
        
        bool ver_m = fa < -0.1f;
        bool ver_p = fa > 0.1f;
        bool hor = Mathf.Abs(fh) > 0.3f;
        
        // Enter, return or StateUp clicks the focused item.
        if(go > 0.1f || Input.GetKey("enter") || Input.GetKey("return")) { // when selected via enter on keyboard just send the MouseClickable message
            MouseClick();
            return;
        }

        if(hor && sideways != null) {
            s_LastTime = Time.time;
            ChapterItem comp = sideways.GetComponent(typeof(ChapterItem)) as ChapterItem;
            // Skips inactive items along the sideways links; if every linked item is inactive this
            // loops forever.
            while(!comp.gameObject.active) {
                comp = comp.sideways.GetComponent(typeof(ChapterItem)) as ChapterItem;
            }
            comp.Enter(); // enter the new object and exit the current one if proper keys are pressed and it is possible
            Exit();
            return;
        }
        if(ver_m && down != null) {
            s_LastTime = Time.time;
            //we cannot handle just the down and up buttons due to the items that sometimes are not accessible so lets find the one we need:
            ChapterItem comp = down.GetComponent(typeof(ChapterItem)) as ChapterItem;
            // Skips inactive items along the down links; all-inactive links loop forever.
            while(!comp.gameObject.active) {
                comp = comp.down.GetComponent(typeof(ChapterItem)) as ChapterItem; //pick the one below until there is an active one then
            }
            // New item gets focus first, then this one drops focus and restores its colour.
            comp.Enter();
            Exit();
            return;
        }
        if(ver_p && up != null) {
            s_LastTime = Time.time;
            ChapterItem comp = up.GetComponent(typeof(ChapterItem)) as ChapterItem;
            while(!comp.gameObject.active) {
                comp = comp.up.GetComponent(typeof(ChapterItem)) as ChapterItem;
            }
            comp.Enter();
            Exit();
            return;
        }
        base.Update();
    }
}
