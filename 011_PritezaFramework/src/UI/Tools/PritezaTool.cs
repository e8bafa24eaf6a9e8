using Priteza.Framework.UI.Graphics;
using Priteza.Framework.UI.Tools.Snaping;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;

#pragma warning disable IDE0060

namespace Priteza.Framework.UI.Tools
{
    public abstract class PritezaTool : Tool
    {
        /// <summary>
        /// Initializes instance by View.
        /// </summary>
        /// <param name="manager">PritezaView of the tool.</param>
        /// <param name="enableDefaultSnapping">Specifies whether the manager should contain the snapping object.</param>
        protected PritezaTool(ToolManager manager, bool enableDefaultSnapping) : base(manager)
        {
            // Snapping is created only when the view is a PritezaView; with no view the tool has
            // no snapping.
            if (enableDefaultSnapping)
            {
                if (View != null)
                    Snapping = new PritezaSnapping(View);
            }
        }

        /// <summary>
        /// Initializes instance by View.
        /// </summary>
        /// <param name="manager">PritezaView of the tool.</param>
        protected PritezaTool(PritezaToolManager manager) : this(manager, true)
        {
        }

        //------------------ Properties

        public PritezaView View
        {
            get
            {
                return (PritezaView)base.View;
            }
        }

        public override string InternalDescription
        {
            get
            {
                return "Abstract PritezaTool";
            }
        }

        /// <summary>
        /// Gets or sets the object, making action with.
        /// </summary>
        public new PritezaSnapping Snapping
        {
            get
            {
                if (base.Snapping == null)
                    return null;

                return (PritezaSnapping)base.Snapping;
            }

            set
            {
                // The previous snapping object is disposed before being replaced.
                if (base.Snapping != null)
                    Snapping.Dispose();

                base.Snapping = value;
            }
        }

        /// <summary>
        /// Gets the value indicating whether element, being edited, should behave as underlay element
        /// instead of creation element (being drawn, coloured and selected during the mouse moving).
        /// </summary>
        protected internal static bool PretendUnderlayObject => false;

        //------------------ Methods

        /// <summary>
        /// Gets the shape which is currently being drawn by the tool.
        /// </summary>
        /// <returns>Shape being drawn or null.</returns>
        public virtual Shape GetActiveDrawingShape()
        {
            return null;
        }

        /// <summary>
        /// This event draws graphic representation of tool state. You should implement this event, if tool want to draw itself.
        /// </summary>
        /// <param name="g">Graphics.</param>
        public override void Draw(Graphic2D g)
        {
            base.Draw(g);
            DrawSnapping(g);
        }

        protected void DrawSnapping(Graphic2D graphic)
        {
            if (DrawSnapEntities)
            {
                var snapEntity = Manager.SnapEntity;
                if (snapEntity != null)
                    snapEntity.Draw(graphic, View.GetScale());
            }
        }

        /// <summary>
        /// Gets the bounding rectangle of tool visualisation.
        /// </summary>
        /// <returns>Bounding rectangle of tool visualisation.</returns>
        public override Rectangle2D GetDrawingBounds()
        {
            var snapEntity = Manager.SnapEntity;

            if (snapEntity != null)
            {
                var snapRect = snapEntity.GetBounds();
                // Enlarged by 10 screen units converted to model units; at scale 2 that is 5
                // units, so the snap marker's halo is included in the redraw.
                if (!snapRect.IsEmpty())
                    snapRect.Enlarge(10 / View.GetScale());

                return snapRect;
            }
            else
                return Rectangle2D.Empty;
        }

        /// <summary>
        /// Destoys this instance.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            if (Snapping != null)
                Snapping.Dispose();
        }

        /// <summary>
        /// Snaps to the grid only when grid snapping is supported and the grid is shown; if the
        /// grid gives no point, the input point is returned unchanged.
        /// </summary>
        protected Point2D DoAutoGrid(Point2D p, out SnapEntity entity)
        {
            if (Get.UIManager.IsSnapModeSupported(ToolSnapModes.ToGrid) && View.EnableDrawGrid)
            {
                var drawGrid = new Grid(View.GridDensity, View.GetGridOrigin(p));
                var coordinates = drawGrid.Transform(p, View.SnapDistance, out entity);

                if (!coordinates.IsNaN())
                    return coordinates;

                return p;
            }

            entity = null;
            return p;
        }

        /// <summary>
        /// Returns NaN when p2 is not within snap distance of any golden-ratio line; otherwise the
        /// nearest intersection of the first close line with snapping objects, or p2's projection
        /// on that line.
        /// </summary>
        protected Point2D DoGoldenRatio(Point2D p1, Point2D p2, Vector2D dir1, Vector2D dir2, out SnapEntity entity)
        {
            var ratioLines = GoldenRatioHelper.GetGoldenRatioLines(p1, p2, dir1, dir2);

            Line2D line = null;
            Point2D linePoint = Point2D.NaN;

            // The first line within snap distance wins, not the nearest one.
            foreach (Line2D ratioLine in ratioLines)
            {
                Point2D projection = ratioLine.GetProjection(p2);

                if (!projection.IsNaN())
                {
                    if (projection.Distance(p2) < ToolSnapDistance)
                    {
                        line = ratioLine;
                        linePoint = projection;
                        break;
                    }
                }
            }

            entity = null;

            if (line == null)
                return Point2D.NaN;

            var intersections = new Point2DCollection();

            foreach (var snappingObject in Snapping.SnappingObjects)
            {
                intersections.AddRange(snappingObject.GetIntersectionPoints(p2, line, ToolSnapDistance));
            }

            Point2D result = ShapeTools.SearchNearestPoint(intersections, p2);

            if (result.IsNaN())
                result = !linePoint.IsNaN() ? linePoint : Point2D.NaN;

            return result;
        }

        /// <summary>
        /// Projects p2 onto the horizontal or vertical line through p1, whichever is closer to the
        /// p1-p2 direction; e.g. p1 (0,0), p2 (5,2) gives (5,0). Equal offsets choose vertical.
        /// </summary>
        protected Point2D ConstructOrthogonale(Point2D p1, Point2D p2)
        {
            Vector2D r = p2 - p1;

            StreightLine2D orthogonalLine = (System.Math.Abs(r.X) > System.Math.Abs(r.Y))
                ? new Segment2D(p1, Vector2D.OrtX)
                : (StreightLine2D)new Segment2D(p1, Vector2D.OrtY);

            return orthogonalLine.Project(p2);
        }
    }
}
