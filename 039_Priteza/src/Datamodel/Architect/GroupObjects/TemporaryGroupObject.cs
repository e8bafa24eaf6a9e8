using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Architect.GroupObjects
{
    /// <summary>
    /// Structure holding a group of objects.
    /// Mainly used for grouping compound objects. Such object assemblies are shown
    /// but defined by a grouping shape like a wall.
    /// After deletion of the grouping object the grouped part objects stays untouched.
    /// As long as the group is considered a single object, it should not be possible to
    /// have objects in a collection which are not contained completely.
    /// that means at least one part has to be overlapping another one but not more than
    /// ObjectConstants.OBJECT_PART_OVERLAP_MAX_HEIGHT on the z-axis.
    /// </summary>
    [Serializable]
    public class TemporaryGroupObject : GroupObject
    {
        #region Constructors

        public TemporaryGroupObject()
        {
        }

        #region serialization support

        protected TemporaryGroupObject(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
        #endregion

        #region DeepClone Constructor

        /// <summary>
        /// Called through the deep clone mechanism; mapDict maps source objects to their clones so
        /// shared parts are cloned once.
        /// </summary>
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new TemporaryGroupObject(this, mapDict);
        }

        private TemporaryGroupObject(TemporaryGroupObject srcGroup, IDictionary<DeepCloneable, DeepCloneable> mapDict) : base(srcGroup, mapDict)
        {
            
        }

        #endregion

        #endregion

    }
}
