/*
 * Exercises the bounding and intersection geometry. Axis-aligned boxes are built from points,
 * combined, clipped and tested with a tolerance. Spheres are fitted around points, merged and
 * classified. Rays are cast against spheres, boxes, planes and a mesh placed by a world matrix. A
 * perspective frustum classifies points, spheres and boxes and can be narrowed around a box. Every
 * shape is built from literal coordinates, so each expected value can be worked out by hand, as
 * the comments beside the checks do.
 */
using System;
using System.Linq;
using GalmeRel;
using GalmeRel.Shapes2;
using Xunit;

namespace Program.Tests.GalmeRel
{
    public class BoundsIntersectionTests
    {
        [Fact]
        public void BoxesCombineContainAndOverlap()
        {
            // FromPoints keeps the smallest and largest coordinate on each axis: x from 0 to 4 and
            // y from 0 to 3.
            var a = BoundingBoxN.FromPoints(new Float2(0, 0), new Float2(4, 2), new Float2(1, 3));
            var b = new BoundingBoxN<Float2>(new Float2(3, 1), new Float2(6, 5));

            Assert.Equal(new BoundingBoxN<Float2>(new Float2(0, 0), new Float2(4, 3)), a);
            Assert.Equal(new BoundingBoxN<Float2>(new Float2(0, 0), new Float2(6, 5)), a.Combine(b));
            // Contains includes the boundary, so the maximum corner counts and a point 0.01 past
            // it does not.
            Assert.True(a.Contains(new Float2(4, 3)));
            Assert.False(a.Contains(new Float2(4.01f, 3)));
            // The overlap of a and b spans x 3..4 and y 1..3, so the 2 matches its area of 1 by 2.
            Assert.Equal(2f, a.GetIntersectionSize(b));
            Assert.True(a.TryGetIntersection(b, out var overlap));
            Assert.Equal(new BoundingBoxN<Float2>(new Float2(3, 1), new Float2(4, 3)), overlap);

            // A gap of 1 is bridged only by a tolerance of at least 1.
            var apart = new BoundingBoxN<Float2>(new Float2(5, 0), new Float2(6, 1));
            // a ends at x 4 and apart starts at x 5, a gap of 1.
            Assert.False(a.Intersects(apart, 0.5f));
            Assert.True(a.Intersects(apart, 1f));

            // The escape runs along the axis of least overlap, against the static box.
            Assert.Equal(new Float2(-1, 0), a.CalculateIntersectionAvoidDirection(b));
            Assert.Equal(new[] { 4f, 3f }, new[] { a.Width(), a.Height() });
        }

        [Fact]
        public void SpheresEncloseMergeAndMeetRays()
        {
            var points = new[] { new Float3(1, 0, 0), new Float3(-1, 2, 0), new Float3(0, 0, 5) };
            // The check does not ask for the tightest sphere, only that every point lies within
            // the radius, up to 1e-5.
            var sphere = BoundingSphere.FromPoints(points);
            Assert.All(points, p => Assert.True(Float3.Distance(sphere.Center, p) <= sphere.Radius + 1e-5f));

            var left = new BoundingSphere(new Float3(-3, 0, 0), 1);
            var right = new BoundingSphere(new Float3(4, 0, 0), 2);
            // left spans x -4..-2 and right spans x 2..6, so the merged sphere spans -4..6: radius
            // 5 around x 1.
            var merged = BoundingSphere.Merge(left, right);
            Assert.Equal(ContainmentType.Contains, BoundingSphere.Contains(merged, left));
            Assert.Equal(ContainmentType.Contains, BoundingSphere.Contains(merged, right));
            Assert.Equal(5f, merged.Radius, 4);
            // Centres 7 apart exceed the sum of the radii, 3, so the spheres are disjoint.
            Assert.Equal(ContainmentType.Disjoint, BoundingSphere.Contains(left, right));
            // The centres are 1 apart and each radius is 2, so the spheres overlap, yet neither
            // holds the other.
            Assert.Equal(ContainmentType.Intersects, BoundingSphere.Contains(right, new BoundingSphere(new Float3(5, 0, 0), 2)));
            // Spheres that only touch do not intersect; a box that only touches does.
            Assert.False(Intersect.Intersects(new BoundingSphere(Float3.Zero, 1), new BoundingSphere(new Float3(2, 0, 0), 1)));
            // The box's face at x 1 touches the unit sphere in the single point (1, 0, 0).
            Assert.True(Intersect.Intersects(new BoundingBoxN<Float3>(new Float3(1, -1, -1), new Float3(2, 1, 1)), new BoundingSphere(Float3.Zero, 1)));

            // The ray enters 4 - sqrt(7) along; from inside the distance is 0; behind it misses.
            var ray = new Ray<Float3>(Float3.Zero, new Float3(2, 0, 0));
            // On y = 0, (x - 4)^2 + 3^2 = 4^2 gives x = 4 ± sqrt(7), and the nearer root is the
            // entry. The distance is a length along the ray, not a multiple of its direction,
            // which has length 2.
            Assert.True(BoundingSphere.Intersects(new BoundingSphere(new Float3(4, 3, 0), 4), ray, out float distance));
            Assert.Equal(4 - (float)Math.Sqrt(7), distance, 4);
            // The ray's origin lies inside this sphere, which spans x -0.5..1.5.
            Assert.True(Intersect.Intersects(ray, new BoundingSphere(new Float3(0.5f, 0, 0), 1), out distance));
            Assert.Equal(0f, distance);
            // The sphere spans x -5..-3, wholly behind the origin of a ray running towards +x.
            Assert.False(Intersect.Intersects(ray, new BoundingSphere(new Float3(-4, 0, 0), 1), out distance));

            // Slab test against a box: in front hits, behind and beside miss.
            var box = new BoundingBoxN<Float3>(new Float3(5, -1, -1), new Float3(6, 1, 1));
            Assert.True(ray.Intersects(box));
            // This ray starts at x 10, past the box's x 5..6, and runs away from it.
            Assert.False(new Ray<Float3>(new Float3(10, 0, 0), Float3.UnitX).Intersects(box));
            // At y 2 the ray passes outside the box's y range of -1..1.
            Assert.False(new Ray<Float3>(new Float3(0, 2, 0), Float3.UnitX).Intersects(box));
        }

        [Fact]
        public void RaysPickTrianglesOfAPlacedMesh()
        {
            // As the bounds test in ShapeBuilderTests shows, BuildCuboid centres the cuboid on the
            // origin, so after the translation it spans x 9..11 and y and z -1..1.
            var cube = MeshBuilder.BuildCuboid(2, 2, 2);
            var world = Float4x4.Translation(10, 0, 0);
            var ray = new Ray<Float3>(new Float3(10.3f, 0.2f, -10), Float3.UnitZ);

            Assert.True(cube.TestRayIntersection(world, ray, out IntersectInformation[] hits));

            var sorted = hits.OrderBy(h => h.Distance).ToArray();
            Assert.Equal(2, sorted.Length);
            // Starting at z -10, the ray meets the near face at z -1 after 9 and the far face at z
            // 1 after 11; both faces are reported, not only the first.
            Assert.Equal(9f, sorted[0].Distance, 4);
            Assert.Equal(11f, sorted[1].Distance, 4);
            Assert.True(sorted[0].Point.EpsilonEquals(new Float3(10.3f, 0.2f, -1), 1e-4f));
            Assert.True(sorted[1].Point.EpsilonEquals(new Float3(10.3f, 0.2f, 1), 1e-4f));
            // At x 0.3 the ray passes far from the translated cube.
            Assert.False(cube.TestRayIntersection(world, new Ray<Float3>(new Float3(0.3f, 0.2f, -10), Float3.UnitZ), out hits));

            // The ray plane test: parallel misses, a plane behind misses.
            var plane = new Plane(new Float3(0, 0, 3), -Float3.UnitZ);
            Assert.True(Intersect.Intersects(new Ray<Float3>(Float3.Zero, Float3.UnitZ), plane, out float distance));
            Assert.Equal(3f, distance, 5);
            // A ray along x runs parallel to the plane.
            Assert.False(Intersect.Intersects(new Ray<Float3>(Float3.Zero, Float3.UnitX), plane, out distance));
            Assert.False(Intersect.Intersects(new Ray<Float3>(Float3.Zero, -Float3.UnitZ), plane, out distance));
        }

        [Fact]
        public void RaysPickTrianglesOfAScaledMesh()
        {
            // Scaled by 2, the cube spans x 8..12 and z -2..2; in its own space the ray's
            // direction is no longer of unit length.
            var cube = MeshBuilder.BuildCuboid(2, 2, 2);
            // Scaling is applied before the translation, so the cube grows about its own centre to
            // a half size of 2 and is then moved to x 10.
            var world = Float4x4.Scaling(2, 2, 2) * Float4x4.Translation(10, 0, 0);
            // The direction advances 0.5 in x for every 4 in z. From z -10 the ray travels 8 in z
            // to reach z -2 at x 11, and 12 in z to reach z 2 at x 11.5.
            var ray = new Ray<Float3>(new Float3(10, 0, -10), new Float3(0.5f, 0, 4).Normalize());

            Assert.True(cube.TestRayIntersection(world, ray, out IntersectInformation[] hits));

            var points = hits.Select(h => h.Point).OrderBy(p => p.Z).ToArray();
            Assert.Equal(2, points.Length);
            Assert.True(points[0].EpsilonEquals(new Float3(11, 0, -2), 1e-3f));
            Assert.True(points[1].EpsilonEquals(new Float3(11.5f, 0, 2), 1e-3f));
        }

        [Fact]
        public void FrustumClassifiesAndNarrowsToABox()
        {
            // The camera sits at the origin looking along +z; the projection has a 90 degree field
            // of view, aspect 1, near 1 and far 100.
            var view = Float4x4.LookAtLH(Float3.Zero, Float3.UnitZ, Float3.UnitY);
            var projection = Float4x4.PerspectiveFovLH(MathF.PI_OVER_TWO, 1f, 1f, 100f);
            var frustum = Frustum.FromViewProjection(view, projection);

            Assert.Equal(ContainmentType.Contains, frustum.Contains(new Float3(0, 0, 50)));
            Assert.Equal(ContainmentType.Contains, frustum.Contains(new BoundingSphere(new Float3(0, 0, 50), 1)));
            // With a 90 degree view and aspect 1 the right plane is x = z, so a sphere centred at
            // (50, 0, 50) sits on that plane and crosses it.
            Assert.Equal(ContainmentType.Intersects, frustum.Contains(new BoundingSphere(new Float3(50, 0, 50), 1)));
            Assert.Equal(ContainmentType.Disjoint, frustum.Contains(new BoundingSphere(new Float3(0, 0, -50), 1)));
            // z 150 lies beyond the far plane at 100.
            Assert.Equal(ContainmentType.Disjoint, frustum.Contains(new BoundingSphere(new Float3(0, 0, 150), 1)));
            Assert.False(frustum.Intersects(new BoundingSphere(new Float3(0, 0, 150), 1)));

            var box = new BoundingBoxN<Float3>(new Float3(-1, -1, 9), new Float3(1, 1, 11));
            Assert.True(frustum.Intersects(box));
            Assert.False(frustum.Intersects(new BoundingBoxN<Float3>(new Float3(-100, -1, 9), new Float3(-90, 1, 11))));
            // The near plane lies at z 1 and the box spans z 9..11, on the inner side, which
            // counts as Front.
            Assert.Equal(PlaneIntersectionType.Front, Plane.Intersects(frustum.GetPlane(FrustumPlane.Near), box));
            // A box beyond the far plane is Back, so the planes' normals point into the frustum.
            Assert.Equal(PlaneIntersectionType.Back, Plane.Intersects(frustum.GetPlane(FrustumPlane.Far), new BoundingBoxN<Float3>(new Float3(0, 0, 200), new Float3(1, 1, 201))));
            // This box spans z 90..110 and so straddles the far plane.
            Assert.Equal(PlaneIntersectionType.Intersecting, Plane.Intersects(frustum.GetPlane(FrustumPlane.Far), new BoundingBoxN<Float3>(new Float3(0, 0, 90), new Float3(1, 1, 110))));

            // Narrowing keeps near and far and fits the four side planes around the box.
            var wide = frustum.Clone();
            // Narrow changes the frustum in place, which is why a clone keeps the wide one for
            // comparison.
            frustum.Narrow(box);
            Assert.Equal(ContainmentType.Contains, frustum.Contains(new Float3(0, 0, 50)));
            Assert.NotEqual(ContainmentType.Contains, frustum.Contains(new Float3(20, 0, 50)));
            Assert.NotEqual(ContainmentType.Contains, frustum.Contains(new Float3(0, -20, 50)));
            Assert.Equal(ContainmentType.Contains, wide.Contains(new Float3(20, 0, 50)));
            // The nearest corners on each side lie on the new planes.
            Assert.Equal(0f, frustum.GetPlane(FrustumPlane.Right).Distance(new Float3(1, 1, 9)), 4);
            Assert.Equal(0f, frustum.GetPlane(FrustumPlane.Left).Distance(new Float3(-1, 1, 9)), 4);
            Assert.Equal(0f, frustum.GetPlane(FrustumPlane.Bottom).Distance(new Float3(1, -1, 9)), 4);
            // The near plane is left exactly as it was.
            Assert.Equal(frustum.GetPlane(FrustumPlane.Near), wide.GetPlane(FrustumPlane.Near));
        }
    }
}
