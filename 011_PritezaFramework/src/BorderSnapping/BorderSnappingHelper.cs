/*
 * Supplies geometry for previewing and placing straight borders: a flat strip shape beside a
 * border line, an outward normal chosen from the cursor position, and marker sizes that grow with
 * distance from the main document's camera. It also finds the 3D line where a border on one
 * surface meets a second surface. It does this by building a plane that contains the border and
 * stands upright on the major surface, then intersecting that plane with the minor surface's
 * plane. The class keeps no state besides its single lazily created instance, so callers reach
 * every method through Instance.
 */
using System;
using System.Linq;

using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Tiling;
using Get = Priteza.Framework.Get;
using Priteza.Framework.UI.Tools;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom2D;
using Priteza.Datamodel.Regions;
using Priteza.Geom2D.Shapes.Tools;

namespace Priteza.Framework.BorderSnapping
{
    public class BorderSnappingHelper
    {
        const float DIRECTION_LINE_LENGTH = 1500 * 5f;
        static BorderSnappingHelper instance = null;

        const int STEP_MIN = 400;
        const int STEP_MAX = 1000;

        const int RECT_MIN = 100;
        const int RECT_MAX = 200;

        const int ARROW_LENGTH_MIN = 30;
        const int ARROW_LENGTH_MAX = 100;
        private BorderSnappingHelper()
        {

        }

        /// <summary>
        /// Creates the one shared helper on first access and returns that same object on every
        /// later call.
        /// </summary>
        public static BorderSnappingHelper Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new BorderSnappingHelper();
                }

                return instance;
            }
        }

        /// <summary>
        /// Builds a closed quadrilateral P1, P1+n*t, P2+n*t, P2, so the strip lies on the normal's
        /// side of the line. For example, a line from (0,0) to (100,0) with normal (0,1) and
        /// thickness 20 gives the rectangle (0,0),(0,20),(100,20),(100,0).
        /// </summary>
        public Shape ConstructBorderPreviewShape(Line2D line, Vector2D normal, double thickness)
        {
            GeneralPath path = new GeneralPath();
            path.MoveTo(line.GetP1());
            path.LineTo(line.GetP1() + (normal * thickness));
            path.LineTo(line.GetP2() + (normal * thickness));
            path.LineTo(line.GetP2());
            path.ClosePath();

            return path;
        }

        /// <summary>
        /// The normal points from the projection on the line toward the cursor. When the cursor is
        /// within about 0.0316 of its projection (squared distance under 0.001), that direction is
        /// meaningless, so the line's own normal is used instead.
        /// </summary>
        public Vector2D GetBorderNormal(Line2D line, Point2D cursorPosition, Point2D projection)
        {
            Vector2D normal = cursorPosition - projection;
            normal.Normalize();

            // just for case
            if (normal.IsZero() || cursorPosition.DistanceSqr(projection) < 0.001)
            {
                normal = line.GetNormal(true);
            }

            return normal;
        }

        /// <summary>
        /// The step grows linearly with the distance between the point and the camera and is
        /// clamped to 400..1000. At distance 5000 the raw value is about 533, which is kept; at
        /// distance 2000 it is about 213 and is raised to 400.
        /// </summary>
        public double GetScaledDirectionLinesStep(Point3D point)
        {
            Point3D camera = Get.DocumentManager.MainDocument.Camera.Location;
            double vectorLength = point.Distance(camera);

            // calculate the step
            double step = 0.1066666692495346 * vectorLength;
            if (step < STEP_MIN)
                step = STEP_MIN;
            if (step > STEP_MAX)
                step = STEP_MAX;

            return step;
        }

        /// <summary>
        /// Same scheme with a smaller factor and a 100..200 range: at distance 7500 the raw value
        /// is about 150, while anything under 5000 is raised to 100.
        /// </summary>
        public double GetScaledDirectionLineLength(Point3D point)
        {
            Point3D camera = Get.DocumentManager.MainDocument.Camera.Location;
            double vectorLength = point.Distance(camera);

            // calculate the length of direction line
            double length = 0.019999999552965164 * vectorLength;
            if (length < RECT_MIN)
                length = RECT_MIN;
            if (length > RECT_MAX)
                length = RECT_MAX;

            return length;
        }

        /// <summary>
        /// The clamped value in 30..100 is truncated to int. At distance 5000 the raw value is
        /// about 53.3, so the result is 53.
        /// </summary>
        public int GetScaledArrowLength(Point3D point)
        {
            Point3D camera = Get.DocumentManager.MainDocument.Camera.Location;
            double vectorLength = point.Distance(camera);

            // calculate the arrow length
            double arrowLength = 0.01066666655242443 * vectorLength;
            if (arrowLength < ARROW_LENGTH_MIN)
                arrowLength = ARROW_LENGTH_MIN;
            if (arrowLength > ARROW_LENGTH_MAX)
                arrowLength = ARROW_LENGTH_MAX;

            return (int)arrowLength;
        }

        public StreightLine3D GetIntersectLine(StraightBorderPlace borderPlace, Surface majorSurface, Surface minorSurface)
        {
            Point2D majorSurfaceCenterPoint = borderPlace.Line.GetCenterPoint();
            Vector3D majorSurfaceNormal = majorSurface.GetNormalAt(majorSurfaceCenterPoint);
            // For roof bevels, and for roof corner murals attached to a wall face, the normal of
            // the related room or wall plane replaces the surface normal at the border's midpoint.
            if (majorSurface.Type == SurfaceType.RoofBevel)
            {
                RoofBevel bevel = (RoofBevel)majorSurface.Construction;
                majorSurfaceNormal = bevel.RoomFace.LightPlane.Normal;
            }
            else if (majorSurface.Construction is Priteza.Datamodel.Architect.Murals.RoofCornerMural)
            {
                CornerConnector connector = (majorSurface.Construction as RoomElement).Connector as CornerConnector;
                if (connector?.Face is WallFace)
                {
                    majorSurfaceNormal = (connector.Face as WallFace).LightPlane.Normal;
                }
            }

            Point3D tp1 = majorSurface.TransformTo3D(borderPlace.Line.GetP1());
            Point3D tp2 = majorSurface.TransformTo3D(borderPlace.Line.GetP2());
            // The third point is offset from the mapped midpoint along the normal. This keeps the
            // three points off one line, so plane1 contains the border and is perpendicular to the
            // major surface.
            Point3D tp3 = majorSurface.TransformTo3D(majorSurfaceCenterPoint) + majorSurfaceNormal;


            Plane plane1 = new Plane(tp1, tp2, tp3);
            LightPlane minorSurfacePlane = null;

            if (minorSurface is PlaneSurface)
            {
                minorSurfacePlane = (LightPlane)((PlaneSurface)minorSurface).GlobalPlane;
                return LightPlane.Intersect(plane1, minorSurfacePlane);
            }
            else if (minorSurface is CurvedSurface)
            {
                // A curved minor surface is replaced by its tangent plane at the projection of its
                // center point, so the result is only an approximation away from that spot.
                Plane plan2 = ((CurvedSurface)minorSurface).GetPlaneAt(((CurvedSurface)minorSurface).Project(((CurvedSurface)minorSurface).CenterPoint));
                return LightPlane.Intersect(plane1, plan2);
            }

            // Minor surfaces that are neither planar nor curved yield no intersection line.
            return null;
        }
    }
}
