/*
 * Sets the visibility of every corner touching the given surface element, and of each edge at such
 * a corner, to one flag, and returns a command of the same class with the negated flag as its
 * reverse.
 */
using System.Linq;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Framework.Command;

namespace ApertureCommands
{
    internal class ToggleCornerVisibilityCommand 
        : RoomCommand
    {
        private readonly RoomElement _surface;
        private readonly bool _mode;

        public ToggleCornerVisibilityCommand(RoomElement surface, bool mode)
        {
            _surface = surface;
            _mode = mode;
        }

        public override Command BuildCommand(Room room)
        {
            // A null room falls back to the surface's own room; with neither, nothing changes.
            Room argumentsRoom = room ?? _surface.Room;
            if (argumentsRoom == null)
            {
                return Command.DoNothing;
            }

            foreach (CornerEdge cornerEdge in argumentsRoom.EdgeManager.Corners)
            {
                if (cornerEdge.GetSurfaces().Any(t => _surface.ContainsSurface(t)))
                {
                    cornerEdge.Visible = _mode;
                    foreach (Edge edge in cornerEdge.Edges)
                    {
                        edge.Visible = _mode;
                    }
                }
            }
            // The reverse sets all those corners to the opposite flag rather than restoring each
            // one's earlier state.
            return new ToggleCornerVisibilityCommand(_surface, !_mode);
        }

    }
}
