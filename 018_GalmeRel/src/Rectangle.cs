/*
 * Represents an integer, pixel-addressed rectangle as four public mutable fields, with derived
 * edges, a half-open containment test and value equality. Equality, both operators and the hash
 * all use the same four fields, so rectangles that are equal always hash alike.
 */
using System;
using System.Runtime.InteropServices;

namespace GalmeRel
{
    /// <summary>
    /// Integer rectangle in pixels, e.g. a viewport: X and Y are the top left corner.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct Rectangle : IEquatable<Rectangle>
    {
        public static readonly Rectangle Empty = new Rectangle();

        public int X;
        public int Y;
        public int Width;
        public int Height;

        public Rectangle(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public int Left => X;

        public int Top => Y;

        /// <summary>
        /// Right is an exclusive edge: with X 10 and Width 5 it is 15, so Contains accepts x from
        /// 10 to 14 only.
        /// </summary>
        public int Right => X + Width;

        public int Bottom => Y + Height;

        /// <summary>
        /// True for a pixel inside; the right and bottom edges are outside.
        /// </summary>
        public bool Contains(int x, int y) => x >= X && x < Right && y >= Y && y < Bottom;

        /// <summary>
        /// Goes through Equals, so == and Equals always give the same answer.
        /// </summary>
        public static bool operator ==(Rectangle left, Rectangle right) => left.Equals(right);

        public static bool operator !=(Rectangle left, Rectangle right) => !left.Equals(right);

        public bool Equals(Rectangle other) => X == other.X && Y == other.Y && Width == other.Width && Height == other.Height;

        public override bool Equals(object obj) => obj is Rectangle other && Equals(other);

        public override int GetHashCode()
        {
            // Overflow from the multiplications wraps instead of throwing, even in a checked
            // build.
            unchecked
            {
                int hash = X;
                // Each step multiplies the running hash by 397 before mixing in the next field, so
                // swapped X and Y values usually hash differently.
                hash = (hash * 397) ^ Y;
                hash = (hash * 397) ^ Width;
                hash = (hash * 397) ^ Height;
                return hash;
            }
        }

        public override string ToString() => string.Format("X:{0} Y:{1} Width:{2} Height:{3}", X, Y, Width, Height);
    }
}
