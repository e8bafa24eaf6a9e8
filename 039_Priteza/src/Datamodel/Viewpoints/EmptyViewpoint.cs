/*
 * Viewpoint subclass with an empty description and no placement logic of its own; both
 * constructors only forward to the base Viewpoint, the protected one for deserialization.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Viewpoints;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Viewpoints
{
    [Serializable]
    public class EmptyViewpoint : Viewpoint
    {
        public EmptyViewpoint() : base("") { }
        protected EmptyViewpoint(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {}
    }
}
