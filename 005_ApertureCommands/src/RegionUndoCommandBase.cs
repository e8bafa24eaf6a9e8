/*
 * Holds the region, filled region and textured region for region undo commands, together with a
 * fill flag set at construction. The three regions are exposed to subclasses through protected
 * read-only properties. It declares no DoCommand of its own, so running it follows UndoCommand.
 */
using Priteza.Datamodel.Regions;
using Priteza.Framework.Command;

namespace ApertureCommands
{
    internal class RegionUndoCommandBase : UndoCommand
    {
        protected Region region;
        protected FilledRegion filledRegion;
        protected TexturedRegion texturedRegion;
        public RegionUndoCommandBase(TextureRegionCommand command, Region region, FilledRegion newFilledRegion, TexturedRegion textRegionUpdatedFilled, bool fillRegion)
            : base(command)
        {
            this.region = region;
            filledRegion = newFilledRegion;
            texturedRegion = textRegionUpdatedFilled;
            IsFillRegion = fillRegion;
        }

        protected Region Region
        {
            get { return region; }
        }

        protected FilledRegion FilledRegion
        {
            get { return filledRegion; }
        }

        protected TexturedRegion TexturedRegion
        {
            get { return texturedRegion; }
        }

        private bool IsFillRegion { get; }
    }
}
