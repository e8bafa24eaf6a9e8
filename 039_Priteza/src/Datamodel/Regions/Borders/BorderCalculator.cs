using Priteza.Datamodel.Tiling;

namespace Priteza.Datamodel.Regions.Borders
{
    /// <summary>
    /// Sizes of a tile border.
    /// </summary>
    public static class BorderCalculator
    {
        /// <summary>
        /// Width of one row of border tiles, joint included: with autoRotateTiles the tiles are
        /// turned to run along the border, so the tile height lies across it; otherwise the tile
        /// keeps the schema's angle and its turned height lies across. NaN without a schema, joint
        /// settings or main tile.
        /// </summary>
        public static double CalculateThickness(TilingSchema schema, JointSettings jointSettings, bool autoRotateTiles)
        {
            if (schema == null || jointSettings == null || schema.MainTile == null)
            {
                return double.NaN;
            }
            if (autoRotateTiles)
            {
                return schema.TileSize(jointSettings).Height;
            }
            return schema.GetSizeOfRotatedTileWithoutJoints(schema.TileAngle).Height + jointSettings.CalculateInnerJoint(schema.MainTile);
        }
    }
}
