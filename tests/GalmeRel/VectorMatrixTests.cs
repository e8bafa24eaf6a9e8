/*
 * Tests the float vector, matrix, ray, camera and colour helpers against results that can be
 * worked out by hand. Matrices multiply row vectors, so a product applies its left factor first.
 * The camera checks use left-handed view and projection matrices. AssertNear allows Epsilon
 * because float rotations and inverses leave small rounding residues.
 */
using System;
using GalmeRel;
using GalmeRel.Shapes2;
using Xunit;

namespace Program.Tests.GalmeRel
{
    public class VectorMatrixTests
    {
        private const float Epsilon = 1e-4f;

        private static void AssertNear(Float3 expected, Float3 actual)
        {
            Assert.True(expected.EpsilonEquals(actual, Epsilon), $"expected {expected}, got {actual}");
        }

        [Fact]
        public void MatricesTransformRowVectorsInMultiplicationOrder()
        {
            // A quarter turn about Z takes X to Y.
            AssertNear(Float3.UnitY, Float3.TransformCoordinate(Float3.UnitX, Float4x4.RotationAxis(Float3.UnitZ, MathF.PI_OVER_TWO)));
            // A * B applies A first.
            AssertNear(new Float3(3, 0, 0), Float3.TransformCoordinate(Float3.UnitX, Float4x4.Scaling(2, 2, 2) * Float4x4.Translation(1, 0, 0)));
            // In the reversed order the translation comes first, giving x = 2, and doubling then
            // gives 4 rather than the 3 above.
            AssertNear(new Float3(4, 0, 0), Float3.TransformCoordinate(Float3.UnitX, Float4x4.Translation(1, 0, 0) * Float4x4.Scaling(2, 2, 2)));
            // Directions ignore the translation.
            AssertNear(Float3.UnitX, Float3.TransformNormal(Float3.UnitX, Float4x4.Translation(5, 5, 5)));

            Float4x4 m = Float4x4.RotationAxis(new Float3(1, 2, 3), 0.7f) * Float4x4.Scaling(1, 2, 3) * Float4x4.Translation(4, -2, 1);
            // An inverse times its matrix must give the identity. The matrix mixes rotation,
            // uneven scaling and translation, and the result is checked entry by entry to four
            // decimals.
            Float4x4 product = Float4x4.Invert(m) * m;
            float[] values = product.ToArray();
            float[] identity = Float4x4.Identity.ToArray();
            for (int i = 0; i < 16; i++)
                Assert.Equal(identity[i], values[i], 4);

            // A ray into the local space of an object placed at x = 10 and turned half a turn
            // about Y.
            var ray = new Ray<Float3>(new Float3(12, 0, -5), Float3.UnitZ);
            // Undoing the placement: (12, 0, -5) minus the translation is (2, 0, -5), and a half
            // turn about Y negates x and z, giving (-2, 0, 5). The direction only turns, to -Z.
            var local = MathF.TransformRayToCoordinateSpace(ray, Float4x4.RotationY(MathF.PI) * Float4x4.Translation(10, 0, 0));
            AssertNear(new Float3(-2, 0, 5), local.Origin);
            AssertNear(-Float3.UnitZ, local.Direction);
        }

        [Fact]
        public void CameraMatricesMapTheViewIntoClipSpace()
        {
            Float4x4 view = Float4x4.LookAtLH(new Float3(0, 0, -10), Float3.Zero, Float3.UnitY);
            // The eye maps to the origin and the target lies 10 ahead on +Z, so world X stays the
            // view's X.
            AssertNear(Float3.Zero, Float3.TransformCoordinate(new Float3(0, 0, -10), view));
            AssertNear(new Float3(0, 0, 10), Float3.TransformCoordinate(Float3.Zero, view));
            AssertNear(new Float3(1, 0, 10), Float3.TransformCoordinate(Float3.UnitX, view));

            // Depth runs from 0 at the near plane (1) to 1 at the far plane (100). With a 90
            // degree field of view the half height at z = 10 is 10, and the 2:1 aspect makes the
            // half width 20.
            Float4x4.PerspectiveFovLH(MathF.PI_OVER_TWO, 2f, 1f, 100f, out Float4x4 projection);
            AssertNear(new Float3(0, 0, 0), Float3.TransformCoordinate(new Float3(0, 0, 1), projection));
            AssertNear(new Float3(0, 0, 1), Float3.TransformCoordinate(new Float3(0, 0, 100), projection));
            // At 45 degrees up and at the side of a 2:1 view the point reaches the clip edges.
            Float3 corner = Float3.TransformCoordinate(new Float3(20, 10, 10), projection);
            Assert.Equal(1f, corner.X, 4);
            Assert.Equal(1f, corner.Y, 4);

            // Tilt pitches the view up about the side axis, then pan turns it about world up.
            MathF.CalculateDirectionAndUpVectors(MathF.PI_OVER_FOUR, MathF.PI_OVER_TWO, out Float3 direction, out Float3 up);
            // sqrt(0.5) is cos 45 degrees: the direction points 45 degrees up, and up leans back
            // by the same angle, perpendicular to it (dot -0.5 + 0.5 = 0).
            float half = (float)Math.Sqrt(0.5);
            AssertNear(new Float3(half, half, 0), direction);
            AssertNear(new Float3(-half, half, 0), up);

            // The billboard faces the object's Z axis away from the camera and keeps Y up.
            Float4x4 billboard = Float4x4.Billboard(new Float3(0, 0, 5), Float3.Zero, Float3.UnitY, Float3.UnitZ);
            // The object's origin moves to the first argument. With the camera straight along -Z
            // from it, the axes come through unturned.
            AssertNear(new Float3(0, 0, 5), Float3.TransformCoordinate(Float3.Zero, billboard));
            AssertNear(Float3.UnitZ, Float3.TransformNormal(Float3.UnitZ, billboard));
            AssertNear(Float3.UnitY, Float3.TransformNormal(Float3.UnitY, billboard));
        }

        [Fact]
        public void VectorOperationsKeepTheirRules()
        {
            AssertNear(Float3.UnitZ, Float3.Cross(Float3.UnitX, Float3.UnitY));
            // 1·4 + 2·5 + 3·6 = 32, and normalizing the zero vector gives zero, not NaN.
            Assert.Equal(32f, Float3.Dot(new Float3(1, 2, 3), new Float3(4, 5, 6)));
            Assert.Equal(Float3.Zero, Float3.Zero.Normalize());
            Assert.Equal(5f, Float3.Distance(Float3.Zero, new Float3(3, 4, 0)));
            Assert.True(Float3.NaN.IsNan());

            // The box sorts swapped corners per component.
            var box = new BoundingBoxN<Float3>(new Float3(2, 0, 5), new Float3(0, 3, 1));
            Assert.Equal(new Float3(0, 0, 1), box.Minimum);
            Assert.Equal(new Float3(2, 3, 5), box.Maximum);
            // Size is the volume, 2 × 3 × 4.
            Assert.Equal(24f, box.Size());

            var polar = Float2.FromPolarCoordinates(MathF.PI_OVER_TWO, 2);
            Assert.True(polar.EpsilonEquals(new Float2(0, 2), Epsilon));
            Assert.Equal(MathF.PI_OVER_TWO, polar.GetPolarAngle(), 5);
            Assert.Equal(new Float2(-2, 1), new Float2(1, 2).CcwOrt());
            Assert.Equal(new Float2(0.5f, 0.25f), new Float2(2, 4).Inverse());
            Assert.Equal(new Float2(1, 2), new Float2(0, 0).Lerp(new Float2(2, 4), 0.5f));
            Assert.False(new Float2(0, 0).EpsilonEquals(new Float2(0, 0.01f), 0.001f));

            // Colours pack as 0xAARRGGBB; clamping keeps out-of-range channels in their byte.
            Float4 color = Float4.FromArgb(System.Drawing.Color.FromArgb(128, 255, 51, 0).ToArgb());
            Assert.Equal(1f, color.R);
            // G is 51 / 255 = 0.2, and A is 0x80 = 128.
            Assert.Equal(0.2f, color.G, 5);
            Assert.Equal(128f / 255f, color.A, 5);
            Assert.Equal(unchecked((int)0x80FF3300), color.ToArgb(false));
            // With clamping, R = 2 becomes 255 and G = -1 becomes 0, giving opaque red.
            Assert.Equal(unchecked((int)0xFFFF0000), new Float4(2f, -1f, 0f, 1f).ToArgb(true));
        }
    }
}
