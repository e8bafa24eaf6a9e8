/*
 * Selects roof dormers in a face view. A release issues a SetRoofDormerCommand at the cursor, and
 * editing can start only inside the current dormer's shape. The hover lookup returns the first
 * dormer whose contour contains the point, and otherwise falls back to the base object.
 */
using Priteza.Framework.UI.Tools;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Framework.UI;
using Priteza.Datamodel.Architect;
using System.Windows.Forms;

namespace ApertureTools
{
    /// <summary>
    /// Tool for selecting roof dormer on Face.
    /// </summary>
    public class RoofDormerSelectTool : SimpleSelectTool
    {
        public RoofDormerSelectTool(PritezaToolManager toolManager) : base(toolManager) { }

        /// <summary>
        /// Current View as FaceView
        /// </summary>
        public BaseFaceView FaceView
        {
            get { return View as BaseFaceView; }
        }
        protected override void OnEndOperation()
        {
            // The command receives the original cursor position, so the dormer is resolved at the
            // point where the operation began.
            new global::ApertureCommands.SetRoofDormerCommand("!", ToolEventArgs.OriginalCursorPosition).Invoke(true);
            base.OnEndOperation();
        }
        public override bool IsReadyForStartEdit(Point2D p)
        {
            RoofDormerOnFace lWindow = FaceView.CurrentRoofDormerOnFace;
            if (lWindow == null)
                return false;
            // Only the current dormer can start an edit; other dormers under the point are
            // ignored.
            return lWindow.ShapeOnPlane.Contains(p);
        }

        protected override object GetBackgroundObject(Point2D p)
        {
            foreach (var item in FaceView.RoofDormersOnFace)
            {
                // Returns the first dormer in RoofDormersOnFace order whose contour shape contains
                // the point.
                if (item.Contour.ShapeOnPlane.Contains(p))
                    return item;
            }
            return base.GetBackgroundObject(p);
        }
    }
}
