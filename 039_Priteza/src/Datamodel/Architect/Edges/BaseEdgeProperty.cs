/*
 * Abstract base for anything attached to a plain Edge. It holds a back-reference to that edge and
 * exposes Update, Release and IsValid hooks. The reference is serialized and deep-cloned.
 * ResetEdge runs the Release hook before the reference is cleared.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details.Common;
using System.Runtime.Serialization;


namespace Priteza.Datamodel.Architect.Edges
{
    #region BaseEdgeProperty

    /// <summary>
    /// BaseEdgeProperty
    /// </summary>
    [Serializable]
    public abstract class BaseEdgeProperty : DeepCloneable, ISerializable
    {
        #region Fields

        /// <summary>
        /// Edge
        /// </summary>
        private Edge m_edge = null;

        #endregion Fields

        #region Constructors

        protected BaseEdgeProperty()
        {
        }

        #endregion Constructors

        #region Properties

        public Edge Edge
        {
            get
            {
                return m_edge;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Unlike the corner-edge variant, attaching here does not call Update, so cached data from
        /// an earlier edge stays until something invalidates it.
        /// </summary>
        internal void SetEdge(Edge edge)
        {
            m_edge = edge;
        }

        /// <summary>
        /// Release runs while the old edge is still set, and only then is the reference set to
        /// null.
        /// </summary>
        internal void ResetEdge()
        {
            Release();
            m_edge = null;
        }

        #endregion Methods

        #region Abstract Methods

        public abstract void Update();

        public abstract void Release();

        public abstract Boolean IsValid();

        #endregion Abstract Methods

        #region Serialization
        protected BaseEdgeProperty(SerializationInfo info, StreamingContext context)
        {
            m_edge = (Edge)info.GetValue("m_edge", typeof(Edge));
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_edge", m_edge);
        }

        #endregion Serialization

        #region DeepClone
        protected BaseEdgeProperty(BaseEdgeProperty s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            // The edge is deep-cloned through mapDict, so an Edge that was already cloned in the
            // same pass is reused.
            m_edge = (s.m_edge != null) ? (Edge)s.m_edge.DeepClone(mapDict) : null;
        }
        #endregion DeepClone
    }

    #endregion BaseEdgeProperty
}
