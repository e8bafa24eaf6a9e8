using System;

namespace Priteza.Framework.UI
{
    /// <summary>
    /// Defines which elements should be displayed in 3D view.
    /// </summary>
    [Flags]
    public enum DrawingLayer3DTypes
    {
        /// <summary>
        /// Hide all tiled entities
        /// </summary>
        None=0,

        /// <summary>
        /// Sanitary (shower jointing scheme)
        /// </summary>
        SanitaryAccessibilityArea=0x01,

        /// <summary>
        /// Regions
        /// </summary>
        RegionsOutline=0x02,

        /// <summary>
        /// Tiles grid
        /// </summary>
        TileGrid=0x04,

        /// <summary>
        /// Filler
        /// </summary>
        TileCuts=0x08,
        /// <summary>
        /// Outline of the tile cuts, apart from their fill.
        /// </summary>
        TileCutsOutline=0x10,

        /// <summary>
        /// Shower joints
        /// </summary>
        TileStartpoints=0x20,

        /// <summary>
        /// Tiles (with trimming taken into account). Clear this flag to see shower jointing schema alone,
        /// without cutted tiles displayed.
        /// </summary>
        TileTexture=0x40,
        /// <summary>
        /// The members below are single bits too. Any set can be OR-ed, e.g. TileGrid|Wireframe =
        /// 0x104.
        /// </summary>
        Sanitary=0x80,
        Wireframe=0x100,
        Normals=0x200,
        UndoDoubleside=0x400,
        TechnicalRegion = 0x800,
        RulerRegions = 0x1000,
        RegionsInnerSplit = 0x2000
    }
}
