/*
 * An undoable room command that puts an edge into the room's edge list at a stored position,
 * selects it, signals a structure change, and then runs the wrapped command.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Command;

using ChangeAspect = Priteza.Framework.ModuleCommunications.ChangeAspect;

namespace ApertureCommands
{
    /// <summary>
    /// Команда добавления грани.
    /// </summary>
    internal class InsertEdgeCommand : RoomUndoCommand
    {
        private readonly int index;
        private readonly Edge edge;

        public InsertEdgeCommand(Command toInvoke, Edge edge, int index)
            : base(toInvoke)
        {
            this.index = index;
            this.edge = edge;
        }

        protected override Command BuildCommand(Room room)
        {
            // An index equal to the count or beyond it appends to the end instead of inserting.
            if (room.EdgeManager.Edges.Count > index)
                room.EdgeManager.Edges.Insert(index, edge);
            else
                room.EdgeManager.Edges.Add(edge);

            // A null edge leaves the current selection unchanged.
            if (edge != null)
                EdgeCommander2.SelectedEdge = edge;

            RoomCommand.InvalidateEdge(edge, ChangeAspect.Structure);

            return PerformBaseCommand();
        }
    }
}
