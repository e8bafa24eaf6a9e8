/*
 * Holds a level's rooms with multi-selection support; selection and current-room changes
 * invalidate the matching entries on the document's updator.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Common;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Architect
{
    [Serializable()]
    public sealed class RoomCollection : MultiselectCollection<Room>
    {
        public RoomCollection() { }

        internal RoomCollection(Level level) : base(level) { }

        protected override void OnSelChange()
        {
            Document.Updator.SelRoom.Invalidate();
        }
        protected override void OnCurrentChange()
        {
            Document.Updator.CurRoom.Invalidate();
        }
        public void AddRange(RoomCollection value)
        {
            // Each room goes through Add one at a time, so the collection's own add handling
            // applies to each; an empty source adds nothing.
            foreach (var r in value)
                this.Add(r);
        }
        #region XMLserialize
        private RoomCollection(SerializationInfo info, StreamingContext context)
          : base(info, context)
        {
        }
        #endregion
    }

}
