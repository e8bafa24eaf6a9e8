/*
 * Sets a new corner type on the current free border, invalidates its area and redraws its surface,
 * then returns a BorderCornerTypeCommand that holds the previous type so it can be restored.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D.Shapes.BorderTools;

namespace ApertureCommands
{
    class ChangeCornerTypeCommand: Command
    {
        private readonly CornerTypes m_newCornerType;

        public ChangeCornerTypeCommand(string description, CornerTypes newCornerType) : base(description)
        {
            m_newCornerType = newCornerType;
        }


        protected override Command DoCommand()
        {
            FreeBorderRegion border = RegionCommands.CurrentRegion as FreeBorderRegion;
            // When the current region is not a free border, nothing changes and DoNothing is
            // returned.
            if (border == null) return DoNothing;
            var prevCornerType = border.CornerType;
            border.CornerType = m_newCornerType;
            border.InvalidateArea();
			ChangeManager.Invalidate(border.Surface, ChangeAspect.Visual);
			return new BorderCornerTypeCommand(this, border, prevCornerType);
        }
    }
}
