/*
 * Connects at the top of the construction behind a face. The origin sits at half the width, half
 * the thickness and the construction's top. The axes follow the construction's own connector, or
 * the world axes when it has none.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Connectors
{
    [System.Serializable]
    public class TopFaceConnector : FaceConnector
    {
        public TopFaceConnector(ConstructionFace face) : base(face)
        {
        }

        public override Point3D Origin
        {
            get
            {
                var c = Face.Construction;
                // Width 600, thickness 200 and top 2400 give the origin (300, 100, 2400).
                return new Point3D(c.Width / 2.0, c.Thickness / 2.0, c.Top);
            }
        }

        public override Vector3D OrtX => Face.Construction.Connector == null ? Vector3D.OrtX : Face.Construction.Connector.OrtX;

        public override Vector3D OrtY => Face.Construction.Connector == null ? Vector3D.OrtY : Face.Construction.Connector.OrtY;

        public override Vector3D OrtZ => Face.Construction.Connector == null ? Vector3D.OrtZ : Face.Construction.Connector.OrtZ;

        protected override AbstractConnector CopyConnectorClass()
        {
            // The copy points at the same face, not at a clone of it.
            return  new TopFaceConnector(Face);
        }

        protected TopFaceConnector(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new TopFaceConnector(this, mapDict);
        }

        /// <summary>
        /// No state is added here, so the base deep clone copies everything this class holds.
        /// </summary>
        protected TopFaceConnector(TopFaceConnector s, IDictionary<DeepCloneable, DeepCloneable> mapDict) : base(s, mapDict)
        {
        }


    }
}
