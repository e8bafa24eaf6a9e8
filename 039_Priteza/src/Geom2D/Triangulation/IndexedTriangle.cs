/*
 * Stores a triangle as three ushort positions into an IndexedTriangleCollection's Points array, so
 * the same point can be shared by many triangles. Containment looks the positions up in the
 * collection passed in and runs three orientation tests.
 */
using System;

namespace Priteza.Geom2D.Triangulation
{
    public class IndexedTriangle
    {
        private UInt16 m_point1;

        private UInt16 m_point2;

        private UInt16 m_point3;

        public IndexedTriangle(UInt16 p1, UInt16 p2, UInt16 p3)
        {
            m_point1 = p1;
            m_point2 = p2;
            m_point3 = p3;
        }

        public UInt16 P1
        {
            get
            {
                return this.m_point1;
            }
            set
            {
                this.m_point1 = value;
            }
        }

        public UInt16 P2
        {
            get
            {
                return this.m_point2;
            }
            set
            {
                this.m_point2 = value;
            }
        }

        public UInt16 P3
        {
            get
            {
                return this.m_point3;
            }
            set
            {
                this.m_point3 = value;
            }
        }

        /// <summary>
        /// Replaces each vertex in turn with p and requires every sub-triangle to test positive.
        /// The three values add up to the same expression taken for P1, P2, P3, so a triangle with
        /// the opposite winding never contains any point.
        /// </summary>
        public bool Contains(Point2D p, IndexedTriangleCollection triangles)
        {
            Point2D p1 = triangles.Points[this.P1];
            Point2D p2 = triangles.Points[this.P2];
            Point2D p3 = triangles.Points[this.P3];
            return IsOnLeftHalfPlane(p1, p2, p) && IsOnLeftHalfPlane(p1, p, p3) && IsOnLeftHalfPlane(p, p2, p3);
        }

        /// <summary>
        /// Expands to the 2D cross product of p2−p1 and p1−p3. The test is strict, so points on an
        /// edge or collinear points give false.
        /// </summary>
        private static bool IsOnLeftHalfPlane(Point2D p1, Point2D p2, Point2D p3)
        {

            return ((p2 - p1) * (p1 - p3).Normal() > 0);
        }

    }
}
