/*
 * Subdivides triangle meshes until no side is much longer than a given length, appending new
 * vertices, normals and texture coordinates and optionally passing a per-triangle edge-flag value
 * on to every child triangle. Tessellate copies the inputs into a TessellationData and sends each
 * input triangle to tessellate. tessellate counts the long sides, rotates the triangle and its
 * flags into a fixed order, and hands it to create1, create2 or create3. All helpers share that
 * one TessellationData by ref, and its lists only grow, so existing indices stay valid.
 */
using System.Collections.Generic;

namespace GalmeRel
{
    public static class TriangleTessolvenixr
    {
        /// <summary>
        /// This overload takes ushort indices and otherwise does the same as the int overload.
        /// inMeshEdges holds one value per input triangle, read at i / 3, and the matching output
        /// holds one value per output triangle. Outputs for normals, texture coordinates and flags
        /// are null when their inputs are null.
        /// </summary>
        public static void Tessellate(float maxLenth, ushort[] inIndexes, Float3[] inVertices, Float3[] inNormals, Float2[] inTexCoords, TriangularMeshEdgeKind[] inMeshEdges,
            out int[] outIndexes, out Float3[] outVertexes, out Float3[] outNormals, out Float2[] outTexCoords, out TriangularMeshEdgeKind[] outMeshEdges)
        {
            var tessData = new TessellationData(maxLenth, inVertices, inNormals, inTexCoords);
            for (int i = 0; i < inIndexes.Length; i += 3)
            {
                // edges stays null when no flags were given, which turns off flag handling in
                // every helper.
                TriangularMeshEdgeKind? edges = null;
                if (inMeshEdges != null)
                {
                    var edgeIntex = i / 3;
                    edges = inMeshEdges[edgeIntex];
                }
                tessellate(inIndexes[i + 0], inIndexes[i + 1], inIndexes[i + 2], edges, ref tessData);
            }

            // The output vertex arrays keep the original entries at their original indices, with
            // the new vertices after them.
            outIndexes = tessData.Indexes.ToArray();
            outVertexes = tessData.Vertexes.ToArray();
            outNormals = (inNormals == null) ? null : tessData.Normals.ToArray();
            outTexCoords = (inTexCoords == null) ? null : tessData.TexCoords.ToArray();
            outMeshEdges = (inMeshEdges == null) ? null : tessData.MeshEdges.ToArray();
        }

        /// <summary>
        /// The int-index version; the index count must be a multiple of three, because each pass
        /// reads i, i + 1 and i + 2.
        /// </summary>
        public static void Tessellate(float maxLenth, int[] inIndexes, Float3[] inVertices, Float3[] inNormals, Float2[] inTexCoords, TriangularMeshEdgeKind[] inMeshEdges,
            out int[] outIndexes, out Float3[] outVertexes, out Float3[] outNormals, out Float2[] outTexCoords, out TriangularMeshEdgeKind[] outMeshEdges)
        {
            var tessData = new TessellationData(maxLenth, inVertices, inNormals, inTexCoords);
            for (int i = 0; i < inIndexes.Length; i += 3)
            {
                TriangularMeshEdgeKind? edges = null;
                if (inMeshEdges != null)
                {
                    var edgeIntex = i / 3;
                    edges = inMeshEdges[edgeIntex];
                }
                tessellate(inIndexes[i + 0], inIndexes[i + 1], inIndexes[i + 2], edges, ref tessData);
            }

            outIndexes = tessData.Indexes.ToArray();
            outVertexes = tessData.Vertexes.ToArray();
            outNormals = (inNormals == null) ? null : tessData.Normals.ToArray();
            outTexCoords = (inTexCoords == null) ? null : tessData.TexCoords.ToArray();
            outMeshEdges = (inMeshEdges == null) ? null : tessData.MeshEdges.ToArray();
        }

        /// <summary>
        /// The vertex, normal and texture lists start as copies of the inputs, and new entries are
        /// appended to them in step, so one index addresses all three. Indexes and MeshEdges start
        /// empty and collect the output triangles.
        /// </summary>
        private struct TessellationData
        {
            public readonly float MaxLengthSqr;
            public readonly float MaxLengthSqrPlusEps;
            public List<int> Indexes;
            public List<Float3> Vertexes;
            public List<Float3> Normals;
            public List<Float2> TexCoords;
            public List<TriangularMeshEdgeKind> MeshEdges;

            public TessellationData(float maxLength,
                Float3[] vertexes, Float3[] normals, Float2[] texCoords)
            {
                MaxLengthSqr = maxLength * maxLength;
                // The 1.1 factor on the squared limit lets sides up to about 1.049 × maxLength
                // pass unsplit; with maxLength 1, squared lengths up to 1.1 are accepted.
                MaxLengthSqrPlusEps = MaxLengthSqr * 1.1f;
                Indexes = new List<int>();
                Vertexes = new List<Float3>(vertexes);
                // A null list here is what tells addVertex and addVertexes to skip normals or
                // texture coordinates.
                Normals = (normals == null) ? null : new List<Float3>(normals);
                TexCoords = (texCoords == null) ? null : new List<Float2>(texCoords);
                MeshEdges = new List<TriangularMeshEdgeKind>();
            }
        }

        /// <summary>
        /// Appends the midpoint of a and b, with their averaged and renormalised normal and their
        /// midpoint texture coordinate, and returns the new last index. It does not look for an
        /// existing midpoint, so two triangles split along a shared side each add their own copy.
        /// </summary>
        private static int addVertex(int a, int b, ref TessellationData data)
        {
            var vertexesList = data.Vertexes;
            var vA = vertexesList[a];
            var vB = vertexesList[b];
            vertexesList.Add(vA + (vB - vA) / 2);
            var normalsList = data.Normals;
            if (normalsList != null)
            {
                var nA = normalsList[a];
                var nB = normalsList[b];
                var newNormal = ((nA + nB) / 2).Normalize();
                normalsList.Add(newNormal);
            }
            var texCoordsList = data.TexCoords;
            if (texCoordsList != null)
            {
                var vtA = texCoordsList[a];
                var vtB = texCoordsList[b];
                texCoordsList.Add(vtA + (vtB - vtA) / 2);
            }
            return vertexesList.Count - 1;
        }

        /// <summary>
        /// Splits side a→b into a power-of-two number of equal pieces whose squared length is at
        /// most MaxLengthSqrPlusEps, and returns the index chain from a to b. Doubling the piece
        /// count quarters the squared length, which is why the threshold is multiplied by 4. For
        /// example, with maxLength 1 and a side of length 3, 9 &gt; 1.1 and 9 &gt; 4.4 but 9 ≤
        /// 17.6, giving 4 pieces and the chain {a, n, n+1, n+2, b}, where n is the vertex count
        /// before the call.
        /// </summary>
        private static int[] addVertexes(int a, int b, ref TessellationData data)
        {
            var vertexesList = data.Vertexes;
            var normalsList = data.Normals;
            var texCoordsList = data.TexCoords;

            var vA = vertexesList[a];
            var vB = vertexesList[b];
            var dist = Float3.DistanceSquared(vA, vB);
            int subVertexesCount = 1;
            float currentMaxLengthSqr = data.MaxLengthSqrPlusEps;
            while (dist > currentMaxLengthSqr)
            {
                currentMaxLengthSqr *= 4;
                subVertexesCount *= 2;
            }

            var indexesCount = vertexesList.Count;
            int[] subVertexes = new int[subVertexesCount + 1];
            subVertexes[0] = a;
            // The interior indices are the next free slots, in the same order in which the loops
            // below append positions, normals and texture coordinates.
            for (int i = 1; i < subVertexesCount; i++)
            {
                subVertexes[i] = (indexesCount + i - 1);
            }
            subVertexes[subVertexesCount] = b;

            var dv = (vB - vA) / subVertexesCount;
            for (int i = 1; i < subVertexesCount; i++)
            {
                vertexesList.Add(vA + dv * i);
            }

            if (normalsList != null)
            {
                var nA = normalsList[a];
                var nB = normalsList[b];
                var dn = (nB - nA) / subVertexesCount;
                for (int i = 1; i < subVertexesCount; i++)
                {
                    // A straight blend of two unit normals can be shorter than unit length, so
                    // each result is renormalised.
                    var newNormal = (nA + dn * i).Normalize();
                    normalsList.Add(newNormal);
                }
            }

            if (texCoordsList != null)
            {
                var tA = texCoordsList[a];
                var tB = texCoordsList[b];
                var dt = (tB - tA) / subVertexesCount;
                for (int i = 1; i < subVertexesCount; i++)
                {
                    texCoordsList.Add(tA + dt * i);
                }
            }

            return subVertexes;
        }

        /// <summary>
        /// Flags are either given on every call for a mesh or on none, which keeps MeshEdges at
        /// exactly one entry per output triangle.
        /// </summary>
        private static void addTriangle(int a, int b, int c,
            TriangularMeshEdgeKind? edges, ref TessellationData data)
        {
            data.Indexes.Add(a);
            data.Indexes.Add(b);
            data.Indexes.Add(c);
            if (edges != null)
            {
                data.MeshEdges.Add(edges.Value);
            }
        }

        /// <summary>
        /// After the three tests, dividedEdge2 holds the last long side and dividedEdge1 the last
        /// short side. With one long side, dividedEdge2 names it; with two long sides, dividedEdge1
        /// names the only short one.
        /// </summary>
        private static void tessellate(int v1, int v2, int v3,
            TriangularMeshEdgeKind? edges, ref TessellationData data)
        {
            float maxLengthSqrPlusEps = data.MaxLengthSqrPlusEps;
            var vertexesList = data.Vertexes;

            var vv1 = vertexesList[v1];
            var vv2 = vertexesList[v2];
            var vv3 = vertexesList[v3];
            var d1 = Float3.DistanceSquared(vv1, vv2);
            var d2 = Float3.DistanceSquared(vv2, vv3);
            var d3 = Float3.DistanceSquared(vv3, vv1);
            int dividedSidesCount = 0;
            TriangleEdges dividedEdge1 = TriangleEdges.Edge01;
            TriangleEdges dividedEdge2 = TriangleEdges.Edge01;
            if (d1 > maxLengthSqrPlusEps)
            {
                dividedSidesCount++;
                dividedEdge2 = TriangleEdges.Edge01;
            }
            else
            {
                dividedEdge1 = TriangleEdges.Edge01;
            }
            if (d2 > maxLengthSqrPlusEps)
            {
                dividedSidesCount++;
                dividedEdge2 = TriangleEdges.Edge12;
            }
            else
            {
                dividedEdge1 = TriangleEdges.Edge12;
            }
            if (d3 > maxLengthSqrPlusEps)
            {
                dividedSidesCount++;
                dividedEdge2 = TriangleEdges.Edge20;
            }
            else
            {
                dividedEdge1 = TriangleEdges.Edge20;
            }

            switch (dividedSidesCount)
            {
                case 0:
                    addTriangle(v1, v2, v3, edges, ref data);
                    break;
                // With one long side, the vertices are rotated so that side becomes v1–v2, and the
                // flags are rotated by the same step count.
                case 1:
                    switch (dividedEdge2)
                    {
                        case TriangleEdges.Edge01:
                            create1(v1, v2, v3, edges, ref data);
                            break;
                        case TriangleEdges.Edge12:
                            if (edges != null)
                            {
                                edges = transposeEdges(edges.Value, 1);
                            }
                            create1(v2, v3, v1, edges, ref data);
                            break;
                        case TriangleEdges.Edge20:
                            if (edges != null)
                            {
                                edges = transposeEdges(edges.Value, 2);
                            }
                            create1(v3, v1, v2, edges, ref data);
                            break;
                        default:
                            break;
                    }
                    break;
                // With two long sides, the vertices are rotated so the short side becomes v1–v2,
                // which leaves v3 where the two long sides meet.
                case 2:
                    switch (dividedEdge1)
                    {
                        case TriangleEdges.Edge01:
                            create2(v1, v2, v3, edges, ref data);
                            break;
                        case TriangleEdges.Edge12:
                            if (edges != null)
                            {
                                edges = transposeEdges(edges.Value, 1);
                            }
                            create2(v2, v3, v1, edges, ref data);
                            break;
                        case TriangleEdges.Edge20:
                            if (edges != null)
                            {
                                edges = transposeEdges(edges.Value, 2);
                            }
                            create2(v3, v1, v2, edges, ref data);
                            break;
                        default:
                            break;
                    }
                    break;
                // With three long sides, create3 splits the triangle into four and sends each part
                // back through tessellate.
                case 3:
                    create3(v1, v2, v3, edges, ref data);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Splits side v1–v2 once at its midpoint into (v1, mid, v3) and (mid, v2, v3) and emits
        /// both directly, without checking the halves for long sides.
        /// </summary>
        private static void create1(int v1, int v2, int v3,
            TriangularMeshEdgeKind? edges, ref TessellationData data)
        {
            var newVertex = addVertex(v1, v2, ref data);
            TriangularMeshEdgeKind? edges1 = null, edges2 = null;
            if (edges != null)
            {
                TriangularMeshEdgeKind e1, e2;
                destructEdges(edges.Value, out e1, out e2);
                edges1 = e1;
                edges2 = e2;
            }
            addTriangle(v1, newVertex, v3, edges1, ref data);
            addTriangle(newVertex, v2, v3, edges2, ref data);
        }

        /// <summary>
        /// Cuts both long sides from v3 into chains: v32dev runs toward v2 and v13dev toward v1. It
        /// then fills the strip between the chains, walking from the tip at v3 toward the short
        /// side v1–v2.
        /// </summary>
        private static void create2(int v1, int v2, int v3,
            TriangularMeshEdgeKind? edges, ref TessellationData data)
        {
            float maxLengthSqrPlusEps = data.MaxLengthSqrPlusEps;
            var vertexesList = data.Vertexes;

            // Both chains start at v3, so index 0 of each is v3 itself, and the walk begins at
            // index 1.
            var v32dev = addVertexes(v3, v2, ref data);
            var v13dev = addVertexes(v3, v1, ref data);
            TriangularMeshEdgeKind? newEdges = null;
            if (edges != null)
            {
                newEdges = template1_addEdge(edges.Value);
            }
            addTriangle(v13dev[1], v32dev[1], v3, newEdges, ref data);
            var iA = 2;
            var iB = 2;
            // Each pass first advances iA along v32dev while the next point stays within the limit
            // of v13dev[iB - 1], emitting one triangle per step. It then advances iB the same way
            // against v32dev[iA - 1]. The loop ends when both chains are used up.
            while (iA < v32dev.Length || iB < v13dev.Length)
            {
                var pA = vertexesList[v13dev[iB - 1]];
                var iA_old = iA;
                for (; iA < v32dev.Length; iA++)
                {
                    var pAs = vertexesList[v32dev[iA]];
                    var distSqr = Float3.DistanceSquared(pAs, pA);
                    if (distSqr >= maxLengthSqrPlusEps)
                    {
                        break;
                    }
                    if (edges != null)
                    {
                        newEdges = template1_addEdge(edges.Value, iB >= v13dev.Length && !(iA + 1 < v32dev.Length));
                    }
                    addTriangle(v13dev[iB - 1], v32dev[iA], v32dev[iA - 1], newEdges, ref data);
                }

                var pB = vertexesList[v32dev[iA - 1]];
                var iB_old = iB;
                for (; iB < v13dev.Length; iB++)
                {
                    var pBs = vertexesList[v13dev[iB]];
                    var distSqr = Float3.DistanceSquared(pBs, pB);
                    if (distSqr >= maxLengthSqrPlusEps)
                    {
                        break;
                    }
                    if (edges != null)
                    {
                        newEdges = template1_addEdge(edges.Value, iA >= iB, iB + 1 >= v13dev.Length && !(iA < v32dev.Length));
                    }
                    addTriangle(v13dev[iB], v32dev[iA - 1], v13dev[iB - 1], newEdges, ref data);
                }

                // If neither index moved, the next rung is too long to join directly. When the two
                // next points are closer than MaxLengthSqr (without the tolerance), a new vertex
                // on the diagonal from v32dev[iA] to v13dev[iB - 1] splits the quad into four
                // triangles and both indices advance. Otherwise, every remaining triangle goes
                // through tessellate, so its long sides are split there.
                if (iA_old == iA && iB_old == iB)
                {
                    var pAs = vertexesList[v32dev[iA]];
                    var pBs = vertexesList[v13dev[iB]];
                    var distSqr = Float3.DistanceSquared(pBs, pAs);
                    if (distSqr < data.MaxLengthSqr)
                    {
                        var vABs = addVertex(v32dev[iA], v13dev[iB - 1], ref data);
                        TriangularMeshEdgeKind c1 = default(TriangularMeshEdgeKind), c2 = default(TriangularMeshEdgeKind),
                                               c3 = default(TriangularMeshEdgeKind), c4 = default(TriangularMeshEdgeKind);
                        if (edges != null)
                        {
                            template2_addEdge(edges.Value, iB + 1 >= v13dev.Length && !(iA + 1 < v32dev.Length), out c1, out c2, out c3, out c4);
                        }
                        addTriangle(vABs, v32dev[iA - 1], v13dev[iB - 1],
                            (edges != null) ? c1 : (TriangularMeshEdgeKind?)null, ref data);
                        addTriangle(vABs, v32dev[iA], v32dev[iA - 1],
                            (edges != null) ? c4 : (TriangularMeshEdgeKind?)null, ref data);
                        addTriangle(v13dev[iB], vABs, v13dev[iB - 1],
                            (edges != null) ? c3 : (TriangularMeshEdgeKind?)null, ref data);
                        addTriangle(v13dev[iB], v32dev[iA], vABs,
                            (edges != null) ? c2 : (TriangularMeshEdgeKind?)null, ref data);
                        iA++;
                        iB++;
                    }
                    else
                    {
                        // These two loops fan from v13dev[iB - 1] across the rest of v32dev, then
                        // from the last v32dev point across the rest of v13dev. Both indices end
                        // at their limits, so the outer loop then exits.
                        while (iA < v32dev.Length)
                        {
                            if (edges != null)
                            {
                                newEdges = template1_addEdge(edges.Value, iA + 1 >= v32dev.Length && !(iB < v13dev.Length));
                            }
                            tessellate(v13dev[iB - 1], v32dev[iA], v32dev[iA - 1], newEdges, ref data);
                            iA++;
                        }

                        for (; iB < v13dev.Length; iB++)
                        {
                            if (edges != null)
                            {
                                newEdges = template1_addEdge(edges.Value, iA >= iB, iB + 1 >= v13dev.Length && !(iA + 1 < v32dev.Length));
                            }
                            tessellate(v13dev[iB], v32dev[iA - 1], v13dev[iB - 1], newEdges, ref data);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Splits all three sides at their midpoints into three corner triangles and a centre
        /// triangle, and sends each back through tessellate, so splitting repeats until the sides
        /// fit. For example, sides of 2 with maxLength 1 give children with sides of 1, and 1 ≤ 1.1
        /// stops there.
        /// </summary>
        private static void create3(int v1, int v2, int v3, TriangularMeshEdgeKind? edges, ref TessellationData data)
        {
            var v12d = addVertex(v1, v2, ref data);
            var v23d = addVertex(v2, v3, ref data);
            var v31d = addVertex(v3, v1, ref data);

            TriangularMeshEdgeKind? newEdges1 = null, newEdges2 = null,
                                    newEdges3 = null, newEdges4 = null;
            if (edges != null)
            {
                TriangularMeshEdgeKind e1, e2, e3, e4;
                template3_addEdge(edges.Value, out e1, out e2, out e3, out e4);
                newEdges1 = e1;
                newEdges2 = e2;
                newEdges3 = e3;
                newEdges4 = e4;
            }

            tessellate(v1, v12d, v31d, newEdges1, ref data);
            tessellate(v12d, v2, v23d, newEdges2, ref data);
            tessellate(v31d, v23d, v3, newEdges3, ref data);
            tessellate(v12d, v23d, v31d, newEdges4, ref data);
        }

        /// <summary>
        /// Treats the vertex flags and the side flags as two groups of three adjacent bits and
        /// rotates each group right by count, with low bits wrapping to the top. For example, count
        /// 1 turns 001 into 100 and 010 into 001. The vertex term is shifted without a mask, so it
        /// relies on the vertex flags being the three lowest bits.
        /// </summary>
        private static TriangularMeshEdgeKind transposeEdges(TriangularMeshEdgeKind edges, int count)
        {
            int verticesMask = (int)(TriangularMeshEdgeKind.Vertex1 | TriangularMeshEdgeKind.Vertex2 | TriangularMeshEdgeKind.Vertex3);
            int sidesMask = (int)(TriangularMeshEdgeKind.Side1 | TriangularMeshEdgeKind.Side2 | TriangularMeshEdgeKind.Side3);

            int vertices = (int)edges & verticesMask;
            int verticesRes = (vertices >> count) |
                              (verticesMask & ((vertices << 3) >> count));

            int sides = (int)edges & sidesMask;
            int sidesRes = (sidesMask & (sides >> count)) |
                           (sidesMask & (((sidesMask << 3) & (sides << 3)) >> count));

            return (TriangularMeshEdgeKind)(verticesRes | sidesRes);
        }

        /// <summary>
        /// Derives flags for create1's halves. edges1, for (v1, mid, v3), is the parent without
        /// Vertex2 and Side2, plus the Side2 bit shifted down 2. edges2, for (mid, v2, v3), is the
        /// parent without Vertex1 and Side3, plus the Side3 bit shifted down 3.
        /// </summary>
        private static void destructEdges(TriangularMeshEdgeKind edges,
            out TriangularMeshEdgeKind edges1,
            out TriangularMeshEdgeKind edges2)
        {
            edges1 = (TriangularMeshEdgeKind)((int)(edges & ~(TriangularMeshEdgeKind.Vertex2 | TriangularMeshEdgeKind.Side2)) |
                     (int)(edges & TriangularMeshEdgeKind.Side2) >> 2);
            edges2 = (TriangularMeshEdgeKind)((int)(edges & ~(TriangularMeshEdgeKind.Vertex1 | TriangularMeshEdgeKind.Side3)) |
                     (int)(edges & TriangularMeshEdgeKind.Side3) >> 3);
        }

        /// <summary>
        /// Gives create2's tip triangle at v3 only the parent's Vertex3, Side2 and Side3 flags.
        /// </summary>
        private static TriangularMeshEdgeKind template1_addEdge(TriangularMeshEdgeKind edges)
        {
            return edges &
                (TriangularMeshEdgeKind.Vertex3 | TriangularMeshEdgeKind.Side2 | TriangularMeshEdgeKind.Side3);
        }

        /// <summary>
        /// Flags for a step along v32dev: Side2 is kept, plus Side1 when the flag is true, or
        /// otherwise Side3 shifted down 5. create2 passes true only on the final step, when both
        /// chains have reached v1 and v2.
        /// </summary>
        private static TriangularMeshEdgeKind template1_addEdge(TriangularMeshEdgeKind edges,
            bool isNewSubdividedVertexOuter)
        {
            return (TriangularMeshEdgeKind)((int)(edges & TriangularMeshEdgeKind.Side2) |
                   ((isNewSubdividedVertexOuter) ?
                       (int)(edges & TriangularMeshEdgeKind.Side1) :
                       (int)(edges & TriangularMeshEdgeKind.Side3) >> 5)
                   );
        }

        /// <summary>
        /// Flags for a step along v13dev: Side3 is kept, plus Side1 when
        /// isLastNewSubdividedVertexOuter is true. Otherwise Side2 is added, shifted down 3 or 2
        /// according to isNewSubdividedVertexOuter.
        /// </summary>
        private static TriangularMeshEdgeKind template1_addEdge(TriangularMeshEdgeKind edges,
            bool isNewSubdividedVertexOuter,
            bool isLastNewSubdividedVertexOuter)
        {
            return (TriangularMeshEdgeKind)((int)(edges & TriangularMeshEdgeKind.Side3) |
                   ((isLastNewSubdividedVertexOuter) ?
                       (int)(edges & TriangularMeshEdgeKind.Side1) :
                       (int)(edges & TriangularMeshEdgeKind.Side2) >> ((isNewSubdividedVertexOuter) ? 3 : 2))
                   );
        }

        /// <summary>
        /// Gives flags for the four triangles around create2's bridging vertex, which create2 hands
        /// out in the order c1, c4, c3, c2. c3 and c4 keep only Side3 and Side2. c1 and c2 take
        /// shifted copies of those bits, and c2 also gets Side1 when the quad is the last one.
        /// </summary>
        private static void template2_addEdge(TriangularMeshEdgeKind edges, bool isLastNewSubdividedVertexOuter,
            out TriangularMeshEdgeKind c1, out TriangularMeshEdgeKind c2, out TriangularMeshEdgeKind c3, out TriangularMeshEdgeKind c4)
        {
            c1 = (TriangularMeshEdgeKind)(
                (int)(edges & (TriangularMeshEdgeKind.Side2 | TriangularMeshEdgeKind.Side3)) >> 3
            );
            c2 = (TriangularMeshEdgeKind)(
                ((int)(edges & TriangularMeshEdgeKind.Side2) >> 3) |
                ((int)(edges & TriangularMeshEdgeKind.Side3) >> 5) |
                (isLastNewSubdividedVertexOuter ? (int)TriangularMeshEdgeKind.Side1 : 0)
            );
            c3 = edges & TriangularMeshEdgeKind.Side3;
            c4 = edges & TriangularMeshEdgeKind.Side2;
        }

        /// <summary>
        /// In create3's call order, c1, c2 and c3 are the corner triangles at v1, v2 and v3. Each
        /// keeps only its own corner's vertex flag and drops one side flag. c4, the centre
        /// triangle, gets only the side bits shifted down 3 and no vertex flag.
        /// </summary>
        private static void template3_addEdge(TriangularMeshEdgeKind edges,
            out TriangularMeshEdgeKind c1, out TriangularMeshEdgeKind c2, out TriangularMeshEdgeKind c3, out TriangularMeshEdgeKind c4)
        {
            c1 = edges & ~(TriangularMeshEdgeKind.Vertex2 | TriangularMeshEdgeKind.Vertex3 | TriangularMeshEdgeKind.Side2);
            c2 = edges & ~(TriangularMeshEdgeKind.Vertex1 | TriangularMeshEdgeKind.Vertex3 | TriangularMeshEdgeKind.Side3);
            c3 = edges & ~(TriangularMeshEdgeKind.Vertex1 | TriangularMeshEdgeKind.Vertex2 | TriangularMeshEdgeKind.Side1);
            c4 = (TriangularMeshEdgeKind)(
                (int)(edges & (TriangularMeshEdgeKind.Side1 | TriangularMeshEdgeKind.Side2 | TriangularMeshEdgeKind.Side3)) >> 3
            );
        }
    }
}
