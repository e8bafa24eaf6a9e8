/*
 * Looks up an edge from a stored view mode, level, container-region location and mouse coordinate,
 * switches that edge's overlap type to the requested value, and returns a command of the same
 * class carrying the previous type as its reverse. The reverse repeats the lookup at the same
 * location rather than holding the edge, so it reaches that edge only if
 * PickEdgeCommand.FindEdgeAt resolves to it again.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Geom2D;

namespace ApertureCommands
{
    internal class ChangeEdgeTypeAtPointCommand
        : RoomCommand
    {
        private readonly EdgeOverlapType _edgeOverlapType;
        private readonly ViewModes _viewMode;
        private readonly Point2D _containerRegionLocation;
        private readonly double _level;
        private readonly double _mouseLocation;

        public ChangeEdgeTypeAtPointCommand(ViewModes viewMode, Point2D containerRegionLocation, double level, double mouseLocation, EdgeOverlapType edgeOverlapType)
        {
            Description = DralaVan.CommandsStrings.CHANGE_EDGE_TYPE;
            _edgeOverlapType = edgeOverlapType;
            _viewMode = viewMode;
            _containerRegionLocation = containerRegionLocation;
            _level = level;
            _mouseLocation = mouseLocation;
        }

        public override Command BuildCommand(Room room)
        {
            List<RegionInView> regionsInView = RegionHelpers.GetRegionsInView(_viewMode, _level);
            Edge edge = PickEdgeCommand.FindEdgeAt(room, _containerRegionLocation, regionsInView, _mouseLocation, false);
            if (edge == null)
            {
                return Command.DoNothing;
            }
            // Only overlaps of type EdgeOverlap carry a settable Type; an edge with no overlap, or
            // with another kind of overlap, leaves the model unchanged.
            EdgeOverlap edgeOverlap = edge.Overlap as EdgeOverlap;
            if (edgeOverlap == null)
            {
                return Command.DoNothing;
            }
            EdgeOverlapType oldValue = edgeOverlap.Type;
            // An unchanged value yields DoNothing, so no reverse command is produced.
            if (oldValue == _edgeOverlapType)
            {
                return Command.DoNothing;
            }
            edgeOverlap.Type = _edgeOverlapType;
            InvalidateEdge(edge, ChangeAspect.StructurLogic);
            return new ChangeEdgeTypeAtPointCommand(_viewMode, _containerRegionLocation, _level, _mouseLocation, oldValue);
        }
    }
}
