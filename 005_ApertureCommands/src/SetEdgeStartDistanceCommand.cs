/*
 * Sets the distance from the start of an edge's base to the start of the edge, and returns a
 * command that sets the old distance back. For a plane profile, the edge's line is moved to begin
 * at the new distance and keep its length. The edge is then either replaced by a newly created
 * edge border or the existing border is reshaped to that line. Edges with other profiles only get
 * the new StartDistance. EdgeDistanceCommand chooses the edge and refreshes it afterwards.
 */
using System;

using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Framework.Command;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.BorderTools;
using Priteza.Geom2D.Shapes.Tools;
using DralaVan;

namespace ApertureCommands
{
    /// <summary>
    /// Команда задания нового значения отступа начала грани от начала ребра.
    /// </summary>
    internal class SetEdgeStartDistanceCommand : EdgeDistanceCommand
    {
        public SetEdgeStartDistanceCommand(double newDistance)
            : this(null, newDistance)
        {
        }

        public SetEdgeStartDistanceCommand(Edge edge, double newStartDistance)
            : base(edge, newStartDistance)
        {
            Description = CommandsStrings.SET_EDGE_START_DISTANCE;
        }

        protected override Command BuildCommand(Edge edge)
        {
            double oldValue = edge.StartDistance;
            var plane = edge.Profile as PlaneEdgeProfile;

            if (plane != null)
            {
                var planeBorder = plane.EdgeBorder;

                var edgeStartPoint = ((PlaneCornerEdge)edge.Start).LocationOnSurface;
                var edgeEndPoint = ((PlaneCornerEdge)edge.End).LocationOnSurface;

                var edgeDirection = new Vector2D(edgeStartPoint, edgeEndPoint);
                edgeDirection.Normalize();

                // The line keeps the edge's length but starts at the new distance; with a distance
                // of 30 and a length of 100, it runs from 30 to 130 along the base.
                var line = new Line2D(edgeStartPoint + Amount * edgeDirection,
                    edgeStartPoint + (Amount + edge.Length) * edgeDirection);

                // The edge is rebuilt only when it started at the corner (old distance under
                // 0.01), the start corner joins more than one edge, and the border has more than
                // one cosmetic region.
                if (Math.Abs(oldValue) < 0.01 &&
                    (edge.Start.Edges.Count > 1) &&
                    (plane.EdgeBorder != null) && plane.EdgeBorder.CosmeticRegions.Count > 1)
                {                
                    var surface = edge.Left;
                    // The length is read before the edge is removed and is carried over unchanged
                    // to the prototype.
                    double length = edge.Length;
                    var command = new CumulativeCommand(Description);
                    command.Add(new RemoveEdgeCommand(edge));
                    var createInfo = new BorderCreationParams(new GeneralPath(line), CornerTypes.Tangent1, planeBorder.Orientation, false,
                        true, surface.Reversed,
                        null, null, null);

                    var edgeProto = new Edge(new PlaneCornerEdge(edge.Left, edgeStartPoint), new PlaneCornerEdge(edge.Left, edgeEndPoint), new PlaneEdgeProfile(edge.Profile.EdgeObject), null);

                    edgeProto.StartDistance = Amount;
                    edgeProto.Length = length;

                    command.Add(new CreateEdgeBorderCommand(CommandsStrings.CREATE_EDGE, createInfo, surface, edgeProto));

                    // The removal and the creation run as one cumulative command, and its undo is
                    // returned.
                    return command.InvokeWithUndo(true);
                }
                else
                {
                    var undoable = new UndoCumulativeCommand(this);

                    // The light construction holds the line in both directions, as two faces.
                    var lightLine = new LightConstruction();
                    lightLine.Faces.Add(new LightFace(line));
                    lightLine.Faces.Add(new LightFace(line.GetP2(), line.GetP1()));

                    // The new distance is set on the edge before the border is reshaped to the
                    // line.
                    edge.StartDistance = Amount;
                    new EditBorderCommand(planeBorder, new GeneralPath(line), lightLine, planeBorder.Orientation)
                        .BlankInvoke();

                    // The undo is a new command of this kind, bound to the same edge and holding
                    // the old distance.
                    return new SetEdgeStartDistanceCommand(edge, oldValue);
                }
            }
            else
            {
                edge.StartDistance = Amount;
                return new SetEdgeStartDistanceCommand(edge, oldValue);
            }
        }
    }
}
