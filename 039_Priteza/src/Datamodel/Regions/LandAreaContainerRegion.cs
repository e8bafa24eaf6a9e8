/*
 * Main region built for a land area surface; it adds no state of its own, so serialization and
 * deep cloning only forward to MainRegion.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect;
using static Priteza.Datamodel.Architect.LandArea;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Tiling;
using Priteza.Geom2D;

namespace Priteza.Datamodel.Regions
{
    [Serializable]
    public class LandAreaContainerRegion: MainRegion
    {
        public LandAreaContainerRegion(LandAreaSurface surface)
            : base(surface)
        {
            
        }

        #region Serialization/deserialization

        protected LandAreaContainerRegion(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            
        }

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            // Returning a new instance of this type keeps the clone a LandAreaContainerRegion;
            // mapDict is passed on to the base copy constructor unchanged.
            return new LandAreaContainerRegion(this, mapDict);
        }
        protected LandAreaContainerRegion(LandAreaContainerRegion srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(srcObj, mapDict)
        {
        }
        #endregion Serialization/deserialization
    }
}
