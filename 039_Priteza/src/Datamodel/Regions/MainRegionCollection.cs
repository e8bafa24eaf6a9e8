/*
 * Keeps the list of slave main regions for one owner in step with each slave's master link.
 * Inserting or setting a slot makes the owner that slave's master, while removing or clearing
 * detaches it. The owner is written out with the list when serialized.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Regions
{
	[Serializable]
	public sealed class MainRegionCollection : EventedList<MainRegion>
	{
		#region Fields
		private readonly MainRegion m_owner;
		#endregion

		#region Properties
		private MainRegion Owner
		{
			get { return m_owner; }
		}
		#endregion

		#region Creators
		internal MainRegionCollection(MainRegion owner)
		{
			m_owner = owner;
		}
		#endregion

		#region Overrides
		protected override void OnClear()
		{
			foreach (MainRegion value in this)
				value.RemoveMasterRegion();
		}

		protected override void OnInsert(MainRegion value)
		{
			value.SetMasterRegion(Owner);
		}

		protected override void OnRemove(MainRegion value)
		{
			value.RemoveMasterRegion();
		}

		/// <summary>
		/// The old slave is detached before the new one is linked to the owner.
		/// </summary>
		protected override void OnSet(int index, MainRegion oldValue, MainRegion newValue)
		{
			oldValue.RemoveMasterRegion();
			newValue.SetMasterRegion(Owner);
		}
		#endregion

		#region Serialization
		private MainRegionCollection(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			m_owner = (MainRegion)info.GetValue("m_owner", typeof(MainRegion));
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("m_owner", m_owner);
		}
		#endregion
	}
}
