/*
 * List of vectors with helpers for de-duplication, either by exact components or by direction
 * ignoring component signs, and for finding the shortest entry.
 */
using System;
using System.Collections.Generic;

namespace Priteza.Geom2D
{
    public class Vector2DCollection : List<Vector2D>
    {
        /// <summary>
        /// Returns -1 if an entry has exactly the same components, otherwise appends and returns
        /// the new position.
        /// </summary>
        public int AddUnique(Vector2D vector)
        {
            foreach (Vector2D v in this)
            {
                if ((v.X == vector.X) && (v.Y == vector.Y))
                {
                    return -1;
                }
            }
            Add(vector);

            return this.Count - 1;
        }

        /// <summary>
        /// True if some entry lies strictly inside the open square of half-width eps around (x, y).
        /// </summary>
        public bool Contains(double x, double y, double eps)
        {
            foreach (Vector2D v in this)
            {
                if (v.X - eps < x && v.X + eps > x && v.Y - eps < y && v.Y + eps > y)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Normalizes the query, then compares absolute component values within eps. Opposite and
        /// mirrored directions therefore match: (1,1) matches (-1,-1) and (1,-1).
        /// </summary>
        public bool ContainsDirection(double x, double y, double eps)
        {
            Vector2D v = new Vector2D(x, y);
            v.Normalize();
            double vx = Math.Abs(v.X);
            double vy = Math.Abs(v.Y);

            foreach (Vector2D v1 in this)
            {
                v1.Normalize();
                double deltax = Math.Abs(Math.Abs(v1.X) - vx);
                double deltay = Math.Abs(Math.Abs(v1.Y) - vy);
                if ((deltax < eps) && (deltay < eps))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Uses a fixed 0.01 tolerance and returns -1 when a matching direction already exists.
        /// </summary>
        public int AddUniqueDirection(Vector2D vector)
        {
            if (this.ContainsDirection(vector.X, vector.Y, 0.01))
            {
                return -1;
            }
            Add(vector);

            return this.Count - 1;
        }

        /// <summary>
        /// Compares squared lengths. The strict &lt; keeps the first of equal-length entries, and
        /// an empty list returns Vector2D.NaN.
        /// </summary>
        public Vector2D GetShortestVector()
        {
            double shortestLength = double.MaxValue;
            Vector2D shortestVect = Vector2D.NaN;
            for (int i = 0; i < this.Count; i++)
            {
                double currentLength = this[i].LengthSqr();
                if (currentLength < shortestLength)
                {
                    shortestLength = currentLength;
                    shortestVect = this[i];
                }
            }
            return shortestVect;
        }
    }
}
