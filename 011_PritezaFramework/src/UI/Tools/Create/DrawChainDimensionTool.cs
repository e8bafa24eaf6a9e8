using System;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Graphics;
using Priteza.Geom2D;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Output;
using Priteza.Framework.DraftElements;
using Priteza.Framework;
using Priteza.Framework.Skin;

namespace Priteza.Framework.UI.Tools.Create
{
    /// <summary>
    /// Draw chain dimension tool
    /// </summary>
    public class DrawChainDimensionTool : DrawDimensionTool
    {
        #region Fields
        /// <summary>
        /// The tool menu items
        /// </summary>
        private ToolStripItem[] _toolMenuItems;

        /// <summary>
        /// Dimension is in progress
        /// </summary>
        private bool _operationInProgress;
        /// <summary>
        /// Knots list edit regime
        /// </summary>
        private bool _editInProgress;
        /// <summary>
        /// List of added knots
        /// </summary>
        private List<DimensionKnot> _knots = new List<DimensionKnot>();

        /// <summary>
        /// The complete context menu item
        /// </summary>
        private ToolStripMenuItem _contextMenu_completeItem;
        /// <summary>
        /// The delete last point context menu item
        /// </summary>
        private ToolStripMenuItem _contextMenu_deleteLastPointItem;
        #endregion

        #region .ctor
        /// <summary>
        /// Initializes a new instance of the DrawChainDimensionTool class with specified tool manager.
        /// </summary>
        /// <param name="manager">Tool manager</param>
        public DrawChainDimensionTool(PritezaToolManager manager)
            : base(manager)
        {
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets ChainDimension being drawn
        /// </summary>
        protected ChainDimension ChainDimension
        {
            get { return FutureDimension as ChainDimension; }
            set { FutureDimension = value; }
        }

        /// <summary>
        /// Tool mode
        /// </summary>
        public override ToolModes Mode
        {
            get
            {
                return ToolModes.SelfStartComplicatedEdit;
            }
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Called when tool must accept result
        /// </summary>
        protected override void OnAccept()
        {
            base.OnAccept();

            if (ChainDimension == null)
                return;

			// A copy is stored so the new element stays separate from the instance this tool keeps
			// changing while it is still active.
			DraftElementManager.CreateChainDimension((ChainDimension)ChainDimension.Copy());

            if (View != null)
            {
                View.Invalidate();

                // Warns when the dimensions layer can be switched on but is hidden, because
                // otherwise the new element would not be visible.
                if (View.ChangeableDrawingLayerTypes.Contains(DrawingLayersTypes.Dimensions) && !View.ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.Dimensions))
                {
                    PritezaMessageBox.Show(String.Format(FrameworkStrings.TO_SEE_DIMENSIONS_CHECK_IN, FrameworkStrings.DIMENSIONS, FrameworkStrings.DRAWING_LAYERS));
                }
            }
        }

        /// <summary>
        /// Called when operation is started
        /// </summary>
        protected override void OnStartOperation()
        {
            // The first press has the base tool create the simple dimension, then replaces it with
            // a chain built from the same start, end and associated mode.
            if (FutureDimension == null) //chain not exist !
            {
                base.OnStartOperation();
                // This reads FutureDimension, which the base call above must have just set.
                ChainDimension = new ChainDimension(FutureDimension.AssociatedMode, FutureDimension.StartPoint, FutureDimension.EndPoint);
                ChainDimension.FontData.Name = Get.PritezaSettings.CurrentUserSettings.DimensionFontName;
                ChainDimension.FontData.Size = Get.PritezaSettings.CurrentUserSettings.DimensionFontSize;
                ChainDimension.FontData.Color = Get.PritezaSettings.CurrentUserSettings.DimensionFontColor;
                ChainDimension.LineWidth = Get.PritezaSettings.CurrentUserSettings.DimensionLineThickness;
                ChainDimension.ExtensionLineColor = Get.PritezaSettings.CurrentUserSettings.DimensionExtensionLineColor;
                ChainDimension.ExtensionLineStyle = (Priteza.Datamodel.DraftElements.Lines.OutputLineStyle)Get.PritezaSettings.CurrentUserSettings.DimensionExtensionLineStyle;
                ChainDimension.ExtensionLineThickness = Get.PritezaSettings.CurrentUserSettings.DimensionExtensionLineThickness;

                _operationInProgress = true;
            }
            else if (_editInProgress) //chain exist AND Edit Started !
            {
                // In edit mode a press adds a knot where the cursor projects onto the main
                // dimension line.
                StreightLine2D line = new StreightLine2D(FutureDimension.StartPoint, FutureDimension.EndPoint);
                Point2D dimensionLineProjection = line.Project(ToolEventArgs.CursorPosition);

                // Knots within 1 unit of either end are ignored, which prevents segments of zero
                // length.
                if (dimensionLineProjection.Equals(FutureDimension.StartPoint, 1.0) || dimensionLineProjection.Equals(FutureDimension.EndPoint, 1.0))
                    return;

                for (int i = 0; i < ChainDimension.SegmentsCount; i++)
                {
                    // Rejects a knot that falls within 1 unit of an existing segment end along the
                    // line.
                    if (dimensionLineProjection.Equals(line.Project(ChainDimension.GetChainElement(i).EndPoint), 1.0))
                        return;
                }

                // Knots are recorded in order so that "delete last point" can undo them one at a
                // time, last first.
                _knots.Add(ChainDimension.AddKnot(ToolEventArgs.CursorPosition));
            }
        }

        /// <summary>
        /// Called when mouse end operation
        /// </summary>
        protected override void OnEndOperation()
        {
            if (_editInProgress)
                return;

            // Lines shorter than 30 units do not enter knot editing, so a short stray click can
            // start over.
            if (FutureDimension.StartPoint.Distance(FutureDimension.EndPoint) < 30)
                return;

            if (!_editInProgress)
                _editInProgress = true;
        }

        /// <summary>
        /// Gets whether chain tool is in progress
        /// </summary>
        protected override bool IsDrawing
        {
            get
            {
                return ChainDimension != null && _operationInProgress && !_editInProgress;
            }
        }

        /// <summary>
        /// Called when mouse moves
        /// </summary>
        protected override bool OnMouseMove()
        {
            // In edit mode the chain's end points stay fixed and returning true asks for a redraw,
            // so the guide line follows the cursor.
            return _editInProgress || base.OnMouseMove();
        }

        /// <summary>
        /// Called when tool must be deactivated
        /// </summary>
        protected override void OnDeactivate()
        {
            base.OnDeactivate();
            FutureDimension = null;
            _knots.Clear();
            _operationInProgress = false;
            _editInProgress = false;
        }

        /// <summary>
        /// Draws the tool
        /// </summary>
        /// <param name="vg">Graphic system to draw with</param>
        protected override void Draw(PritezaGraphic2D vg)
        {
            if (_operationInProgress && _editInProgress)
            {
                Point2D startPoint = DimensionShell.GetStartLinePoint(ChainDimension, this.View.IsInvertedCoordSystem, false);
                Point2D endPoint = DimensionShell.GetEndLinePoint(ChainDimension, this.View.IsInvertedCoordSystem, false);

                Vector2D v = new Vector2D(startPoint, endPoint);
                v.Normalize();

                // The guide line is stretched 100000 units past both ends so it appears endless at
                // any normal zoom.
                double coefficient = 100000;
                vg.DrawLine(Pens.Magenta, startPoint - v * coefficient, endPoint + v * coefficient);

                Point2D currentPoint = ToolEventArgs.CursorPosition;
                Point2D projection = new StreightLine2D(startPoint, endPoint).Project(currentPoint);

                using (Pen pen = new Pen(ColorSchema.TransformObjectDimensionExtensionLineColor))
                {
                    // This connector shows where a click would put its knot on the guide line.
                    vg.DrawLine(pen, currentPoint, projection);
                }
            }

            base.Draw(vg);
        }

        /// <summary>
        /// Gets tool menu items
        /// </summary>
        /// <returns></returns>
        protected override ToolStripItem[] GetMenuItems()
        {
            // The menu items are built once and reused, so their handlers are attached only once.
            return _toolMenuItems ?? (_toolMenuItems = CreateToolMenuItems());
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Creates the tool menu item
        /// </summary>
        /// <returns>The created tool menu items</returns>
        private ToolStripItem[] CreateToolMenuItems()
        {
            List<ToolStripItem> items = new List<ToolStripItem>();

            this._contextMenu_completeItem = new AdvancedToolStripMenuItem(FrameworkStrings.COMPLETE, null, m_contextMenu_completeHandler);
            this._contextMenu_completeItem.Name = "m_menuItemCreate";
            this._contextMenu_completeItem.AccessibleDescription = "DrawChainDimensionTool";
            items.Add(this._contextMenu_completeItem);
            this._contextMenu_completeItem.OwnerChanged += new System.EventHandler(this.OnContextMenu_OwnerChanged);

            this._contextMenu_deleteLastPointItem = new AdvancedToolStripMenuItem(FrameworkStrings.DELETE_LAST_POINT, null, m_contextMenu_deleteLastPointHandler);
            this._contextMenu_deleteLastPointItem.Name = "m_menuItemDeleteLastKnot";
            this._contextMenu_deleteLastPointItem.AccessibleDescription = "DrawChainDimensionTool";
            items.Add(this._contextMenu_deleteLastPointItem);

            items.Add(CreateContextMenu_zoomItem());

            return items.ToArray();
        }

        /// <summary>
        /// Called when context menu owner has changed
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        protected virtual void OnContextMenu_OwnerChanged(object sender, System.EventArgs e)
        {
            if (this._contextMenu_completeItem.Owner != null)
            {
                ToolStripDropDown dropDown = this._contextMenu_completeItem.Owner as ToolStripDropDown;

                if (dropDown != null)
                {
                    // Opening is subscribed each time the owner changes, so an owner that is
                    // reused gets one more handler every time.
                    dropDown.Opening += new System.ComponentModel.CancelEventHandler(OnContextMenu_OwnerOpening);
                }
            }
        }

        /// <summary>
        /// Called when context menu owner is being opened
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        protected virtual void OnContextMenu_OwnerOpening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Enabling by count guards the handler below, which reads the last knot without
            // checking that the list is empty.
            this._contextMenu_deleteLastPointItem.Enabled = _knots.Count > 0;
            // Complete is allowed only after the base line is fixed and knot editing has begun.
            this._contextMenu_completeItem.Enabled = _operationInProgress && _editInProgress;
        }

        /// <summary>
        /// Called when context menu complete item clicked
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void m_contextMenu_completeHandler(object sender, System.EventArgs e)
        {
            OnAccept();
            Get.UIManager.SetDefaultToolType();
        }

        /// <summary>
        /// Called when delete context menu item clicked
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void m_contextMenu_deleteLastPointHandler(object sender, System.EventArgs e)
        {
            // This assumes there is at least one knot, which the menu's enabled state ensures.
            DimensionKnot knot = _knots[_knots.Count - 1];
            ChainDimension.DeleteKnot(knot);
            _knots.Remove(knot);
        }
        #endregion
    }
}
