using System;
using System.Collections.Generic;
using System.Drawing;
using Priteza.Datamodel.Tiles;
using Priteza.Utils;

namespace Priteza.Framework.DB.Tile.Tools
{
    using Tile = global::Priteza.Datamodel.Tiles.Tile;

    /// <summary>
    /// Orders tiles by how close their dominant colour is to a chosen colour, using CIE 1976
    /// distance and colour weight.
    /// </summary>
    public class TilesByColorsComparer : IComparer<Tile>
    {
        private readonly Cie1976Comparison comparison;
        private readonly Color selectedColor;
        private readonly Rgb selectedColorRgb; //rgb object for the compare color

        /// <summary>
        /// A tile whose palette ID equals this is sorted first regardless of distance; the RGB
        /// constructor sets 0, so palette ID 0 then wins.
        /// </summary>
        private readonly uint selectedColorID; //selectedColor ID (for optimization -> makes the selected color show on top of the list)

        public TilesByColorsComparer(Color selectedColor, UInt32 selectedColorID)
        {
            comparison = new Cie1976Comparison();
            this.selectedColor = selectedColor;
            this.selectedColorRgb = new Rgb()
            {
                R = selectedColor.R,
                G = selectedColor.G,
                B = selectedColor.B,
            };
            this.selectedColorID = selectedColorID;
        }

        public TilesByColorsComparer(int r, int g, int b)
        {
            comparison = new Cie1976Comparison();
            this.selectedColor = Color.FromArgb(r, g, b);
            this.selectedColorRgb = new Rgb()
            {
                R = selectedColor.R,
                G = selectedColor.G,
                B = selectedColor.B,
            };
            this.selectedColorID = 0;
        }

        public int Compare(Tile tile1, Tile tile2)
        {
            // Null tiles or colours compare equal to everything, which does not give a consistent
            // order when mixed with normal tiles.
            if (tile1 == null || tile2 == null)
            {
                //can't compare
                return 0;
            }
            if (tile1.DominantColor == null || tile2.DominantColor == null)
            {
                //can't compare on this properties
                return 0;
            }
            // Same palette entry is ordered by weight before the selected-colour check, so two
            // tiles with the selected colour stay together.
            if (tile1.DominantColor.PritezaPaletteID == tile2.DominantColor.PritezaPaletteID)
            {
                if (tile1.DominantColor.ColorWeight > tile2.DominantColor.ColorWeight)
                {
                    return -1;
                }
                if (tile1.DominantColor.ColorWeight < tile2.DominantColor.ColorWeight)
                {
                    return 1;
                }
                return 0;
            }
            //color1 = custom color put it on top of the list
            if (tile1.DominantColor.PritezaPaletteID == this.selectedColorID)
            {
                return -1;
            }
            else if (tile2.DominantColor.PritezaPaletteID == this.selectedColorID)
            {
                return 1;
            }

            //colors are not the same, compare the closest color:
            Color c1 = Color.FromArgb(tile1.DominantColor.ColorRgb);
            Color c2 = Color.FromArgb(tile2.DominantColor.ColorRgb);

            Rgb rgb1 = new Rgb()
            {
                R = c1.R,
                G = c1.G,
                B = c1.B
            };
            Rgb rgb2 = new Rgb()
            {
                R = c2.R,
                G = c2.G,
                B = c2.B
            };
            double comparison1 = this.selectedColorRgb.Compare(rgb1, comparison);
            double comparison2 = this.selectedColorRgb.Compare(rgb2, comparison);

            // Equal weights order purely by distance, smaller distance first.
            if (tile1.DominantColor.ColorWeight == tile2.DominantColor.ColorWeight)
            {
                if (comparison1 < comparison2)
                {
                    return -1;
                }
                else if (comparison1 > comparison2)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
            else if (tile1.DominantColor.ColorWeight > tile2.DominantColor.ColorWeight)
            {
                if (comparison1 == comparison2)
                {
                    //comparison is equal, we put the tile1 at top
                    return -1;
                }
                else
                {
                    if (comparison1 > comparison2)
                    {
                        //selected color is closer to tile2
                        if (tile2.DominantColor.ColorWeight > 30)
                        {
                            //move tile2 on top (higher weight)
                            return 1;
                        }
                        else
                        {
                            return -1;
                        }
                    }
                    return -1;
                }
            }
            else if (tile1.DominantColor.ColorWeight < tile2.DominantColor.ColorWeight)
            {
                if (comparison1 == comparison2)
                {
                    //comparison is equal, we put the tile2 at top
                    return 1;
                }
                else
                {
                    if (comparison1 < comparison2)
                    {
                        //selected color is closer to tile1
                        if (tile1.DominantColor.ColorWeight > 30)
                        {
                            //move tile1 on top (higher weight)
                            return -1;
                        }
                    }
                }
            }
            // Also reached when tile1 is lighter and further away, or closer but weighing 30 or
            // less.
            return 1;
        }
    }
}
