/*
 * Selection tool for draft elements such as dimensions, output lines and labels. Hit-testing goes
 * through DraftElementManager using the view's scale, inner graphics scale, unit scale and
 * coordinate orientation. Starting an operation or deactivating first applies any pending label
 * edit. A press on a non-editable dimension or output line selects it and runs the matching
 * property-update operation, named by its signature string. The snapping this tool creates is kept
 * in a static field, so it is shared by all instances and readable through StoredSnapping.
 */
using System.Windows.Forms;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Datamodel.DraftElements.Labels;
using Priteza.Datamodel.DraftElements.Lines;
using Priteza.Framework.DraftElements;
using Priteza.Framework.UI.Tools.Snaping;
using Priteza.Geom2D;

namespace Priteza.Framework.UI.Tools;

public class SelectDraftElementTool : SimpleSelectTool
{
    /// <summary>
    /// Holds the snapping built by the most recent activation of any instance.
    /// </summary>
    private static PritezaSnapping storedSnapping;

    public SelectDraftElementTool(PritezaToolManager manager) : base(manager)
    {
        Cursor = Cursors.Default;
    }

    protected override void OnStartOperation()
    {
        base.OnStartOperation();
        DraftElements.LabelEditor.Instance.Apply();

        object obj = GetBackgroundObject(ToolEventArgs.OriginalCursorPosition);
        if (obj is Dimension dimension)
        {
            // Only non-editable elements are selected here; editable ones go through
            // IsReadyForStartEdit.
            if (!dimension.IsEditable)
            {
                DraftElementManager.Select(dimension);
                Get.OperationManager.Execute("void UpdateDimensionProperties(Dimension)", dimension);
            }
        }
        else if (obj is OutputLine outputLine)
        {
            if (!outputLine.IsEditable)
            {
                DraftElementManager.Select(outputLine);
                Get.OperationManager.Execute("void UpdateOutputLineProperties(Dimension)", outputLine);
            }
        }
    }

    protected override void OnDeactivate()
    {
        base.OnDeactivate();
        DraftElements.LabelEditor.Instance.Apply();
    }

    protected override object GetBackgroundObject(Point2D p)
    {
        return DraftElementManager.GetDraftElementComponent(p, View.GetScale(), View.InnerGraphicsScale, View.UnitScale, View.IsInvertedCoordSystem);
    }

    public override bool IsReadyForStartEdit(Point2D p)
    {
        object obj = GetBackgroundObject(p);
        // Ready to edit over an editable dimension, a knot of an editable dimension, or any label.
        if (obj is Dimension dimension)
            if (dimension.IsEditable)
                return true;
        if (obj is DimensionKnot knot)
            if (knot.Dimension.IsEditable)
                return true;
        if (obj is Priteza.Datamodel.DraftElements.Labels.Label)
            return true;
        return false;
    }

    protected override void ActivateSnapping()
    {
        // Assigning through Snapping disposes the previous snapping before the new one is stored.
        Snapping = storedSnapping = new PritezaSnapping(View as PritezaView);
        base.ActivateSnapping();
        // Runs one transform at the origin and discards the snap entity; SetSnapping with false
        // then detaches the instance without disposing it. Afterwards the tool's own Snapping is
        // null, so Tool.Transform returns points unchanged, while StoredSnapping keeps the live
        // object.
        Snapping.Transform(Point2D.Zero, out _);
        SetSnapping(null, false);
    }
    
    public static PritezaSnapping StoredSnapping => storedSnapping;

    public override void ClearData()
    {
        base.ClearData();
        // Needed because the base only clears the tool's own Snapping, which is null after
        // activation.
        if (StoredSnapping != null)
            StoredSnapping.ClearSnappingObjects();
    }
}
