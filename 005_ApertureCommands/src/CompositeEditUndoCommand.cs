namespace ApertureCommands
{
    using System;
    using System.Collections.Generic;

    using Priteza.Datamodel.Architect;
    using Priteza.Datamodel.Details.Common;
    using Priteza.Datamodel.Regions;
    using Priteza.Datamodel.Regions.Borders;
    using Priteza.Framework;
    using Priteza.Framework.Command;
    using Priteza.Framework.ModuleCommunications;
    using Priteza.Geom2D;
    using Priteza.Geom2D.Shapes;

    /// <summary>
    /// CompositeEditUndoCommand.
    /// </summary>
    internal sealed class CompositeEditUndoCommand : UndoCommand
    {
        /// <summary>
        /// Initializes a new instance of the CompositeEditUndoCommand class.
        /// </summary>
        /// <param name="description">
        /// Command.
        /// </param>
        /// <param name="surface">
        /// Surface.
        /// </param>
        /// <param name="changedRegions">
        /// Region.
        /// </param>
        /// <param name="shiftedRegions">
        /// Region.
        /// </param>
        /// <param name="newRegions">
        /// Region.
        /// </param>
        /// <param name="changedAreaRegions">
        /// Area.
        /// </param>
        /// <param name="removedRegions">
        /// Region.
        /// </param>
        /// <param name="region">
        /// Region.
        /// </param>
        public CompositeEditUndoCommand(
            Command description, 
            Surface surface,
            List<Tuple<Region, Vector2D>> changedRegions,
            List<Tuple<TiledRegion, Point2D>> shiftedRegions,
            List<Region> newRegions, 
            List<Tuple<Region, Area>> changedAreaRegions,
            List<Tuple<Region, ContainerRegion, int>> removedRegions,
            Region region)
            : base(description)
        {
            // Surface may be null; the fill-region restore is then skipped.
            this.Surface = surface;                   // may be null
            this.TransformedRegions = changedRegions; // shifted regions
            this.ShiftedRegions = shiftedRegions;
            this.NewRegions = newRegions;             // inserted regions
            this.ChangedRegions = changedAreaRegions; // regions with changed area
            this.RemovedRegions = removedRegions;     // removed regions
            this.ReplacedFillRegion = region;         // region that replaces filled region
        }

        /// <summary>
        /// Gets Surface.
        /// </summary>
        private Surface Surface { get; }
 
        /// <summary>
        /// Gets TransformedRegions.
        /// </summary>
        private List<Tuple<Region, Vector2D>> TransformedRegions { get; }

        /// <summary>
        /// Gets ShiftedRegions.
        /// </summary>
        private List<Tuple<TiledRegion, Point2D>> ShiftedRegions { get; }

        /// <summary>
        /// Gets NewRegions.
        /// </summary>
        private List<Region> NewRegions { get; }

        /// <summary>
        /// Gets ChangedRegions.
        /// </summary>
        private List<Tuple<Region, Area>> ChangedRegions { get; }

        /// <summary>
        /// Gets RemovedRegions.
        /// </summary>
        private List<Tuple<Region, ContainerRegion, int>> RemovedRegions { get; }

        /// <summary>
        /// Gets ReplacedFillRegion.
        /// </summary>
        private Region ReplacedFillRegion { get; }

        /// <summary>
        /// DoUndo for the composite region edit.
        /// </summary>
        protected override void DoUndo()
        {
            // Remove new regions.
            foreach (Region region in this.NewRegions)
            {
                // New regions are removed first, so restored regions do not overlap them.
                DeleteRegionCommand2.CreateDeleteCommand(null, region, false, false, false);
            }

            // Return to previous state removed regions.
            foreach (Tuple<Region, ContainerRegion, int> pair in this.RemovedRegions)
            {
                Region region = pair.Item1;
                ContainerRegion parent = pair.Item2;
                int oldPosition = pair.Item3;
                // Removed regions go back at their recorded indexes in list order; if several
                // share a parent, the indexes have to hold for that insertion order.
                parent.CosmeticRegions.Insert(oldPosition, region);
            }
            
            // Undo depends on the main region being a FilledRegion; otherwise the cast throws.
            if (this.ReplacedFillRegion != null && this.Surface != null)
            {
                ((FilledRegion)this.Surface.MainRegion).FillRegion = this.ReplacedFillRegion;
            }            

            // Return to previous state transformed regions.
            foreach (Tuple<Region, Vector2D> pair in this.TransformedRegions)
            {
                Region region = pair.Item1;
                Vector2D vector = pair.Item2;

                // Translated regions are moved back by the negated vector.
                var matrix = AffineTransform.GetTranslateInstance(-vector);
                var borderRegion = region as StraightBorder;
                if (borderRegion != null)
                {
                    // For a straight border, its path, its child regions and its own area are all
                    // moved back, and each cached area is invalidated.
                    borderRegion.BorderPath.Transform(matrix);

                    foreach (Region regionInHierarhy in borderRegion.RegionsInHiererhy)
                    {
                        if (regionInHierarhy != borderRegion)
                        {
                            regionInHierarhy.Transform(matrix);
                            regionInHierarhy.InvalidateArea();
                        }
                    }

                    borderRegion.FullArea.Transform(matrix);
                    borderRegion.InvalidateArea();
                }
                else
                {
                    // A region with no full area is skipped.
                    region.FullArea?.Translate(-vector);
                }
            }

            // Area and origin restores run last, so they win over the translations above.
            foreach (var item in this.ChangedRegions)
            {
                item.Item1.FullArea = item.Item2;
            }

            foreach (var tiledRegion in this.ShiftedRegions)
            {
                tiledRegion.Item1.StartingPoint = tiledRegion.Item2;
            }
        }
    }
}
