/*
 * Holds three 3D corners and computes the area with Heron's formula from the side lengths. For
 * example, sides 3, 4 and 5 give s = 6 and sqrt(6·3·2·1) = 6. Coinciding corners give an area of
 * 0.
 */
using System;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Murals
{
    public class Triangle3D
    {
        #region properties

        public Point3D P1 { get; private set; }

        public Point3D P2 { get; private set; }

        public Point3D P3 { get; private set; }
        #endregion
        #region constructors

        public Triangle3D(Point3D p1, Point3D p2, Point3D p3)
        {
            P1 = p1;
            P2 = p2;
            P3 = p3;
        }

        #endregion
        #region public methods
        public double CalculateArea()
        {
            double side1 = P1.Distance(P2);
            double side2 = P2.Distance(P3);
            double side3 = P3.Distance(P1);
            double semiper = 0.5 * (side1 + side2 + side3);
            return Math.Sqrt(semiper * (semiper - side1) * (semiper - side2) * (semiper - side3));
        }
        #endregion
    }
}
