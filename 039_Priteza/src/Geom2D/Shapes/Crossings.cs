using System;
using System.Collections.Generic;

namespace Priteza.Geom2D.Shapes
{
    /// <summary>
    /// The rows (Y ranges) of a rectangle that an outline passes on its right, counted by the
    /// even-odd rule: a row passed twice is not covered any more.
    /// </summary>
    public class Crossings
    {
        private readonly double m_xlo;
        private readonly double m_ylo;
        private readonly double m_xhi;
        private readonly double m_yhi;

        // Sorted, disjoint [start, end) ranges as start, end pairs.
        private readonly List<double> m_yranges = new List<double>();

        public Crossings(double xlo, double ylo, double xhi, double yhi)
        {
            m_xlo = xlo;
            m_ylo = ylo;
            m_xhi = xhi;
            m_yhi = yhi;
        }

        public double GetXLo() { return m_xlo; }
        public double GetYLo() { return m_ylo; }
        public double GetXHi() { return m_xhi; }
        public double GetYHi() { return m_yhi; }

        /// <summary>
        /// Crossings of the curves with the rectangle, or null when a curve runs through it.
        /// </summary>
        public static Crossings FindCrossings(List<Curve> curves, double xlo, double ylo, double xhi, double yhi)
        {
            Crossings cross = new Crossings(xlo, ylo, xhi, yhi);
            foreach (Curve c in curves)
            {
                if (c.AccumulateCrossings(cross))
                {
                    return null;
                }
            }
            return cross;
        }

        public bool IsEmpty()
        {
            return m_yranges.Count == 0;
        }

        /// <summary>
        /// True when one single range covers ystart to yend.
        /// </summary>
        public bool Covers(double ystart, double yend)
        {
            return m_yranges.Count == 2 && m_yranges[0] <= ystart && m_yranges[1] >= yend;
        }

        /// <summary>
        /// Toggles the rows from ystart to yend. A row is covered when an odd number of the
        /// recorded range ends lie at or above it, so equal ends cancel each other.
        /// </summary>
        public void Record(double ystart, double yend, int direction)
        {
            if (ystart >= yend)
            {
                return;
            }
            List<double> ends = new List<double>(m_yranges) { ystart, yend };
            ends.Sort();
            m_yranges.Clear();
            for (int i = 0; i < ends.Count; i++)
            {
                if (i + 1 < ends.Count && ends[i] == ends[i + 1])
                {
                    i++;
                    continue;
                }
                m_yranges.Add(ends[i]);
            }
        }
    }
}
