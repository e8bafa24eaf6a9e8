/*
 * Removes every edge selected in the current room and returns the removals' reverses as one
 * cumulative command.
 */
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Framework.Command;
using static Priteza.Framework.Get;

namespace ApertureCommands
{
    internal class RemoveSelectedEdgesCommand 
        : RoomCommand
    {

        public RemoveSelectedEdgesCommand()
        {
            Description = CommandsStrings.REMOVE_SELECTED_EDGES;
        }

        public override Command BuildCommand(Room room)
        {
            CumulativeCommand cumulativeCommand = new CumulativeCommand(Description);
            // The selection is copied first so the loop reads a fixed list while removals change
            // the room's edges; CurRoom is read rather than the room argument.
            List<Edge> edges = new List<Edge>(CurRoom.EdgeManager.Edges.Selected);
            foreach (Edge edge in edges)
            {
                cumulativeCommand.Insert(new RemoveEdgeCommand(edge).Run());
            }
            return cumulativeCommand;
        }

    }
}
