/*
 * Builds the triangle list for one glyph at scale 2 and checks two of its points. Each is the
 * glyph's offset, plus its size for the far point, times two: (2,3) gives (4,6), and (2+10,3+20)
 * gives (24,46).
 */
using GalmeRel;
using Priteza.JALRILIO.Glyph;
using Xunit;

namespace Program.Tests.JALRILIO
{
    public class MendedGlyphAndViewTests
    {
        [Fact]
        public void CounterClockwiseTextIsScaledAsClockwiseTextIs()
        {
            // One 10x20 glyph 'A' at X offset 2, Y offset 3, on a 100x100 texture.
            var glyph = new Glyph { Common = new Common { LineHeight = 20, ScaleW = 100, ScaleH = 100 } };
            glyph.Chars.Add(new Char { ID = 'A', Width = 10, Height = 20, XOffset = 2, YOffset = 3, XAdvance = 12 });

            new VertexDataBuilder(glyph).BuildTriangleList("A", false, out Float2[] points, out _, out _, 2f);

            Assert.Equal(4f, points[1].X);
            Assert.Equal(6f, points[1].Y);
            Assert.Equal(24f, points[3].X);
            Assert.Equal(46f, points[3].Y);
        }
    }
}
