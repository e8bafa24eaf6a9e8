/*
 * A VerticalMural built from a given area. It adds only serialization and cloning support that
 * keeps the copy a VerticalRoundedMural.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Murals
{
    /// <summary>
    /// Represents vertical mural with shape having rounded corners
    /// </summary>
    [Serializable]
    public class VerticalRoundedMural : VerticalMural
    {
        public VerticalRoundedMural(Area shape)
            : base(shape)
        {
        }

        #region Supporting Serialization
        protected VerticalRoundedMural(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        #endregion

        #region API Overrides
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            DisconnectMural();
            return new VerticalRoundedMural(this, mapDict);
        }
        /// <summary>
        /// As in the other mural types, the source is disconnected in DeepCloneHelper and restored
        /// here, after the base chain has copied its state.
        /// </summary>
        protected VerticalRoundedMural(VerticalRoundedMural srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(srcObj, mapDict)
        {
            srcObj.RestoreMuralConnections();
        }
        #endregion
    }
}
