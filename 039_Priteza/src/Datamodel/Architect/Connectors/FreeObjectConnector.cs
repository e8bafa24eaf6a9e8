/*
 * A connector with its own axes and no face, whose origin is the zero point. Besides the inherited
 * Parent it carries a ParentObject, which ConnectorUtil uses to find elements hanging on another
 * element or on a half aperture. The axes are set once in the constructor. ParentObject can be
 * changed and is carried through copying, serialization and deep cloning.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Util;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Connectors
{
    [Serializable]
    public sealed class FreeObjectConnector : AbstractConnector
    {
        private readonly Vector3D m_ortX;
        private readonly Vector3D m_ortY;
        private readonly Vector3D m_ortZ;

        /// <summary>
        /// The element this connector hangs on, separate from the inherited Parent; read by
        /// ConnectorUtil.GetConnectedElements and GetApertureConnectedObjects.
        /// </summary>
        private RoomElement m_parentObject;

        /// <summary>
        /// A connector with free orientation, without a face
        /// </summary>
        /// <param name="ortX">X axis</param>
        /// <param name="ortY">Y axis</param>
        /// <param name="ortZ">Z axis</param>
        public FreeObjectConnector(Vector3D ortX, Vector3D ortY, Vector3D ortZ)
            : base(null)
        {
            m_ortX = ortX;
            m_ortY = ortY;
            m_ortZ = ortZ;
        }

        public override string ToString()
        {
            return String.Format("FreeObjectConnector. Parent: {0}, OrtX={1}, OrtY={2}, OrtZ={3}", Parent, OrtX, OrtY,
                OrtZ);
        }

        public RoomElement ParentObject
        {
            get { return m_parentObject; }
            set { m_parentObject = value; }
        }

        public override Point3D Origin
        {
            get { return Point3D.Zero; }
        }

        public override Vector3D OrtX
        {
            get { return m_ortX; }
        }

        public override Vector3D OrtY
        {
            get { return m_ortY; }
        }

        public override Vector3D OrtZ
        {
            get { return m_ortZ; }
        }

        protected override AbstractConnector CopyConnectorClass()
        {
            // A plain copy keeps the same ParentObject reference; only deep cloning remaps it.
            var result = new FreeObjectConnector(OrtX, OrtY, OrtZ);
            result.ParentObject = ParentObject;
            return result;
        }

        public override bool CanModifyRotationZ
        {
            // Rotation about Z is allowed only when the Z axis equals the world Z axis.
            get { return OrtZ == Vector3D.OrtZ; }
        }

        #region Serialization

        public FreeObjectConnector(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            m_ortX = (Vector3D)info.GetValue("m_ortX", typeof(Vector3D));
            m_ortY = (Vector3D)info.GetValue("m_ortY", typeof(Vector3D));
            m_ortZ = (Vector3D)info.GetValue("m_ortZ", typeof(Vector3D));

            SerializationInfoEx infoEx = new SerializationInfoEx(info);
            m_parentObject = infoEx.GetValue<RoomElement>("m_parentObject", default(RoomElement));
         
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("m_ortX", m_ortX);
            info.AddValue("m_ortY", m_ortY);
            info.AddValue("m_ortZ", m_ortZ);
            // These keys must match the names read in the serialization constructor.
            info.AddValue("m_parentObject", m_parentObject);
        }
        #endregion

        #region Cloning
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new FreeObjectConnector(this, mapDict);
        }

        private FreeObjectConnector(FreeObjectConnector s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            m_ortX = s.m_ortX;
            m_ortY = s.m_ortY;
            m_ortZ = s.m_ortZ;
            // The parent reference is remapped through mapDict when the parent has been cloned;
            // otherwise the original parent is kept.
            DeepCloneable mappedParent;
            if (s.m_parentObject != null && mapDict.TryGetValue(s.m_parentObject, out mappedParent))
                m_parentObject = (RoomElement)mappedParent;
            else
                m_parentObject = s.m_parentObject;
        }
        #endregion
    }
}
