/*
 * Removes every edge whose plane profile has an auto-created border, walking the room's edge list
 * from the end, and gathers each removal's reverse into one undo command; hand-made edges and
 * edges with other profile types stay.
 */
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Framework.Command;
using static Priteza.Framework.Get;

namespace ApertureCommands
{
    internal class ClearAllEdgesCommand
        : RoomCommand
    {
        public ClearAllEdgesCommand()
        {
            Description = CommandsStrings.CLEAR_ALL_EDGES;
        }

        public override Command BuildCommand(Room room)
        {
            UndoCumulativeCommand undoCommand = new UndoCumulativeCommand(this);

            ClearAllEdges(room, undoCommand);

            // With no removals, the result is DoNothing rather than an empty undo command.
            return (undoCommand.Commands != null && undoCommand.Commands.Count > 0 ? undoCommand : Command.DoNothing);
        }

        private void ClearAllEdges(Room room, UndoCumulativeCommand undoCommand)
        {
            for (int index = room.EdgeManager.Edges.Count - 1; index >= 0; index--)
            {
                Edge currentEdge = room.EdgeManager.Edges[index];
                PlaneEdgeProfile planeEdgeProfile = currentEdge.Profile as PlaneEdgeProfile;
                if (planeEdgeProfile == null || planeEdgeProfile.EdgeBorder == null || !planeEdgeProfile.EdgeBorder.Autocreated)
                {
                    continue;
                }
                int countBefore = room.EdgeManager.Edges.Count;
                RemoveEdgeCommand removeEdgeCommand = new RemoveEdgeCommand(currentEdge);
                // Run performs the removal and returns its reverse.
                Command command = removeEdgeCommand.Run();
                if (command != null && command != Command.DoNothing)
                {
                    undoCommand.Insert(command);
                }
                int countAfter = room.EdgeManager.Edges.Count;
                // One removal may take several edges; e.g. index 5 with the count going from 10 to
                // 8 becomes 4, and the loop's decrement then lands on 3.
                if (countBefore > countAfter)
                {
                    index = index - (countBefore - countAfter - 1);
                }
            }

        }
    }
}
