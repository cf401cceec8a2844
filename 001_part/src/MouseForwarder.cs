/// <summary>
/// Relays MouseGUI's enter, exit and click callbacks to the target menu item, so this collider
/// drives that item.
/// </summary>
public class MouseForwarder : MouseGUI
{
    public MenuController.MenuItem target;

    public MouseForwarder() {
    }
    public override void MouseEnter()
    {
        target.MouseEnter();
    }
    public override void MouseExit()
    {
        target.MouseExit();
    }
    public override void MouseClick()
    {
        target.MouseClick();
    }
};
