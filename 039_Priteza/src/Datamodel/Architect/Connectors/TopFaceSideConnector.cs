/*
 * A top-face connector with world-aligned axes. Its origin sits at the Top height of the face's
 * construction, and its length is that construction's width. ConnectorUtil returns it when a
 * shower drain system is placed on a mural top.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Connectors
{
    [Serializable]
    public class TopFaceSideConnector : TopFaceConnector
    {
        public TopFaceSideConnector(ConstructionFace face) : base(face)
        {
        }

        public override Point3D Origin
        {
            get
            {
                var top = Face.Construction;
                // X and Y stay 0; only the height comes from the construction.
                return new Point3D(0, 0, top.Top);
            }
        }

        public override Vector3D OrtX
        {
            get
            {
                return Vector3D.OrtX;
            }
        }

        public override Vector3D OrtY
        {
            get
            {
                return Vector3D.OrtY;
            }
        }

        public override Vector3D OrtZ
        {
            get
            {
                return Vector3D.OrtZ;
            }
        }

        public override double Length
        {
            get
            {
                var top = Face.Construction;
                // The length follows the construction's width, not the face.
                return top.Width;
            }
        }

        /// <summary>
        /// The copy refers to the same face.
        /// </summary>
        protected override AbstractConnector CopyConnectorClass()
        {
            return new TopFaceSideConnector(Face);
        }

        protected TopFaceSideConnector(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new TopFaceSideConnector(this, mapDict);
        }

        /// <summary>
        /// Accepts any TopFaceConnector as its source; since this class adds no fields, only the
        /// base state is copied.
        /// </summary>
        protected TopFaceSideConnector(TopFaceConnector s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
        }
    }
}
