/*
 * Reverses a border creation that reshaped neighbouring regions. It deletes the new border and
 * every region created with it, restores the previous area and tiling start of each changed
 * region, and reselects the region that was current before. Regions that were only moved are then
 * translated back by the negation of their recorded offsets. Finally, tiled regions get their
 * recorded starting points. The constructor supplies all of these lists, and DoUndo only reads
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Datamodel.Tiles;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.BorderTools;

namespace ApertureCommands
{
    internal sealed class BorderChangeUndoCommand : UndoCommand
    {
        /// <summary>
        /// Each pair holds a region and the offset it was moved by; undo translates by the
        /// negation, so (5, 0) becomes (-5, 0).
        /// </summary>
        private List<Tuple<Region, Vector2D>> m_changedRegionLocations;
        private List<Tuple<TiledRegion, Point2D>> m_tiledRegionStartingPoints;

        public BorderChangeUndoCommand(RegionCommandBase3 command, FreeBorderRegion border,
            List<ChangedRegionByBorder> changedRegions, List<Region> createdRegions, Region currentRegion,
            List<Tuple<Region, Vector2D>> lastLocations, List<Tuple<TiledRegion, Point2D>> tiledRegionStartingPoints)
            : base(command)
        {
            Border = border;
            ChangedRegions = changedRegions;
            CreatedRegions = createdRegions;
            PreviousCurrentRegion = currentRegion;
            m_changedRegionLocations = lastLocations;
            m_tiledRegionStartingPoints = tiledRegionStartingPoints;
        }

        private FreeBorderRegion Border { get; set; }

        private List<ChangedRegionByBorder> ChangedRegions { get; set; }

        private List<Region> CreatedRegions { get; set; }

        private Region PreviousCurrentRegion { get; set; }

        protected override void DoUndo()
        {
            DeleteRegionCommand2.CreateDeleteCommand((RegionCommandBase3)base.__n088a59980ed98694be5dd180(), Border, false, false, false);
            foreach (var r in CreatedRegions)
                DeleteRegionCommand2.CreateDeleteCommand((RegionCommandBase3)base.__n088a59980ed98694be5dd180(), r, false, false, false);

            foreach (var c in ChangedRegions)
            {
                // A region that is no longer attached to a parent is skipped entirely: it is
                // neither reshaped nor redrawn.
                if (c.Region.ParentRegion == null)
                    continue;

                // A null previous area leaves the current area as it is, but the starting point is
                // still restored.
                if (c.PreviousArea != null)
                    c.Region.FullArea = c.PreviousArea;
                var tr = c.Region as TiledRegion;
                if (tr != null)
                    tr.StartingPoint = c.StartingPoint;
                ChangeManager.Invalidate(c.Region.Surface, ChangeAspect.Visual);
            }

			//restore current region
			if (PreviousCurrentRegion != null)
            {
                new SelectRegionCommand(PreviousCurrentRegion).BlankInvoke();
            }

            foreach (var r in m_changedRegionLocations)
            {
                // Regions already restored from ChangedRegions are skipped, so their recorded area
                // is not moved a second time.
                if (ChangedRegions.Any(x => x.Region == r.Item1))
                    continue;
                var t = AffineTransform.GetTranslateInstance(-r.Item2);

                FreeBorderRegion border = r.Item1 as FreeBorderRegion;
                if (border != null)
                {
                    border.BorderPath.Transform(t);
                    if (border is EdgeBorder)
                        BorderHelper.TransformEdgeBorderPoints((EdgeBorder) border, t);

                    // The border's own entry in its hierarchy is skipped, because its path and
                    // full area are moved separately below.
                    foreach (Region cosmeticRegion in border.RegionsInHiererhy)
                    {
                        if (cosmeticRegion == border) continue;
                        cosmeticRegion.Transform(t);
                        cosmeticRegion.InvalidateArea();
                    }

                    border.FullArea.Transform(t);
                    border.InvalidateArea();
                }
                else
                {
                    r.Item1.Transform(t);
                }
            }

            // Starting points are set last, after every move above has run.
            foreach (var r in m_tiledRegionStartingPoints)
            {
                r.Item1.StartingPoint = r.Item2;
            }
        }
    }
}
