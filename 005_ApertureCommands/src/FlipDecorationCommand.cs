/*
 * Toggles the flip mode of a decoration tile. The target is found either by hit-testing a point in
 * a view or from a tile region that is already known. The chosen decoration's FlipMode is XORed
 * with the reflect mode, and its tiled region and surface are invalidated. The command returns a
 * FlipDecorationCommand for the same tile region with the same mode, which XORs the bits again and
 * so undoes the flip.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiling.Decoration;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;
using Priteza.Geom2D;

namespace ApertureCommands
{
    internal class FlipDecorationCommand : Command
    {
        private ViewModes viewMode;
        private Point2D pointToTest;
        private double rotationStep;
        /// <summary>
        /// Bit mask XORed into the decoration's FlipMode.
        /// </summary>
        private int reflectCurrentMode;

        public FlipDecorationCommand(
          string CaptionText,
          ViewModes viewMode,
          Point2D pointToTest,
          double rotationStep,
          int ReflectCurrentMode)
          : base(CaptionText)
        {
            this.viewMode = viewMode;
            this.pointToTest = pointToTest;
            this.rotationStep = rotationStep;
            this.reflectCurrentMode = ReflectCurrentMode;
        }

        /// <summary>
        /// Constructor used for the undo command. The point, view mode and rotation step are left
        /// unset here because the known tile region replaces the hit test.
        /// </summary>
        public FlipDecorationCommand(string CaptionText, TileRegion currentTileRegion, int ReflectCurrentMode)
          : base(CaptionText)
        {
            this.currentTileRegion = currentTileRegion;
            this.reflectCurrentMode = ReflectCurrentMode;
        }

        protected override Command DoCommand()
        {
            TileRegion tileRegion = this.currentTileRegion;
            if (tileRegion == null)
            {
                // Point path: finds the tile region under pointToTest for the given view mode and
                // rotation step.
                tileRegion = RegionHelpers.FindTileRegionAtPoint(this.viewMode, this.pointToTest, this.rotationStep);
                if (tileRegion != null)
                {
                    foreach (DecorationTile decorationTile in (List<DecorationTile>)tileRegion.TiledRegion.DecorationMap)
                    {
                        // Only the first decoration whose TileRegion is the hit region is flipped.
                        if (decorationTile.TileRegion == tileRegion)
                        {
                            this.ReflectToDecorationTile(decorationTile, tileRegion);
                            break;
                        }
                    }
                }
            }
            else
            {
                // Known-region path: matches the first decoration whose region area contains the
                // given region's TileCenter, instead of comparing references.
                foreach (DecorationTile decorationTile in (List<DecorationTile>)tileRegion.TiledRegion.DecorationMap)
                {
                    if (decorationTile.TileRegion != null && decorationTile.TileRegion.Area.Contains(tileRegion.TileCenter))
                    {
                        this.ReflectToDecorationTile(decorationTile, tileRegion);
                        break;
                    }
                }
            }
            // When nothing was hit, tileRegion is null here and there is nothing to undo.
            return tileRegion == null ? DoNothing : new FlipDecorationCommand(this.Description, tileRegion, this.reflectCurrentMode);
        }

        private void ReflectToDecorationTile(DecorationTile tile, TileRegion regionPerform)
        {
            // XOR makes the flip its own inverse. Example: FlipMode 1 with mode 2 becomes 3, and
            // applying mode 2 again gives 1.
            tile.FlipMode ^= this.reflectCurrentMode;
            // The tiles are rebuilt and the surface is flagged for every aspect, so the flipped
            // decoration is redrawn.
            regionPerform.TiledRegion.InvalidateTiles();
            Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(regionPerform.TiledRegion.Surface, ChangeAspect.All);
        }

        private readonly TileRegion currentTileRegion;
    }
}
