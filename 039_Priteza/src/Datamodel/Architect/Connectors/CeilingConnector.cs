/*
 * Places a connector's local frame on the ceiling of the room that a construction face belongs to.
 * The origin is the face's start point in plan, carried onto the ceiling surface. The Y axis is
 * the face normal laid flat, and the Z axis is the ceiling plane's normal. Copying,
 * deserialization and deep cloning all hand the work to SideFaceConnector.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Connectors {
    [Serializable]
    public sealed class CeilingConnector : SideFaceConnector {
        public CeilingConnector(ConstructionFace face)
            : base(face) {
            // The base constructor has already been given face by the time this check runs.
            if (face == null) throw new ArgumentNullException("face");
        }

        private RoomCeil Ceiling {
            get {
                return this.Face.Room.Ceil;
            }
        }

        public override Point3D Origin {
            get {
                // The height is set to 0 so that only the plan position matters. Project and
                // TransformTo3D then give the point on the ceiling surface above the face start,
                // whatever the ceiling's slope.
                var startPoint = new Point3D(Face.StartPoint.X, Face.StartPoint.Y, 0);
                var startProjection = Ceiling.Surface.Project(startPoint);
                return Ceiling.Surface.TransformTo3D(startProjection);
            }
        }
        
        public override Vector3D OrtY {
            get {
                // Dropping Z keeps OrtY horizontal even when the face normal tilts.
                var y = Face.Normal;
                return new Vector3D(y.X, y.Y, 0);
            }
        }
        
        public override Vector3D OrtZ {
            get {
                return Ceiling.Surface.GlobalPlane.Normal;
            }
        }

        protected override bool ConsiderOrtY { get { return true; } }

        protected override AbstractConnector CopyConnectorClass() {
            return new CeilingConnector(Face);
        }
        public CeilingConnector(SerializationInfo info, StreamingContext context)
: base(info, context)
{
} 
protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
{
return new CeilingConnector(this, mapDict);
}
private CeilingConnector(CeilingConnector s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
: base((SideFaceConnector)s, mapDict) {}

    }
}
