/*
 * An undoable room command that removes an edge from the room's edge list, moves the selection to
 * a given previous edge, signals a change on all aspects, and then runs the wrapped command.
 */
using System;

using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Command;

using ChangeAspect = Priteza.Framework.ModuleCommunications.ChangeAspect;

namespace ApertureCommands
{
    /// <summary>
    /// Команда удаления грани.
    /// </summary>
    internal class RemoveEdgeCommand2 : RoomUndoCommand
    {
        private readonly Edge edge;
        private readonly Edge prevEdge;

        public RemoveEdgeCommand2(Command toInvoke, Edge edge, Edge prevEdge)
            : base(toInvoke)
        {
            this.edge = edge;
            this.prevEdge = prevEdge;
        }

        protected override Command BuildCommand(Room room)
        {
            int index = room.EdgeManager.Edges.IndexOf(edge);
            // If the edge is not in the list, Command.DoNothing is returned and the wrapped
            // command is not run.
            if (index < 0)
                return Command.DoNothing;
            room.EdgeManager.Edges.RemoveAt(index);
            // A null prevEdge leaves the selection as it was, which may still be the removed edge.
            if (prevEdge != null)
                EdgeCommander2.SelectedEdge = prevEdge;
            RoomCommand.InvalidateEdge(edge, ChangeAspect.All);
            return PerformBaseCommand();
        }
    }
}
