/*
 * Extends the select tool with rubber-band selection. Starting an operation anchors both corners
 * of the view's Selection at the raw cursor position; each mouse move during execution drags the
 * second corner and replaces the manager's BackObjects with whatever the selection reports.
 * Outside execution it tracks only the single object under the cursor. The cursor shows an add
 * variant while Control is held, refreshed on mouse and key events unless a subclass manages
 * cursors itself. Ending or aborting collapses the selection.
 */
using System.Collections;
using System.Windows.Forms;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
namespace Priteza.Framework.UI.Tools;

public class MultiSelectTool : SelectTool
{
    private readonly Cursor cursor;
    private readonly Cursor controlCursor;

    public MultiSelectTool(ToolManager manager) : base(manager)
    {
        cursor = Cursors.Arrow;
        // Falls back to the plain arrow when the skin has no cursor with that id.
        controlCursor = Get.SkinManager.GetCursorById("ArrowAdd.cur")
                        ?? Cursors.Arrow;
    }

    protected override void OnStartOperation()
    {
        // Clears the hover list before the drag starts; with both corners equal the selection
        // begins empty.
        ToolManager.BackObjects.Clear();
        base.OnStartOperation();
        View.Selection.P1 = ToolEventArgs.OriginalCursorPosition;
        View.Selection.P2 = ToolEventArgs.OriginalCursorPosition;
    }

    protected override bool OnMouseMove()
    {
        SetCursor();
        // With selection disabled and no drag running, the move is ignored and no change is
        // reported.
        if (!EnableSelection && !Execution)
            return false;
        bool isChanged = false;

        if (Execution)
        {
            View.Selection.P2 = ToolEventArgs.OriginalCursorPosition;
            ICollection objects = View.Selection.GetSelectedObjects();

            ToolManager.BackObjects.Clear();
            // GetSelectedObjects may return null, which leaves BackObjects empty.
            if (objects != null)
                ToolManager.BackObjects.AddRange(objects);
        }
        else
        {
            object obj = GetBackgroundObject(ToolEventArgs.OriginalCursorPosition);
            object selectObject = null;
            if (ToolManager.BackObjects.Count > 0)
                selectObject = ToolManager.BackObjects[0];

            ToolManager.BackObjects.Clear();
            if (obj != null)
                ToolManager.BackObjects.Add(obj);

            // Compared by reference against the previous first entry, so hovering off an object
            // (null) also counts as a change.
            isChanged = obj != selectObject;
        }

        // During a drag every move reports a change, so the view is refreshed on each step.
        return isChanged || Execution;
    }

    protected override void OnAbort()
    {
        base.OnAbort();
        View.Selection.Clear();
    }

    public override Rectangle2D GetDrawingBounds()
    {
        return null;
    }

    public override bool IsSelectedObjectInPoint(Point2D p)
    {
        // Treats every point as lying over a selected object.
        return true;
    }

    protected virtual bool EnableSelectFaces => false;

    protected override void OnEndOperation()
    {
        // Collapses the rectangle to its anchor and repaints so the band disappears.
        View.Selection.Clear();
        View.Invalidate();
    }

    private void SetCursor()
    {
        if (!CustomCursorsManagement)
            View.Cursor = ToolEventArgs.Control ? controlCursor : cursor;
    }

    protected virtual bool CustomCursorsManagement => false;

    protected override bool OnKeyDown(KeyEventArgs e)
    {
        SetCursor();
        return base.OnKeyDown(e);
    }

    protected override bool OnKeyUp(KeyEventArgs e)
    {
        SetCursor();
        return base.OnKeyUp(e);
    }
}
