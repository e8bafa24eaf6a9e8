namespace ApertureCommands
{
    using System;

    using Priteza.Datamodel.Details.Common;
    using Priteza.Datamodel.Regions;
    using Priteza.Datamodel.Regions.Borders;
    using Priteza.Framework;
    using Priteza.Framework.Command;
    using Priteza.Framework.ModuleCommunications;

    /// <summary>
    /// Implements raising up command.
    /// </summary>
    internal class ReorderRegionCommand : RegionCommandBase3
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="description">
        /// Description of command.
        /// </param>
        public ReorderRegionCommand(string description)
            : base(description)
        {
        }

        /// <summary>
        /// Executes command work.
        /// </summary>
        /// <returns>
        /// Command that thow redoes this command. 
        /// </returns>
        protected override Command DoCommand()
        {
            Region region = RegionCommands.CurrentRegion;
            if (region == null)
            {
                return DoNothing;
            }
            
            Region regionToRaise = null;

            // When the current region sits inside a free border, the border itself is raised, so
            // it moves together with its contents.
            if (region.ParentRegion is FreeBorderRegion)
            {
                regionToRaise = region.ParentRegion;
            }

            if (regionToRaise == null)
            {
                regionToRaise = region;
            }

            FilledRegion parent = regionToRaise.ParentRegion as FilledRegion;
            if (parent == null)
            {
                return DoNothing;
            }

            // The fill region is not part of the cosmetic ordering, so it cannot be raised.
            if (regionToRaise == parent.FillRegion)
            {
                return DoNothing;
            }

            int i = parent.CosmeticRegions.IndexOf(regionToRaise);
            if (i == -1)
            {
                return DoNothing;
            }

            // By default the region goes to the end of the list, which is drawn on top.
            int lastIndex = parent.CosmeticRegions.Count - 1;
            var border = regionToRaise as StraightBorder;
            if (border != null)
            {
                // For a straight border, the target slot is reduced by one for each dependent
                // region already above it, so those dependents stay above the border. For example,
                // with 5 items and 2 dependents above the border, the target index is 2.
                for (int j = parent.CosmeticRegions.Count - 1; j >= 0; j--)
                {
                    Region child = parent.CosmeticRegions[j];
                    if (child == border)
                    {
                        break;
                    }

                    if (border.DependentRegion(child))
                    {
                        lastIndex--;
                    }
                }
            }

            // The region already sits at its highest allowed slot, so there is nothing to undo.
            if (i == lastIndex)
            {
                return DoNothing;
            }

            parent.CosmeticRegions.RemoveAt(i);
            parent.CosmeticRegions.Insert(lastIndex, regionToRaise);
            RegionCommands.CurrentRegion = regionToRaise;
            // The undo records the parent, the original index and the raised region.
            RestoreRegionOrderCommand command = new RestoreRegionOrderCommand(this, parent, i, regionToRaise);

            ChangeManager.Invalidate(parent.Surface, ChangeAspect.RegionLayout);
            return command;
        }
    }

    /// <summary>
    /// Class that implements undo things after raise up command.
    /// </summary>
    internal class RestoreRegionOrderCommand : UndoCommand
    {
        /// <summary>
        /// Container region with raised up region.
        /// </summary>
        private FilledRegion parent;

        /// <summary>
        /// Initial index of the raised up region.
        /// </summary>
        private int initialIndex;

        /// <summary>
        /// The raised up region.
        /// </summary>
        private Region raisedRegion;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="description">
        /// Description of command.
        /// </param>
        /// <param name="region">
        /// Container region with raised up region.
        /// </param>
        /// <param name="initialIndex">
        /// Initial index of the raized up region.
        /// </param>
        /// <param name="raisedRegion">
        /// The raised up region.
        /// </param>
        public RestoreRegionOrderCommand(
            Command description,
            FilledRegion region, 
            int initialIndex,
            Region raisedRegion)
            : base(description)
        {
            this.initialIndex = initialIndex;
            this.parent = region;
            this.raisedRegion = raisedRegion;
        }

        /// <summary>
        /// Command for thowing undo.
        /// </summary>
        /// <returns>
        /// Command that throw undo.
        /// </returns>
        protected override Command DoCommand()
        {
            // The undo takes the raised region back, not the last item: a border's target slot
            // may be below the end.
            Region regionToMove = this.raisedRegion;
            this.parent.CosmeticRegions.Remove(regionToMove);
            this.parent.CosmeticRegions.Insert(this.initialIndex, regionToMove);
            RegionCommands.CurrentRegion = regionToMove;
            ChangeManager.Invalidate(this.parent.Surface, ChangeAspect.RegionOrder);
            return base.__n088a59980ed98694be5dd180();
        }
    }
}
