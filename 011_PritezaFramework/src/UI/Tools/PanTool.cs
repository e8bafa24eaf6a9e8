/*
 * Pan tool that shows one skin cursor while idle and switches the view to a second cursor for the
 * duration of an operation, restoring the idle cursor when it ends.
 */
using System.Windows.Forms;
namespace Priteza.Framework.UI.Tools;

public class PanTool : Tool
{
    private readonly Cursor activeCursor;

    public PanTool(ToolManager manager) : base(manager)
    {
        Cursor = Get.SkinManager.GetCursorById("Cursor_18.cur");
        activeCursor = Get.SkinManager.GetCursorById("Cursor_4.cur");
    }

    protected override void OnStartOperation()
    {
        base.OnStartOperation();
        View.Cursor = activeCursor;
    }
    
    protected override void OnEndOperation()
    {
        View.Cursor = Cursor;
        base.OnEndOperation();
    }
}
