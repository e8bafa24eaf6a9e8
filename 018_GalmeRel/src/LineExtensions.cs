/*
 * Line helpers built on LineN: intersecting two lines in 2D or 3D, clipping a 2D line to a
 * rectangle, and finding on which side of a line a point lies. TryGetIntersection turns both lines
 * into a·x + b·y = c form through GetABCForm and solves the pair; GetIntersection and
 * GetRectangleIntersection build on it. The 3D method finds the closest points of two lines
 * instead. Failure is reported as false from TryGetIntersection, a NaN line from the 3D method,
 * null from GetRectangleIntersection, or UnknownAlgorithmProblemException where no consistent
 * answer is found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using GalmeRel.Shapes2;

namespace GalmeRel
{
    public static class LineExtensions
    {
        [Pure]
        public static Float2 GetIntersection(this LineN<Float2> _this, LineN<Float2> other,
            float epsilon = LineN.ParallelLinesTestEpsilon)
        {
            // Lines parallel within epsilon make TryGetIntersection return false, which becomes an
            // exception here; call TryGetIntersection directly when parallel input is expected.
            if (!_this.TryGetIntersection(other, out Float2 intersection, epsilon))
                throw new UnknownAlgorithmProblemException();

            return intersection;
        }

        /// <summary>
        /// Returns a line that starts at the point of line1 closest to line2 and points toward the
        /// closest point on line2. For example, line1 along x through the origin and line2 along y
        /// through (0,0,1) give mua = 0 and mub = 0, so Pa = (0,0,0), Pb = (0,0,1), and the result
        /// starts at the origin and points along z.
        /// </summary>
        public static LineN<Float3> CalculateLineLineIntersection(
            this LineN<Float3> line1,
            LineN<Float3> line2)
        {
            var p1 = line1.Start;
            var p2 = line1.SecondPoint;
            var p3 = line2.Start;
            var p4 = line2.SecondPoint;

            var P1 = p1;
            var P2 = p2;
            var P3 = p3;
            var P13 = P1 - P3;
            var P43 = p4 - p3;
            const float epsilon = 1e-8f;
            // Coinciding points on either line, and parallel lines (denom near zero), give a line
            // whose start and direction are NaN.
            if (P43.LengthSquared() < epsilon)
            {
                return new LineN<Float3>(Float3.NaN, Float3.NaN);
            }
            var P21 = P2 - P1;
            if (P21.LengthSquared() < epsilon)
            {
                return new LineN<Float3>(Float3.NaN, Float3.NaN);
            }

            // Dot products are taken in double so the denominator d2121·d4343 − d4321² keeps
            // precision when the lines are close to parallel.
            var d1343 = (double)P13.X * (double)P43.X + (double)P13.Y * (double)P43.Y +
                        (double)P13.Z * (double)P43.Z;
            var d4321 = (double)P43.X * (double)P21.X + (double)P43.Y * (double)P21.Y +
                        (double)P43.Z * (double)P21.Z;
            var d1321 = (double)P13.X * (double)P21.X + (double)P13.Y * (double)P21.Y +
                        (double)P13.Z * (double)P21.Z;
            var d4343 = (double)P43.X * (double)P43.X + (double)P43.Y * (double)P43.Y +
                        (double)P43.Z * (double)P43.Z;
            var d2121 = (double)P21.X * (double)P21.X + (double)P21.Y * (double)P21.Y +
                        (double)P21.Z * (double)P21.Z;

            var denom = d2121 * d4343 - d4321 * d4321;
            if (Math.Abs(denom) < epsilon)
            {
                return new LineN<Float3>(Float3.NaN, Float3.NaN);
            }

            var numer = d1343 * d4321 - d1321 * d4343;

            // mua and mub are the parameters of the two closest points along P21 and P43, measured
            // from P1 and P3.
            var mua = numer / denom;
            var mub = (d1343 + d4321 * mua) / d4343;

            var Pa = new Float3(
                (float)(P1.X + mua * P21.X),
                (float)(P1.Y + mua * P21.Y),
                (float)(P1.Z + mua * P21.Z));
            var Pb = new Float3(
                (float)(P3.X + mub * P43.X),
                (float)(P3.Y + mub * P43.Y),
                (float)(P3.Z + mub * P43.Z));

            // When the lines cross, Pb-Pa is close to zero, which the LineN constructor rejects by
            // throwing, so the common perpendicular of both lines is used as the direction then.
            var dir = Pb - Pa;
            if (dir.LengthSquared() < epsilon)
                dir = Float3.Cross(P21, P43);
            return new LineN<Float3>(Pa, dir);
        }

        public static bool TryGetIntersection(this LineN<Float2> _this, LineN<Float2> other, out Float2 intersection,
            float epsilon = LineN.ParallelLinesTestEpsilon)
        {
            // intersection stays (0,0) whenever false is returned.
            intersection = new Float2();

            if (_this.IsParallelTo(other, epsilon))
                return false;

            _this.GetABCForm(out float a1, out float b1, out float c1);
            other.GetABCForm(out float a2, out float b2, out float c2);
            // Cramer's rule on a1·x + b1·y = c1 and a2·x + b2·y = c2. For example, y = x through
            // the origin gives (-1, 1, 0), and the horizontal line through (0,1) gives (0, -1,
            // -1); the denominator is 1, so x = 1 and y = 1.
            float intersectionX = (c1 * b2 - b1 * c2) / (a1 * b2 - b1 * a2);
            float intersectionY = (a1 * c2 - c1 * a2) / (a1 * b2 - b1 * a2);

            // A denominator that reaches zero despite the parallel test yields NaN or infinity,
            // which is reported as an exception rather than as false.
            if (float.IsNaN(intersectionX) || float.IsNaN(intersectionY) ||
                float.IsInfinity(intersectionX) || float.IsInfinity(intersectionY))
                throw new UnknownAlgorithmProblemException();

            intersection = new Float2(intersectionX, intersectionY);

            return true;
        }

        public static void GetABCForm(this LineN<Float2> line, out float a, out float b, out float c)
        {
            // Near-horizontal lines use y − y0 = k(x − x0) with k = dy/dx, giving k·x − y = k·x0 −
            // y0. All others use x − x0 = l(y − y0) with l = dx/dy, so neither branch divides by a
            // near-zero component.
            if (Math.Abs(line.Direction.Y) < 1e-9f)
            {
                float k = line.Direction.Y / line.Direction.X;
                a = k;
                b = -1;
                c = k * line.Start.X - line.Start.Y;
                return;
            }

            float l = line.Direction.X / line.Direction.Y;
            a = -1;
            b = l;
            c = l * line.Start.Y - line.Start.X;
        }

        [Pure]
        public static bool IntersectsRectangle(this LineN<Float2> line, BoundingBoxN<Float2> rectangle, float epsilon)
             => line.GetRectangleIntersection(rectangle, epsilon) != null;

        [Pure]
        public static LineSegment GetRectangleIntersection(this LineN<Float2> line, BoundingBoxN<Float2> rectangle, float epsilon)
        {
            // The four sides as infinite lines: rect1 is x = min, rect2 is x = max, rect3 is y =
            // min and rect4 is y = max.
            var rect1 = LineN.FromPoints(rectangle.Minimum, new Float2(rectangle.Minimum.X, rectangle.Maximum.Y));
            var rect2 = LineN.FromPoints(rectangle.Maximum, new Float2(rectangle.Maximum.X, rectangle.Minimum.Y));
            var rect3 = LineN.FromPoints(rectangle.Minimum, new Float2(rectangle.Maximum.X, rectangle.Minimum.Y));
            var rect4 = LineN.FromPoints(rectangle.Maximum, new Float2(rectangle.Minimum.X, rectangle.Maximum.Y));

            // A line lying along a side returns that side directly.
            if (rect1.IsSameAs(line, epsilon))
                return new LineSegment(rectangle.Minimum, new Float2(rectangle.Minimum.X, rectangle.Maximum.Y));

            if (rect2.IsSameAs(line, epsilon))
                return new LineSegment(rectangle.Maximum, new Float2(rectangle.Maximum.X, rectangle.Minimum.Y));

            if (rect3.IsSameAs(line, epsilon))
                return new LineSegment(rectangle.Minimum, new Float2(rectangle.Maximum.X, rectangle.Minimum.Y));

            if (rect4.IsSameAs(line, epsilon))
                return new LineSegment(rectangle.Maximum, new Float2(rectangle.Minimum.X, rectangle.Maximum.Y));

            var intersections = new List<Float2>(4);
            if (rect1.TryGetIntersection(line, out Float2 i, epsilon))
                intersections.Add(i);
            if (rect2.TryGetIntersection(line, out i, epsilon))
                intersections.Add(i);
            if (rect3.TryGetIntersection(line, out i, epsilon))
                intersections.Add(i);
            if (rect4.TryGetIntersection(line, out i, epsilon))
                intersections.Add(i);

            // Only hits inside the rectangle are kept; a line through a corner meets two sides
            // there, so the same point can appear twice.
            var yes = intersections.Where(rectangle.Contains).ToArray();
            if (yes.Length == 0)
            {
                return null;
            }

            // Two kept points become the segment even when they are equal.
            if (yes.Length == 2)
            {
                return new LineSegment(yes[0], yes[1]);
            }

            // With one, three or four points, the first is paired with the first later point that
            // differs from it by more than epsilon. When Contains keeps boundary points, the
            // diagonal of the unit square hits (0,0) and (1,1) twice each and returns that
            // diagonal.
            var first = yes[0];
            for (int curIndex = 1; curIndex < yes.Length; curIndex++)
            {
                if (first.EpsilonEquals(yes[curIndex], epsilon)) continue;

                return new LineSegment(first, yes[curIndex]);
            }
            // Points that are all equal are accepted only for a rectangle of zero extent, which
            // returns a one-point segment; anything else is treated as an algorithm failure.
            if (MathF.EpsilonEquals(rectangle.GetMaxExtent(), 0, epsilon))
                return new LineSegment(first, first);

            throw new UnknownAlgorithmProblemException();
        }

        [Pure]
        public static float GetIntercept(this LineN<Float2> line)
        {
            var vector1 = line.Direction;
            // Returns the polar angle of the unit direction, not a coordinate.
            return vector1.GetPolarAngle();
        }

        [Pure]
        public static float GetYIntercept(this LineN<Float2> line)
        {
            // Evaluates y at x = 0 from SecondPoint and GetSlope, so a vertical line gives an
            // infinite or NaN result.
            return line.SecondPoint.Y - line.GetSlope() * line.SecondPoint.X;
        }

        [Pure]
        public static float GetSlope(this LineN<Float2> line)
        {
            // Start and SecondPoint are one unit apart, so the denominator is the direction's x
            // component; for a vertical line it is zero and float division gives infinity.
            return (line.SecondPoint.Y - line.Start.Y) / (line.SecondPoint.X - line.Start.X);
        }

        [Pure]
        public static LineSide GetLineSide(this LineN<Float2> line, Float2 point)
        {
            Float2 pos0 = line.Start;
            Float2 pos1 = line.SecondPoint;

            // Takes the sign of the 2D cross product of (point − Start) with the direction. For
            // Start (0,0), SecondPoint (1,0) and point (0,1), res = 0·0 − 1·1 = −1, so a point
            // above a rightward line is Down.
            var res = (point.X - pos0.X) * (pos1.Y - pos0.Y) - (point.Y - pos0.Y) * (pos1.X - pos0.X);

            if (res < 0)
                return LineSide.Down;
            else if (res > 0)
                return LineSide.Up;
            else
                return LineSide.OnTheLine;
        }

        public enum LineSide
        {
            Up,
            Down,
            OnTheLine,
        }

        /// <summary>
        /// Gives the perpendicular distance to the infinite line, measured to the projection from
        /// GetNearestPoint.
        /// </summary>
        [Pure]
        public static float DistanceTo(this LineN<Float2> line, Float2 point)
            => line.GetNearestPoint(point).DistanceTo(point);
    }
}
