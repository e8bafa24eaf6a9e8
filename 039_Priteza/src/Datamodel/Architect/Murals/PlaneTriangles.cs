/*
 * Holds triangles that share one plane, together with the plane used to flatten them into a 2D
 * outline. A group starts from one triangle whose corners define the plane. EqualPlane tests
 * whether another triangle lies within a squared-distance tolerance of that plane, and AddTriangle
 * appends it. CreateOrthogonalPlane, when requested, and AddTriangle, when a larger triangle
 * arrives, may swap the plane for one spanned by two perpendicular edges. GetAsShape projects
 * every triangle onto the current plane.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Murals
{
    public class PlaneTriangles
    {
        #region data members

        /// <summary>
        /// Largest triangle area seen so far. CreateOrthogonalPlane sets it and AddTriangle raises
        /// it; it stays 0 with the single-argument constructor, so the first added triangle with a
        /// positive area counts as larger.
        /// </summary>
        private double m_area;

        #endregion

        #region constructors
        /// <summary>
        /// Null triangles and NaN corners are rejected because the plane is built directly from the
        /// three points.
        /// </summary>
        public PlaneTriangles(Triangle3D triangle)
        {
            if (triangle == null)
            {
                throw new ArgumentNullException("triangle");
            }

            if (triangle.P1.IsNaN() || triangle.P2.IsNaN() || triangle.P3.IsNaN())
            {
                throw new ArgumentOutOfRangeException("triangle", "wrong triangle - contains NaN values");
            }

            Triangles = new List<Triangle3D>() { triangle };
            Plane = new Plane(triangle.P1, triangle.P2, triangle.P3);
        }

        /// <summary>
        /// The plane from the corners is built first, then optionally re-based; RecreatePlane
        /// compares against this first plane's normal.
        /// </summary>
        public PlaneTriangles(Triangle3D triangle, bool createOrthogonalPlane) : this(triangle)
        {
            if(createOrthogonalPlane)
            {
                CreateOrthogonalPlane(triangle);
            }
        }
        #endregion
        #region properties

        public Plane Plane { get; private set; }

        internal List<Triangle3D> Triangles
        {
            get;
            private set;
        }

        #endregion
        #region public methods

        /// <summary>
        /// Appends the triangle. If it is larger than any seen so far, looks for a right angle
        /// between it and the previous last triangle: first the edges from that triangle's P2 to
        /// the new P1 and P3, then from its P3 to the new P2 and P1. Edges are normalized before
        /// the length check, so the check only rules out zero-length edges, and |dot| &lt; 0.001
        /// counts as perpendicular. A match replaces the plane with one spanned by the two edges,
        /// without comparing its normal to the old one.
        /// </summary>
        public void AddTriangle(Triangle3D triangle)
        {
            bool isOrtogonalPlane = false;
            Triangle3D last = Triangles.Last();
            Point3D lastP = last.P2;
            Triangles.Add(triangle);
            Vector3D edge1 = new Vector3D(lastP, triangle.P1);
            Vector3D edge2 = new Vector3D(lastP, triangle.P3);
            edge1.Normalize();
            edge2.Normalize();
            double area = triangle.CalculateArea();
            if (m_area < area)
            {
                m_area = area;
                if (edge1.Length() > 0.1 && edge2.Length() > 0.1)
                {
                    double dotProd = edge1 * edge2;
                    if (Math.Abs(dotProd) < 0.001)
                    {
                        //edges are ortogonal
                        isOrtogonalPlane = true;
                    }
                }

                if (!isOrtogonalPlane)
                {
                    lastP = last.P3;
                    //try with p3
                    edge1 = new Vector3D(lastP, triangle.P2);
                    edge2 = new Vector3D(lastP, triangle.P1);
                    edge1.Normalize();
                    edge2.Normalize();
                    if (edge1.Length() > 0.1 && edge2.Length() > 0.1)
                    {
                        double dotProd = edge1 * edge2;
                        if (Math.Abs(dotProd) < 0.001)
                        {
                            //edges are ortogonal
                            isOrtogonalPlane = true;
                        }
                    }
                }

                if (isOrtogonalPlane)
                {
                    //change the plane
                    Plane = new Plane(lastP, edge1, edge2);
                }
            }
        }

        /// <summary>
        /// True when each corner's squared distance to the plane is under 0.1, that is, each corner
        /// is within about 0.316 units; false when there is no plane yet.
        /// </summary>
        public bool EqualPlane(Triangle3D triangle)
        {
            if (Plane == null)
            {
                return false;
            }

            double dist1 = Plane.DistanceSq(triangle.P1);
            double dist2 = Plane.DistanceSq(triangle.P2);
            double dist3 = Plane.DistanceSq(triangle.P3);
            return dist1 < 0.1 && dist2 < 0.1 && dist3 < 0.1;
        }

        /// <summary>
        /// Each triangle becomes its own closed subpath (P1, P2, P3, back to P1) of projected
        /// corners in a single path, so edges shared between triangles remain in the shape.
        /// </summary>
        public Shape GetAsShape()
        {
            GeneralPath path = new GeneralPath();
            foreach (Triangle3D triangle in Triangles)
            {
                path.MoveTo(Plane.Project(triangle.P1));
                path.LineTo(Plane.Project(triangle.P2));
                path.LineTo(Plane.Project(triangle.P3));
                path.LineTo(Plane.Project(triangle.P1));
            }

            path.ClosePath();
            return path;
        }
        #endregion
        #region private methods

        /// <summary>
        /// Tries P1, P2 and P3 in turn as a corner where the edges to the other two corners meet at
        /// a right angle, and re-bases the plane there if RecreatePlane accepts it. If no corner
        /// qualifies, it checks whether the current plane contains points 1000 units along X and Y
        /// from P1, and if so tries the X and Y unit directions at P1. Otherwise the plane from the
        /// corners stays. This method also records the first area.
        /// </summary>
        private void CreateOrthogonalPlane(Triangle3D triangle)
        {
            bool isOrtogonalPlane = false;
            Point3D basePoint = triangle.P1;
            Vector3D edge1 = new Vector3D(basePoint, triangle.P2);
            Vector3D edge2 = new Vector3D(basePoint, triangle.P3);
            edge1.Normalize();
            edge2.Normalize();
            m_area = triangle.CalculateArea();
            if (edge1.Length() > 0.1 && edge2.Length() > 0.1)
            {
                double dotProd = edge1 * edge2;
                if (Math.Abs(dotProd) < 0.001)
                {
                    //edges are ortogonal
                    isOrtogonalPlane = RecreatePlane(basePoint, edge1, edge2);
                }
            }

            if (isOrtogonalPlane)
            {
                return;
            }

            basePoint = triangle.P2;
            edge1 = new Vector3D(basePoint, triangle.P1);
            edge2 = new Vector3D(basePoint, triangle.P3);
            edge1.Normalize();
            edge2.Normalize();
            if (edge1.Length() > 0.1 && edge2.Length() > 0.1)
            {
                double dotProd = edge1 * edge2;
                if (Math.Abs(dotProd) < 0.001)
                {
                    //edges are ortogonal
                    isOrtogonalPlane = RecreatePlane(basePoint, edge1, edge2);
                }
            }

            if (isOrtogonalPlane)
            {
                return;
            }

            basePoint = triangle.P3;
            edge1 = new Vector3D(basePoint, triangle.P1);
            edge2 = new Vector3D(basePoint, triangle.P2);
            edge1.Normalize();
            edge2.Normalize();
            if (edge1.Length() > 0.1 && edge2.Length() > 0.1)
            {
                double dotProd = edge1 * edge2;
                if (Math.Abs(dotProd) < 0.001)
                {
                    //edges are ortogonal
                    isOrtogonalPlane = RecreatePlane(basePoint, edge1, edge2);
                }
            }

            if (isOrtogonalPlane)
            {
                return;
            }

            //still no ortogonal plane found !! => use the first, and create one ortogonal wich contains it
            basePoint = triangle.P1;
            // For example, with P1 at (0,0,5) the test points are (1000,0,5) and (0,1000,5); both
            // fall within tolerance only if the plane is horizontal.
            Point3D reference = basePoint + 1000 * Vector3D.OrtX;
            Point3D reference2 = basePoint + 1000 * Vector3D.OrtY;

            if (EqualPlane(new Triangle3D(triangle.P1, reference, reference2)))
            {
                //belongs to the same plane like triangle, setup basic vectors
                edge1 = new Vector3D(basePoint, basePoint + 2 * Vector3D.OrtX);
                edge2 = new Vector3D(basePoint, basePoint + 2 * Vector3D.OrtY);
                edge1.Normalize();
                edge2.Normalize();
                if (edge1.Length() > 0.1 && edge2.Length() > 0.1)
                {
                    double dotProd = edge1 * edge2;
                    if (Math.Abs(dotProd) < 0.001)
                    {
                        isOrtogonalPlane = RecreatePlane(basePoint, edge1, edge2);
                    }
                }
            }
        }

        /// <summary>
        /// Accepts the plane through basePoint spanned by v1 and v2, or with the vectors swapped,
        /// only if its normal equals the current normal rounded per component. For example, a
        /// current normal of (0, 0.9999, 0.01) rounds to (0,1,0). Returns whether the plane was
        /// replaced.
        /// </summary>
        private bool RecreatePlane(Point3D basePoint, Vector3D v1, Vector3D v2)
        {
            bool changeMade = false;
            Vector3D normalInt = new Vector3D(Math.Round(Plane.Normal.X), Math.Round(Plane.Normal.Y), Math.Round(Plane.Normal.Z));
            Plane tempPlane = new Plane(basePoint, v1, v2);
            if (tempPlane.Normal == normalInt)
            {
                Plane = tempPlane;
                changeMade = true;
            }
            else
            {
                tempPlane = new Plane(basePoint, v2, v1);
                if (tempPlane.Normal == normalInt)
                {
                    changeMade = true;
                    Plane = tempPlane;
                }
            }

            return changeMade;
        }

        #endregion
    }
}
