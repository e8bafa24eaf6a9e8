/*
 * A region list owned by one container; it keeps each member's parent link in step with membership
 * and forwards changes to events. Insertions link parentless regions to the container. Removals
 * and clears detach the regions whose parent is this container, and a replacement is linked only
 * when it has no parent. Each completed clear, insert, remove or set ends by raising
 * OnChangeCompleteEvent.
 */
using System;
using System.Runtime.Serialization;

using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Architect.Connectors;

namespace Priteza.Datamodel.Regions
{
    [Serializable]
    public sealed class RegionCollection : EventedList<Region>
    {
        #region Fields
        /// <summary>
        /// May be null, in which case parent links are left alone while the events still fire.
        /// </summary>
        private readonly ContainerRegion m_containerRegion;
        #endregion

        #region #=Constructors
        internal RegionCollection(ContainerRegion container)
        {
            m_containerRegion = container;
        }
        #endregion


        #region #=RegionCollection specific member pointer functions
        public event RegionCollectionActions OnSetCompleteEvent;
        public event RegionCollectionActions OnRemoveEvent;
        public event RegionCollectionActions OnClearEvent;
        public event RegionCollectionActions OnInsertCompleteEvent;
        public event RegionCollectionChangeAction OnChangeCompleteEvent;
        #endregion

        #region CallOnEvents
        protected override void OnRemove(Region value)
        {
            if (OnRemoveEvent != null)
            {
                // Raised before the region is detached, with the removed region as the first
                // argument and null as the second.
                OnRemoveEvent(value, null);
            }

            if (m_containerRegion != null)
            {
                Region region = (Region)value;
                // Only this container's own children are detached, so a region that belongs to
                // another container keeps its parent.
                if (region.ParentRegion == m_containerRegion)
                {
                    region.RemoveParentRegion();
                }
            }
        }

        protected override void OnClear()
        {
            if (OnClearEvent != null)
            {
                OnClearEvent(null, null);
            }

            if (m_containerRegion != null)
            {
                // Each member whose parent is this container is detached; the other members keep
                // their links.
                foreach (Region region in this)
                {
                    if (region.ParentRegion == m_containerRegion)
                    {
                        region.RemoveParentRegion();
                    }
                }
            }
        }

        /// <summary>
        /// A replacement is linked only when it has no parent yet; then the old item is detached
        /// first if this container is its parent. Otherwise both links stay as they are.
        /// </summary>
        protected override void OnSet(int index, Region oldValue, Region newValue)
        {
            if (m_containerRegion != null)
            {
                Region region = (Region)newValue;
                if (region.ParentRegion == null)
                {
                    if (oldValue.ParentRegion == m_containerRegion)
                    {
                        oldValue.RemoveParentRegion();
                    }
                    region.SetParentRegion(m_containerRegion);
                }
            }
        }
        #endregion

        #region Complete functions
        protected override void OnClearComplete()
        {
            base.OnClearComplete();
            FireOnChangeComplete();
        }

        protected override void OnInsertComplete(Region value)
        {
            if (m_containerRegion != null)
            {
                Region region = (Region)value;
                // A region already parented elsewhere stays there; it is still inserted and still
                // reported.
                if (region.ParentRegion == null)
                {
                    region.SetParentRegion(m_containerRegion);
                }
            }

            if (OnInsertCompleteEvent != null)
            {
                // Reported with null first and the inserted region second, after the parent link
                // is made.
                OnInsertCompleteEvent(null, value);
            }

            FireOnChangeComplete();
        }

        protected override void OnRemoveComplete(Region value)
        {
            // OnRemoveEvent was already raised in OnRemove, so completion only fires the change
            // event.
            FireOnChangeComplete();
        }

        protected override void OnSetComplete(int index, Region oldValue, Region newValue) 
        {
            if (OnSetCompleteEvent != null)
            {
                // Old value first, new value second.
                OnSetCompleteEvent(oldValue, newValue);
            }
            
            FireOnChangeComplete();
        }

        private void FireOnChangeComplete()
        {
            if (OnChangeCompleteEvent != null)
            {
                OnChangeCompleteEvent();
            }
        }
        #endregion

        #region Serialization
        private RegionCollection(SerializationInfo info, StreamingContext context) 
            : base(info, context)
        {
            // Items come from the base constructor; the owning container is read back by the name
            // GetObjectData writes.
            m_containerRegion = (ContainerRegion)info.GetValue(
                                            "m_containerRegion", typeof(ContainerRegion));
        }

		public override void GetObjectData(SerializationInfo info, 
											StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("m_containerRegion", m_containerRegion);
        }
        #endregion
    }
}
