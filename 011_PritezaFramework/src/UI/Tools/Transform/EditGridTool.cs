using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Priteza.Datamodel.Additional;
using Priteza.Datamodel.DraftElements.Lines;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Framework.UI.Tools.Snaping;
using Priteza.Framework.UI.Graphics;

using DrawingPen = System.Drawing.Pen;
using DrawingBrush = System.Drawing.Brush;
using Grid = Priteza.Datamodel.Additional.Grid;

namespace Priteza.Framework.UI.Tools.Transform
{
    /// <summary>
    /// Defines a tool that is used for editting the drawing grid.
    /// </summary>
    public class EditGridTool : TransformObjectTool
    {
        #region Fields
        private readonly List<SnapHotPoint> m_snapHotPoints = new List<SnapHotPoint>()
            {
                new SnapHotPoint(0.5f, 0.5f)
            };
        private readonly List<SnapLine> m_snapLines = new List<SnapLine>();
        private ToolStripItem[] m_menuItems;
        private ToolStripMenuItem m_acceptItem;
        private bool m_justStarted = true;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="EditGridTool"/> class with the given <see cref="PritezaToolManager"/>.
        /// </summary>
        public EditGridTool(PritezaToolManager manager)
            : base(manager)
        { }
        #endregion

        #region Methods
        /// <summary>
        /// Makes the main operation when activating the tool.
        /// </summary>
        protected override void OnActivate()
        {
            // The grid is copied from the view, so the view's own origin is changed only when the
            // edit is accepted.
            TransformedGrid = new Grid(View.GridOrigin, View.GridDensity);

            // The normal grid is hidden while editing so it does not show the old origin.
            // OnDeactivate turns it back on.
            View.EnableDrawGrid = false;

            // The marker has a fixed screen size of 10 pixels in radius. At scale 2 this is 5
            // drawing units, so the ellipse is 10×10 and its origin at (-5,-5) puts the centre on
            // Location.
            double unit = 10.0 / View.GetScale();
            Transformed2DObject transfShape = new Transformed2DObject(new Area(new Ellipse2D(0.0, 0.0, 2.0 * unit, 2.0 * unit)));
            transfShape.SetOrigin(new Point2D(-unit, -unit));

            // Snapping has to be active before the start position is transformed, so the marker
            // can be placed on a snap point right away.
            ActivateSnapping();

            SnapEntity snapEntity;
            transfShape.Location = Transform(OriginalCursorPosition, out snapEntity);

            EditableShape = LightConstruction.From(transfShape);

            base.OnActivate();

            // Set again after base.OnActivate, so the StartOperation call below only begins the
            // operation and does not accept it.
            m_justStarted = true;

            StartOperation();
        }
        /// <summary>
        /// Makes the main operation when updating the tool. Overriden because the dimension of the transforming shape should always be
        /// the same relative to the screen.
        /// </summary>
        protected override void OnUpdate()
        {
            // Recomputed on every update, so the marker keeps the same screen size when the zoom
            // changes.
            double unit = 10.0 / View.GetScale();

            EditableShape.Width = 2.0 * unit;
            EditableShape.Thickness = 2.0 * unit;
            EditableShape.SetOrigin(new Point2D(-unit, -unit));

            base.OnUpdate();
        }
        /// <summary>
        /// Makes the main operation when deactivating the tool.
        /// </summary>
        protected override void OnDeactivate()
        {
            base.OnDeactivate();

            View.EnableDrawGrid = true;
            m_justStarted = true;
        }
        /// <summary>
        /// Gets the <see cref="ToolModes"/> of the tool.
        /// </summary>
        public override ToolModes Mode
        {
            get
            {
                // Self-start mode makes the tool begin its operation on activation without a
                // click. OnActivate calls StartOperation for this.
                return ToolModes.SelfStartComplicatedEdit;
            }
        }
        /// <summary>
        /// Gets or sets the transformed <see cref="Grid"/> during this tool operation.
        /// </summary>
        protected Grid TransformedGrid
        {
            get
            {
                return (Grid)OriginalObject;
            }
            set
            {
                OriginalObject = value;
            }
        }
        /// <summary>
        /// Gets whether this tool can be activated.
        /// </summary>
        public override bool CanActivate
        {
            get
            {
                // The tool can be activated only when the grid is shown and grid editing is
                // allowed.
                return View.EnableDrawGrid && View.EnableEditGrid;
            }
        }
        /// <summary>
        /// Gets whether this tool should draw the distances to any snapping <see cref="Priteza.Geom2D.Point2D"/>s.
        /// </summary>
        protected override bool EnableDrawDistances
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Gets whether this tool can be resized.
        /// </summary>
        public override bool EnableResize
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Gets whether this tool can be rotated.
        /// </summary>
        public override bool EnableRotate
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Gets the <see cref="SnapHotPoint"/> list of snap hot points.
        /// </summary>
        protected override List<SnapHotPoint> SnapHotPointsPositions
        {
            get
            {
                return m_snapHotPoints;
            }
        }
        /// <summary>
        /// Gets the <see cref="SnapLine"/> list of snap lines.
        /// </summary>
        protected override List<SnapLine> SnapLinesPositions
        {
            get
            {
                return m_snapLines;
            }
        }
        /// <summary>
        /// Makes the main operation when accepting the modifications. Overriden in order to set the
        /// grid origin.
        /// </summary>
        protected override void OnAccept()
        {
            base.OnAccept();

            // The new origin is written to the document for the current work mode and view mode,
            // so it is kept beyond this view.
            View.SetGridOrigin(EditableShape.Location);
            Get.Document.SetGridProperties((int)View.RepresentedWorkModeCategory, (int)View.RepresentedViewMode, View.GridOrigin, View.GridDensity);

            View.Refresh(ModuleCommunications.ViewRefreshTypes.Repaint);
        }
        /// <summary>
        /// Makes the main operation when starting the tool. The first start only begins the operation,
        /// any later start accepts the modifications.
        /// </summary>
        protected override void OnStartOperation()
        {
            // The first start after activation only begins the drag. Any later start, such as the
            // next click, accepts the current position.
            if (m_justStarted)
            {
                base.OnStartOperation();
                m_justStarted = false;
            }
            else
            {
                // Goes through the menu handler so that a click gives the same result as Apply,
                // including the switch back to the default tool.
                m_acceptItem_Click(this, null);
            }
        }
        /// <summary>
        /// Draws the tool.
        /// </summary>
        /// <param name="g"></param>
        public override void Draw(Graphic2D g)
        {
            // draw x and y lines
            using (DrawingPen pen = new DrawingPen(g.GridAxisColor))
            {
                // Axis lines are drawn through the candidate origin across the whole visible area,
                // because the normal grid is hidden during the edit.
                g.DrawLine(pen,
                    new Point2D(g.ClipRectangle.MinX, EditableShape.LocationY),
                    new Point2D(g.ClipRectangle.MaxX, EditableShape.LocationY));
                g.DrawLine(pen,
                    new Point2D(EditableShape.LocationX, g.ClipRectangle.MinY),
                    new Point2D(EditableShape.LocationX, g.ClipRectangle.MaxY));
            }

            base.Draw(g);
        }
        /// <summary>
        /// Draws the modified object. In this method it is actually draws the origin.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="pen"></param>
        /// <param name="brush"></param>
        protected override void DrawModifiedObject(Graphic2D g, DrawingPen pen, DrawingBrush brush)
        {
            g.DrawShapeSmooth(ModifiedObjectShape, pen, brush);

            Rectangle2D bounds = ModifiedObjectShape.GetBounds();

            // The crosshair marks the exact centre of the marker, which is the point that becomes
            // the origin.
            g.DrawLine(System.Drawing.Pens.Black,
                new Point2D(bounds.MinX, bounds.CenterY),
                new Point2D(bounds.MaxX, bounds.CenterY));
            g.DrawLine(System.Drawing.Pens.Black,
                new Point2D(bounds.CenterX, bounds.MinY),
                new Point2D(bounds.CenterX, bounds.MaxY));
        }
        /// <summary>
        /// Gets the <see cref="ToolStripItem"/>s in the context menu.
        /// </summary>
        /// <returns>The <see cref="ToolStripItem"/>s in the context menu.</returns>
        protected override ToolStripItem[] GetMenuItems()
        {
            // The items are built only once and cached, so the same item instances are used every
            // time the menu opens.
            return m_menuItems ?? (m_menuItems = GetMenuItemsCore());
        }
        private ToolStripItem[] GetMenuItemsCore()
        {
            return new ToolStripItem[]
                {
                    // Accept
                    m_acceptItem = new AdvancedToolStripMenuItem(FrameworkStrings.APPLY, null, m_acceptItem_Click) { Name = "m_menuItemApply", AccessibleDescription = "EditGridTool" }
                    // Cancel
                    , CancelMenuItem
                };
        }
        /// <summary>
        /// Event handler method for the apply item in the context menu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void m_acceptItem_Click(object sender, System.EventArgs e)
        {
            OnAccept();

            // Accepting also ends the tool by switching back to the default tool.
            Get.UIManager.SetDefaultToolType();
        }
        #endregion
    }
}
