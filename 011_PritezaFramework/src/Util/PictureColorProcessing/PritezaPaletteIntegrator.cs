/*
 * Builds a fixed palette of 170 colors and a 45-color variant taken from it. GetPalette resets the
 * palette field, then passes seventeen hard-coded lists of ten colors to AddColorsToPalette. Each
 * list starts ten keys above the previous one, so the keys run from 10 to 179 with no gaps.
 * AddColorsToPalette writes into that field, so it only works after GetPalette has created a fresh
 * Palette. GetInvertedPalette calls GetPalette and copies a subset of its entries into a new
 * Palette.
 */
using System.Collections.Generic;
using System.Drawing;
using Priteza.Datamodel.Tiles;

namespace Priteza.Framework.Util.PictureColorProcessing
{
    public class PritezaPaletteIntegrator
    {
        /// <summary>
        /// AddColorsToPalette writes into this field. GetPalette replaces it on every call, so each
        /// call returns a new Palette and the earlier one is no longer written to.
        /// </summary>
        private Palette palette;

        /// <summary>
        /// Every call rebuilds the palette from the literal lists below; nothing is cached between
        /// calls.
        /// </summary>
        public Palette GetPalette()
        {
            palette = new Palette();

            // The lists run from their lightest to their darkest entry. List order together with
            // the lowerBound argument decides each color's key.
            var colorList = new List<Color>
            {
                Color.FromArgb(216, 242, 255),
                Color.FromArgb(163, 224, 255),
                Color.FromArgb(109, 206, 255),
                Color.FromArgb(56, 188, 255),
                Color.FromArgb(0,169, 255),
                Color.FromArgb(0,142,214),
                Color.FromArgb(0,115,173),
                Color.FromArgb(0,88,132),
                Color.FromArgb(0,61,91),
                Color.FromArgb(0, 33,51)
            };

            // Keys 10 to 19: the first color gets lowerBound 10, which rises by one per color and
            // ends at 19 for the tenth.
            AddColorsToPalette(colorList, 10);

            colorList = new List<Color>
            {
                Color.FromArgb(216, 229, 255),
                Color.FromArgb(173, 200, 255),
                Color.FromArgb(130, 171, 255),
                Color.FromArgb(86, 142, 255),
                Color.FromArgb(43, 113, 255),
                Color.FromArgb(0,85,255),
                Color.FromArgb(0,68,204),
                Color.FromArgb(0, 51, 153),
                Color.FromArgb(0, 34, 102),
                Color.FromArgb(0,17,51),
            };

            // Keys 20 to 29, following straight on from the previous list's 19; the trailing comma
            // in the literal adds no element.
            AddColorsToPalette(colorList, 20);

            colorList = new List<Color>
            {
                Color.FromArgb(216, 216, 255),
                Color.FromArgb(173, 173, 255),
                Color.FromArgb(130, 130, 255),
                Color.FromArgb(86, 86, 255),
                Color.FromArgb(43, 43, 255),
                Color.FromArgb(0,0,255),
                Color.FromArgb(0,0,209),
                Color.FromArgb(0,0,160),
                Color.FromArgb(0,0,112),
                Color.FromArgb(0,0,63)
            };

            // Keys 30 to 39.
            AddColorsToPalette(colorList, 30);

            colorList = new List<Color>
            {
                Color.FromArgb(235, 216, 255),
                Color.FromArgb(214, 173, 255),
                Color.FromArgb(192, 130, 255),
                Color.FromArgb(170, 86, 255),
                Color.FromArgb(149, 43, 255),
                Color.FromArgb(127, 0, 255),
                Color.FromArgb(102, 0, 204),
                Color.FromArgb(76, 0, 153),
                Color.FromArgb(51, 0, 102),
                Color.FromArgb(25,0,51)
            };

            AddColorsToPalette(colorList, 40);

            colorList = new List<Color>
            {
                Color.FromArgb(255, 216, 255),
                Color.FromArgb(255, 163, 255),
                Color.FromArgb(247, 106, 247),
                Color.FromArgb(255, 56, 255),
                Color.FromArgb(255, 0, 255),
                Color.FromArgb(214,0,214),
                Color.FromArgb(173,0,173),
                Color.FromArgb(132,0,132),
                Color.FromArgb(90,0,90),
                Color.FromArgb(51,0,51)
            };

            AddColorsToPalette(colorList, 50);

            colorList = new List<Color>
            {
                Color.FromArgb(249, 211, 229),
                Color.FromArgb(251, 170, 211),
                Color.FromArgb(255, 130, 192),
                Color.FromArgb(255, 86, 170),
                Color.FromArgb(255, 43, 149),
                Color.FromArgb(255,0, 127),
                Color.FromArgb(204,0,102),
                Color.FromArgb(153,0,76),
                Color.FromArgb(102,0,51),
                Color.FromArgb(51,0,25)
            };

            AddColorsToPalette(colorList, 60);

            colorList = new List<Color>
            {
                Color.FromArgb(255, 216, 216),
                Color.FromArgb(255, 173, 173),
                Color.FromArgb(255, 130, 130),
                Color.FromArgb(255, 86, 86),
                Color.FromArgb(255, 43, 43),
                Color.FromArgb(255,0, 0),
                Color.FromArgb(209,0,0),
                Color.FromArgb(160,0,0),
                Color.FromArgb(112,0,0),
                Color.FromArgb(63,0,0)
            };

            // Keys 70 to 79.
            AddColorsToPalette(colorList, 70);

            colorList = new List<Color>
             {
                Color.FromArgb(251, 222, 213),
                Color.FromArgb(253, 191, 172),
                Color.FromArgb(255, 130, 130),
                Color.FromArgb(255, 128, 86),
                Color.FromArgb(243, 91, 41),
                Color.FromArgb(255,63, 0),
                Color.FromArgb(214,53,0),
                Color.FromArgb(168,42,0),
                Color.FromArgb(120,30,0),
                Color.FromArgb(72,18,0)
            };

            AddColorsToPalette(colorList, 80);

            colorList = new List<Color>
            {
                Color.FromArgb(255, 236, 214),
                Color.FromArgb(255, 212, 163),
                Color.FromArgb(255, 188, 112),
                Color.FromArgb(255, 165, 61),
                Color.FromArgb(255, 141, 10),
                Color.FromArgb(214,114,0),
                Color.FromArgb(163, 87,0),
                Color.FromArgb(127, 68,0),
                Color.FromArgb(87, 46,0),
                Color.FromArgb(51, 27,0)
            };

            AddColorsToPalette(colorList, 90);

            colorList = new List<Color>
            {
                Color.FromArgb(255, 235, 216),
                Color.FromArgb(255, 214, 173),
                Color.FromArgb(255, 192, 130),
                Color.FromArgb(255, 170, 86),
                Color.FromArgb(255, 149, 43),
                Color.FromArgb(255, 127, 0),
                Color.FromArgb(209, 104,0),
                Color.FromArgb(160, 80,0),
                Color.FromArgb(112, 56,0),
                Color.FromArgb(63, 31,0)
                
            };

            // Keys 100 to 109. The blank line at the end of the literal adds no element, so this
            // list also fills exactly ten keys.
            AddColorsToPalette(colorList, 100);

            colorList = new List<Color>
                {
                Color.FromArgb(255, 245, 216),
                Color.FromArgb(255, 234, 173),
                Color.FromArgb(255, 223, 130),
                Color.FromArgb(253, 210, 85),
                Color.FromArgb(255, 202, 43),
                Color.FromArgb(255,191,0),
                Color.FromArgb(204,153,0),
                Color.FromArgb(153,114,0),
                Color.FromArgb(102,76,0),
                Color.FromArgb(51,38,0)
                };

            AddColorsToPalette(colorList, 110);

            colorList = new List<Color>
            {
                Color.FromArgb(255, 255, 216),
                Color.FromArgb(255, 255, 145),
                Color.FromArgb(255, 255, 73),
                Color.FromArgb(255, 255,   0),
                Color.FromArgb(216, 216,   0),
                Color.FromArgb(183, 183,   0),
                Color.FromArgb(150, 150,   0),
                Color.FromArgb(117, 117,   0),
                Color.FromArgb(84,  84,   0),
                Color.FromArgb(51,  51,   0)
            };

            // Keys 120 to 129. The spaces aligning the numbers have no effect on the values.
            AddColorsToPalette(colorList, 120);

            colorList = new List<Color>
            {
                Color.FromArgb(235, 255, 216),
                Color.FromArgb(209, 255, 163),
                Color.FromArgb(182, 255, 109),
                Color.FromArgb(155, 255,  56),
                Color.FromArgb(127, 255,   0),
                Color.FromArgb(108, 216,   0),
                Color.FromArgb( 89, 178,   0),
                Color.FromArgb( 70, 140,   0),
                Color.FromArgb( 51, 102,   0),
                Color.FromArgb( 31, 63,   0)
            };

            AddColorsToPalette(colorList, 130);

            colorList = new List<Color>
            {
                Color.FromArgb(216, 255, 216),
                Color.FromArgb(163, 255, 163),
                Color.FromArgb(109, 255, 109),
                Color.FromArgb(56, 255,  56),
                Color.FromArgb(0, 255,   0),
                Color.FromArgb(0, 214,   0),
                Color.FromArgb(0, 173,   0),
                Color.FromArgb(0, 132,   0),
                Color.FromArgb(0,  91,   0),
                Color.FromArgb(0,  51,   0)
            };

            // Keys 140 to 149.
            AddColorsToPalette(colorList, 140);

            colorList = new List<Color>
            {
                Color.FromArgb(216, 255, 235),
                Color.FromArgb(163, 255, 209),
                Color.FromArgb(109, 255, 182),
                Color.FromArgb(56, 255, 155),
                Color.FromArgb(0, 255, 127),
                Color.FromArgb(0, 211, 105),
                Color.FromArgb(0, 168,  84),
                Color.FromArgb(0, 124,  62),
                Color.FromArgb(0,  81,  40),
                Color.FromArgb(0,  38,  19)
            };

            AddColorsToPalette(colorList, 150);

            colorList = new List<Color>()
             {  Color.FromArgb(216, 255, 235),
                                Color.FromArgb(143, 251, 232),
                                Color.FromArgb(73, 255, 224),
                                Color.FromArgb(0, 255, 212),
                                Color.FromArgb(0, 216, 180),
                                Color.FromArgb(0, 183, 153),
                                Color.FromArgb(0, 140, 117),
                                Color.FromArgb(0, 117,  97),
                                Color.FromArgb(0,  84,  70),
                                Color.FromArgb(0,  51,  42) };

            AddColorsToPalette(colorList, 160);

            // Every entry has equal red, green and blue, stepping down from 255 to 0.
            colorList = new List<Color>
            {
                Color.FromArgb(255, 255, 255),
                Color.FromArgb(222, 222, 222),
                Color.FromArgb(198, 198, 198),
                Color.FromArgb(170, 170, 170),
                Color.FromArgb(141, 141, 141),
                Color.FromArgb(112, 112, 112),
                Color.FromArgb( 84,  84,  84),
                Color.FromArgb( 56,  56,  56),
                Color.FromArgb( 28,  28,  28),
                Color.FromArgb(0, 0, 0)
            };

            // Keys 170 to 179 close the palette: 17 lists of 10 colors give 170 entries.
            AddColorsToPalette(colorList, 170);

            return palette;
        }

        /// <summary>
        /// Builds a 45-color palette by taking every twentieth entry of the full palette, starting
        /// at offsets 0, 2, 4, 6 and 8.
        /// </summary>
        public Palette GetInvertedPalette()
        {
            // GetPalette also resets the shared field. The default palette it returns is only read
            // here.
            var defaultPalette = GetPalette();
            // A separate Palette receives the picks, so nothing is added to the default one.
            var result = new Palette();

            // The outer loop picks the offset i = 0, 2, 4, 6, 8, five passes in all.
            for (int i = 0; i < 10; i += 2)
            {
                // For each offset, j runs i, i + 20, … up to 169, which gives nine indices: i = 0
                // reads 0, 20, …, 160 and i = 8 reads 8, 28, …, 168. The result therefore holds 5
                // × 9 = 45 entries, ordered first by offset and then by j, and j stays below 170,
                // the number of entries GetPalette adds.
                for (int j = i; j <= 169; j += 20)
                {
                    // Entries are appended in loop order, not in key order.
                    result.Add(defaultPalette[j]);
                }
            }

            return result;
        }

        /// <summary>
        /// Adds one PaletteColor per color, with consecutive keys from lowerBound upward; an empty
        /// list adds nothing. lowerBound is a value parameter, so the increments below stay local
        /// to this call.
        /// </summary>
        private void AddColorsToPalette(IEnumerable<Color> colorList, uint lowerBound)
        {
            foreach (var color in colorList)
            {
                // ToArgb packs alpha, red, green and blue into one int. FromArgb with three
                // components sets alpha to 255, so every stored value is fully opaque.
                palette.Add(new PaletteColor(lowerBound, color.ToArgb()));
                // Ten colors starting at 170 end at key 179.
                lowerBound += 1;
            }
        }
    }
}
