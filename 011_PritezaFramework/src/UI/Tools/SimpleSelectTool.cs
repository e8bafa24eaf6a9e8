/*
 * Hover tracking: each mouse move makes the object under the cursor, even null, the sole entry in
 * BackObjects. A change is reported when that object differs by reference from the previous first
 * entry.
 */
namespace Priteza.Framework.UI.Tools;

public class SimpleSelectTool : SelectTool
{
    public SimpleSelectTool(ToolManager manager) : base(manager) { }

    protected override bool OnMouseMove()
    {
        if (!EnableSelection) 
            return false;
        object obj = GetBackgroundObject(ToolEventArgs.OriginalCursorPosition);
        object sObj = null;
        if (ToolManager.BackObjects.Count > 0)
            sObj = ToolManager.BackObjects[0];
        ToolManager.BackObjects.Clear();
        ToolManager.BackObjects.Add(obj);
        return !(obj == sObj);
    }
}
