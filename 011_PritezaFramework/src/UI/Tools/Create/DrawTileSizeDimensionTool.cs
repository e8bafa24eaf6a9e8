/*
 * Creates a tile-size dimension from two clicks. The inherited CreationPoint marks the first
 * click, and the preview draws a blue line from it to the cursor plus the label rectangle at the
 * cursor. On the closing click, the draft element manager gets both points, but only when a
 * current place exists. It uses the same activation rules and hidden-layer notice as the simple
 * dimension tool.
 */
using System;
using System.Drawing;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Datamodel.Output;
using Priteza.Framework;
using Priteza.Framework.DraftElements;
using Priteza.Framework.UI.Graphics;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.UI.Tools.Create {
    public class DrawTileSizeDimensionTool : BaseCreateDraftElementTool {
        #region Construction and Destruction

        public DrawTileSizeDimensionTool(PritezaToolManager manager) : base(manager, false) {
        }

        #endregion

        #region Implementation - Null Implementation

        public override bool CanActivate {
            get {
                if (!base.CanActivate)
                    return false;

                AssociatedMode a = DraftElementManager.GetAssociatedMode();
                // Activation needs an associated mode that is neither in DXF view mode nor
                // attached to a CustomOutputPage.
                return a != null && a.ViewMode != (int)ViewModes.DXF && !(a.Object is CustomOutputPage);
            }
        }

        #endregion

        #region Implementation - Operate

        protected override void OnEndOperation() {
            base.OnEndOperation();
            // The tile-size dimension is created only when GetTileBounds is non-null. CreationPoint
            // is reset either way, so the next click starts a new operation.
            if (GetCurrentPlace() != null) {
                DraftElementManager.CreateTileSizeDimension(CreationPoint, ToolEventArgs.CursorPosition);
                // Warns only when the Dimensions layer can be toggled in this view but is
                // currently off, since the new dimension would otherwise not be visible.
                if (View.ChangeableDrawingLayerTypes.Contains(DrawingLayersTypes.Dimensions) && !View.ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.Dimensions)) {
                    PritezaMessageBox.Show(string.Format(FrameworkStrings.TO_SEE_DIMENSIONS_CHECK_IN, FrameworkStrings.DIMENSIONS, FrameworkStrings.DRAWING_LAYERS));
                }
            }

            CreationPoint = Point2D.NaN;
            View.Invalidate();
        }

        #endregion

        #region Implementation - Special Object

        /// <summary>
        /// Always null, whether or not a preview is showing.
        /// </summary>
        public override Rectangle2D GetDrawingBounds() {
            return null;
        }

        #endregion

        #region Implementation - Draw

        protected override void Draw(PritezaGraphic2D g) {
            base.Draw(g);
            // Nothing is drawn until both the first point and the cursor position are known.
            if (!Point2D.IsNaN(CreationPoint)) {
                if (!Point2D.IsNaN(ToolEventArgs.CursorPosition)) {
                    g.DrawLine(Pens.Blue, CreationPoint, ToolEventArgs.CursorPosition);
                    // The label area is sized from the user's dimension font size and the
                    // graphic's scale, DPI, inner scale and unit scale, then anchored at the
                    // cursor.
                    Rectangle2D r = DimensionShell.GetSizeDimensionLabelArea(Get.PritezaSettings.CurrentUserSettings.DimensionFontSize, ToolEventArgs.CursorPosition, g.Scale, g.Dpi, g.InnerScale, g.UnitScale);
                    g.DrawRectangle2D(Pens.Blue, r);
                }
            }
        }

        #endregion
    }
}
