using System;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D.Shapes;

namespace ApertureCommands
{
    /// <summary>
    /// command for creating edge
    /// </summary>
    internal class CreateEdgeCommand3 : RoomCommand
    {
        private readonly bool isSingleEdgeRoom;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="surface"></param>
        /// <param name="edgeLine"></param>
        /// <param name="edgeObject"></param>
        /// <param name="isSingleEdgeRoom"></param>
        public CreateEdgeCommand3(Surface surface, Line2D edgeLine, EdgeObject edgeObject, bool isSingleEdgeRoom = false)
        {
            Description = CommandsStrings.CREATE_EDGE;
            EdgeLine = edgeLine;
            RegionSurface = surface;
            EdgeObject = edgeObject;
            this.isSingleEdgeRoom = isSingleEdgeRoom;
        }

        private Line2D EdgeLine { get; set; }
        private Surface RegionSurface { get; set; }
        private EdgeObject EdgeObject { get; set; }
        private Edge m_edge { get; set; }

        public CreateEdgeCommand3(Edge edge)
        {
            // This requires a PlaneEdgeProfile; a null edge also fails this check and throws.
            if (!(edge?.Profile is PlaneEdgeProfile))
            {
                throw new ArgumentException(@"edge");
            }
            Description = DralaVan.CommandsStrings.CREATE_EDGE;
            m_edge = edge;
        }

        /// <summary>
        /// Adds the edge given to the constructor back to the room, or puts a new plane edge of
        /// the edge object along the line of the surface; a redo adds the same edge again. The
        /// undo removes it.
        /// </summary>
        public override Command BuildCommand(Room room)
        {
            Edge edge = m_edge;
            if (edge == null)
            {
                PlaneSurface planeSurface = RegionSurface as PlaneSurface;
                if (planeSurface == null || EdgeLine == null)
                {
                    return DoNothing;
                }
                PlaneCornerEdge startCorner = room.EdgeManager.GetCornerEdge(planeSurface, EdgeLine.GetP1(), EdgeObject);
                PlaneCornerEdge endCorner = room.EdgeManager.GetCornerEdge(planeSurface, EdgeLine.GetP2(), EdgeObject);
                edge = CreateEdge(room, planeSurface, startCorner, endCorner, EdgeLine, EdgeObject);
                if (edge == null)
                {
                    return DoNothing;
                }
                m_edge = edge;
            }
            else if (!room.EdgeManager.Edges.Contains(edge))
            {
                room.EdgeManager.Edges.Add(edge);
            }
            if (!room.EdgeManager.Edges.Contains(edge))
            {
                return DoNothing;
            }
            RoomCommand.InvalidateEdge(edge, ChangeAspect.All);
            return new RemoveEdgeCommand(edge);
        }

        /// <summary>
        /// creates an edge between two corners and adds it to the room
        /// </summary>
        /// <param name="room"></param>
        /// <param name="surface"></param>
        /// <param name="startCorner"></param>
        /// <param name="endCorner"></param>
        /// <param name="edgeLine"></param>
        /// <param name="edgeObject"></param>
        /// <returns>the new edge, or null when it is not valid or already exists</returns>
        public static Edge CreateEdge(Room room, PlaneSurface surface, PlaneCornerEdge startCorner, PlaneCornerEdge endCorner, Line2D edgeLine, EdgeObject edgeObject)
        {
            // The edge is built before the checks, so IsValid can test it. If the checks fail, it
            // is dropped without being added.
            var edge = new Edge(startCorner, endCorner, new PlaneEdgeProfile(edgeObject), null);
            edge.Length = edgeLine.Length;
            edge.StartDistance = 0;

            // This is computed before the duplicate check, but only used to decide whether to add
            // the edge.
            var cornersFull = startCorner.Edges.Count >= startCorner.MaxEdgesCount
                              || endCorner.Edges.Count >= endCorner.MaxEdgesCount;
            var alreadyExists = room.EdgeManager.Edges.ExistsEdgeWithCorners(startCorner, endCorner);
            if (!edge.IsValid() || alreadyExists)
            {
                return null;
            }

            // If either corner is already at its edge limit, the edge is still returned but never
            // added to the room. Callers cannot tell this from a null result.
            if (!cornersFull)
            {
                room.EdgeManager.Edges.Add(edge);
            }

            // When the room holds exactly one edge after this step, 3D tiles are switched on and
            // the document redraws.
            if (room.EdgeManager.Edges.Count == 1)
            {
                Get.OperationManager.Execute(@"void Set3DTiles(bool use3DTiles)", new object[] { true });
                ChangeManager.Invalidate(Get.Document, ChangeAspect.Redraw);
            }

            return edge;
        }
    }
}
