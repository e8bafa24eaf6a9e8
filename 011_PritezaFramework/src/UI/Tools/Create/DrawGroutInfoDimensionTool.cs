using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Graphics;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using System.Drawing;
using Priteza.Datamodel.Output;
using System;
using Priteza.Framework.DraftElements;

namespace Priteza.Framework.UI.Tools.Create
{
    /// <summary>
    /// Draw grout info dimension tool
    /// </summary>
    public class DrawGroutInfoDimensionTool : BaseCreateDraftElementTool
    {
        #region .ctor
        /// <summary>
        /// Initializes a new instance of the DrawGroutInfoDimensionTool class with specified tool manager.
        /// </summary>
        /// <param name="manager">Tool manager</param>
        public DrawGroutInfoDimensionTool(PritezaToolManager manager)
            : base(manager, false)
        {
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets whether tool can be activated
        /// </summary>
        public override bool CanActivate
        {
            get
            {
                if (!base.CanActivate)
                    return false;

                AssociatedMode mode = DraftElementManager.GetAssociatedMode();

                // Grout info cannot be placed in output view or on custom output pages.
                return mode != null && mode.ViewMode != (int)ViewModes.OutputPlan && !(mode.Object is CustomOutputPage);
            }
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Called when operation is ended
        /// </summary>
        protected override void OnEndOperation()
        {
            base.OnEndOperation();

            // A non-null place means a press set CreationPoint, so a release without a press
            // creates nothing.
            if (GetCurrentPlace() != null)
            {
                DraftElementManager.CreateGroutInfoDimension(CreationPoint, ToolEventArgs.CursorPosition);

                if (View.ChangeableDrawingLayerTypes.Contains(DrawingLayersTypes.Dimensions) && !View.ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.Dimensions))
                {
                    PritezaMessageBox.Show(String.Format(FrameworkStrings.TO_SEE_DIMENSIONS_CHECK_IN, FrameworkStrings.DIMENSIONS, FrameworkStrings.DRAWING_LAYERS));
                }
            }

            // Cleared in every case so the next press starts a fresh grout line.
            CreationPoint = Point2D.NaN;
            View.Invalidate();
        }

        /// <summary>
        /// Gets the drawing bounds
        /// </summary>
        public override Rectangle2D GetDrawingBounds()
        {
            // Null bounds make the whole view count as the drawing area, since the label can sit
            // anywhere near the cursor.
            return null;
        }

        /// <summary>
        /// Draws the tool preview
        /// </summary>
        /// <param name="g">Global graphics object to draw with</param>
        protected override void Draw(PritezaGraphic2D g)
        {
            base.Draw(g);

			if (!Point2D.IsNaN(CreationPoint))
			{
				if (!Point2D.IsNaN(ToolEventArgs.CursorPosition))
				{
					g.DrawLine(Pens.Blue, CreationPoint, ToolEventArgs.CursorPosition);

					// The label area depends on scale and DPI, so the preview box matches the size
					// of the finished label.
					Rectangle2D labelRectangle = DimensionShell.GetGroutInfoLabelArea(ToolEventArgs.CursorPosition, g.Scale, g.Dpi, g.InnerScale);

					g.DrawRectangle2D(Pens.Blue, labelRectangle);
				}
			}
		}
		#endregion
	}
}
