/*
 * Abstract base for overlap properties that attach to a plain Edge. It has no fields of its own,
 * so serialization and deep cloning pass straight through to BaseEdgeProperty. Subclasses still
 * have to implement IsValid.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Details.Common;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Architect.Edges
{
    #region BaseEdgeOverlap

    [Serializable]
    public abstract class BaseEdgeOverlap : BaseEdgeProperty
    {
        #region Constructor

        protected BaseEdgeOverlap()
        {
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Left empty because this level caches nothing. ResetEdge calls Release before it detaches
        /// the edge.
        /// </summary>
        public override void Update()
        {
        }

        public override void Release()
        {
        }

        #endregion Public Methods

        #region Serialization

        protected BaseEdgeOverlap(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        #endregion Serialization

        #region DeepClone
        protected BaseEdgeOverlap(BaseEdgeOverlap s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
        }
        #endregion DeepClone
    }

    #endregion BaseEdgeOverlap
}
