/*
 * Checks the value rules the Direct3D 11 resource code depends on. BuffersCache shares one buffer
 * among allocations with the same description, index and view and disposes it only when the last
 * one is freed. Buffer descriptions and shader cache keys compare by all their fields, and the
 * tangent calculation gives UnitX for a triangle whose texture coordinates cannot define one.
 */
using GalmeRel;
using SharpDX.Direct3D;
using Priteza.JALRILIO.Graphics.Direct3D11;
using Xunit;

namespace Program.Tests.JALRILIO
{
    public class ResourceDescriptorTests
    {
        private sealed class CountingBuffer : IRenderBuffer
        {
            public string DebugName { get; set; }
            public bool IsDisposed { get; private set; }
            /// <summary>
            /// Dispose only sets a flag, so the test can see when the cache disposes a buffer.
            /// </summary>
            public void Dispose() => IsDisposed = true;
        }

        [Fact]
        public void BuffersWithEqualDescriptionIndexAndViewAreSharedUntilTheLastFree()
        {
            // The factory ignores the description and returns a new buffer each time it is called.
            var cache = new BuffersCache<CountingBuffer>(description => new CountingBuffer());
            var description = RenderBuffer2DDescription.Default;
            description.Width = 640;

            // "a" and "b" match in description, index 1 and the default view; "c" differs only in
            // its view name and "d" only in its index.
            var first = cache.Allocate(description, 1, "a");
            var second = cache.Allocate(description, 1, "b");
            var otherView = cache.Allocate(description, 1, "c", "view2");
            var otherIndex = cache.Allocate(description, 2, "d");

            var shared = cache[first];
            Assert.Same(shared, cache[second]);
            // The shared buffer's DebugName joins the names of its users with "/".
            Assert.Equal("a/b", shared.DebugName);
            Assert.NotSame(shared, cache[otherView]);
            Assert.NotSame(shared, cache[otherIndex]);

            // The shared buffer is counted: freeing "a" keeps it alive for "b", and freeing "b"
            // disposes it.
            cache.Free(first);
            Assert.False(shared.IsDisposed);
            cache.Free(second);
            Assert.True(shared.IsDisposed);
        }

        [Fact]
        public void DescriptionsAndShaderCacheKeysCompareByEveryField()
        {
            var a = RenderBuffer2DDescription.Default;
            var b = RenderBuffer2DDescription.Default;
            Assert.Equal(a, b);
            Assert.Equal(a.GetHashCode(), b.GetHashCode());
            // Changing the single field ArraySize is enough to make the descriptions unequal.
            b.ArraySize = 2;
            Assert.NotEqual(a, b);

            var noDefines = new ShaderCompilerHelper.CacheKey("a.hlsl", "PS", "ps_5_0", null);
            var emptyDefines = new ShaderCompilerHelper.CacheKey("a.hlsl", "PS", "ps_5_0", new ShaderMacro[0]);
            var xy = new ShaderCompilerHelper.CacheKey("a.hlsl", "PS", "ps_5_0", new[] { new ShaderMacro("X", 1), new ShaderMacro("Y", 2) });
            var yx = new ShaderCompilerHelper.CacheKey("a.hlsl", "PS", "ps_5_0", new[] { new ShaderMacro("Y", 2), new ShaderMacro("X", 1) });
            // Null and empty defines give equal keys with equal hashes, but macro order counts:
            // X,Y is not Y,X.
            Assert.True(noDefines == emptyDefines);
            Assert.Equal(noDefines.GetHashCode(), emptyDefines.GetHashCode());
            Assert.False(xy == yx);
            Assert.False(xy == noDefines);
        }

        [Fact]
        public void TangentsOfATriangleWithCollinearTexCoordsFallBackToUnitX()
        {
            var n = new Float3(0, 0, 1);
            // All three texture coordinates lie on the line u = v, so they define no tangent
            // direction; every vertex falls back to UnitX.
            Util.CalculateTangent(new[] { Float3.Zero, Float3.UnitX, Float3.UnitY }, new[] { n, n, n },
                new[] { new Float2(0, 0), new Float2(1, 1), new Float2(2, 2) }, new[] { 0, 1, 2 }, out Float3[] tangents);
            Assert.All(tangents, t => Assert.Equal(Float3.UnitX, t));
        }
    }
}
