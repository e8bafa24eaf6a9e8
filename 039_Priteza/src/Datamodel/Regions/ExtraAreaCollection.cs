using System;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel;
using System.Runtime.Serialization;
namespace Priteza.Datamodel.Regions
{
    /// <summary>
    /// Represends collection of ExrtaArea belonging to MainRegion.
    /// </summary>
    /// <remarks>When Elements are changed, invalidates Area of owner</remarks>
	[Serializable]
	public sealed class ExtraAreaCollection : EventedList<ExtraArea>
	{
        /// <summary>
        /// Any insert, removal or clear invalidates this region's area, so changes to the extra
        /// areas are reflected in it.
        /// </summary>
        private readonly MainRegion m_region;

        internal ExtraAreaCollection(MainRegion mainRegion)
        {
            m_region = mainRegion;
        }

        /// <summary>
        /// Gets the owner MainRegion for this ExtraAreaCollection.
        /// </summary>
        private MainRegion Region
        {
            get
            {
                return m_region;
            }
        }

        /// <summary>
        /// Adds ExtraArea to collection.
        /// </summary>
        public new void Add(ExtraArea area)
        {
            base.Add(area);
        }


        /// <summary>
        /// When collection is cleared, invalidates Area
        /// </summary>
        protected override void OnClear()
        {
            base.OnClear();
            this.Region.InvalidateArea();
        }

        protected override void OnInsertComplete(ExtraArea value)
        {
            this.Region.InvalidateArea();
        }

        protected override void OnRemoveComplete(ExtraArea value)
        {
            this.Region.InvalidateArea();
        }

        #region Serialization
        private ExtraAreaCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            m_region = (MainRegion)info.GetValue("m_region", typeof(MainRegion));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("m_region", m_region);
        }
        #endregion
	}
}
