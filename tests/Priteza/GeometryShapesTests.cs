/*
 * Calls the Geom2D and Geom3D types directly, with no document: helpers on Point2D, Vector2D,
 * Intersection and Line2D, AffineTransform composition, GeneralPath and Area built from
 * rectangles, ellipses, rounded rectangles, polygons and arcs, and ShapeTools on a list of shapes.
 * Expected values are worked out by hand and compared with the tolerance Eps or to a number of
 * digits, because areas bounded by curves come out approximate. The last test sets a user
 * coordinate on a Transformed2DObject and reads it back.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;
using Xunit;

namespace Program.Tests.Priteza
{
    /// <summary>
    /// 2D/3D geometry the model rests on: points and vectors, segment and line intersections,
    /// paths under affine transforms, area operations and the area and containment of shapes.
    /// </summary>
    public class GeometryShapesTests
    {
        /// <summary>
        /// The tolerance for Equals on points and vectors.
        /// </summary>
        private const double Eps = 1e-6;

        /// <summary>
        /// A square Area with its corner at (x, y) and sides of length size.
        /// </summary>
        private static Area Square(double x, double y, double size)
        {
            return new Area(new Rectangle2D(x, y, size, size));
        }

        [Fact]
        public void PointsAndVectorsGiveTurnsAnglesAndCrossProducts()
        {
            Point2D a = new Point2D(0, 0), b = new Point2D(4, 0);
            // Going from a to b, (4,3) is a left turn and gives a positive value, (4,-3) a
            // negative one, and the collinear (8,0) gives 0.
            Assert.True(Point2D.ThreePointsTurnDir(a, b, new Point2D(4, 3)) > 0);
            Assert.True(Point2D.ThreePointsTurnDir(a, b, new Point2D(4, -3)) < 0);
            Assert.Equal(0, Point2D.ThreePointsTurnDir(a, b, new Point2D(8, 0)));
            // A 3-4-5 triangle.
            Assert.Equal(5, a.Distance(new Point2D(3, 4)), 9);

            // GetAngle from OrtX to OrtY gives -π/2, while Rotate by +π/2 takes OrtX to OrtY.
            Assert.Equal(-Math.PI / 2, Vector2D.OrtX.GetAngle(Vector2D.OrtY), 9);
            Assert.True(Vector2D.OrtY.Equals(Vector2D.OrtX.Rotate(Math.PI / 2), Eps));
            // The normal of (1,0) is (0,-1).
            Assert.Equal(new Vector2D(0, -1), Vector2D.OrtX.Normal());
            Vector2D zero = Vector2D.Zero;
            // Normalizing the zero vector returns false.
            Assert.False(zero.Normalize());

            Assert.Equal(Vector3D.OrtZ, Vector3D.OrtX.VectorProduct(Vector3D.OrtY));
            Vector3D v = new Vector3D(0, 3, 4);
            // (0,3,4) has length 5 and becomes a unit vector.
            Assert.True(v.Normalize());
            Assert.Equal(1, v.Length(), 9);
            // BuildOrts gives two vectors perpendicular to v and to each other; * between vectors
            // is the dot product.
            v.BuildOrts(out Vector3D ortX, out Vector3D ortY);
            Assert.Equal(0, ortX * v, 9);
            Assert.Equal(0, ortY * v, 9);
            Assert.Equal(0, ortX * ortY, 9);
            Assert.Equal(new Vector3D(1, 2, 3), new Point3D(2, 3, 4) - new Point3D(1, 1, 1));
        }

        [Fact]
        public void SegmentsAndLinesIntersect()
        {
            var s1 = new Segment2D(0, 0, 2, 2);
            // With endpoints excluded, the two diagonals still cross, at (1,1).
            Assert.True(s1.CrossedWith(new Segment2D(0, 2, 2, 0), out Point2D cross, false));
            Assert.True(new Point2D(1, 1).Equals(cross, Eps));
            // Meeting only at an end point counts only when end points are included.
            var touching = new Segment2D(2, 2, 3, 0);
            Assert.False(s1.CrossedWith(touching, false));
            Assert.True(s1.CrossedWith(touching, true));
            // Parallel segments and segments whose lines cross outside them do not cross.
            Assert.False(s1.CrossedWith(new Segment2D(1, 0, 3, 2), true));
            // The line through (5,0) and (6,-1) is y = 5 - x, which meets s1's line at (2.5,2.5),
            // beyond s1's end at (2,2).
            Assert.False(s1.CrossedWith(new Segment2D(5, 0, 6, -1), true));

            Assert.True(new Point2D(1, 1).Equals(Intersection.Lines(new Point2D(0, 0), new Point2D(2, 2), new Point2D(0, 2), new Point2D(2, 0)), Eps));
            // The parallel lines y = 0 and y = 1 give a NaN point.
            Assert.True(Intersection.Lines(new Point2D(0, 0), new Point2D(1, 0), new Point2D(0, 1), new Point2D(1, 1)).IsNaN());
        }

        [Fact]
        public void AffineTransformsComposeInCallOrderAndInvert()
        {
            // Translate is concatenated after the rotation, so it acts first.
            AffineTransform t = AffineTransform.GetRotateInstance(Math.PI / 2);
            t.Translate(1, 0);
            // (1,0) is translated to (2,0), then rotated a quarter turn to (0,2).
            Assert.True(new Point2D(0, 2).Equals(t.Transform(new Point2D(1, 0)), Eps));
            // After a 2 by 3 scale is combined in, the inverse must still undo the whole
            // transform, checked on an arbitrary point.
            t.PreConcatenate(AffineTransform.GetScaleInstance(2, 3));
            Point2D p = new Point2D(0.3, -1.7);
            Assert.True(p.Equals(t.CreateInverse().Transform(t.Transform(p)), Eps));

            // A path carries its curves through a transform; bounds and containment follow.
            GeneralPath path = new GeneralPath();
            path.MoveTo(0, 0);
            path.LineTo(10, 0);
            path.QuadTo(15, 5, 10, 10);
            path.CurveTo(7, 12, 3, 12, 0, 10);
            path.ClosePath();
            // The path's own bounds hold the control points, the area's only the curves.
            Assert.Equal(15, path.GetBounds2D().MaxX, 9);
            Rectangle2D bounds = new Area(path).GetBounds();
            // The quad from (10,0) through control (15,5) to (10,10) peaks at t = 0.5: 0.25·10 +
            // 0.5·15 + 0.25·10 = 12.5; the cubic's top is 0.125·10 + 0.375·12 + 0.375·12 +
            // 0.125·10 = 11.5.
            Assert.Equal(12.5, bounds.MaxX, 6);
            Assert.Equal(11.5, bounds.MaxY, 6);
            Assert.True(path.Contains(12, 5));
            // x = 14 lies beyond the bulge's 12.5, though within the control-point bounds.
            Assert.False(path.Contains(14, 5));

            GeneralPath moved = path.CreateTransformedPath(AffineTransform.GetTranslateInstance(100, 50));
            Assert.True(moved.Contains(112, 55));
            // The translated MinY is 0 + 50.
            Assert.Equal(50, moved.GetBounds2D().MinY, 9);
        }

        [Fact]
        public void AreaOperationsOnOverlappingSquares()
        {
            // Two 2x2 squares overlapping in a 1x1 square.
            Area union = Square(0, 0, 2);
            union.Add(Square(1, 1, 2));
            Area intersection = Square(0, 0, 2);
            intersection.Intersect(Square(1, 1, 2));
            Area difference = Square(0, 0, 2);
            difference.Subtract(Square(1, 1, 2));
            Area xor = Square(0, 0, 2);
            xor.ExclusiveOr(Square(1, 1, 2));

            // Union 4 + 4 - 1 = 7, difference 4 - 1 = 3, exclusive or 7 - 1 = 6.
            Assert.Equal(7, union.CalculateArea(), 6);
            Assert.Equal(1, intersection.CalculateArea(), 6);
            Assert.True(intersection.IsRectangular());
            Rectangle2D common = intersection.GetBounds();
            Assert.Equal(new[] { 1.0, 1, 2, 2 }, new[] { common.MinX, common.MinY, common.MaxX, common.MaxY });
            Assert.Equal(3, difference.CalculateArea(), 6);
            Assert.False(difference.Contains(1.5, 1.5));
            Assert.True(difference.Contains(0.5, 1.5));
            Assert.Equal(6, xor.CalculateArea(), 6);
            Assert.False(xor.Contains(1.5, 1.5));
            Assert.True(xor.Contains(2.5, 2.5));

            // Disjoint squares: the union keeps two pieces, the intersection is empty.
            Area apart = Square(0, 0, 1);
            apart.Add(Square(5, 0, 1));
            Assert.Equal(2, apart.CalculateArea(), 6);
            // Two separate pieces, so the area is not singular.
            Assert.False(apart.IsSingular());
            Area none = Square(0, 0, 1);
            none.Intersect(Square(5, 0, 1));
            Assert.True(none.IsEmpty());

            // A hole cut from the middle.
            Area frame = Square(0, 0, 10);
            frame.Subtract(Square(2, 2, 6));
            // 100 - 36 = 64.
            Assert.Equal(64, frame.CalculateArea(), 6);
            Assert.False(frame.Contains(new Point2D(5, 5)));
            Assert.True(frame.Contains(new Point2D(1, 5)));
        }

        [Fact]
        public void CurvedShapesHaveTheirAreaAndContainment()
        {
            Ellipse2D ellipse = new Ellipse2D(0, 0, 20, 10);
            Assert.True(ellipse.Contains(new Point2D(10, 5)));
            Assert.False(ellipse.Contains(new Point2D(1, 1)));
            // π · 10 · 5 for semi-axes 10 and 5, compared to whole units only.
            Assert.Equal(Math.PI * 10 * 5, new Area(ellipse).CalculateArea(), 0);

            // Corners of radius 2 remove (4 - pi) * 4 from the 10x10 square.
            RoundRectangle round = new RoundRectangle(0, 0, 10, 10, 4, 4);
            // (0.2,0.2) lies in the cut-away corner, (5,0.2) along the straight edge.
            Assert.False(round.Contains(new Point2D(0.2, 0.2)));
            Assert.True(round.Contains(new Point2D(5, 0.2)));
            Assert.Equal(100 - (4 - Math.PI) * 4, new Area(round).CalculateArea(), 0);

            // A concave L-shaped polygon.
            Polygon l = new Polygon();
            l.AddPoint(0, 0);
            l.AddPoint(4, 0);
            l.AddPoint(4, 1);
            l.AddPoint(1, 1);
            l.AddPoint(1, 3);
            l.AddPoint(0, 3);
            Assert.True(l.Contains(0.5, 2.5));
            Assert.False(l.Contains(2, 2));
            // A 4x1 bar plus a 1x2 upright make 6; (2,2) lies in the notch.
            Assert.Equal(6, new Area(l).CalculateArea(), 6);
        }

        [Fact]
        public void APointOnASlantedSegmentIsAtDistanceZero()
        {
            // Rounding leaves the squared distance of the midpoint slightly below zero.
            Assert.Equal(0, new Line2D(0, 0, 0.1, 0.3).PtSegDist(new Point2D(0.05, 0.15)));
            // Math.Sqrt of a negative number is NaN, so an exact 0 needs the negative squared
            // distance to count as zero, in both the instance and the static helper.
            Assert.Equal(0, Line2D.PtLineDist(0, 0, 0.1, 0.3, 0.05, 0.15));
        }

        [Fact]
        public void AnOpenArcHoldsOnlyThePartBeyondItsChordAndMeetsARectangleAroundIt()
        {
            // The quarter from (10,5) to (5,0) of the circle in (0,0)-(10,10).
            Arc2D arc = new Arc2D(0, 0, 10, 10, 0, 90, Arc2DType.Open);
            Assert.True(arc.Contains(8, 2));
            // The chord runs along x - y = 5; (8,2) lies beyond it, inside the circle, while
            // (6.5,3.5) lies on the centre's side.
            Assert.False(arc.Contains(6.5, 3.5));
            // The rectangle from (-1,-1), 12 wide and high, encloses the whole circle.
            Assert.True(arc.Intersects(-1, -1, 12, 12));
        }

        [Fact]
        public void AnSShapedCubicStaysInTheOutlineWhenCubicsBecomeArcs()
        {
            // The controls (10,10) and (20,-10) lie on opposite sides of the chord, giving an S
            // shape.
            var cubic = new CubicCurve2D(0, 0, 10, 10, 20, -10, 30, 0);
            var result = ShapeTools.ApproximateCubicCurvesWithArcs(new List<Shape> { new Line2D(-10, 0, 0, 0), cubic });
            Assert.Equal(2, result.Count);
            // The cubic comes back as the same instance and is not replaced by arcs.
            Assert.Same(cubic, result[1]);
        }

        [Fact]
        public void AUserXSetForTheTopRightCornerIsReadBack()
        {
            // A 100 by 50 rectangle.
            var obj = new Transformed2DObject(new Area(new Rectangle2D(0, 0, 100, 50)));
            obj.UserLocationType = RoomElement.UserLocationTypes.TopRight;
            obj.UserLocationX = 500;
            // With the top-right corner as reference, the X that was set is read back, to six
            // decimals.
            Assert.Equal(500, obj.UserLocationX, 6);
        }
    }
}
