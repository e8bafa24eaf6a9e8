/*
 * A plane stored as normal · p = w, which splits polygons. SplitPolygon tags each vertex as
 * coplanar, front or back within EPSILON, ORs the tags, and routes the polygon. A polygon that
 * spans the plane is cut, with interpolated vertices on both pieces.
 */
using System.Collections.Generic;

namespace Priteza.Datamodel.Priteza.Geom3D.CSG
{
    public class CSGPlane
    {
        #region Constants
        /// <summary>
        /// Absolute distance tolerance. With a unit normal, vertices within 0.01 of the plane count
        /// as on it.
        /// </summary>
        public const double EPSILON = 0.010;
        #endregion
        #region Public Properties
        public CSGVector normal { get; set; }
        public double w { get; set; }
        #endregion Public Properties
        #region ctor
        public CSGPlane(CSGVector norm, double w_)
        {
            normal = norm;
            w = w_;
        }
        #endregion Ctor

        #region Public Static Methods
        public static CSGPlane fromPoints(CSGVector a, CSGVector b, CSGVector c)
        {
            // The normal follows the right-hand rule for a → b → c, so the winding order sets
            // which side is front. w = n · a.
            CSGVector n = b.minus(a).cross(c.minus(a)).unit();
            return new CSGPlane(n, n.dot(a));
        }
        #endregion Public Static Methods

        #region Public Methods
        public CSGPlane clone()
        {
            return new CSGPlane(normal.clone(), w);
        }
        public void flip()
        {
            normal = normal.negated();
            w = -w;
        }
        public void SplitPolygon(CSGPolygon polygon, List<CSGPolygon> coplanarFront, List<CSGPolygon> coplanarBack, List<CSGPolygon> front, List<CSGPolygon> back)
        {
            int COPLANAR = 0,
            FRONT = 1,
            BACK = 2,
            SPANNING = 3;

            int polygonType = 0;
            List<int> types = new List<int>();
            for (int i = 0; i < polygon.vertices.Count; i++)
            {
                // Signed distance from the plane, positive on the normal's side.
                double t = normal.dot(polygon.vertices[i].Position) - w;
                int type = (t < -EPSILON) ? BACK : (t > EPSILON) ? FRONT : COPLANAR;
                polygonType |= type;
                types.Add(type);
            }

            switch (polygonType)
            {
                case 0:
                    (normal.dot(polygon.plane.normal) > 0 ? coplanarFront : coplanarBack).Add(polygon);
                    break;
                case 1:
                    front.Add(polygon);
                    break;
                case 2:
                    back.Add(polygon);
                    break;
                case 3:

                    List<CSGVertex> f = new List<CSGVertex>(), b = new List<CSGVertex>();
                    for (int i = 0; i < polygon.vertices.Count; i++)
                    {
                        int j = (i + 1) % polygon.vertices.Count;
                        int ti = types[i], tj = types[j];
                        CSGVertex vi = polygon.vertices[i], vj = polygon.vertices[j];
                        if (ti != BACK) f.Add(vi);
                        // A coplanar vertex goes to both pieces, and the back piece gets a clone
                        // so the two pieces share no vertex object.
                        if (ti != FRONT) b.Add((ti != BACK) ? vi.clone() : vi);
                        if ((ti | tj) == SPANNING)
                        {
                            double dv = normal.dot(vi.Position);
                            double dv2 = normal.dot(vj.Position.minus(vi.Position));
                            // Parameter of the edge crossing. For vi at distance -1 and vj at +3,
                            // t = 1 / 4 = 0.25, a quarter of the way from vi.
                            double t = (w - dv) / dv2;
                            CSGVertex v = vi.interpolate(vj, t);
                            f.Add(v);
                            b.Add(v.clone());
                        }
                    }
                    // Pieces with fewer than three vertices are dropped. Both pieces keep the
                    // source polygon's shared object.
                    if (f.Count >= 3)
                    {
                        front.Add(new CSGPolygon(f, polygon.shared));
                    }
                    if (b.Count >= 3)
                    {
                        back.Add(new CSGPolygon(b, polygon.shared));
                    }
                    break;
            }
        }
        #endregion Public Methods
    }
}
