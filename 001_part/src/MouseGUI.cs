/*
 * Turns raw mouse state into hover and click callbacks for one collider. Each Update casts a ray
 * from the mouse through theCamera. It compares the hit result with the previous frame's
 * m_MouseWasOver to fire MouseEnter and MouseExit. Two flags make MouseClick fire only when a
 * press and its release both happen inside the object.
 */
using UnityEngine;

// base class for a collider with a layered raycast to act as forwarders to button navigation
public class MouseGUI : MonoBehaviour
{
    const int kGUILayer = 8;
    public Camera theCamera;
    
    private bool m_MouseWasOver;
    /// <summary>
    /// True when the button was already down as the pointer entered. For example, pressing outside,
    /// dragging in and releasing gives no click.
    /// </summary>
    private bool m_ButtonDownOnEnter;
    private bool m_ButtonDownWhileInside;

    public MouseGUI()
    {
        
    }
    public virtual void MouseOver()
    {
    }
    public virtual void MouseEnter()
    {
    }
    public virtual void MouseExit()
    {
    }
    public virtual void MouseOverPressed()
    {
    }
    public virtual void MouseOverUnpressed()
    {
    }
    public virtual void MouseClick()
    {
    }

    public virtual void Update()
    {
        bool mouseIsOver = MouseOverTest();
        bool mouseIsDown = Input.GetMouseButton(0);
        
        if (mouseIsOver)
        {
            MouseOver();
            if (!m_MouseWasOver)
            {
                MouseEnter();
                m_ButtonDownOnEnter = mouseIsDown;
                m_ButtonDownWhileInside = false;
            }
            if (mouseIsDown)
            {
                MouseOverPressed();
                m_ButtonDownWhileInside = true;
            }
            else
            {
                MouseOverUnpressed();
                if (!m_ButtonDownOnEnter && m_ButtonDownWhileInside)
                {
                    MouseClick();
                    m_ButtonDownWhileInside = false;
                }
                // Once released inside, the next press inside is a click of its own.
                m_ButtonDownOnEnter = false;
                m_ButtonDownWhileInside = false;
            }
        }
        else
        {
            if (m_MouseWasOver)
            {
                MouseExit();
            }
        }

        m_MouseWasOver = mouseIsOver;
    }

    /// <summary>
    /// Counts as over only when the ray, filtered by kGUILayer within 1000 units, hits this
    /// object's collider, so another collider in front blocks it.
    /// </summary>
    private bool MouseOverTest()
    {
        Ray ray = theCamera.ScreenPointToRay(Input.mousePosition);
        RayCollision hit = Dynamics.CastRay(ray.origin, ray.direction, 1000f, kGUILayer);
        return hit && hit.collider.gameObject == gameObject;
    }
};
