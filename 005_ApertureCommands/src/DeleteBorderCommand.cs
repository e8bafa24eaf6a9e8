/*
 * Deletes a border, optionally followed by a UniteRegionsCommand run on the border's surface.
 * Every step is gathered into one CumulativeCommand, which is returned. The border is either the
 * current region or an edge border passed to the constructor. With a passed border, the unite step
 * is taken only when it is a StraightEdgeBorder; with the current region, only when it is a
 * StraightBorder. Perform lets other code run the same steps directly.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Framework.Command;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace ApertureCommands
{
    class DeleteBorderCommand: Command
    {
        public DeleteBorderCommand(string description, bool uniteBorders = true) : base(description)
        {
            UniteBorders = uniteBorders;
            m_border = null;
		}

        public DeleteBorderCommand(string description, EdgeBorder border): base(description)
        {
            UniteBorders = border is StraightEdgeBorder;
            m_border = border;
        }

        private bool UniteBorders { get; set; }
        private EdgeBorder m_border { get; set; }

        protected override Command DoCommand()
        {
            IBorder border = m_border ?? RegionCommands.CurrentRegion as IBorder;
            if (border == null)
                return DoNothing;

            // The surface is read before any deletion runs, because the unite step below still
            // uses it.
            var surface = m_border != null ? m_border.Surface : RegionCommands.CurrentRegion.Surface;

            CumulativeCommand command = new CumulativeCommand(Description);
            // When the current border sits inside a SimpleBorderRegion, that parent is deleted
            // first.
            if (m_border == null && RegionCommands.CurrentRegion.ParentRegion is SimpleBorderRegion)
                command.Insert(new DeleteRegionCommand2(RegionCommands.CurrentRegion.ParentRegion, false, false).Execute());
            
            if (m_border != null)
            {
                var clrg = new DeleteRegionCommand2(m_border, false, false);
                command.Insert(DeleteRegionCommand2.CreateDeleteCommand(clrg, m_border, true, false, false));
            }
            else
            {
                command.Insert(new CurrentRegionCommand("Delete border").CreateCommandWithFlags(true, UniteBorders));
            }

            if (UniteBorders)
            {
                StraightBorder sb = border as StraightBorder;
                if (sb != null)
                {
                    command.Insert(new UniteRegionsCommand(surface, sb).RunCommand());
                }
                else if (m_border is StraightEdgeBorder)
                {
                    command.Insert(new UniteRegionsCommand(surface, (StraightEdgeBorder)m_border).RunCommand());
                }
                // The flag is cleared after the first run, so running this same instance again
                // deletes without uniting.
                UniteBorders = false;
            }

            return command;
        }

        public Command Perform()
        {
            return DoCommand();
        }
    }
}
