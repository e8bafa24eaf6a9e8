/*
 * Sets an edge's length and returns a command that sets the old length back. For a plane profile,
 * it builds the line along the edge's base from StartDistance over the new length. It then either
 * replaces the edge with a newly created edge border or reshapes the existing border to that line.
 * Edges with other profiles only get the new Length. EdgeDistanceCommand chooses the edge and
 * refreshes it after this method returns.
 */
using System;

using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Datamodel.Tiling;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.BorderTools;
using Priteza.Geom2D.Shapes.Tools;
using DralaVan;

namespace ApertureCommands
{
    /// <summary>
    /// Команда задания нового значения длины грани.
    /// </summary>
    internal class SetEdgeLengthCommand : EdgeDistanceCommand
    {
        public SetEdgeLengthCommand(double newLength)
            : this(null, newLength)
        {
        }

        public SetEdgeLengthCommand(Edge edge, double newLength)
            : base(edge, newLength)
        {
            Description = CommandsStrings.SET_EDGE_LENGTH;
        }

        protected override Command BuildCommand(Edge edge)
        {
            double oldValue = edge.Length;
            var plane = edge.Profile as PlaneEdgeProfile;

            if (plane != null)
            {
                var planeBorder = plane.EdgeBorder;

                var edgeStartPoint = ((PlaneCornerEdge)edge.Start).LocationOnSurface;
                var edgeEndPoint = ((PlaneCornerEdge)edge.End).LocationOnSurface;

                // The unit direction runs from the start corner to the end corner, so every offset
                // below is measured along the edge.
                var edgeDirection = new Vector2D(edgeStartPoint, edgeEndPoint);
                edgeDirection.Normalize();

                var startPointDistance = edge.StartDistance;
                // The point lies at the far end of the edge: with StartDistance 20 and a new
                // length of 100, it sits 120 along from the start corner.
                var newStartPoint = edgeStartPoint + (startPointDistance + Amount) * edgeDirection;

                // The line runs from the offset start of the edge to its new far end.
                var line = new Line2D(edgeStartPoint + startPointDistance * edgeDirection, newStartPoint);

                // The edge is rebuilt only when the new end misses the end corner by more than
                // 0.1, the end corner joins more than one edge, and the border has more than one
                // cosmetic region.
                if (!newStartPoint.Equals(edgeEndPoint, 0.1) &&
                    (edge.End.Edges.Count > 1) &&
                    (plane.EdgeBorder != null) && plane.EdgeBorder.CosmeticRegions.Count > 1)
                {
                    var surface = edge.Left;
                    var command = new CumulativeCommand(Description);
                    // The old edge is removed and a new edge border is created from the line;
                    // InvokeWithUndo runs both steps and returns their combined undo.
                    command.Add(new RemoveEdgeCommand(edge));
                    var createInfo = new BorderCreationParams(new GeneralPath(line), CornerTypes.Tangent1, planeBorder.Orientation, false,
                        true, surface.Reversed,
                        null, null, null);

                    // The prototype keeps the original corner points and edge object, and carries
                    // the old start distance with the new length.
                    var edgeProto = new Edge(new PlaneCornerEdge(edge.Left, edgeStartPoint), new PlaneCornerEdge(edge.Left, edgeEndPoint), new PlaneEdgeProfile(edge.Profile.EdgeObject), null);

                    edgeProto.StartDistance = startPointDistance;
                    edgeProto.Length = Amount;

                    command.Add(new CreateEdgeBorderCommand(CommandsStrings.CREATE_EDGE, createInfo, surface, edgeProto));

                    return command.InvokeWithUndo(true);
                }
                else
                {
                    var undoable = new UndoCumulativeCommand(this);

                    // The light construction holds the line in both directions, as two faces.
                    var lightLine = new LightConstruction();
                    lightLine.Faces.Add(new LightFace(line));
                    lightLine.Faces.Add(new LightFace(line.GetP2(), line.GetP1()));

                    // The new length is set on the edge before the border is reshaped to the line.
                    edge.Length = Amount;
                    new EditBorderCommand(planeBorder, new GeneralPath(line), lightLine, planeBorder.Orientation)
                        .BlankInvoke();

                    // The undo is a new command of this kind, bound to the same edge and holding
                    // the old length.
                    return new SetEdgeLengthCommand(edge, oldValue);
                }
            }
            else
            {
                // Without a plane profile only the Length value changes; no border is edited.
                edge.Length = Amount;

                return new SetEdgeLengthCommand(edge, oldValue);
            }
        }
    }
}
