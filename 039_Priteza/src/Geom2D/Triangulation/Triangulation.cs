/*
 * Splits rings, with holes, into triangles indexed into one shared point array. The public
 * overloads copy ring points into an IndexedTriangleCollection and hand each resulting IndexedRing
 * to the private recursive Triangulate. That method drops degenerate rings, then clips corners in
 * InternalTriangulation. At each step it takes the vertex with the smallest X. If no other vertex
 * lies in the triangle formed with that vertex's neighbours, the corner is emitted. Otherwise the
 * ring is split by a diagonal, or a hole is stitched into it with a bridge. Rings are consumed,
 * and their Indexes are cleared.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Priteza.Geom2D.Triangulation
{
    public class Triangulation
    {
        public static IndexedTriangleCollection Triangulate(RingCollection rings)
        {
            IndexedTriangleCollection temp = new IndexedTriangleCollection();
            
            Triangulate(rings, temp);

            return temp;
        }

        /// <summary>
        /// Appends points to result, so result may already hold triangles; new triangle indexes
        /// point past the existing points.
        /// </summary>
        public static void Triangulate(RingCollection rings, IndexedTriangleCollection result)
        {
            IndexedRingCollection ringsColl = result.AddRings(rings);
            foreach (IndexedRing ring in ringsColl)
            {
                Triangulate(ring, result);
            }
        }

        public static IndexedTriangleCollection Triangulate(Ring ring)
        {
            IndexedTriangleCollection temp = new IndexedTriangleCollection();

            Triangulate(ring, temp);

            return temp;
        }

        public static void Triangulate(Ring ring, IndexedTriangleCollection result)
        {            
            Triangulate(result.AddRing(ring), result);

        }

        /// <summary>
        /// Rings whose area-to-edge ratio is tiny are skipped, and degenerate holes are detached
        /// before clipping. After the ring itself is done, each remaining inner ring goes through
        /// this method again so that rings nested inside it are handled. Holes already merged by a
        /// bridge have no indexes left by then.
        /// </summary>
        private static void Triangulate(IndexedRing ring, IndexedTriangleCollection result)
        {
            if (ring.IsEmpty(result.Points))
            {
                return;
            }

            // Iterates over an ArrayList copy, so removing from InnerRings during the loop does
            // not break enumeration.
            foreach (IndexedRing inner in new ArrayList(ring.InnerRings))
            {
                if (inner.IsEmpty(result.Points))
                {
                    ring.InnerRings.Remove(inner);
                }
            }

            InternalTriangulation(ring, result);
            foreach (IndexedRing inner in ring.InnerRings)
            {
                Triangulate(inner, result);
            }
        }

        /// <summary>
        /// Loops until two or fewer indexes remain. Each pass either emits one triangle and removes
        /// a vertex, or rewrites the ring through a split or bridge, so the loop moves forward.
        /// </summary>
        private static void InternalTriangulation(IndexedRing ring, IndexedTriangleCollection result)
        {
            while (ring.Indexes.Count > 2)
            {		
                int count = ring.Indexes.Count;

                // Despite the names, the chosen vertex has the smallest X. Ties go to the smallest
                // Y, and on a full tie the later position wins. Such an extreme vertex is a convex
                // corner, so its neighbours always bound a candidate triangle.
                int rightmostId = 0;
                double maxX = double.MaxValue;
                double maxY = double.MaxValue;
                for (int i = 0; i < count; i++)
                {
                    Point2D point = result.Points[ring.Indexes[i]];
                    
                    if (point.X <= maxX)
                    {
                        if (point.X != maxX || point.Y <= maxY)
                        {
                            rightmostId = i;
                            maxX = point.X;
                            maxY = point.Y;
                        }
                    }
                }

                // Neighbour positions wrap around the ring ends.
                int pre = rightmostId == 0 ? count - 1 : rightmostId - 1;
                int after = rightmostId == count - 1 ? 0 : rightmostId + 1;

                UInt16 rightmost = ring.Indexes[rightmostId];
                UInt16 preIndex = ring.Indexes[pre];
                UInt16 afterIndex = ring.Indexes[after];

                Point2D pointBefore = result.Points[preIndex];
                Point2D pointMiddle = result.Points[rightmost];
                Point2D pointAfter = result.Points[afterIndex];

                // make triangle
                Triangle triangle = new Triangle(pointBefore, pointMiddle, pointAfter);

                double nearestInTriangleY = double.MaxValue;

                // find next rightmost point
                maxX = Math.Max(pointBefore.X, pointAfter.X);
                // The box (X up to the farther neighbour, Y across all three vertices) rejects
                // most vertices before the exact Triangle.Contains test. That test excludes points
                // at a vertex but keeps points on an edge.
                double minY = Math.Min(pointBefore.Y, Math.Min(pointMiddle.Y, pointAfter.Y));
                maxY = Math.Max(pointBefore.Y, Math.Max(pointMiddle.Y, pointAfter.Y));

                int nearestId = -1;
                IndexedRing nearestRing = null;

                for (int i = 0; i < count; i++)
                {
                    UInt16 index = ring.Indexes[i];
                    if (index != preIndex && index != rightmost && index != afterIndex)
                    {
                        Point2D p = result.Points[index];
                        // if point is in triangle
                        if (p.X <= maxX && p.Y >= minY && p.Y <= maxY && triangle.Contains(p))
                        {
                            // maxX only shrinks, so the last candidate kept has the smallest X,
                            // and the smallest Y among equal X. Example: candidates (2,5) and
                            // (1,7) leave (1,7).
                            if (maxX != p.X || nearestInTriangleY > p.Y)
                            {
                                maxX = p.X;
                                nearestInTriangleY = p.Y;
                                nearestId = i;
                                nearestRing = ring;
                            }
                        }
                    }
                }

                // Hole vertices compete under the same rule, so the winner may sit on an inner
                // ring instead of the outer ring.
                foreach (IndexedRing inRing in ring.InnerRings)
                {
                    for (int i = 0; i < inRing.Indexes.Count; i++)
                    {
                        Point2D p = result.Points[inRing.Indexes[i]];
                        if (p.X <= maxX && p.Y >= minY && p.Y <= maxY && triangle.Contains(p))
                        {
                            if (maxX != p.X || nearestInTriangleY > p.Y)
                            {
                                maxX = p.X;
                                nearestInTriangleY = p.Y;
                                // Here nearestId is a position within inRing, not within ring.
                                nearestId = i;
                                nearestRing = inRing;
                            }
                        }
                    }
                }

                // When the blocking vertex belongs to this ring, the diagonal from the chosen
                // vertex to it splits the ring into two halves. The diagonal's endpoints belong to
                // both halves.
                if (nearestRing == ring)
                {
                    // divide current ring
                    IndexedRing ring1 = new IndexedRing();
                    IndexedRing ring2 = new IndexedRing();
                    // Both halves share the same inner ring objects. Once one half bridges a hole
                    // and clears it, the other half sees that hole as empty.
                    ring1.InnerRings.AddRange(ring.InnerRings);
                    ring2.InnerRings.AddRange(ring.InnerRings);
                    if (rightmostId > nearestId)
                    {
                        int swap = rightmostId;
                        rightmostId = nearestId;
                        nearestId = swap;
                    }
                    // Example: count 6 with positions 1 and 4 gives ring1 = positions 0,1,4,5 and
                    // ring2 = positions 1,2,3,4.
                    for (int i = 0; i < count; i++)
                    {
                        if (i <= rightmostId || i >= nearestId)
                        {
                            ring1.Add(ring.Indexes[i]);
                        }
                        if (i >= rightmostId && i <= nearestId)
                        {
                            ring2.Add(ring.Indexes[i]);
                        }
                    }
                    InternalTriangulation(ring1, result);
                    InternalTriangulation(ring2, result);
                    ring.Indexes.Clear();
                }
                else if (nearestRing != null)
                {
                    // make bridge between rings
                    // move points from inner to current and clear inner
                    UInt16Collection temp = new UInt16Collection();
                    // Builds one ring that runs to the hole, goes around it, and comes back. Both
                    // bridge ends appear twice. Example: ring [a,b,c,d] at position 1 with hole
                    // [x,y,z] at position 1 gives [a,b,y,z,x,y,b,c,d].
                    for (int i = 0; i <= rightmostId; i++)
                    {
                        temp.Add(ring.Indexes[i]);
                    }
                    for (int i = nearestId; i < nearestRing.Indexes.Count; i++)
                    {
                        temp.Add(nearestRing.Indexes[i]);
                    }
                    for (int i = 0; i <= nearestId; i++)
                    {
                        temp.Add(nearestRing.Indexes[i]);
                    }
                    for (int i = rightmostId; i < count; i++)
                    {
                        temp.Add(ring.Indexes[i]);
                    }
                    // The hole's points now live in this ring, so it is emptied. Rings nested
                    // inside the hole are triangulated directly.
                    nearestRing.Indexes.Clear();
                    foreach (IndexedRing inner in nearestRing.InnerRings)
                    {
                        InternalTriangulation(inner, result);
                    }
                    ring.Indexes.Clear();
                    ring.Indexes.AddRange(temp);
                }
                else
                {
                    // add simple triangle at rightmost point
                    result.Add(preIndex, rightmost, afterIndex);
                    // No vertex blocks the corner triangle, so the chosen vertex is clipped off
                    // and the ring shrinks by one.
                    ring.Indexes.RemoveAt(rightmostId);
                }
            }
            ring.Indexes.Clear();
        }
    }
}
