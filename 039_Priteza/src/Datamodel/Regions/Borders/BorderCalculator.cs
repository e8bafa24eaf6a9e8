using Priteza.Datamodel.Tiling;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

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

        /// <summary>
        /// Normal of the border line toward the side the border is laid on, as long as the border
        /// is thick: the shift that moves a tiling origin across the border.
        /// </summary>
        public static Vector2D CalculateBorderNormal(StraightBorder border)
        {
            return border.GetNormal() * border.Thickness;
        }

        /// <summary>
        /// The line the border is laid along.
        /// </summary>
        public static Line2D GetBorderLine(StraightBorder border)
        {
            return border.GetLine();
        }
    }
}
