/*
 * Replaces the border and corner tiles of the current free border and sets its thickness, either
 * to a given value or, when that value is NaN, to keep the same number of tile rows. For a
 * straight border, the border is then moved along its normal by the change in thickness. After
 * that the tiles are realigned and the surface is redrawn. The command it returns holds the
 * previous tiles and thickness, so running that command puts them back.
 */
using System;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Datamodel.Tiles;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;

namespace ApertureCommands
{
    class ApplyBorderTilesCommand : Command
    {
        private readonly Tile m_borderTile;
        private readonly Tile m_cornerTile;
        /// <summary>
        /// NaN selects auto mode, where the thickness follows the size of the new tiles.
        /// </summary>
        private readonly double m_thickness;

        public ApplyBorderTilesCommand(string description, Tile borderTile, Tile cornerTile, double thickness)
            : base(description)
        {
            m_borderTile = borderTile;
            m_cornerTile = cornerTile;
            m_thickness = thickness;
        }

        protected override Command DoCommand()
        {
            FreeBorderRegion border = RegionCommands.CurrentRegion as FreeBorderRegion;
            if (border == null) return DoNothing;
            if (border.BorderTS == null) return DoNothing;

            var prevBorderTile = border.BorderTS != null ? border.BorderTS.MainTile : null;
            var prevCornerTile = border.CornerTS != null ? border.CornerTS.MainTile : null;
            var straightBorder = border as StraightBorder;
            Point2D prevStartingPoint = straightBorder != null ? straightBorder.GetStartingPoint() : Point2D.NaN;
            // In auto mode the undo receives NaN, so the undo also recalculates the thickness;
            // otherwise it receives the previous thickness.
            double undoThickness = double.IsNaN(m_thickness) ? m_thickness : border.Thickness;
            double prevThickness = border.Thickness;

            if (double.IsNaN(m_thickness))
            {
                // The height is read before SetTiles swaps the tiles, so the rows are counted in
                // old tiles. For example, thickness 30 with an old height of 10 gives 3 rows; if
                // one row of the new tiles is 12 thick, the border becomes 36. A thickness under
                // half a tile still keeps one row.
                double tileHeight = border.BorderTS.TileSize(border.JointSettings).Height;
                int rows = (int) Math.Round(border.Thickness / tileHeight);
                if (rows == 0)
                    rows = 1;
                SetTiles(border);
                border.Thickness = rows * BorderCalculator.CalculateThickness(border.BorderTS, border.JointSettings, border.AutoRotateTiles);
            }
            else
            {
                border.Thickness = m_thickness;
                SetTiles(border);
            }

            if (straightBorder != null)
            {
                Vector2D shift = BorderCalculator.CalculateBorderNormal(straightBorder);
                shift.Normalize();
                // The shift length equals the change in thickness, so going from 30 to 36 gives a
                // 6-unit move along the normal.
                shift *= border.Thickness - prevThickness;
                // The starting point moves by half the shift, 3 in that example, only when a
                // previous point exists and the old and new widths match within one unit.
                if (!prevStartingPoint.IsNaN() && prevBorderTile != null && HaveSameWidth(prevBorderTile, m_borderTile))
                    straightBorder.SetStartingPoint(prevStartingPoint + shift / 2);
                BorderCreatingTypeCommand.BuildMoveBordersCommand(string.Empty, straightBorder, shift, true);
            }

            TilingAligner.AlignRegionTiles(border);
            if (border.Surface != null)
                ChangeManager.Invalidate(border.Surface, ChangeAspect.Visual);

            return new ApplyBorderTilesCommand(Description, prevBorderTile, prevCornerTile, undoThickness);
        }

        private void SetTiles(FreeBorderRegion border)
        {
            border.BorderTS.MainTile = m_borderTile;
            border.BorderTS.TileAngle = 0;
            // The angle is reset to 0 on each call; with auto-rotate, a tile taller than it is
            // wide, such as 10 by 30, gets a quarter turn.
            if (border.AutoRotateTiles && m_borderTile.Height > m_borderTile.Width)
                border.BorderTS.TileAngle += Math.PI / 2;
            if (m_cornerTile != null && border.CornerTS != null)
                border.CornerTS.MainTile = m_cornerTile;
        }

        /// <summary>
        /// Widths within one unit of each other count as equal: 20 and 20.6 match, but 20 and 21 do
        /// not.
        /// </summary>
        private bool HaveSameWidth(Tile first, Tile second)
        {
            return Math.Abs(first.Width - second.Width) < 1f;
        }
    }
}
