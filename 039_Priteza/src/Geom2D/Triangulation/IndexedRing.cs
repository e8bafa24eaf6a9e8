/*
 * Describes a closed outline as positions into a shared point array, with nested inner rings
 * hanging below it. The triangulator consumes these rings by editing and clearing their Indexes.
 * The private measures compare a ring's area with the sum of its squared edge lengths so that thin
 * or collapsed rings can be recognized and skipped.
 */
using System;
using System.Collections.Generic;

namespace Priteza.Geom2D.Triangulation
{
    public class IndexedRing
    {
        /// <summary>
        /// Positions into the point array that callers pass to the area methods. The closing edge
        /// from the last index back to the first is implied, not stored.
        /// </summary>
        private UInt16Collection m_indexes = new UInt16Collection();

        private IndexedRingCollection m_rings = new IndexedRingCollection();

        internal IndexedRing()
        { }

        public UInt16Collection Indexes
        {
            get
            {
                return this.m_indexes;
            }
        }

        public void Add(UInt16 index)
        {
            this.Indexes.Add(index);
        }

        public IndexedRingCollection InnerRings
        {
            get
            {
                return this.m_rings;
            }
        }

        /// <summary>
        /// Deep copy: index lists are copied and each inner ring is cloned recursively, so editing
        /// the copy leaves this ring untouched.
        /// </summary>
        public IndexedRing Clone()
        {
            IndexedRing ring = new IndexedRing();
            ring.Indexes.AddRange(this.Indexes);
            foreach (IndexedRing innerRing in this.InnerRings)
            {
                ring.InnerRings.Add(innerRing.Clone());
            }
            return ring;

        }

        /// <summary>
        /// Sums squared edge lengths, which is not the square of the perimeter. lastpoint starts at
        /// the final index, so the closing edge is included. Unit square: 4 edges of 1 gives 4.
        /// </summary>
        private double GetPerimeterSqr(Point2D[] points)
        {
            if (Indexes.Count == 0)
                return 0;

            double perimeter = 0;
            Point2D lastpoint = points[Indexes[Indexes.Count - 1]];

            foreach (UInt16 index in Indexes)
            {
                Point2D point = points[index];
                perimeter += point.DistanceSqr(lastpoint);
                lastpoint = point;
            }

            return perimeter;

        }

        /// <summary>
        /// Shoelace formula with (x_prev + x)(y_prev - y) terms. The absolute value makes the
        /// result independent of winding; a unit square gives 1.
        /// </summary>
        private double GetArea(Point2D[] points)
        {
            if (Indexes.Count == 0)
                return 0;

            double area = 0;
            Point2D lastpoint = points[Indexes[Indexes.Count - 1]];

            foreach (UInt16 index in Indexes)
            {
                Point2D point = points[index];
                area += ((lastpoint.X + point.X) * (lastpoint.Y - point.Y));
                lastpoint = point;            
            }
            return Math.Abs(area / 2);            

        }

        private double GetRelation(Point2D[] points)
        {
            return GetArea(points) / GetPerimeterSqr(points);
        }

        /// <summary>
        /// The ratio is scale-free: a unit square gives 1/4 = 0.25, while a sliver gives nearly 0.
        /// With no indexes, or all points coincident, the ratio is 0/0 = NaN; that compares false,
        /// so such a ring is not reported as empty.
        /// </summary>
        public bool IsEmpty(Point2D[] points)
        {
            return GetRelation(points) < 0.0000000001;
        }

        /// <summary>
        /// Example: four indexes and two non-empty inner rings give "4 + 2"; with no non-empty
        /// inner rings, only "4".
        /// </summary>
        public override string ToString()
        {
            int i = 0;
            foreach (IndexedRing ring in this.InnerRings)
            {
                if (ring.Indexes.Count > 0)
                    i++;
            }

            return this.Indexes.Count + (i > 0 ? " + " + i : "");
        }

    }
}
