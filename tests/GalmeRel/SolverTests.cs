using System;
using System.Linq;
using GalmeRel;
using GalmeRel.Shapes2;
using Xunit;

namespace Program.Tests.GalmeRel
{
    public class SolverTests
    {
        [Fact]
        public void BisectionFindsWhereTheCriteriaTurns()
        {
            Func<float, bool> belowRootOfTwo = x => x * x < 2;

            // The returned value is the failing side, within epsilon of the turn.
            float open = BisectionHelper.BinarySearchOpen(belowRootOfTwo, 0, 0.25f, 1e-4f);
            Assert.InRange(open, 1.41421f, 1.41421f + 1e-4f);
            Assert.InRange(BisectionHelper.BinarySearch(belowRootOfTwo, 0, 4, 1e-4f), 1.41421f, 1.41421f + 1e-4f);
            // A start step within half of epsilon returns the start without searching.
            Assert.Equal(3f, BisectionHelper.BinarySearchOpen(x => throw new InvalidOperationException(), 3, 1e-5f, 1e-4f));

            // The target of a rising function is bracketed by doubling, then bisected; the random
            // probes may stop early when two of them give nearly the same value, so only near it.
            Assert.InRange(BisectionHelper.Bisection(x => x * x * x, 8, 1e-3f), 1.9f, 2.1f);
        }

        [Fact]
        public void LinesIntersectByTheirEquations()
        {
            var rising = LineN.FromPoints(new Float2(0, 0), new Float2(2, 2));
            var falling = LineN.FromPoints(new Float2(0, 2), new Float2(2, 0));
            Assert.True(rising.GetIntersection(falling).EpsilonEquals(new Float2(1, 1), 1e-5f));

            var parallel = LineN.FromPoints(new Float2(0, 1), new Float2(1, 2));
            Assert.False(rising.TryGetIntersection(parallel, out _));
            Assert.Throws<UnknownAlgorithmProblemException>(() => rising.GetIntersection(parallel));
            Assert.Equal(1f, rising.GetSlope(), 5);
            Assert.Equal(LineExtensions.LineSide.Up, rising.GetLineSide(new Float2(2, 0)));
            Assert.Equal((float)Math.Sqrt(2), rising.DistanceTo(new Float2(2, 0)), 5);

            // The shortest link between two skew lines runs from one to the other.
            var xAxis = LineN.FromPoints(Float3.Zero, Float3.UnitX);
            var raisedY = LineN.FromPoints(new Float3(3, 0, 1), new Float3(3, 1, 1));
            var link = xAxis.CalculateLineLineIntersection(raisedY);
            Assert.True(link.Start.EpsilonEquals(new Float3(3, 0, 0), 1e-5f));
            Assert.True(link.Direction.EpsilonEquals(Float3.UnitZ, 1e-5f));

            // The clipped part of a line crossing a rectangle.
            var box = new BoundingBoxN<Float2>(new Float2(0, 0), new Float2(4, 4));
            var inside = LineN.FromPoints(new Float2(-1, 1), new Float2(5, 1)).GetRectangleIntersection(box, 1e-5f);
            Assert.Equal(4f, inside.Start.DistanceTo(inside.End), 4);
            Assert.Null(LineN.FromPoints(new Float2(-1, 5), new Float2(5, 5)).GetRectangleIntersection(box, 1e-5f));
        }

        [Fact]
        public void BezierPolynomialsEvaluateSubdivideAndIntersect()
        {
            var p = new[] { new Float2(0, 0), new Float2(1, 2), new Float2(3, 2), new Float2(4, 0) };
            var cubic = new Bezier3<Float2>(p[0], p[1], p[2], p[3]);
            var general = new NBezier<Float2>(p);

            // Bernstein form and de Casteljau agree; (1 + 3) * 3/8 + ... gives (2, 1.5) at the middle.
            Assert.True(cubic.CalculatePoint(0.5f).EpsilonEquals(new Float2(2, 1.5f), 1e-5f));
            Assert.True(general.CalculatePoint(0.3f).EpsilonEquals(cubic.CalculatePoint(0.3f), 1e-5f));
            Assert.True(general.CalculateTangent(0.3f).EpsilonEquals(cubic.CalculateTangent(0.3f), 1e-5f));
            Assert.True(general.CalculateTangent(0f).EpsilonEquals(new Float2(1, 2).Normalize(), 1e-5f));

            // Both halves meet at the split point and keep the curve's ends.
            var halves = general.Subdivide(0.25f, 0);
            Assert.True(halves.Item1.CalculatePoint(1).EpsilonEquals(general.CalculatePoint(0.25f), 1e-5f));
            Assert.True(halves.Item2.CalculatePoint(0).EpsilonEquals(general.CalculatePoint(0.25f), 1e-5f));
            Assert.True(halves.Item2.CalculatePoint(1).EpsilonEquals(p[3], 1e-5f));

            // The curve crosses the horizontal line y = 1 twice.
            var line = Bezier.Make(new Float2(-1, 1), new Float2(5, 1));
            var crossings = BezierTools.FindIntersections(cubic, line, 1e-3f).Select(c => c.CalculatePoint()).OrderBy(c => c.X).ToArray();
            Assert.Equal(2, crossings.Length);
            Assert.All(crossings, c => Assert.Equal(1f, c.Y, 2));
            Assert.Equal(4f, crossings[0].X + crossings[1].X, 2);

            Assert.True(cubic.FindNearestPoint(new Float2(2, 5), 1e-4f).EpsilonEquals(new Float2(2, 1.5f), 1e-3f));
            Assert.Equal(10, MathF.BinomialCoefficient(5, 2));
        }
    }
}
