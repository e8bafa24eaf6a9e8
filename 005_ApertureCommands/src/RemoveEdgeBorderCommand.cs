/*
 * Removes an edge border. Each profile edge is taken out of the current room's edge manager and
 * flagged as removed, an optional edge becomes the selected one, and the border leaves its
 * surface's main cosmetic regions.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    class RemoveEdgeBorderCommand: UndoCommand
    {
        private readonly EdgeBorder m_border;
        private readonly Priteza.Datamodel.Regions.Region m_region;
        private readonly Edge m_edge;

        public RemoveEdgeBorderCommand(Command previousCommand, EdgeBorder border, Priteza.Datamodel.Regions.Region region, Edge currentEdge)
            : base(previousCommand)
        {
            m_border = border;
            m_region = region;
            m_edge = currentEdge;
        }

        protected override Command DoCommand()
        {
            // The surface is read before the border is removed from the list.
            var currentSurface = m_border.Surface;
            foreach (var profile in m_border.GetProfiles())
            {
                Get.CurRoom.EdgeManager.Edges.Remove(profile.Edge);
                ChangeManager.Invalidate(profile.Edge, ChangeAspect.Remove);
            }

            // A null edge keeps the current edge selection.
            if (m_edge != null)
                EdgeCommander2.SelectedEdge = m_edge;

            if (currentSurface != null)
            {
                var i = currentSurface.MainRegion.CosmeticRegions.IndexOf(m_border);
                currentSurface.MainRegion.CosmeticRegions.Remove(m_border);
                // The given region becomes current only while it still belongs to a surface.
                if (m_region.Surface != null)
                    RegionCommands.CurrentRegion = m_region;
                ChangeManager.Invalidate(currentSurface, ChangeAspect.Remove);
            }
            return base.__n088a59980ed98694be5dd180();
        }
    }
}
