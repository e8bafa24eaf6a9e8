/*
 * Abstract base for a movement attached to a constructive element, such as a rotation or a shift.
 * It holds the parent element and the orientation side the movement applies to. An instance can be
 * built directly, restored from serialization or deep-cloned, and each path sets both fields.
 * Subclasses turn their stored parameters into transformable geometry and can re-create themselves
 * on another parent element.
 */
using System;
using System.Runtime.Serialization;

using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Util;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Priteza.Datamodel.Architect.Apertures.Constructive
{
    [Serializable]
    public abstract class ElementTransformation : DeepCloneable, ISerializable
    {
        public abstract TransformableGeometry GetTransformablePart();
        public abstract ElementTransformation Copy(ConstructiveElement parentElement);

        protected ElementTransformation(ConstructiveElement parentElement, TransformOrientation orientation)
        {
            ParentElement = parentElement;
            Orientation = orientation;
        }

        public TransformOrientation Orientation { get; }

        public ConstructiveElement ParentElement { get; }

        protected ElementTransformation(SerializationInfo info, StreamingContext context)
        {
            ParentElement = (ConstructiveElement)info.GetValue("ParentElement", typeof(ConstructiveElement));
            var dataHolder = new SerializationInfoEx(info);
            // Orientation is read through SerializationInfoEx with Undefined passed as the default
            // value, while ParentElement is read directly from the info.
            Orientation = dataHolder.GetValue("Orientation", TransformOrientation.Undefined);
        }

        /// <summary>
        /// Subclasses that override this must call the base version so the ParentElement and
        /// Orientation keys the serialization constructor reads get written.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("ParentElement", ParentElement);
            info.AddValue("Orientation", Orientation);
        }

        protected ElementTransformation(ElementTransformation s, System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            // The parent goes through CopyIfNotNull with the clone pass's shared mapDict.
            // Orientation is a plain value and is assigned directly.
            ParentElement = CopyIfNotNull(s.ParentElement, mapDict);
            Orientation = s.Orientation;
        }
    }
}
