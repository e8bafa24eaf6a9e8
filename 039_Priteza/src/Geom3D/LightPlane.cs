using System;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Geom3D
{
	/// <summary>
	/// This class represents a Light Plane object.
	/// </summary>    
	public class LightPlane
    {
		/// <summary>
		/// The vector normal to the plane
		/// Stored to reduce the typical processing
		/// </summary>   
		private Vector3D m_normal;

        //---------------------- Constructor ---------------------


        public LightPlane(Point3D basePt, Vector3D normal)
        {
            Normal = normal;
            BasePoint = basePt;
        }


        /// <summary>
        /// LightPlane constructor
        /// </summary> 
        public LightPlane(double a, double b, double c, double d)
        {
            Vector3D n = new Vector3D(a, b, c);
            n.Normalize();
            Normal = n;
            D = d;
        }

        /// <summary>
        /// LightPlane constructor
        /// </summary> 
        public LightPlane(Vector3D normal, double d)
        {
            Normal = normal;
            D = d;
        }

        /// <summary>
        /// LightPlane constructor
        /// </summary> 
        public LightPlane(Point3D p0, Point3D p1, Point3D p2)
        {
            Vector3D v1 = p1 - p0;
            Vector3D v2 = p2 - p0;
            Vector3D n = v1.VectorProduct(v2);
            n.Normalize();
            Normal = n;
            BasePoint = p0;
        }



        //--------------------------- PROPERTIES -------------------------



        /// <summary>
        /// Normal vector
        /// </summary> 
        public Vector3D Normal
        {
            get
            {
                return m_normal;
            }
            set
            {
                m_normal = value;
            }
        }

        /// <summary>
        /// Base point.
        /// </summary> 
        public Point3D BasePoint
        {
            get
            {
                // BasePoint is the point of the plane nearest the origin, Normal*D, which holds
                // for a unit normal.
                Vector3D v = Normal * D;
                return Point3D.Zero + v;
            }
            set
            {
                // Stores D = n·p. So the plane satisfies n·x = D, not the Ax+By+Cz+D = 0 form
                // stated on D.
                D = Normal * value.GetVector();
            }
        }

        /// <summary>
        /// Normal vector property
        /// </summary> 
        public double A
        {
            get
            {
                return Normal.X;
            }
        }

        /// <summary>
        /// Normal vector property
        /// </summary>
        public double B
        {
            get
            {
                return Normal.Y;
            }
        }

        /// <summary>
        /// Normal vector property
        /// </summary>
        public double C
        {
            get
            {
                return Normal.Z;
            }
        }

        ///<summary>
        /// Ax+By+cZ+d = 0 - determines LightPlane parameters 
        /// </summary>
        public double D
        {
            get
            {
                return m_d;
            }
            set
            {
                m_d = value;
            }
        }



        ///<summary>
        ///Three plane intersection
        /// </summary>
        /// <remarks>
        /// Finds a point,laying at intersection of three planes
        /// </remarks>
        public static Point3D Intersect(LightPlane p1, LightPlane p2, LightPlane p3)
        {
            if (p1 == null || p2 == null || p3 == null)
            {
                throw new ArgumentNullException("Light plane is null");
            }

            double a11 = p1.A, a12 = p1.B, a13 = p1.C, right1 = p1.D;
            double a21 = p2.A, a22 = p2.B, a23 = p2.C, right2 = p2.D;
            double a31 = p3.A, a32 = p3.B, a33 = p3.C, right3 = p3.D;

            // Solves n_i·x = D_i for the three planes by Cramer's rule. Nearly parallel planes,
            // with |det| < 1e-6, give Point3D.NaN.
            double det = Matrix4D.Det(a11, a12, a13, a21, a22, a23, a31, a32, a33);
            if (Math.Abs(det) < 1e-6)
            {
                return Point3D.NaN;
            }

            double inv = 1 / det;
            double x = inv * Matrix4D.Det(right1, a12, a13, right2, a22, a23, right3, a32, a33);
            double y = inv * Matrix4D.Det(a11, right1, a13, a21, right2, a23, a31, right3, a33);
            double z = inv * Matrix4D.Det(a11, a12, right1, a21, a22, right2, a31, a32, right3);

            x = FixInaccuracy(x);
            y = FixInaccuracy(y);
            z = FixInaccuracy(z);

            return new Point3D(x, y, z);
        }

        private static double FixInaccuracy(double x)
        {
            int i = (int)x;
            // Snaps values within 1e-13 of the next whole number away from zero:
            // 2.9999999999999996 becomes 3.
            if (Math.Abs(Math.Abs(x - i) - 1) < 1e-13)
            {
                return i + Math.Sign(x);
            }
            return x;
        }


        ///<summary>
        ///Finds direction vector of the intersection line of two planes
        /// </summary>
        /// 
        /// 
        public static StreightLine3D Intersect(LightPlane plane1, LightPlane plane2)
        {
            if (plane1 == null || plane2 == null)
            {
                throw new ArgumentNullException("Light plane is null");
            }

            Vector3D n = plane1.Normal.VectorProduct(plane2.Normal);
            // Nearly parallel planes have no line and return null.
            if (n.LengthSqr() < 1e-5)
            {
                return null;
            }
            n.Normalize();

            // Two helper planes, with offsets 0 and 1 along the unit line direction, cut out two
            // points one unit apart on the intersection line.
            Point3D pp1 = Intersect(plane1, plane2, new LightPlane(n, 0));
            Point3D pp2 = Intersect(plane1, plane2, new LightPlane(n, 1));
            StreightLine3D streight = new StreightLine3D(pp1, pp2);
            return streight;
        }

        /// <summary>
        /// Same type of transformations as transformation of polygons. <see>M2d.LightPlane</see>
        /// </summary>
        /// <param name="transform"></param>
        /// <returns></returns>
        public LightPlane Transform(ITransform3D transform)
        {
            return new LightPlane(transform.Transform(BasePoint), transform.Transform(Normal));
        }

        /// <summary>
        /// Special! Returns points of intersection of this object and cutPlanes, ORDERED so the points of intersection are in the proper sequence to build a poly
        /// </summary>
        /// <param name="cutPlanes">a LightPlaneCollection of planes to cutwith</param>
        /// <returns>a Point3DCollection of points of intersection with this plane to 'cutPlanes'</returns>
        public Point3DCollection CutByPlanes(LightPlaneCollection cutPlanes)
        {
            Point3DCollection interPts = new Point3DCollection();
            // Each plane is paired with the one before it, wrapping from the last to the first, so
            // the points follow the ring order. An empty collection throws here. Nearly parallel
            // triples are skipped.
            LightPlane one = cutPlanes[cutPlanes.Count - 1];

            foreach (LightPlane two in cutPlanes)
            {
                Point3D res = Intersect(this, one, two);
                if (!(res.IsNaN()))
                {
                    interPts.Add(res);
                }

                one = two;
            }

            return interPts;
        }

        private double m_d;
    }
}
