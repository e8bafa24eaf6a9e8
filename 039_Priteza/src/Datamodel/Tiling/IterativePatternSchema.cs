/*
 * Adds no state to RegularPatternSchema. Its constructors, serialization and deep-clone hook only
 * forward to the base. Overriding DeepCloneHelper lets clones stay IterativePatternSchema rather
 * than becoming the base type.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Tiles;

namespace Priteza.Datamodel.Tiling {
    /// <summary>
    /// Schema for iterative pattern
    /// </summary>
    [Serializable]
    public class IterativePatternSchema : RegularPatternSchema {
        public IterativePatternSchema(RegularPattern pattern) : base(pattern) {
        }

        protected IterativePatternSchema(
            SerializationInfo info, StreamingContext context) : base(info, context) {
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            base.GetObjectData(info, context);
        }

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict) {
            return new IterativePatternSchema(this, mapDict);
        }

        private IterativePatternSchema(IterativePatternSchema s, IDictionary<DeepCloneable, DeepCloneable> mapDict) :
            base(s, mapDict) {
        }
    }
}
