/*
 * Sets a given edge's overlap type and returns a command of the same class holding the old type as
 * its reverse; unlike the at-point variant, it keeps a direct Edge reference instead of finding
 * the edge again.
 */
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;

namespace ApertureCommands
{
    internal class ChangeEdgeTypeCommand2
        : RoomCommand
    {
        private readonly Edge _edge;
        private readonly EdgeOverlapType _edgeOverlapType;

        public ChangeEdgeTypeCommand2(Edge edge, EdgeOverlapType edgeOverlapType)
        {
            Description = CommandsStrings.CHANGE_EDGE_TYPE;
            _edge = edge;
            _edgeOverlapType = edgeOverlapType;
        }

        public override Command BuildCommand(Room room)
        {
            EdgeOverlap edgeOverlap = _edge.Overlap as EdgeOverlap;
            if (edgeOverlap == null)
            {
                return Command.DoNothing;
            }
            EdgeOverlapType oldValue = edgeOverlap.Type;
            if (oldValue == _edgeOverlapType)
            {
                return Command.DoNothing;
            }
            edgeOverlap.Type = _edgeOverlapType;
            // Invalidating with the StructurLogic aspect lets dependents of the edge refresh after
            // the type change.
            InvalidateEdge(_edge, ChangeAspect.StructurLogic);
            return new ChangeEdgeTypeCommand2(_edge, oldValue);
        }

    }
}
