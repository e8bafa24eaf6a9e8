/*
 * Keeps roof dormers in a multiselect collection, owned by a RoofBevel or standalone. It
 * invalidates the shared Updator entries for the selected and the current dormer whenever
 * selection or the current item changes.
 */
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Document;
using System;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Architect.RoofDormers
{
	[Serializable]
	public sealed class RoofDormerCollection : MultiselectCollection<RoofDormer>
	{
        /// <summary>
        /// Creates a collection without a RoofBevel owner.
        /// </summary>
        public RoofDormerCollection()
	    {
	    }
		// ------------------------
		internal RoofDormerCollection(RoofBevel roofBevel)
			: base(roofBevel)
		{
		}

		// ------------------------
		protected override void OnSelChange()
		{
			Updator.SelRoofDormer.Invalidate();
		}

		// ------------------------
		protected override void OnCurrentChange()
		{
			Updator.CurRoofDormer.Invalidate();
		}

		#region serialization
		// ------------------------
		private RoofDormerCollection(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
		#endregion
	}
}
