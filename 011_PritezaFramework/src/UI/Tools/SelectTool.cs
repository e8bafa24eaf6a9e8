/*
 * Base for selection tools: arrow cursor, Select mode and no snap-entity drawing. Its hooks for
 * hit-testing, edit readiness and selected-object checks return null or false until a subclass
 * overrides them. EnableSelection gates mouse-move handling in subclasses.
 */
using System.Windows.Forms;
using Priteza.Geom2D;
namespace Priteza.Framework.UI.Tools;

public class SelectTool : Tool
{
    private bool enableSelection = true;

    public SelectTool(ToolManager manager) : base(manager)
    {
        Cursor = Cursors.Arrow;
    }

    protected bool EnableSelection
    {
        get => enableSelection;
        set => enableSelection = value;
    }

    protected virtual object GetBackgroundObject(Point2D p)
    {
        return null;
    }

    public virtual bool IsReadyForStartEdit(Point2D p) => false;
    public override ToolModes Mode => ToolModes.Select;

    public virtual bool IsSelectedObjectInPoint(Point2D p) => false;
    protected override bool DrawSnapEntities => false;
}
