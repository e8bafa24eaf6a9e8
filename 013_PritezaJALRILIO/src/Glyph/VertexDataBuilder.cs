/*
 * Turns a string into textured quads using a parsed Glyph font. The constructor indexes the font's
 * chars by ID once. BuildTriangleList then walks the text, moving a pen right by each glyph's
 * XAdvance and down by Common.LineHeight at each newline. It writes four vertices per character
 * into three parallel arrays: position, atlas texture coordinate and atlas page index. Characters
 * with no glyph use a fallback record chosen at construction.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using GalmeRel;

namespace Priteza.JALRILIO.Glyph
{
    public class VertexDataBuilder
    {
        private readonly Glyph m_glyph;

        /// <summary>
        /// Maps a char ID to its position in m_glyph.Chars; when two chars share an ID, the later
        /// index overwrites the earlier one.
        /// </summary>
        private readonly Dictionary<int, int> m_charsCache = new Dictionary<int, int>();

        /// <summary>
        /// Used for every text character that is missing from the cache. If the requested fallback
        /// is itself missing, this is a new Char whose fields are all zero, which gives a zero-size
        /// quad at the pen with no advance.
        /// </summary>
        private readonly Char m_invalidChar;

        public VertexDataBuilder(Glyph glyph, char invalidChar = ' ')
        {
            m_glyph = glyph;
            for (int i = 0; i < m_glyph.Chars.Count; i++)
            {
                m_charsCache[m_glyph.Chars[i].ID] = i;
            }

            // The char parameter converts implicitly to its int code, so the default space looks
            // up ID 32.
            m_invalidChar = m_charsCache.TryGetValue(invalidChar, out int invalidCharIndex) 
                ? m_glyph.Chars[invalidCharIndex] 
                : new Char();
        }

        /// <summary>
        /// Each output array holds four entries per text character, newlines included, so character
        /// i owns entries i*4 to i*4+3. Points are pixel positions multiplied by scale, with y
        /// growing by LineHeight per line, and texCoords are atlas pixels divided by the atlas
        /// size.
        /// </summary>
        public void BuildTriangleList(string text, bool clockWiseTextureCoordsDirection, out Float2[] points, out Float2[] texCoords, out int[] texIndexes, float scale = 1f)
        {
            int count = text.Length;
            points = new Float2[count * 4];
            texCoords = new Float2[count * 4];
            texIndexes = new int[count * 4];

            int lineOffsetX = 0;
            int lineOffsetY = 0;
            // Reciprocals are taken once so each vertex can multiply instead of divide; for ScaleW
            // 256, a rect at X 64 with Width 32 spans u 0.25 to 0.375.
            float invScaleW = 1.0f / m_glyph.Common.ScaleW;
            float invScaleH = 1.0f / m_glyph.Common.ScaleH;
            int h = m_glyph.Common.LineHeight;

            for (int i = 0; i < count; i++)
            {
                // A newline resets the pen position, then still emits a quad but does not advance
                // the pen.
                if (text[i] == '\n')
                {
                    // The reset happens before the lookup, so the newline's own quad is placed at
                    // the left edge of the new line.
                    lineOffsetX = 0;
                    lineOffsetY += h;
                }

                // cIndex holds the matched Char record itself, or the fallback record, not a
                // position in the list.
                var cIndex = m_charsCache.TryGetValue(text[i], out int glyphCharIndex) 
                    ? m_glyph.Chars[glyphCharIndex] 
                    : m_invalidChar;

                // Example: glyph X 64, Y 0, Width 32, Height 40, XOffset 2, YOffset 5, pen (10,
                // 0), scale 1, counter-clockwise flag false. The vertices are (12,45), (12,5),
                // (44,5), (44,45), in the order left-lower, left-upper, right-upper, right-lower.
                var index = i * 4;
                // In the counter-clockwise branch each corner's v matches its position: Y+Height
                // pairs with the larger-y corner. The clockwise branch swaps the top and bottom v
                // values, which flips the image vertically within the quad.
                var uv = clockWiseTextureCoordsDirection 
                        ? new Float2(cIndex.X * invScaleW, cIndex.Y * invScaleH)
                        : new Float2(cIndex.X * invScaleW, (cIndex.Y + cIndex.Height) * invScaleH);
                var uvz = clockWiseTextureCoordsDirection 
                        ? new Float2(cIndex.X * invScaleW, (cIndex.Y + cIndex.Height) * invScaleH)
                        : new Float2(cIndex.X * invScaleW, cIndex.Y * invScaleH);
                var uzw = clockWiseTextureCoordsDirection
                         ? new Float2((cIndex.X + cIndex.Width) * invScaleW, (cIndex.Y + cIndex.Height) * invScaleH)
                         : new Float2((cIndex.X + cIndex.Width) * invScaleW, cIndex.Y * invScaleH);
                var uwv = clockWiseTextureCoordsDirection
                         ? new Float2((cIndex.X + cIndex.Width) * invScaleW, cIndex.Y * invScaleH)
                         : new Float2((cIndex.X + cIndex.Width) * invScaleW, (cIndex.Y + cIndex.Height) * invScaleH);
                // Both branches apply scale; only the counter-clockwise branch adds YOffset.
                points[index] = clockWiseTextureCoordsDirection 
                                ? new Float2(lineOffsetX + cIndex.XOffset, lineOffsetY + cIndex.Height) * scale
                                : new Float2(lineOffsetX + cIndex.XOffset, lineOffsetY + cIndex.YOffset + cIndex.Height) * scale;
                texCoords[index] = uv;
                // Every vertex of the quad carries the glyph's Page, so the caller can select the
                // atlas texture for each vertex.
                texIndexes[index++] = cIndex.Page;
                points[index] = clockWiseTextureCoordsDirection
                                ? new Float2(lineOffsetX + cIndex.XOffset, lineOffsetY) * scale
                                : new Float2(lineOffsetX + cIndex.XOffset, lineOffsetY + cIndex.YOffset) * scale;                
                texCoords[index] = uvz;
                texIndexes[index++] = cIndex.Page;
                points[index] = clockWiseTextureCoordsDirection
                                ? new Float2(lineOffsetX + cIndex.XOffset + cIndex.Width, lineOffsetY) * scale
                                : new Float2(lineOffsetX + cIndex.XOffset + cIndex.Width, lineOffsetY + cIndex.YOffset) * scale;                
                texCoords[index] = uzw;
                texIndexes[index++] = cIndex.Page;
                points[index] = clockWiseTextureCoordsDirection
                                ? new Float2(lineOffsetX + cIndex.XOffset + cIndex.Width, lineOffsetY + cIndex.Height) * scale
                                : new Float2(lineOffsetX + cIndex.XOffset + cIndex.Width, lineOffsetY + cIndex.YOffset + cIndex.Height) * scale;                
                texCoords[index] = uwv;
                texIndexes[index] = cIndex.Page;
                if (text[i] != '\n')
                    lineOffsetX += cIndex.XAdvance;
            }
        }
    }
}
