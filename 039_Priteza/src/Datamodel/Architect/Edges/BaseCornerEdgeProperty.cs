/*
 * Abstract base for anything attached to a CornerEdge, such as profiles and overlaps. It holds a
 * back-reference to the owning corner edge and exposes Update, Release and IsValid hooks.
 * CornerEdge sets and clears that reference through the internal methods here, which is how those
 * hooks get triggered on attach and detach. The reference is serialized and deep-cloned along with
 * the property.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Details.Common;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Architect.Edges
{
    #region BaseCornerEdgeProperty

    [Serializable]
    public abstract class BaseCornerEdgeProperty : DeepCloneable, ISerializable
    {
        #region Fields

        private CornerEdge m_cornerEdge;

        #endregion Fields

        #region Constructors

        protected BaseCornerEdgeProperty()
        {
        }

        #endregion Constructors

        #region Properties

        public CornerEdge CornerEdge
        {
            get
            {
                return m_cornerEdge;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Attaching runs Update right away, so geometry cached for a previous edge is cleared.
        /// </summary>
        internal void SetCornerEdge(CornerEdge cornerEdge)
        {
            m_cornerEdge = cornerEdge;
            Update();
        }

        /// <summary>
        /// Attaches without calling Update. CornerEdge.SetOverlapSilent uses this when no rebuild
        /// should happen.
        /// </summary>
        internal void SetCornerEdgeSilent(CornerEdge cornerEdge)
        {
            m_cornerEdge = cornerEdge;
        }

        /// <summary>
        /// Release runs while m_cornerEdge still points at the old edge, so overrides can still
        /// reach it. Only after that is the reference set to null.
        /// </summary>
        internal void ResetCornerEdge()
        {
            Release();
            m_cornerEdge = null;
        }

        #endregion Methods

        #region Abstract Methods

        public abstract void Update();

        public abstract void Release();

        public abstract Boolean IsValid();

        #endregion Abstract Methods

        #region Serialization

        protected BaseCornerEdgeProperty(SerializationInfo info, StreamingContext context)
        {
            m_cornerEdge = (CornerEdge)info.GetValue("m_cornerEdge", typeof(CornerEdge));
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_cornerEdge", m_cornerEdge);
        }

        #endregion Serialization

        #region DeepClone
        protected BaseCornerEdgeProperty(BaseCornerEdgeProperty s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            m_cornerEdge = DeepCloneable.CopyIfNotNull(s.m_cornerEdge, mapDict);
        }
        #endregion DeepClone
    }

    #endregion BaseCornerEdgeProperty
}
