/*
 * Lets the user drag out a simple dimension and commit it. Starting an operation builds a preview
 * SimpleDimension at the cursor, styled from the current user settings. Each mouse move updates
 * its end point, snapped to the horizontal or vertical axis unless Shift is held, and asks the
 * operation manager to refresh its properties. Ending the operation passes the start and end
 * points to the draft element manager. FutureDimension is the shared state: IsDrawing reads it,
 * and it is cleared on end, abort and deactivation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Datamodel.DraftElements.Lines;
using Priteza.Datamodel.Output;
using Priteza.Framework;
using Priteza.Framework.DraftElements;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.UI.Tools;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.UI.Tools.Create {
    public class DrawDimensionTool : BaseCreateDraftElementTool {
        #region Construction and Destruction

        public DrawDimensionTool(PritezaToolManager manager) : base(manager, true) {
        }

        #endregion

        /// <summary>
        /// Preview dimension being dragged; null whenever no operation is in progress.
        /// </summary>
        private Dimension fFutureDimension;
        /// <summary>
        /// Set while Shift is down, so key repeat triggers ChangeState only once per press.
        /// </summary>
        private bool fIsChangeState;

        #region Properties

        protected Dimension FutureDimension {
            get { return fFutureDimension; }
            set { fFutureDimension = value; }
        }

        private bool IsChangeState {
            get { return fIsChangeState; }
            set { fIsChangeState = value; }
        }

        #endregion

        #region Implementation - Null Implementation

        /// <summary>
        /// Refuses activation when there is no associated mode, when the view is in DXF mode, or
        /// when the associated object is a CustomOutputPage.
        /// </summary>
        public override bool CanActivate {
            get {
                if (!base.CanActivate)
                    return false;

                AssociatedMode a = DraftElementManager.GetAssociatedMode();
                if (a == null)
                    return false;

                if (a.ViewMode == (int)ViewModes.DXF)
                    return false;

                return !(a.Object is CustomOutputPage);
            }
        }

        protected override void OnActivate() {
            base.OnActivate();
            // With a NaN cursor position, Draw skips the snapping cursor until a real position
            // arrives.
            Manager.SetCursorPosition(Point2D.NaN);
        }

        #endregion

        #region Implementation - Operate

        protected override void OnStartOperation() {
            base.OnStartOperation();

            // Falls back to a fresh AssociatedMode so the preview can be built even without one.
            AssociatedMode associatedMode = DraftElementManager.GetAssociatedMode() ?? new AssociatedMode();
            Point2D p = ToolEventArgs.CursorPosition;
            // Start and end both begin at the click point, so a click without a drag leaves a
            // zero-length preview.
            FutureDimension = new SimpleDimension(associatedMode, p, p);
            FutureDimension.FontData.Name = Get.PritezaSettings.CurrentUserSettings.DimensionFontName;
            FutureDimension.FontData.Size = Get.PritezaSettings.CurrentUserSettings.DimensionFontSize;
            FutureDimension.FontData.Color = Get.PritezaSettings.CurrentUserSettings.DimensionFontColor;
            FutureDimension.LineWidth = Get.PritezaSettings.CurrentUserSettings.DimensionLineThickness;
            FutureDimension.ExtensionLineColor = Get.PritezaSettings.CurrentUserSettings.DimensionExtensionLineColor;
            FutureDimension.ExtensionLineStyle = (OutputLineStyle) Get.PritezaSettings.CurrentUserSettings.DimensionExtensionLineStyle;
            FutureDimension.ExtensionLineThickness = Get.PritezaSettings.CurrentUserSettings.DimensionExtensionLineThickness;
        }

        protected override bool OnMouseMove() {
            base.OnMouseMove();
            // Mouse moves before an operation starts only run the base handling; the method
            // returns true in every case.
            if (IsDrawing && FutureDimension != null) {
                FutureDimension.EndPoint = CalculateDimensionEndPoint();
                UpdateDimensionProperties();
            }

            return true;
        }

        protected virtual bool IsDrawing {
            get { return FutureDimension != null; }
        }

        protected virtual void UpdateDimensionProperties() {
            Get.OperationManager.Execute("void UpdateDimensionProperties(Dimension)", FutureDimension);
        }

        protected override void OnEndOperation() {
            base.OnEndOperation();
            bool created = CreateDimension();
            View.Invalidate();
            if (created) {
                if (View.ChangeableDrawingLayerTypes.Contains(DrawingLayersTypes.Dimensions) && !View.ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.Dimensions)) {
                    PritezaMessageBox.Show(string.Format(FrameworkStrings.TO_SEE_DIMENSIONS_CHECK_IN, FrameworkStrings.DIMENSIONS, FrameworkStrings.DRAWING_LAYERS));
                }
            }
        }

        /// <summary>
        /// Only dimensions whose CalculatedValue exceeds 0.01 are created. FutureDimension is
        /// cleared either way, so IsDrawing turns false and Draw falls back to the cursor.
        /// </summary>
        protected virtual bool CreateDimension() {
            bool createDimension = FutureDimension.CalculatedValue > 0.01;
            if (createDimension)
                DraftElementManager.CreateDimension(((DraftElement) FutureDimension).AssociatedMode, FutureDimension.StartPoint, FutureDimension.EndPoint);

            FutureDimension = null;
            return createDimension;
        }

        /// <summary>
        /// Shift flips OrthoMode, so the preview is recomputed as soon as the key goes down.
        /// </summary>
        protected override bool OnKeyDown(KeyEventArgs e) {
            if (!IsChangeState && e.Shift) {
                ChangeState();
                IsChangeState = true;
            }

            return base.OnKeyDown(e);
        }

        protected override bool OnKeyUp(KeyEventArgs e) {
            // Any key release while the flag is set recomputes the preview and clears the flag.
            if (IsChangeState) {
                ChangeState();
                IsChangeState = false;
            }

            return base.OnKeyUp(e);
        }

        private void ChangeState() {
            // Reruns the end point calculation with the new modifier state, without waiting for
            // the mouse to move.
            OnMouseMove();
            View.Invalidate();
        }

        protected override void OnDeactivate() {
            base.OnDeactivate();
            FutureDimension = null;
        }

        protected override void OnAbort() {
            base.OnAbort();
            FutureDimension = null;
            View.HardInvalidate();
        }

        #endregion

        #region Implementation - Draw

        protected override void Draw(PritezaGraphic2D vg) {
            base.Draw(vg);
            if (FutureDimension != null) {
                vg.DrawDimension(FutureDimension, true, false, false, EnableScaleDimensionLabel, 0d);
                if (EnableDrawDimensionKnot) {
                    vg.DrawDimensionKnot(FutureDimension.StartKnot, false);
                    vg.DrawDimensionKnot(FutureDimension.EndKnot, false);
                }
            }

            // The snapping cursor appears only between operations and only once the cursor
            // position is known.
            if (EnableDrawingSnappingCursor && !IsDrawing) {
                if (!ToolEventArgs.CursorPosition.IsNaN()) {
                    DrawCursor(vg);
                }
            }
        }

        protected virtual bool EnableDrawingSnappingCursor {
            get { return true; }
        }

        protected virtual bool EnableScaleDimensionLabel {
            get { return true; }
        }

        protected virtual bool EnableDrawDimensionKnot {
            get { return false; }
        }

        #endregion

        #region Implementation - Special Object

        /// <summary>
        /// Returns null while a preview dimension exists; otherwise the cursor mask joined with the
        /// base bounds.
        /// </summary>
        public override Rectangle2D GetDrawingBounds() {
            if (FutureDimension != null)
                return null;

            return JoinDrawingBounds(GetCursorMask(), base.GetDrawingBounds());
        }

        #endregion

        #region Settings

        protected virtual Point2D CalculateDimensionEndPoint() {
            // Without ortho, the end point follows the cursor freely.
            if (!OrthoMode)
                return ToolEventArgs.CursorPosition;

            return CalcEndPoint(FutureDimension.StartPoint, ToolEventArgs.CursorPosition);
        }

        protected virtual bool OrthoMode {
            // Ortho is the default; holding Shift turns it off.
            get { return !ToolEventArgs.Shift; }
        }

        /// <summary>
        /// Projects b onto the axis-aligned line through a, choosing the axis of the larger offset.
        /// For a=(0,0), b=(5,2), |5|&gt;|2| picks the X axis and gives (5,0). A tie such as b=(3,3)
        /// picks the Y axis and gives (0,3).
        /// </summary>
        internal static Point2D CalcEndPoint(Point2D a, Point2D b) {
            Vector2D delta = b - a;
            return ((StreightLine2D) (Math.Abs(delta.X) > Math.Abs(delta.Y) ? new Segment2D(a, Vector2D.OrtX) : new Segment2D(a, Vector2D.OrtY))).Project(b);
        }

        #endregion
    }
}
