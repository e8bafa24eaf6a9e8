/*
 * A horizontal hole tied to a room object that also carries a cut margin. The constructor requires
 * the room object, and the margin can be changed later through MarginCut. Both fields are written
 * to serialization data and read back. A deep clone copies the room object through the clone map
 * and copies the margin as it is.
 */
using System.Collections.Generic;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Architect.Apertures
{
    [System.Serializable]
    public sealed class RoomObjectHole : Hole
    {
        private readonly RoomObject m_roomObject;
        private double m_marginCut;
        public RoomObjectHole(List<Shape> shapes, RoomObject roomObject, double marginCut)
            : base(shapes, SurfaceOrientationType.Horizontal)
        {
            // This check runs after the base hole has been built, so a null room object is
            // rejected only at this point.
            if (roomObject == null)
                throw new System.ArgumentNullException(nameof(roomObject));

            m_roomObject = roomObject;
            m_marginCut = marginCut;
        }

        public override ApertureTypes Type => ApertureTypes.RoomObjectHole;

        public RoomObject RoomObject => m_roomObject;

        public double MarginCut
        {
            get { return m_marginCut; }
            set { m_marginCut = value; }
        }

        #region backwards compatibility

        [System.Security.Permissions.SecurityPermission(
             System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
            // The keys written here must match the ones read in the serialization constructor
            // below.
            info.AddValue("m_roomObject", m_roomObject);
            info.AddValue("m_marginCut", m_marginCut);
        }

        private RoomObjectHole(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            m_roomObject = (RoomObject)info.GetValue("m_roomObject", typeof(RoomObject));
            var sInfo = new SerializationInfoEx(info);
            // 20 is passed as the fallback for serialized data that has no m_marginCut entry.
            m_marginCut = sInfo.GetValue<double>("m_marginCut", 20);
        }

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new RoomObjectHole(this, mapDict);
        }

        private RoomObjectHole(RoomObjectHole s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            // The room object is copied through the same map as the rest of the clone rather than
            // being shared directly.
            m_roomObject = RoomObject.CopyIfNotNull(s.m_roomObject, mapDict);
            m_marginCut = s.m_marginCut;
        }

        #endregion
    }
}
