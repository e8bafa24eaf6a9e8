// Stand-in for MIConvexHull: only the members that Priteza (039) calls. It computes the convex hull
// of 2D points (Andrew's monotone chain); each face is a hull edge, its vertices in counter-clockwise
// order, Adjacency[i] being the neighbouring edge opposite vertex i (as in the library).
using System;
using System.Collections.Generic;
using System.Linq;

namespace MIConvexHull
{
    /// <summary>
    /// A point of the input; Position holds its coordinates.
    /// </summary>
    public interface IVertex
    {
        double[] Position { get; }
    }

    /// <summary>
    /// A hull face: in 2D an edge with two vertices.
    /// </summary>
    public class DefaultConvexFace<TVertex> where TVertex : IVertex
    {
        public TVertex[] Vertices { get; set; }

        public DefaultConvexFace<TVertex>[] Adjacency { get; set; }
    }

    public class ConvexHull<TVertex, TFace> where TVertex : IVertex
    {
        public IEnumerable<TVertex> Points { get; internal set; }

        public IEnumerable<TFace> Faces { get; internal set; }
    }

    public static class ConvexHull
    {
        /// <summary>
        /// Hull of 2D points. Points closer than the tolerance to a hull edge's line are not hull
        /// vertices; fewer than three non-collinear points give no faces.
        /// </summary>
        public static ConvexHull<TVertex, DefaultConvexFace<TVertex>> Create<TVertex>(IList<TVertex> data, double tolerance)
            where TVertex : IVertex
        {
            List<TVertex> sorted = data.OrderBy(v => v.Position[0]).ThenBy(v => v.Position[1]).ToList();
            List<TVertex> hull = new List<TVertex>();
            if (sorted.Count >= 3)
            {
                for (int pass = 0; pass < 2; pass++)
                {
                    int start = hull.Count;
                    foreach (TVertex v in sorted)
                    {
                        while (hull.Count >= start + 2 && Cross(hull[hull.Count - 2], hull[hull.Count - 1], v) <= tolerance)
                            hull.RemoveAt(hull.Count - 1);
                        hull.Add(v);
                    }
                    hull.RemoveAt(hull.Count - 1);
                    sorted.Reverse();
                }
            }
            List<DefaultConvexFace<TVertex>> faces = new List<DefaultConvexFace<TVertex>>();
            if (hull.Count >= 3)
            {
                for (int i = 0; i < hull.Count; i++)
                    faces.Add(new DefaultConvexFace<TVertex> { Vertices = new[] { hull[i], hull[(i + 1) % hull.Count] } });
                for (int i = 0; i < faces.Count; i++)
                    faces[i].Adjacency = new[] { faces[(i + 1) % faces.Count], faces[(i + faces.Count - 1) % faces.Count] };
            }
            return new ConvexHull<TVertex, DefaultConvexFace<TVertex>> { Points = hull, Faces = faces };
        }

        private static double Cross(IVertex o, IVertex a, IVertex b)
        {
            return (a.Position[0] - o.Position[0]) * (b.Position[1] - o.Position[1]) - (a.Position[1] - o.Position[1]) * (b.Position[0] - o.Position[0]);
        }
    }
}
