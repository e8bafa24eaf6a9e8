/*
 * Serializable list of Object3D values, used by Object3DGroup for its children; Add forwards to
 * the base, and the private constructor lets the formatter rebuild it.
 */
using System;
using System.Runtime.Serialization;


using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Geom3D.Objects3d
{
    [Serializable]
    public sealed class Object3DCollection : CollectionBaseEx<Object3D>
    {
        public Object3DCollection()
        {
        }
        public void Add(Object3D value)
        {
            base.Add(value);
        }

        #region Serialization
        private Object3DCollection(SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
        }
        #endregion
    }
}
