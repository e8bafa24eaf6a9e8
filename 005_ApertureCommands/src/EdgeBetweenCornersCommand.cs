using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Framework.Command;
using Priteza.Geom2D.Shapes;

namespace ApertureCommands
{
    /// <summary>
    /// Command for an edge object between two corners
    /// </summary>
    public class EdgeBetweenCornersCommand : RoomCommand
    {
        /// <summary>
        /// The fields keep the corners, the edge object, the two distances along them, and the 3D
        /// flag exactly as passed. No checks are made here.
        /// </summary>
        private readonly CornerEdge m_endCorner;
        private readonly CornerEdge m_startingCorner;
        private readonly EdgeObject m_edgeObject;
        private readonly double m_startDistance;
        private readonly double m_endDistance;
        private readonly bool m_is3DEdgeObject;

        /// <summary>
        /// Constructor of EdgeBetweenCornersCommand
        /// </summary>
        /// <param name="startingCorner"></param>
        /// <param name="endCorner"></param>
        /// <param name="edgeObject"></param>
        /// <param name="startDistance"></param>
        /// <param name="endDistance"></param>
        /// <param name="is3DEdgeObject"></param>
        public EdgeBetweenCornersCommand(CornerEdge startingCorner, CornerEdge endCorner, EdgeObject edgeObject, double startDistance, double endDistance, bool is3DEdgeObject)
        {
            m_startingCorner = startingCorner;
            m_endCorner = endCorner;
            m_edgeObject = edgeObject;
            m_startDistance = startDistance;
            m_endDistance = endDistance;
            m_is3DEdgeObject = is3DEdgeObject;
        }

        /// <summary>
        /// Puts an edge of the edge object between the two corners, starting at the start distance
        /// and stopping the end distance short of the end corner. The undo removes it.
        /// </summary>
        public override Command BuildCommand(Room room)
        {
            if (m_startingCorner == null || m_endCorner == null)
            {
                return DoNothing;
            }
            double length = m_startingCorner.Location.Distance(m_endCorner.Location) - m_startDistance - m_endDistance;
            Edge edge = CreateEdgeCommand.CreateEdge(room, m_startingCorner, m_endCorner, m_edgeObject, m_startDistance, length);
            if (edge == null || !room.EdgeManager.Edges.Contains(edge))
            {
                return DoNothing;
            }
            InvalidateEdge(edge, Priteza.Framework.ModuleCommunications.ChangeAspect.All);
            return new RemoveEdgeCommand(edge);
        }
    }
}
