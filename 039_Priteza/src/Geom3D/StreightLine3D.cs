using System;
using System.Linq;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Geom3D
{
    /// <summary>
    /// Straight line class in 3D space
    /// </summary>
    public class StreightLine3D
    {
        /// <summary>
        /// Start point.
        /// </summary>
        public Point3D P1 { get; private set; }
        /// <summary>
        /// End point.
        /// </summary>
        public Point3D P2 { get; private set; }

        /// <summary>
        /// The direction is stored separately and is not recomputed when P1 or P2 change, so it can
        /// disagree with P2 - P1.
        /// </summary>
        Vector3D m_v;

        /// <summary>
        /// Direction vector. When the line is created from two points it is calculated as P2-P1
        /// </summary>
        public Vector3D Vector
        {
            get { return m_v; }
            set { m_v = value; }
        }

        public StreightLine3D() { }
        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="l"></param>
        public StreightLine3D(StreightLine3D l)
        {
            this.P1 = l.P1;
            this.P2 = l.P2;
            this.m_v = l.Vector;
        }

        /// <summary>
        /// Constructor using 2 points.
        /// </summary>
        public StreightLine3D(Point3D p1, Point3D p2)
        {
            this.P1 = p1;
            this.P2 = p2;
            this.m_v = p2 - p1; // Note: direction is p1 -> p2
        }

        /// <summary>
        /// Constructor using 1 point and a vector.
        /// </summary>
        public StreightLine3D(Point3D p, Vector3D v)
        {
            this.P1 = p;
            this.P2 = p + v;
            this.m_v = v;
        }

        /// <summary>
        /// Constructor using 1 vector. Basepoint is the origin of the coordinate system.
        /// </summary>
        public StreightLine3D(Vector3D v)
            : this(Point3D.Zero, v)
        { }

        /// <summary>
        /// Calculates the intersection between a plane and a line.
        /// If they are parallel then a Point3D.NaN is returned.
        /// </summary>
        public static Point3D Intersect(Point3D planeBasePt, Vector3D planeNormal, Point3D linePt, Vector3D lineVector)
        {
            //calculate the dot product between line and normal
            double dotNV = lineVector * planeNormal;
            //check to see if line is parallel to plane.
            if (Math.Abs(dotNV) < 1e-10)
                return Point3D.NaN; // line is parallel, no intersection.
            //distance coefficient calculation.
            double d = (planeBasePt - linePt) * planeNormal / dotNV;
            //intersection calculation
            return linePt + lineVector * d;
        }

        /// <summary>
        /// Calculates the intersection between a plane and this line
        /// </summary>
        /// <param name="plane">The plane to calculate the intersection.</param>
        public Point3D Intersect(Plane plane)
        {
            // Uses P1 and the direction only, so the result may lie outside the segment from P1 to
            // P2.
            return Intersect(plane.BasePoint, plane.Normal, P1, Vector);
        }

        /// <summary>
        /// Calculates the intersection point between the given plane and the line.
        /// </summary>
        /// <param name="plane">The plane</param>
        /// <param name="line">The line.</param>
        /// <param name="intersection">Where the result is set. Has a value of <code>Point3D.NaN</code> when the line and the plane are in parallel.</param>
        /// <returns>True if the line and the plane intersect, otherwise false</returns>
        public static bool Intersect(Plane plane, StreightLine3D line, out Point3D intersection)
        {
            intersection = line.Intersect(plane);
            // NaN is the only signal for a parallel line, so this result and the out value always
            // agree.
            return !intersection.IsNaN();
        }

        public StreightLine2D ProjectTo(Plane plane)
        {
            Point2D pp1 = plane.Project(P1);
            Point2D pp2 = plane.Project(P2);

            // A line perpendicular to the plane projects both points onto one spot; null is
            // returned instead of a degenerate 2D line.
            if(pp1 != pp2)
                return new StreightLine2D(pp1, pp2);
            return null;
        }

        /// <summary>
        /// Calculates the distance square between the line and the point in 3D space.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <returns>The squared distance between the line and the point.</returns>
        public double DistanceSq(Point3D point)
        {
            // A plane through the point and both line ends keeps all three in one 2D system, so
            // the 2D distance equals the 3D distance.
            Plane tmpPlane = new Plane(point, P1, P2);

            Line2D l = new Line2D(tmpPlane.Project(P1), tmpPlane.Project(P2));

            return l.PtLineDistSq(tmpPlane.Project(point));
        }

        public double Distance(Point3D point)
        {
            return Math.Sqrt(DistanceSq(point));
        }

        public void Enlarge(double enlargeDistance)
        {
            // Each end moves by Vector times the distance, so the true extension is
            // enlargeDistance only when Vector has unit length; for P1 (0,0,0), P2 (2,0,0) and
            // distance 1 the ends become (-2,0,0) and (4,0,0). Vector itself is left unchanged.
            P1 = P1 - Vector * enlargeDistance;
            P2 = P2 + Vector * enlargeDistance;
        }
    }
}
