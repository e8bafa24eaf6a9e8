/*
 * Collects indexed triangles together with one flat point array that their indexes refer to.
 * AddRing and AddRings first grow the array by the total point count of the rings, inner rings
 * included. AddPoints then copies points depth-first, handing out consecutive indexes and
 * returning an IndexedRing tree with the same shape. New rings are appended after points that are
 * already stored, so earlier triangles keep valid indexes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priteza.Geom2D.Triangulation
{
    public class IndexedTriangleCollection : List<IndexedTriangle>
    {
        /// <summary>
        /// Null until PointsLength is first assigned; the PointsLength getter reports 0 in that
        /// state.
        /// </summary>
        private Point2D[] m_points;

        /// <summary>
        /// Example: with 10 points already stored and a ring of 4 points holding an inner ring of
        /// 3, the array grows to 17, the outer ring gets 10..13 and the inner ring gets 14..16.
        /// </summary>
        public IndexedRing AddRing(Ring ring)
        {
            // this index is start for iteration
            UInt16 index = PointsLength;

            this.PointsLength += GetSize(ring);

            // index is a reference
            return this.AddPoints(ring, ref index);
        }

        /// <summary>
        /// Sums all sizes first so the array is reallocated only once, then fills each ring in
        /// turn. The shared index carries on from one ring to the next.
        /// </summary>
        public IndexedRingCollection AddRings(RingCollection rings)
        {
            // index is start for iteration
            UInt16 index = PointsLength;
            
            // allocate
            UInt16 allocate = PointsLength;
            foreach (Ring ring in rings)
            {
                allocate += GetSize(ring);
            }            
            this.PointsLength = allocate;
                        
            IndexedRingCollection rs = new IndexedRingCollection();
            foreach (Ring r in rings)
            {
                rs.Add(this.AddPoints(r, ref index));
            }
            return rs;
        }

        public UInt16 PointsLength
        {
            get
            {
                return Points == null ? (UInt16)0 : (UInt16)Points.Length;
            }
            // The first assignment allocates a fresh array. Later assignments copy the old
            // contents into a new array of the new size, keeping the prefix, and truncating if the
            // array shrinks.
            set
            {
                if (this.m_points == null)
                {
                    this.m_points = new Point2D[value];
                    return;
                }

                UInt16 oldSize = (UInt16)this.Points.Length;
                Point2D[] arr = new Point2D[value];
                Array.Copy(this.Points, arr, Math.Min(value, oldSize));
                this.m_points = arr;
            }
        }

        /// <summary>
        /// Counts this ring's points plus those of all nested rings. Arithmetic is done in ushort,
        /// so totals above 65535 wrap in an unchecked context.
        /// </summary>
        private static UInt16 GetSize(Ring ring)
        {
            UInt16 count = (UInt16)(ring.Points.Count);
            foreach (Ring innerRing in ring.InnerRings)
            {
                count += GetSize(innerRing);
            }
            return count;
        }

        // index is a reference
        private IndexedRing AddPoints(Ring ring, ref UInt16 index)
        {
            // Outer points get the next count indexes and are copied to that spot. index then
            // advances past them, so each inner ring, handled depth-first, lands right after the
            // points before it.
            IndexedRing result = new IndexedRing();
            UInt16 count = (UInt16)ring.Points.Count;
            for (UInt16 i = index; i < count + index; i++)
            {
                result.Indexes.Add(i);
            }
            ring.Points.CopyTo(this.Points, index);

            // index is a reference
            index = (UInt16)(index + count);

            foreach (Ring innerRing in ring.InnerRings)
            {
                result.InnerRings.Add(this.AddPoints(innerRing, ref index));
            }

            return result;
        }

        public Point2D[] Points
        {
            get
            {
                return m_points;
            }
        }

        public void Add(UInt16 p1, UInt16 p2, UInt16 p3)
        {
            this.Add(new IndexedTriangle(p1, p2, p3));
        }

    }
}
