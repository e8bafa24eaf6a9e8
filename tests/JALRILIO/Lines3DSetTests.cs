/*
 * Checks that picking a Lines3DSet built from point pairs reports only the dash the ray crosses,
 * with its index and distance.
 */
using GalmeRel;
using GalmeRel.Shapes2;
using Priteza.JALRILIO.Scene;
using Xunit;

namespace Program.Tests.JALRILIO
{
    public class Lines3DSetTests
    {
        [Fact]
        public void PickingADashedLineHitsOnlyTheDashUnderTheRay()
        {
            // Two dashes on the X axis: 0..100 and 200..300.
            var lines = new Lines3DSet(new[] { new Float3(0, 0, 0), new Float3(100, 0, 0), new Float3(200, 0, 0), new Float3(300, 0, 0) }, false);

            // The ray starts at (50, 100, 0) and points along -Y, so it crosses the X axis at x =
            // 50, inside the first dash and clear of the second.
            Assert.True(lines.TestRayIntersection(Float4x4.Identity, new Ray<Float3>(new Float3(50, 100, 0), new Float3(0, -1, 0)), out IntersectInformation[] hits));

            var hit = Assert.Single(hits);
            // PrimitiveIndex 0 is the first dash.
            Assert.Equal(0u, hit.PrimitiveIndex);
            Assert.Equal(80.0, hit.Distance, 3);
        }
    }
}
