/*
 * Checks the mesh and line builders and the flat-shape helpers. The cases cover sphere meshes
 * whose points sit on their radius, boundary flags on an indexed mesh, cuboids, extruded walls and
 * quads, circles and arcs made of line segments, size fitting, edge-length tessellation and
 * polygon areas. Most checks compare counts of points and indices with values worked out from the
 * builder's arguments. Others test every produced point or triangle against one property, such as
 * its distance from the centre, a non-zero area, or a flagged side lying on y = 0.
 */
using System;
using System.Linq;
using GalmeRel;
using GalmeRel.Shapes2;
using Xunit;

namespace Program.Tests.GalmeRel
{
    public class ShapeBuilderTests
    {
        [Fact]
        public void SpheresAreSubdividedOntoTheirRadius()
        {
            // Level 2: 20 * 4^2 triangles; shared edges share their midpoint, so 10 * 4^2 + 2 points.
            var unit = new IcoSphereCreator().Create(2);
            Assert.Equal(320 * 3, unit.Indices.Length);
            Assert.Equal(162, unit.Points.Length);
            // Every point lies on the unit sphere, including the midpoints added by subdivision.
            Assert.All(unit.Points, p => Assert.Equal(1f, p.Length(), 5));

            // Radius 3 at level 1 gives 20 * 4 = 80 triangles.
            var ico = MeshBuilder.BuildIcoSphere(3, 1);
            Assert.Equal(80 * 3, ico.Indices.Length);
            Assert.All(ico.Points, p => Assert.Equal(3f, p.Length(), 4));
            // Normals are of unit length whatever the radius.
            Assert.All(ico.Normals, n => Assert.Equal(1f, n.Length(), 5));

            var uv = MeshBuilder.BuildUVSphere(2, 4, 8);
            Assert.Equal(43, uv.Points.Length);
            Assert.Equal(144, uv.Indices.Length);
            // No index points past the 43 points the sphere holds.
            Assert.All(uv.Indices, i => Assert.InRange(i, 0, 42));
            Assert.All(uv.Points, p => Assert.Equal(2f, p.Length(), 4));
        }

        [Fact]
        public void UVSphereBandsReachDownToTheSouthCap()
        {
            // The last ring lies above the south pole, so no triangle of the sphere is flat.
            var uv = MeshBuilder.BuildUVSphere(2, 4, 8);
            // Indices come in threes, one triangle each.
            for (int i = 0; i < uv.Indices.Length; i += 3)
            {
                var a = uv.Points[uv.Indices[i]];
                var b = uv.Points[uv.Indices[i + 1]];
                var c = uv.Points[uv.Indices[i + 2]];
                // The cross product of two edges has twice the triangle's area as its length, so a
                // flat or degenerate triangle would fall below the limit.
                Assert.True(Float3.Cross(b - a, c - a).Length() > 1e-3f);
            }
        }

        [Fact]
        public void EdgeFlagsMarkOnlyTheMeshBoundary()
        {
            // A 2 by 2 grid of quads: the middle point 4 lies on no outer edge, so no triangle
            // flags it as a boundary corner.
            var grid = new Float3[9];
            for (int i = 0; i < 9; i++)
                grid[i] = new Float3(i % 3, i / 3, 0);
            // Two triangles per quad; six of the eight use point 4.
            var indexes = new[] { 0, 1, 4, 0, 4, 3, 1, 2, 5, 1, 5, 4, 3, 4, 7, 3, 7, 6, 4, 5, 8, 4, 8, 7 };

            var kinds = MeshEdgeDetector.DetectForIndexedTriangularMesh(indexes, grid);

            for (int t = 0; t < kinds.Length; t++)
                for (int z = 0; z < 3; z++)
                    if (indexes[t * 3 + z] == 4)
                        Assert.Equal(TriangularMeshEdgeKind.None, kinds[t] & (TriangularMeshEdgeKind)(1 << z));
        }

        [Fact]
        public void BoxesAndWallsAreBuiltFromSharedCorners()
        {
            var cuboid = MeshBuilder.BuildCuboid(2, 4, 6);
            // Half sizes of 1, 2 and 3 around the origin, moved 1 along x, give x 0..2, y -2..2
            // and z -3..3.
            var bounds = cuboid.CalculateBoundingBox(Float4x4.Translation(1, 0, 0));
            Assert.Equal(new Float3(0, -2, -3), bounds.Minimum);
            Assert.Equal(new Float3(2, 2, 3), bounds.Maximum);
            // Six faces of two triangles, with three indices each, make 36.
            Assert.Equal(36, cuboid.Indices.Length);

            // The second wall's indices are shifted past the first wall's four points.
            var walls = MeshBuilder.ExtrudeSegments(new[]
            {
                new LineSegment(new Float2(0, 0), new Float2(1, 0)),
                new LineSegment(new Float2(1, 0), new Float2(1, 1)),
            }, 2);
            // Each segment gives four points and two triangles, so two segments give 8 points and
            // 12 indices.
            Assert.Equal(8, walls.Points.Length);
            Assert.Equal(new[] { 0, 3, 2, 0, 1, 3, 4, 7, 6, 4, 5, 7 }, walls.Indices);
            Assert.Equal(new Float3(1, 1, 1), walls.Points[7]);

            var quad = MeshBuilder.BuildQuadXV(new Float3(0, 0, 5), 2, 4);
            // The quad is centred on the given point, so its first corner lies half the width and
            // half the height below it: (-1, -2).
            Assert.Equal(new Float3(-1, -2, 5), quad.Points[0]);
            // Invert reverses the facing, so the same polygon seen along +z flips between in front
            // and behind.
            Assert.True(quad.CheckPolygonInFront(0, Float3.UnitZ) != quad.Invert().CheckPolygonInFront(0, Float3.UnitZ));
            // Three corners are rejected.
            Assert.Throws<ArgumentException>(() => MeshBuilder.BuildRectangle(new Float3[3]));
        }

        [Fact]
        public void CirclesAndArcsLieAroundTheirCentre()
        {
            var center = new Float3(1, 2, 3);
            var circle = LinesBuilder.CreateCircle(center, Float3.UnitY, 2, 8);

            // Eight lines of two end points each make 16 points.
            Assert.Equal(16, circle.Length);
            Assert.All(circle, p => Assert.Equal(2f, Float3.Distance(center, p), 4));
            // The points lie in the plane through the centre that is normal to +y.
            Assert.All(circle, p => Assert.Equal(0f, Float3.Dot(p - center, Float3.UnitY), 4));
            // Each line starts where the previous one ended, and the last closes the circle.
            for (int i = 1; i < 8; i++)
                Assert.True(circle[2 * i].EpsilonEquals(circle[2 * i - 1], 1e-4f));
            Assert.True(circle[15].EpsilonEquals(circle[0], 1e-4f));

            // Only whole lines whose ends face the arc's centre point are kept.
            var arc = LinesBuilder.CreateArc(center, Float3.UnitY, 2, 36, center + new Float3(2, 0, 0), 0.9f);
            Assert.InRange(arc.Length, 2, 34);
            // Lines are kept whole, so the point count stays even.
            Assert.Equal(0, arc.Length % 2);
            Assert.All(arc, p => Assert.True(Float3.Dot((p - center).Normalize(), Float3.UnitX) >= 0.9f - 1e-4f));
            // Every direction meets a limit of -1, so the arc keeps the whole circle.
            Assert.Equal(circle.Length, LinesBuilder.CreateArc(center, Float3.UnitY, 2, 8, center + Float3.UnitX, -1).Length);
        }

        [Fact]
        public void FlatShapesScaleTessellateAndClip()
        {
            // Fitting 200 by 100 into 50 by 50 scales by the smaller ratio, 50 / 200 = 0.25,
            // giving 50 by 25.
            Assert.Equal(new Float2(50, 25), Utils2D.ScaleSizeToFit(new Float2(200, 100), new Float2(50, 50)));
            var fitted = Utils2D.ScaleSizeToFit(
                new BoundingBoxN<Float2>(new Float2(10, 10), new Float2(210, 110)),
                new BoundingBoxN<Float2>(Float2.Zero, new Float2(50, 50)));
            // The box form also moves the result to the target's minimum corner, here the origin.
            Assert.Equal(new BoundingBoxN<Float2>(Float2.Zero, new Float2(50, 25)), fitted);

            // No edge stays longer than the limit plus its tolerance.
            TriangleTessolvenixr.Tessellate(1f, new[] { 0, 1, 2 }, new[] { Float3.Zero, new Float3(4, 0, 0), new Float3(0, 4, 0) }, null, null, null,
                out int[] indexes, out Float3[] vertexes, out Float3[] normals, out _, out _);
            // No normals are given, so none come back.
            Assert.Null(normals);
            // The input's first point stays first among the output vertices.
            Assert.Equal(Float3.Zero, vertexes[0]);
            // Legs of length 4 against a limit of 1 force the triangle to be split.
            Assert.True(indexes.Length > 3);
            for (int i = 0; i < indexes.Length; i += 3)
            {
                // 1.1 leaves room for the tolerance over the limit of 1.
                Assert.True(Float3.Distance(vertexes[indexes[i]], vertexes[indexes[i + 1]]) <= 1.1f);
                Assert.True(Float3.Distance(vertexes[indexes[i + 1]], vertexes[indexes[i + 2]]) <= 1.1f);
                Assert.True(Float3.Distance(vertexes[indexes[i + 2]], vertexes[indexes[i]]) <= 1.1f);
            }

            // Areas: the ray-crossing parity decides containment, and overlapping squares clip to
            // their common square.
            var square = new Area<Float2>(Bezier.MakePolygon(new[] { new Float2(0, 0), new Float2(0, 4), new Float2(4, 4), new Float2(4, 0) }));
            var shifted = new Area<Float2>(Bezier.MakePolygon(new[] { new Float2(2, 2), new Float2(2, 6), new Float2(6, 6), new Float2(6, 2) }));
            // (1, 3) lies inside the square 0..4; (5, 3) lies to its right.
            Assert.True(square.Contains(new Float2(1, 3), 1e-3f));
            Assert.False(square.Contains(new Float2(5, 3), 1e-3f));
            // The squares overlap in 2..4 on both axes.
            var common = square.Intersection(shifted, 1e-3f).ToArray();
            Assert.Single(common);
            var commonBounds = common[0].GetBounds();
            // Bounds are compared within 0.01.
            Assert.True(commonBounds.Minimum.EpsilonEquals(new Float2(2, 2), 1e-2f));
            Assert.True(commonBounds.Maximum.EpsilonEquals(new Float2(4, 4), 1e-2f));
        }

        [Fact]
        public void TessellationKeepsOuterSideFlagsOnThatSide()
        {
            // Two slim triangles whose short first side, on y = 0, is an outer edge; their long
            // sides are split, and only pieces lying on y = 0 may carry a side flag.
            var points = new[]
            {
                new Float3(0, 0, 0), new Float3(0.5f, 0, 0), new Float3(0.25f, 3, 0),
                new Float3(2, 0, 0), new Float3(2.5f, 0, 0), new Float3(2, 2, 0),
            };
            // Each triangle's Side1 flag marks its first side, from point 0 to point 1 or from
            // point 3 to point 4, both on y = 0.
            TriangleTessolvenixr.Tessellate(1f, new[] { 0, 1, 2, 3, 4, 5 }, points, null, null,
                new[] { TriangularMeshEdgeKind.Side1, TriangularMeshEdgeKind.Side1 },
                out int[] indexes, out Float3[] vertexes, out _, out _, out TriangularMeshEdgeKind[] edges);

            // There is one flag set per output triangle.
            Assert.Equal(indexes.Length / 3, edges.Length);
            for (int t = 0; t < edges.Length; t++)
                for (int side = 0; side < 3; side++)
                    if ((edges[t] & (TriangularMeshEdgeKind)((int)TriangularMeshEdgeKind.Side1 << side)) != 0)
                    {
                        Assert.Equal(0f, vertexes[indexes[t * 3 + side]].Y, 5);
                        Assert.Equal(0f, vertexes[indexes[t * 3 + (side + 1) % 3]].Y, 5);
                    }
        }
    }
}
