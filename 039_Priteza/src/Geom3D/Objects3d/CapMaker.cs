/*
 * Builds flat cap faces. An area, ring set or single ring given in base-plane 2D coordinates is
 * triangulated, and each vertex is carried from the base plane onto the cap plane through
 * StreightLine3D.Intersect, giving an IndexedFaceSet with one shared normal. The Cap overloads
 * funnel into Cap(RingCollection), which hands the triangles to BuildFaceSet. The static helpers
 * do the same base-to-cap mapping without an instance, and the Shape overload applies it to each
 * path control point to redraw a shape in the cap plane's 2D coordinates.
 */
using System.Linq;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom2D.Triangulation;

namespace Priteza.Geom3D.Objects3d
{
    public class CapMaker : BaseTool3D
    {
        /// <summary>
        /// Target plane for cap vertices; set only by the constructor and exposed through CapPlane.
        /// </summary>
        private Plane m_capPlane;

        public CapMaker(Plane basePlane, Plane capPlane)
            : base(basePlane)
        {
            m_capPlane = capPlane;
        }

        /// <summary>
        /// The cap plane comes from the base class's BuildCutPlane, using the base plane and
        /// distance.
        /// </summary>
        public CapMaker(Plane basePlane, double distance)
            : this(basePlane, BuildCutPlane(basePlane, distance))
        {
        }


        public Plane CapPlane
        {
            get { return m_capPlane; }
        }

        public IndexedFaceSet Cap(Area area, bool reversed)
        {
            // The area is flattened into rings with the base class's Flatness before
            // triangulating.
            return Cap(RingTools.ShapeToRings(area, Flatness), reversed);
        }

        public IndexedFaceSet Cap(RingCollection rings, bool reversed)
        {
            // Triangle indexes refer to positions in triangules.Points, which BuildFaceSet copies
            // in the same order, so the indexes stay valid.
            IndexedTriangleCollection triangules = Triangulation.Triangulate(rings);
            return BuildFaceSet(triangules, reversed);
        }

        public IndexedFaceSet Cap(Ring ring, bool reversed)
        {
            // A single ring is wrapped in a collection so it goes through the same triangulation
            // path.
            RingCollection rings = new RingCollection();
            rings.Add(ring);
            return Cap(rings, reversed);
        }

        private IndexedFaceSet BuildFaceSet(IndexedTriangleCollection triangles, bool reversed)
        {
            IndexedFaceSet ifs = new IndexedFaceSet(false);

            // Winding flips when exactly one of the base plane's Reversed flag and the reversed
            // argument is true; if both are true they cancel. Example: triangle (P1, P2, P3) is
            // written as P1, P3, P2 when flipped.
            bool cutReversed = BasePlane.Reversed ^ reversed;
            foreach (IndexedTriangle triangle in triangles)
            {
                ifs.Indexes.Add(triangle.P1);
                if (cutReversed)
                {
                    ifs.Indexes.Add(triangle.P3);
                    ifs.Indexes.Add(triangle.P2);
                }
                else
                {
                    ifs.Indexes.Add(triangle.P2);
                    ifs.Indexes.Add(triangle.P3);
                }
            }

            // Every vertex gets the same normal: the cap plane's normal, negated when reversed is
            // requested.
            Vector3D nrm = (reversed ? -1 : 1) * this.CapPlane.Normal;
            foreach (Point2D pt in triangles.Points)
            {
                // Points are appended in triangulation order, so coordinate i and normal i match
                // index i written above.
                ifs.Coords.Add(new Point3DF(GetRayIntersection(pt)));
                ifs.Normals.Add(new Vector3DF(nrm));
            }
            return ifs;
        }

        private Point3D GetRayIntersection(Point2D pt)
        {
            return GetRayIntersection3D(BasePlane, pt, CapPlane);
        }

        public static Point3D GetRayIntersection3D(Plane basePlane, Point2D pt, Plane cutPlane)
        {
            // Passes the cap plane's base point and normal, together with the point lifted onto
            // the base plane and the base plane's normal; the returned point is used as the cap
            // vertex.
            return StreightLine3D.Intersect(cutPlane.BasePoint, cutPlane.Normal,
                    basePlane.TransformTo3D(pt), basePlane.Normal);
        }

        public static Point2D GetRayIntersection2D(Plane basePlane, Point2D pt, Plane cutPlane)
        {
            Point3D intPt = GetRayIntersection3D(basePlane, pt, cutPlane);
            // Expresses the 3D hit point in the cap plane's own 2D coordinates.
            return cutPlane.Project(intPt);
        }

        public static Point2D GetRayIntersection2D(Plane basePlane, double x, double y, Plane cutPlane)
        {
            return GetRayIntersection2D(basePlane, new Point2D(x, y), cutPlane);
        }

        public static Shape GetRayIntersection(Plane basePlane, Shape shape, Plane cutPlane)
        {
            GeneralPath cutShape = new GeneralPath();
            // Six slots hold up to three control points, the most a cubic segment reports.
            double[] coords = new double[6];
            PathIterator iter = shape.GetPathIterator(null);
            Point2D p1, p2, p3;
            GeneralPath emptyPath = new GeneralPath();
            while (!iter.IsDone())
            {
                switch (iter.CurrentSegment(coords))
                {
                    case PathIteratorSeg.MoveTo:
                        p1 = GetRayIntersection2D(basePlane, coords[0], coords[1], cutPlane);
                        // If any mapped point is NaN, the whole result is an empty path rather
                        // than a partial shape.
                        if (p1.IsNaN())
                            return emptyPath;
                        cutShape.MoveTo(p1);
                        break;
                    case PathIteratorSeg.LineTo:
                        p1 = GetRayIntersection2D(basePlane, coords[0], coords[1], cutPlane);
                        if (p1.IsNaN())
                            return emptyPath;
                        cutShape.LineTo(p1);
                        break;
                    case PathIteratorSeg.QuadTo:
                        p1 = GetRayIntersection2D(basePlane, coords[0], coords[1], cutPlane);
                        p2 = GetRayIntersection2D(basePlane, coords[2], coords[3], cutPlane);
                        if (p1.IsNaN() || p2.IsNaN())
                            return emptyPath;
                        cutShape.QuadTo(p1, p2);
                        break;
                    case PathIteratorSeg.CubicTo:
                        p1 = GetRayIntersection2D(basePlane, coords[0], coords[1], cutPlane);
                        p2 = GetRayIntersection2D(basePlane, coords[2], coords[3], cutPlane);
                        p3 = GetRayIntersection2D(basePlane, coords[4], coords[5], cutPlane);
                        if (p1.IsNaN() || p2.IsNaN() || p3.IsNaN())
                            return emptyPath;
                        cutShape.CurveTo(p1, p2, p3);
                        break;
                    // Close carries no coordinates, so nothing is mapped.
                    case PathIteratorSeg.Close:
                        cutShape.ClosePath();
                        break;
                }
                iter.Next();
            }
            return cutShape;
        }
    }
}
