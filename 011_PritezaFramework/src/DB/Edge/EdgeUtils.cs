namespace Priteza.Framework.DB.Edge
{
    /// <summary>
    /// Helpers for choosing an edge profile that fits the tiling.
    /// </summary>
    public static class EdgeUtils
    {
        /// <summary>
        /// The edge height that fits the tiles being laid: the thickness of the current tile, in the
        /// unit the catalogues store tile thicknesses and edge heights in. 0 when no tile is chosen,
        /// so the lowest height is taken.
        /// </summary>
        public static double GetOptimalEdgeHeight()
        {
            Priteza.Datamodel.Tiles.Tile tile = Get.TileSelector?.CurrentTile;
            return tile != null ? tile.Thickness : 0d;
        }
    }
}
