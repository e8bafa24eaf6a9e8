/*
 * Classifies each triangle of an indexed mesh by which of its sides and corners lie on the
 * boundary, returning flag values per triangle. First, every triangle side is put into a group
 * with the sides that share the same two vertex indices, or failing that, the same positions
 * within 0.001. A side left alone in its group is marked on its triangle. Then, for groups of
 * shared sides, a triangle marked with exactly one side passes that side's endpoints as corner
 * flags to the other triangles in the group, unless the matching corner already lies on a marked
 * side there. The ushort overload only widens indices and calls the int version.
 */
namespace GalmeRel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public static class MeshEdgeDetector
    {
        /// <summary>
        /// Copies indices into an int array so the int overload does all the work.
        /// </summary>
        public static TriangularMeshEdgeKind[] DetectForIndexedTriangularMesh(ushort[] indexes, Float3[] vertexes)
        {
            var ixs = new int[indexes.Length];
            for (var i = 0; i < indexes.Length; i++)
                ixs[i] = indexes[i];
            return DetectForIndexedTriangularMesh(ixs, vertexes);
        }
        /// <summary>
        ///     Detects the edges of an indexed triangle mesh.
        /// </summary>
        /// <param name="indexes">Length must be divisible by 3.</param>
        /// <returns>Array index is an index of a triangle in <paramref name="indexes" />.</returns>
        public static TriangularMeshEdgeKind[] DetectForIndexedTriangularMesh(int[] indexes, Float3[] vertexes)
        {
            // Needs at least one whole triangle and a length divisible by 3; a partial triangle is
            // rejected rather than ignored.
            if (indexes == null || indexes.Length < 3 || indexes.Length % 3 != 0)
            {
                throw new ArgumentException("Value should not be null, the length should be greater or equal than 3 and base of 3.", nameof(indexes));
            }

            if (vertexes == null || vertexes.Length < 3)
            {
                throw new ArgumentException("Value should not be null, the length should be greater or equal than 3.");
            }

            // Each inner list is a group of triangle sides that coincide; its first entry stands
            // for the whole group in later comparisons.
            var edges = new List<List<TriangularMeshEdgeInfo>>();
            var triCount = indexes.Length / 3;

            // find the edges and vertexes
            for (var triIndex = 0; triIndex < triCount; triIndex++)
            {
                var base1 = triIndex * 3;
                for (var e = 0; e < 3; e++)
                {
                    var found = false;
                    // Side index e selects Side1, Side2 or Side3, whose corners are 0-1, 1-2 and
                    // 2-0 of the triangle.
                    var edgeKind = TriangularMeshEdgeKindFromSideIndex(e);
                    GetPointIndexes(edgeKind, out var idx1, out var idx2);
                    var vertexIndex1 = indexes[base1 + idx1];
                    var vertexIndex2 = indexes[base1 + idx2];
                    // check if vertexes and sides are directly connected
                    foreach (var connectedEdge in edges)
                    {
                        // Only the group's first side is compared, matching index pairs in either
                        // order, so shared sides are found even when the two triangles wind
                        // opposite ways.
                        GetPointIndexes(connectedEdge[0].Kind, out var idx3, out var idx4);
                        var triBase = connectedEdge[0].PrimitiveIndex * 3;
                        var vertexIndex3 = indexes[triBase + idx3];
                        var vertexIndex4 = indexes[triBase + idx4];
                        if ((vertexIndex1 == vertexIndex3 && vertexIndex2 == vertexIndex4) ||
                            (vertexIndex1 == vertexIndex4 && vertexIndex2 == vertexIndex3))
                        {
                            connectedEdge.Add(new TriangularMeshEdgeInfo
                            {
                                PrimitiveIndex = triIndex,
                                Kind = edgeKind
                            });
                            found = true;
                            break;
                        }
                    }

                    var vertex1 = vertexes[vertexIndex1];
                    var vertex2 = vertexes[vertexIndex2];
                    // check if sides and vertexes are coincident, that is the same but is not index connected
                    if (!found)
                    {
                        // Fallback for sides that touch in space but use different vertex indices:
                        // each end must match within 0.001, again in either order.
                        foreach (var connectedEdge in edges)
                        {
                            var points = GetPoints(connectedEdge[0], indexes, vertexes);
                            if (points.Length != 2) continue;
                            var point1 = points[0];
                            var point2 = points[1];
                            if ((vertex1.EpsilonEquals(point1, 0.001f) && vertex2.EpsilonEquals(point2, 0.001f)) ||
                                (vertex1.EpsilonEquals(point2, 0.001f) && vertex2.EpsilonEquals(point1, 0.001f)))
                            {
                                connectedEdge.Add(new TriangularMeshEdgeInfo
                                {
                                    PrimitiveIndex = triIndex,
                                    Kind = edgeKind
                                });
                                found = true;
                                break;
                            }
                        }
                    }

                    // if no connected and coincident side have been found, start a new list
                    if (!found)
                    {
                        // No match, so this side starts its own group.
                        var newList = new List<TriangularMeshEdgeInfo>
                        {
                            new TriangularMeshEdgeInfo
                            {
                                PrimitiveIndex = triIndex,
                                Kind = edgeKind
                            }
                        };
                        edges.Add(newList);
                    }
                }
            }

            // Flags are combined per triangle with bitwise OR; a triangle with no boundary keeps
            // the default value. Example: triangles (0,1,2) and (2,1,3) share indices 1 and 2, so
            // their group holds (0, Side2) and (1, Side1); the other four sides are alone, giving
            // Side1|Side3 for triangle 0 and Side2|Side3 for triangle 1.
            var result = new TriangularMeshEdgeKind[triCount];
            // First add all single edges
            foreach (var info in edges.Where(s => s.Count == 1))
            {
                result[info[0].PrimitiveIndex] |= info[0].Kind;
            }

            foreach (var edgeSet in edges.Where(s => s.Count > 1))
            {
                for (var i = 0; i < edgeSet.Count; i++)
                {
                    // The triangle's own marked sides from the first pass are used here, not the
                    // kind of the shared side in this group. In the example above both triangles
                    // have two sides marked, so the switch takes the default branch and adds no
                    // corner flags.
                    var side = result[edgeSet[i].PrimitiveIndex] & (TriangularMeshEdgeKind.Side1 | TriangularMeshEdgeKind.Side2 | TriangularMeshEdgeKind.Side3);
                    var primitive = edgeSet[i].PrimitiveIndex;
                    int[] sideIndexes;
                    Float3[] sidePoints;
                    switch (side)
                    {
                        case TriangularMeshEdgeKind.None:
                            continue;
                        case TriangularMeshEdgeKind.Side1:
                            sideIndexes = new[] { indexes[primitive * 3 + 0], indexes[primitive * 3 + 1] };
                            sidePoints = new[] { vertexes[sideIndexes[0]], vertexes[sideIndexes[1]] };
                            break;
                        case TriangularMeshEdgeKind.Side2:
                            sideIndexes = new[] { indexes[primitive * 3 + 1], indexes[primitive * 3 + 2] };
                            sidePoints = new[] { vertexes[sideIndexes[0]], vertexes[sideIndexes[1]] };
                            break;
                        case TriangularMeshEdgeKind.Side3:
                            sideIndexes = new[] { indexes[primitive * 3 + 2], indexes[primitive * 3 + 0] };
                            sidePoints = new[] { vertexes[sideIndexes[0]], vertexes[sideIndexes[1]] };
                            break;
                        default:
                            continue;
                    }

                    // Every other triangle in the group receives corner flags from this triangle's
                    // marked side.
                    for (var j = 0; j < edgeSet.Count; j++)
                    {
                        if (i == j) continue;
                        var otherPrimitive = edgeSet[j].PrimitiveIndex;
                        for (var x = 0; x < 2; x++)
                        {
                            var idx = sideIndexes[x];
                            var pos = sidePoints[x];

                            for (var z = 0; z < 3; z++)
                            {
                                var otherIndex = indexes[otherPrimitive * 3 + z];
                                var otherPoint = vertexes[otherIndex];

                                // A corner of the other triangle matches an endpoint when it has
                                // the same vertex index or lies within 0.001 of it.
                                if (idx != otherIndex && !pos.EpsilonEquals(otherPoint, 0.001f))
                                {
                                    continue;
                                }

                                // Corner z maps to Vertex1, Vertex2 or Vertex3; the flag is
                                // dropped when that corner is an end of a side already marked on
                                // the other triangle, since the side flag already covers it.
                                var finalOtherKind = TriangularMeshEdgeKindFromPointIndex(z);

                                if ((result[otherPrimitive] & TriangularMeshEdgeKind.Side1) != 0)
                                {
                                    finalOtherKind &= ~(TriangularMeshEdgeKind.Vertex1 | TriangularMeshEdgeKind.Vertex2);
                                }
                                if ((result[otherPrimitive] & TriangularMeshEdgeKind.Side2) != 0)
                                {
                                    finalOtherKind &= ~(TriangularMeshEdgeKind.Vertex2 | TriangularMeshEdgeKind.Vertex3);
                                }
                                if ((result[otherPrimitive] & TriangularMeshEdgeKind.Side3) != 0)
                                {
                                    finalOtherKind &= ~(TriangularMeshEdgeKind.Vertex1 | TriangularMeshEdgeKind.Vertex3);
                                }
                                result[otherPrimitive] |= finalOtherKind;
                                // Only the first matching corner is taken for each endpoint.
                                break;
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns one position for a corner kind and two for a side kind, in the side's corner
        /// order; the groups built above hold only side kinds, so the two-point case is the one
        /// reached there.
        /// </summary>
        private static Float3[] GetPoints(TriangularMeshEdgeInfo ti, IList<int> meshIndexes, IList<Float3> meshPoints)
        {
            switch (ti.Kind)
            {
                case TriangularMeshEdgeKind.Vertex1:
                    return new[] { meshPoints[meshIndexes[ti.PrimitiveIndex * 3]] };
                case TriangularMeshEdgeKind.Vertex2:
                    return new[] { meshPoints[meshIndexes[ti.PrimitiveIndex * 3 + 1]] };
                case TriangularMeshEdgeKind.Vertex3:
                    return new[] { meshPoints[meshIndexes[ti.PrimitiveIndex * 3 + 2]] };
                case TriangularMeshEdgeKind.Side1:
                    return new[] { meshPoints[meshIndexes[ti.PrimitiveIndex * 3]], meshPoints[meshIndexes[ti.PrimitiveIndex * 3 + 1]] };
                case TriangularMeshEdgeKind.Side2:
                    return new[] { meshPoints[meshIndexes[ti.PrimitiveIndex * 3 + 1]], meshPoints[meshIndexes[ti.PrimitiveIndex * 3 + 2]] };
                case TriangularMeshEdgeKind.Side3:
                    return new[] { meshPoints[meshIndexes[ti.PrimitiveIndex * 3 + 2]], meshPoints[meshIndexes[ti.PrimitiveIndex * 3]] };
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Gives the two positions within a triangle's index triplet that bound a side; any kind
        /// other than a single side throws.
        /// </summary>
        private static void GetPointIndexes(TriangularMeshEdgeKind kind, out int index1, out int index2)
        {
            switch (kind)
            {
                case TriangularMeshEdgeKind.Side1:
                    index1 = 0;
                    index2 = 1;
                    break;
                case TriangularMeshEdgeKind.Side2:
                    index1 = 1;
                    index2 = 2;
                    break;
                case TriangularMeshEdgeKind.Side3:
                    index1 = 2;
                    index2 = 0;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Maps a corner position 0..2 to its single corner flag.
        /// </summary>
        private static TriangularMeshEdgeKind TriangularMeshEdgeKindFromPointIndex(int index)
        {
            switch (index)
            {
                case 0:
                    return TriangularMeshEdgeKind.Vertex1;
                case 1:
                    return TriangularMeshEdgeKind.Vertex2;
                case 2:
                    return TriangularMeshEdgeKind.Vertex3;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Maps a side position 0..2 to its single side flag.
        /// </summary>
        private static TriangularMeshEdgeKind TriangularMeshEdgeKindFromSideIndex(int index)
        {
            switch (index)
            {
                case 0:
                    return TriangularMeshEdgeKind.Side1;
                case 1:
                    return TriangularMeshEdgeKind.Side2;
                case 2:
                    return TriangularMeshEdgeKind.Side3;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
