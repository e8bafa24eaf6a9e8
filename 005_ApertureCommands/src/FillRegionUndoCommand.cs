/*
 * Undoes a conversion to a textured region. It has RegionReplacer swap the textured region for the
 * filled region, makes the region current again, then refreshes the shower sides and the surface
 * view.
 */
using Priteza.Datamodel.Regions;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    internal class FillRegionUndoCommand : UndoCommand
    {
        protected Region region;
        protected FilledRegion filledRegion;
        protected TexturedRegion texturedRegion;
        public FillRegionUndoCommand(ConvertToTexturedRegionCommand op, Region region, FilledRegion newFilledRegion, TexturedRegion temporyTextRegion)
            : base(op)
        {
            this.region = region;
            filledRegion = newFilledRegion;
            texturedRegion = temporyTextRegion;
        }

        protected override Command DoCommand()
        {
            RegionReplacer.ReplaceFillRegion(texturedRegion, region, filledRegion, false);
            RegionCommands.CurrentRegion = region;
            // region may be null here, but filledRegion may not, because its Surface is read on
            // the next line.
            TileRegionCommand.UpdateShowerSides(region?.Surface);
            ChangeManager.Invalidate(filledRegion.Surface, ChangeAspect.View);
            return base.DoCommand();
        }
    }
}
