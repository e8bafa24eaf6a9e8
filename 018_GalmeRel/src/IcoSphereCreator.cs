/*
 * Builds a sphere mesh centred on the origin with radius 1 by starting from an icosahedron and
 * repeatedly splitting each triangle into four. Create resets the shared vertex list, running
 * index and midpoint cache, adds the 12 corner vertices and 20 faces, then refines them
 * recursionLevel times. getMiddlePoint reuses a midpoint already made for the same edge, so
 * triangles that share an edge also share its new vertex. addVertex pushes every added point onto
 * the unit sphere and hands out consecutive ids that the triangles refer to.
 */
using System;
using System.Collections.Generic;

namespace GalmeRel
{
    public class IcoSphereCreator
    {
        /// <summary>
        /// Unit-length vertex positions; a vertex's position in this list is the id stored in
        /// triangles and in the midpoint cache.
        /// </summary>
        List<Float3> vertexList;
        List<int> triIndexList;
        /// <summary>
        /// Next vertex id; it stays equal to vertexList.Count because addVertex is the only method
        /// that adds a vertex and increments it.
        /// </summary>
        int index;
        /// <summary>
        /// Maps an undirected edge (pair of vertex ids) to the id of its midpoint vertex, so an
        /// edge shared by two faces is split only once.
        /// </summary>
        Dictionary<long, int> middlePointIndexCache;
        /// <summary>
        /// Add a vertex to the list.
        /// </summary>
        private int addVertex(Float3 p)
        {
            // Scales the point to length 1; e.g. the corner (-1, t, 0) has length sqrt(1 + t*t),
            // about 1.902, and is divided by that.
            float length = MathF.Sqrt(p.X * p.X + p.Y * p.Y + p.Z * p.Z);
            vertexList.Add(new Float3(p.X / length, p.Y / length, p.Z / length));
            return index++;
        }
        /// <summary>
        /// Returns the index of the point located in the middle of a and b.
        /// </summary>
        /// <param name="a">Start point.</param>
        /// <param name="b">End point.</param>
        private int getMiddlePoint(int a, int b)
        {
            // first check if we have it already
            bool firstIsSmaller = a < b;
            long smallerIndex = firstIsSmaller ? a : b;
            long greaterIndex = firstIsSmaller ? b : a;
            // Packs the smaller id into the high 32 bits and the larger into the low bits, so (a,
            // b) and (b, a) give one key; e.g. ids 5 and 11 give 5 * 2^32 + 11 = 21474836491.
            long key = (smallerIndex << 32) + greaterIndex;
            int value;
            if (middlePointIndexCache.TryGetValue(key, out value))
            {
                return value;
            }
            //Not in list, create it
            Float3 point1 = vertexList[a];
            Float3 point2 = vertexList[b];
            // The plain average of two unit vectors lies inside the sphere; addVertex then moves
            // it out to radius 1.
            var middle = new Float3(
                (point1.X + point2.X) / 2.0f,
                (point1.Y + point2.Y) / 2.0f,
                (point1.Z + point2.Z) / 2.0f);
            // add vertex makes sure point is on unit sphere
            int i = addVertex(middle);
            middlePointIndexCache.Add(key, i);
            return i;
        }
        /// <summary>
        /// Vertex ids of one triangle, in winding order.
        /// </summary>
        private struct TriangleIndices
        {
            public int v1;
            public int v2;
            public int v3;

            public TriangleIndices(int v1, int v2, int v3)
            {
                this.v1 = v1;
                this.v2 = v2;
                this.v3 = v3;
            }
        }

        /// <summary>
        /// Each level turns every triangle into four, so level n yields 20 * 4^n triangles and 10 *
        /// 4^n + 2 vertices (level 2: 320 triangles, 162 vertices); zero or a negative level
        /// returns the bare icosahedron. State is reset first, so one instance can be called again.
        /// </summary>
        public TriangleMesh Create(int recursionLevel)
        {
            vertexList = new List<Float3>();
            triIndexList = new List<int>();
            middlePointIndexCache = new Dictionary<long, int>();
            index = 0;
            // create 12 vertices of a icosahedron
            float t = (1.0f + MathF.Sqrt(5.0f)) / 2.0f;
            addVertex(new Float3(-1f, t, 0f));
            addVertex(new Float3(1f, t, 0f));
            addVertex(new Float3(-1f, -t, 0f));
            addVertex(new Float3(1f, -t, 0f));

            addVertex(new Float3(0f, -1f, t));
            addVertex(new Float3(0f, 1f, t));
            addVertex(new Float3(0f, -1f, -t));
            addVertex(new Float3(0f, 1f, -t));

            addVertex(new Float3(t, 0f, -1f));
            addVertex(new Float3(t, 0f, 1f));
            addVertex(new Float3(-t, 0f, -1f));
            addVertex(new Float3(-t, 0f, 1f));
            // create 20 triangles of the icosahedron
            var faces = new List<TriangleIndices>();
            // 5 faces around point 0
            faces.Add(new TriangleIndices(0, 11, 5));
            faces.Add(new TriangleIndices(0, 5, 1));
            faces.Add(new TriangleIndices(0, 1, 7));
            faces.Add(new TriangleIndices(0, 7, 10));
            faces.Add(new TriangleIndices(0, 10, 11));
            // 5 adjacent faces 
            faces.Add(new TriangleIndices(1, 5, 9));
            faces.Add(new TriangleIndices(5, 11, 4));
            faces.Add(new TriangleIndices(11, 10, 2));
            faces.Add(new TriangleIndices(10, 7, 6));
            faces.Add(new TriangleIndices(7, 1, 8));
            // 5 faces around point 3
            faces.Add(new TriangleIndices(3, 9, 4));
            faces.Add(new TriangleIndices(3, 4, 2));
            faces.Add(new TriangleIndices(3, 2, 6));
            faces.Add(new TriangleIndices(3, 6, 8));
            faces.Add(new TriangleIndices(3, 8, 9));
            // 5 adjacent faces 
            faces.Add(new TriangleIndices(4, 9, 5));
            faces.Add(new TriangleIndices(2, 4, 11));
            faces.Add(new TriangleIndices(6, 2, 10));
            faces.Add(new TriangleIndices(8, 6, 7));
            faces.Add(new TriangleIndices(9, 8, 1));
            // refine triangles
            for (int i = 0; i < recursionLevel; i++)
            {
                var faces2 = new List<TriangleIndices>();
                foreach (var tri in faces)
                {
                    // replace triangle by 4 triangles
                    int a = getMiddlePoint(tri.v1, tri.v2);
                    int b = getMiddlePoint(tri.v2, tri.v3);
                    int c = getMiddlePoint(tri.v3, tri.v1);
                    // Each corner triangle keeps the parent's vertex order, and the centre
                    // triangle (a, b, c) follows the same turning direction, so face orientation
                    // is preserved.
                    faces2.Add(new TriangleIndices(tri.v1, a, c));
                    faces2.Add(new TriangleIndices(tri.v2, b, a));
                    faces2.Add(new TriangleIndices(tri.v3, c, b));
                    faces2.Add(new TriangleIndices(a, b, c));
                }
                // The refined list replaces the old one, so the next level splits the new, smaller
                // triangles.
                faces = faces2;
            }
            // done, now add triangles to mesh
            foreach (var tri in faces)
            {
                // Indices are flattened three per triangle, in the order the faces were produced.
                triIndexList.Add(tri.v1);
                triIndexList.Add(tri.v2);
                triIndexList.Add(tri.v3);
            }
            return new TriangleMesh(vertexList.ToArray(), triIndexList.ToArray());
        }
    }
}
