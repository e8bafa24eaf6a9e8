/*
 * A room command that makes an edge the selected one and asks for a view refresh of that edge
 * before it runs the wrapped command.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI.Tools.Transform;

namespace ApertureCommands
{
    /// <summary>
    /// Команда задания активной(редактируемой) грани.
    /// </summary>
    internal class InvalidateEdgeCommand : RoomUndoCommand
    {
        private readonly Edge newEdge;

        public InvalidateEdgeCommand(Command toInvoke, Edge edge)
            : base(toInvoke)
        {
            // Considerable is set to false in the constructor, so it holds for every instance of
            // this command.
            Considerable = false;
            newEdge = edge;
        }

        protected override Command BuildCommand(Room room)
        {
            EdgeCommander2.SelectedEdge = newEdge;
            ChangeManager.Invalidate(newEdge, Priteza.Framework.ModuleCommunications.ChangeAspect.View);
            return PerformBaseCommand();
        }
    }
}
