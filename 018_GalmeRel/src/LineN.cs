/*
 * Defines LineN<T>, an infinite line stored as a start point and a unit direction in any vector
 * type, and the LineN helpers that build 2D lines from an angle or lines from two points. The
 * constructor normalizes the direction and precomputes SecondPoint one unit along it, which other
 * methods use as a second point on the line. Normalize and IsSameAs compare lines by sliding each
 * start to where its first coordinate is zero.
 */
using JetBrains.Annotations;
using GalmeRel.Shapes2;

namespace GalmeRel
{
    public static class LineN
    {
        /// <summary>
        /// Shared default tolerance for parallel tests, angle snapping and point equality.
        /// </summary>
        public const float ParallelLinesTestEpsilon = 1e-6f;

        public static LineN<Float2> FromAngleAndPoint(float angle, Float2 point)
        {
            var direction = Float2.FromPolarCoordinates(angle, 1);
            // Angles within tolerance of ±π/2 and ±π are replaced by vectors with exact zero
            // components: +π/2 gives (0,1), −π/2 gives (0,−1), π gives (−1,0) and −π gives (1,0).
            if (MathF.EpsilonEquals(angle, (float)(System.Math.PI / 2), ParallelLinesTestEpsilon))
            {
                direction = new Float2(0.0f, 1.0f);
            }
            if (MathF.EpsilonEquals(angle, -(float)(System.Math.PI / 2), ParallelLinesTestEpsilon))
            {
                direction = new Float2(0.0f, -1.0f);
            }
            if (MathF.EpsilonEquals(angle, -(float)System.Math.PI, ParallelLinesTestEpsilon))
            {
                direction = new Float2(1.0f, 0.0f);
            }
            if (MathF.EpsilonEquals(angle, (float)System.Math.PI, ParallelLinesTestEpsilon))
            {
                direction = new Float2(-1.0f, 0.0f);
            }

            return new LineN<Float2>(point, direction);
        }

        public static LineN<T> FromPoints<T>(T point1, T point2)
            where T : IVector<T>, IEpsilonEquatable<T, float>
        {
            return new LineN<T>(point1, point2.Subtract(point1));
        }

        public static bool TryMakeFromPoints<T>(T point1, T point2, out LineN<T> line, float epsilon = ParallelLinesTestEpsilon)
            where T : IVector<T>, IEpsilonEquatable<T, float>
        {
            line = default;

            // Equal points would make the constructor throw, so they are caught here and reported
            // as false.
            if (point1.EpsilonEquals(point2, epsilon))
                return false;

            line = FromPoints(point1, point2);
            return true;
        }
    }

    public class LineN<T> where T : IVector<T>, IEpsilonEquatable<T, float>
    {
        public readonly T Direction, SecondPoint, Start;

        public LineN(T start, T direction)
        {
            this.Start = start;
            // Directions shorter than 1e-5 throw, since they cannot be normalized.
            if (MathF.EpsilonEquals(direction.Length(), 0, 1e-5f))
                throw new UnknownAlgorithmProblemException();
            this.Direction = direction.Normalize();
            SecondPoint = Start.Add(Direction);
        }

        [Pure]
        public T CalculatePoint(float t) => Start.Add(Direction.Scale(t));

        [Pure]
        public T GetNearestPoint(T point)
        {
            // https://math.stackexchange.com/a/538544
            var U = Start.Subtract(point);
            // Removes the part of U that lies along the unit direction, leaving the perpendicular
            // offset from the point to the line. For Start (0,1), direction (1,0) and point (3,5):
            // U = (−3,−4), Direction·U = −3, d = (0,−4), and the result is (3,1).
            var d = U.Subtract(Direction.Scale(Direction.Dot(U)));
            return point.Add(d);
        }

        [Pure]
        public bool IsNormalized(float epsilon) => MathF.EpsilonEquals(Start[0], 0, epsilon);

        [Pure]
        public bool IsParallelTo(LineN<T> other, float epsilon = LineN.ParallelLinesTestEpsilon) =>
            Direction.EpsilonEquals(other.Direction, epsilon) || Direction.EpsilonEquals(other.Direction.Scale(-1), epsilon);

        /// <summary>
        /// Compares both lines after moving their starts to where the first coordinate is zero, or,
        /// when the direction has no first component, by projecting the other start onto this line.
        /// </summary>
        [Pure]
        public bool IsSameAs(LineN<T> other, float epsilon) =>
            IsParallelTo(other, epsilon) && 
            (MathF.EpsilonEquals(Direction[0], 0, epsilon)
                ? GetNearestPoint(other.Start).EpsilonEquals(other.Start, epsilon)
                : Normalize(epsilon).Start.EpsilonEquals(other.Normalize(epsilon).Start, epsilon));

        [Pure]
        public LineN<T> Normalize(float epsilon = 0)
        {
            if (IsNormalized(epsilon)) return this;

            float[] newStart;

            newStart = new float[Start.Dimensions];

            for (var i = 1; i < Start.Dimensions; i++)
            {
                // Slides along the line by −Start[0]/Direction[0], so the first coordinate becomes
                // zero and is left at 0 in the new array. For example, start (2,3) with direction
                // (0.6,0.8) gives (0, 3 − 2·0.8/0.6) ≈ (0, 0.333). Direction[0] must be nonzero,
                // which IsSameAs checks first.
                newStart[i] = Start[i] - Start[0] * Direction[i] / Direction[0];
            }
            return new LineN<T>(Start.Make(newStart), Direction);
        }

        [Pure]
        public float TForPoint(T point, float epsilon)
        {
            float t;
            // Returns the t at which CalculatePoint reaches zero in the second coordinate when the
            // direction is about (1, …), and in the first coordinate otherwise.
            if (MathF.EpsilonEquals(Direction[0], 1, epsilon))
            {
                t = -Start[1] / Direction[1];
                return t;
            }

            t = -Start[0] / Direction[0];
            return t;
        }
    }
}
