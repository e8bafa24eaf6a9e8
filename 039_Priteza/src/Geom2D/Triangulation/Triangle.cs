/*
 * Stores a triangle as three points. It offers a signed Weight, an area, a tolerant
 * point-in-triangle test, and an explicit conversion to a PointF array for System.Drawing use.
 */
using System;
using System.Drawing;

namespace Priteza.Geom2D.Triangulation
{
    public class Triangle
    {
        private Point2D m_point1;

        private Point2D m_point2;

        private Point2D m_point3;

        public Triangle()
        {}

        public Triangle(Point2D p1, Point2D p2, Point2D p3)
        {
            m_point1 = p1;
            m_point2 = p2;
            m_point3 = p3;
        }

        public Point2D P1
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

        public Point2D P2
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

        public Point2D P3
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
        /// Converts each vertex with Point2D's explicit PointF conversion, keeping the order P1,
        /// P2, P3.
        /// </summary>
        public static explicit operator PointF[] (Priteza.Geom2D.Triangulation.Triangle triangle)
        {
            return new PointF[3] { (PointF)triangle.P1, (PointF)triangle.P2, (PointF)triangle.P3 };
        }

        /// <summary>
        /// Any sub-weight at or below -1e-6 puts p outside. A weight within 1e-6 of zero means p
        /// lies on that edge's line. One such zero (p on an edge) still counts as inside, but two
        /// or more (p at a vertex) give false.
        /// </summary>
        public bool Contains(Point2D p)
        {
            const double tolerance = 1e-6;
            int equalsCounter = 0;
            double w = Weight(this.P1, this.P2, p);
            if (w <= -tolerance)
            {
                return false;
            }
            if (Math.Abs(w) < tolerance)
            {
                equalsCounter++;
            }

            w = Weight(this.P1, p, this.P3);
            if (w <= -tolerance)
            {
                return false;
            }
            if (Math.Abs(w) < tolerance)
            {
                equalsCounter++;
            }
            w = Weight(p, this.P2, this.P3);
            if (w <= -tolerance)
            {
                return false;
            }
            if (Math.Abs(w) < tolerance)
            {
                equalsCounter++;
            }
            return equalsCounter < 2;
        }

        /// <summary>
        /// Example: (0,0), (1,0), (0,1) gives Weight 1, so Area 0.5.
        /// </summary>
        public double Area
        {
            get
            {
                return Math.Abs(Weight(P1, P2, P3) / 2);
            }
        }

        /// <summary>
        /// Cross product of p1−p2 and p2−p3, equal to twice the signed area. For (0,0), (1,0),
        /// (0,1): (-1,0)×(1,-1) = 1, which is positive.
        /// </summary>
        public static double Weight(Point2D p1, Point2D p2, Point2D p3)
        {
            return (p1 - p2) * ((p2 - p3).Normal());
        }
    }
}
