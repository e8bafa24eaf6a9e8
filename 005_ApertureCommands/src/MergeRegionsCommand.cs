/*
 * Merges two or more selected visible regions that share one main region into a single new region.
 * CanMerge checks the selection first. DoCommand then clones the target region, which is the one
 * with the lowest SelectionIndex, and unions every region's full area into the clone. It deletes
 * all selected regions, the target included, and adds the clone to the target's surface. Each
 * delete and the add are recorded with undo in one UndoCumulativeCommand, which is returned as the
 * merge's undo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace ApertureCommands
{
    /// <summary>
    /// Команда, що об'єднує вибрані регіони в один регіон.
    /// </summary>
    public class MergeRegionsCommand : RegionCommandBase3
    {
        private List<VisibleRegion> Regions;

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="description">
        /// Опис.
        /// </param>
        /// <param name="regions">
        /// Регіони.
        /// </param>
        public MergeRegionsCommand(string description, List<VisibleRegion> regions)
            : base(description)
        {
            this.Regions = regions;
        }

        /// <summary>
        /// Перевіряє команду.
        /// </summary>
        /// <param name="regions">
        /// Регіони.
        /// </param>
        /// <returns>
        /// Повертає значення, що вказує, чи є команда коректною.
        /// </returns>
        public static bool CanMerge(List<VisibleRegion> regions)
        {
            // At least two regions are needed, so a null list or a single region cannot be merged.
            if (regions == null || regions.Count < 2)
            {
                return false;
            }

            // The checks use the selectable region found for each entry, not the entry itself, and
            // any border is refused. The first entry sets the main region that every other entry
            // must match.
            Region firstRegion = RegionCommands.GetSelectableRegion(regions[0]);
            if (firstRegion == null || firstRegion is IBorder)
            {
                return false;
            }

            MainRegion mainRegion = firstRegion.GetMainRegion();

            for (int i = 1; i < regions.Count; i++)
            {
                firstRegion = RegionCommands.GetSelectableRegion(regions[i]);
                if (firstRegion == null || firstRegion is IBorder)
                {
                    return false;
                }

                if (mainRegion != firstRegion.GetMainRegion())
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Основна логіка команди.
        /// </summary>
        /// <returns>
        /// Команда.
        /// </returns>
        protected override Command DoCommand()
        {
            if (!CanMerge(this.Regions))
            {
                return DoNothing;
            }

            // The merged region is a clone of the target, so it keeps the target's properties, but
            // it gets type Nothing and the merged area.
            Region targetRegion = GetTargetRegion();
            UndoCumulativeCommand cmd = new UndoCumulativeCommand(this);

            Area area = targetRegion.FullArea.Clone();
            VisibleRegion region = (VisibleRegion)targetRegion.Clone();
            region.RegionType = RegionTypes.Nothing;

            // The surface is read before the loop deletes the target, and the merged region is
            // added to that surface.
            Surface surface = targetRegion.Surface;
            // The area starts as a clone of the target's full area, so the target itself is
            // skipped and only the other regions' full areas are added to it.
            foreach (VisibleRegion sourceRegion in this.Regions)
            {
                if (targetRegion != sourceRegion)
                {
                    area.Add(sourceRegion.FullArea);
                }

                // Every selected region is deleted, the target too, and the undo of each deletion
                // goes into cmd.
                cmd.Add(new DeleteRegionCommand2(sourceRegion, true, false).InvokeWithUndo(true));
            }

            region.FullArea = area;

            cmd.Insert(new AddRegionCommand(surface, region, false).InvokeWithUndo(true));
            return cmd;
        }

        private VisibleRegion GetTargetRegion()
        {
            // Picks the region with the smallest SelectionIndex. Because the comparison is strict,
            // the earlier region wins a tie, so indices 5, 2, 2 pick the second region.
            VisibleRegion result = this.Regions[0];
            for (int i = 1; i < this.Regions.Count; i++)
            {
                if (result.SelectionIndex > this.Regions[i].SelectionIndex)
                {
                    result = this.Regions[i];
                }
            }

            return result;
        }
    }
}
