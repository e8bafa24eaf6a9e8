/*
 * Holds a room's edges with selection support, answers whether an edge already joins a pair of
 * corners, and on selection or current-edge change invalidates the matching updater.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Document;

namespace Priteza.Datamodel.Architect.Edges
{
    /// <summary>
    /// Collection of edges in a room
    /// </summary>
    [Serializable]
    public sealed class EdgeCollection : MultiselectCollection<Edge>
    {
        public EdgeCollection()
        {
        }

        internal EdgeCollection(Room room)
            : base(room)
        {
        }

        private EdgeCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Direction does not matter: an edge from A to B matches a query for B and A.
        /// </summary>
        public bool ExistsEdgeWithCorners(CornerEdge start, CornerEdge end)
        {
            return this.Any(edge => (edge.Start == start && edge.End == end) || (edge.Start == end && edge.End == start));
        }

        #region Events

        protected override void OnSelChange()
        {
            Updator.SelEdge.Invalidate();
        }

        protected override void OnCurrentChange()
        {
            Updator.CurEdge.Invalidate();
        }

        #endregion Events
    }
}
