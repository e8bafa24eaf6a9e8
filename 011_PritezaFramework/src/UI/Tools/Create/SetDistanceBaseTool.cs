using System;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Graphics;
using Priteza.Geom2D;
using Priteza.Framework.Skin;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.UI.Tools.Create
{
    /// <summary>
    /// Provides a base for tools that modify object coordinates and use the cursor position to set it's location
    /// </summary>
    public abstract class SetDistanceBaseTool : SetDistanceTool
    {
        #region Fields
        /// <summary>
        /// Points to choose from
        /// </summary>
        private Point2DCollection m_controlPoints = new Point2DCollection();
        /// <summary>
        /// Control point closest to cursor
        /// </summary>
        private Point2D m_nearestControlPoint = Point2D.NaN;
        /// <summary>
        /// User position
        /// </summary>
        private Point2D m_userPosition = Point2D.NaN;
        #endregion

        #region .ctor
        /// <summary>
        /// Initializes a new instance of the SetDistanceBaseTool class with specified tool manager.
        /// </summary>
        /// <param name="manager">Tool manager that must manage new class instance</param>
        public SetDistanceBaseTool(PritezaToolManager manager)
            : base(manager)
        {
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets whether user location is set
        /// </summary>
        protected bool UserLocationIsSet
        {
            get;
            set;
        }
        #endregion

        #region Protected Properties
        /// <summary>
        /// Gets whether operation is in progress
        /// </summary>
        protected override bool IsDrawing
        {
            get
            {
                // Reports drawing only while no control point is under the cursor, so hovering a
                // snap target is not treated as an active drag.
                return base.FutureDimension != null && m_nearestControlPoint.IsNaN();
            }
        }

        /// <summary>
        /// Gets the minimum area of interest
        /// </summary>
        protected double InterestAreaMinimum
        {
            get
            {
                // Ten screen pixels expressed in model units, so the pick radius stays constant on
                // screen at any zoom; at scale 2 it is 5 model units.
                return 10.0 / View.GetScale();
            }
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Called when tool is activated
        /// </summary>
        protected override void OnActivate()
        {
            base.OnActivate();

            UserLocationIsSet = false;
            m_nearestControlPoint = Point2D.NaN;
            m_userPosition = Point2D.NaN;

            // Subclasses build their main object before the control points are collected, so the
            // points can be taken from that object.
            InitializeMainObject();

            m_controlPoints = GetControlPoints();

            // With no control points no dimension is created, and FutureDimension keeps whatever
            // value it had before.
            if (m_controlPoints != null && m_controlPoints.Count > 0)
                base.FutureDimension = new SimpleDimension(new Priteza.Datamodel.DraftElements.AssociatedMode(), m_controlPoints[0], m_controlPoints[0], 0);

            UpdateDimensionProperties();
        }

        /// <summary>
        /// Sets the default tool
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        protected void OnSetDefaultTool(object sender, object e)
        {
            Get.UIManager.SetDefaultToolType();
        }

        /// <summary>
        /// Creates the main object
        /// </summary>
        protected virtual void InitializeMainObject()
        {
        }

        /// <summary>
        /// Gets the control points
        /// </summary>
        /// <returns>The control points</returns>
        protected virtual Point2DCollection GetControlPoints()
        {
            return new Point2DCollection();
        }

        /// <summary>
        /// Called when operation is started
        /// </summary>
        protected override void OnStartOperation()
        {
            base.OnStartOperation();

            UserLocationIsSet = false;

            // The first press fixes the user position; later presses keep it and only move the end
            // point.
            if (m_userPosition.IsNaN())
            {
                if (!m_nearestControlPoint.IsNaN())
                {
                    // Snapping onto a control point sets both ends on it, giving a zero-length
                    // dimension that OnEndOperation then skips.
                    m_userPosition = m_nearestControlPoint;
                    UserLocationIsSet = true;
                    base.FutureDimension.StartPoint = m_userPosition;
                    base.FutureDimension.EndPoint = m_userPosition;
                }
                else
                {
                    // Without a nearby control point the first one is used, or the pressed point
                    // when there are none.
                    m_userPosition = m_controlPoints.Count > 0 ? m_controlPoints[0] : base.FutureDimension.StartPoint;
                    base.FutureDimension.StartPoint = m_userPosition;
                }
            }

            if (!UserLocationIsSet)
            {
                base.FutureDimension.StartPoint = m_userPosition;
                base.FutureDimension.EndPoint = CalculateDimensionEndPoint();
            }
            else
                base.FutureDimension.StartPoint = m_userPosition;
        }

        /// <summary>
        /// Called when mouse is moved
        /// </summary>
        protected override bool OnMouseMove()
        {
            base.OnMouseMove();

            m_nearestControlPoint = Point2D.NaN;

            // Control points are searched only until the user position is fixed; after that
            // nothing is highlighted.
            if (m_userPosition.IsNaN())
            {
                int pointIndex = m_controlPoints.GetNearestPointTo(ToolEventArgs.CursorPosition, InterestAreaMinimum);

                if (pointIndex >= 0)
                {
                    m_nearestControlPoint = m_controlPoints[pointIndex];
                }
            }

            if (FutureDimension != null)
                ((SimpleDimension)FutureDimension).Text = " ";

            // Returns true only while no distance box exists, since MainValue is NaN exactly when
            // the control is missing.
            return double.IsNaN(MainValue);
        }

        /// <summary>
        /// Called when operation is ended
        /// </summary>
        protected override void OnEndOperation()
        {
            base.OnEndOperation();

            // Nothing was picked, so no distance box is opened.
            if (m_userPosition.IsNaN())
                return;

            // A click straight onto a control point gives no distance to edit.
            if (UserLocationIsSet && FutureDimension.StartPoint == FutureDimension.EndPoint)
                return;

            CreateSetDistanceControl();
        }


        /// <summary>
        /// Called when tool must be deactivated
        /// </summary>
        protected override void OnDeactivate()
        {
            base.OnDeactivate();
            m_controlPoints.Clear();
            m_nearestControlPoint = Point2D.NaN;
            m_userPosition = Point2D.NaN;
        }

        /// <summary>
        /// Called when the distance is set
        /// </summary>
        protected override void OnSetDistance()
        {
            if (FutureDimension == null)
                return;

            double value = MainValue;
            // NaN means no distance box exists, so no shift is applied.
            if (double.IsNaN(value))
                return;

            ShiftObject(value);
        }

        /// <summary>
        /// Shifts the object
        /// </summary>
        /// <param name="distance">The shift distance</param>
        protected virtual void ShiftObject(double distance)
        {
        }

        /// <summary>
        /// Draws the tool
        /// </summary>
        /// <param name="vg">Graphic system to draw with</param>
        protected override void Draw(PritezaGraphic2D vg)
        {
            // This is the pick radius in model units, reused as the marker size so markers look
            // the same at every zoom.
            Double scale = InterestAreaMinimum;

            using (Brush brush = new SolidBrush(ColorSchema.SelectedObjectColor))
            {
                if (!m_nearestControlPoint.IsNaN())
                {
                    DrawEllipse(vg, brush, m_nearestControlPoint, 1.5 * scale);
                    // While a control point is highlighted only that marker is drawn, and
                    // base.Draw is skipped for this frame.
                    return;
                }

                if (m_userPosition.IsNaN())
                {
                    foreach (Point2D p in m_controlPoints)
                    {
                        DrawEllipse(vg, brush, p, scale);
                    }
                }

                DrawDirectionLineOrts(vg, false);

                // FutureDimension is missing before the first press when there are no control
                // points, and after a view update, so then no start marker is drawn.
                if (FutureDimension != null)
                    DrawEllipse(vg, brush, FutureDimension.StartPoint, 1.5 * scale);
            }

            base.Draw(vg);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Draws the ellipse
        /// </summary>
        /// <param name="vg">The graphic</param>
        /// <param name="brush">The brush</param>
        /// <param name="point">The point</param>
        /// <param name="scale">The draw scale</param>
        private void DrawEllipse(PritezaGraphic2D vg, Brush brush, Point2D point, Double scale)
        {
            // Ellipse2D takes a corner and a size, so half the diameter is subtracted to centre
            // the marker on the point.
            vg.DrawShapeSmooth(new Ellipse2D(point.X - scale / 2.0, point.Y - scale / 2.0, scale, scale), null, brush);
        }
        #endregion
    }
}
