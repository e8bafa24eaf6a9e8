/*
 * Holds RoofDormer items in a multiselect collection whose selection and current-item hooks do
 * nothing. It empties itself straight after deserialization.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Common;

namespace Priteza.Datamodel.Architect.Extensions
{
	[Serializable]
	sealed class RoofDormerCollection: MultiselectCollection<RoofDormer>
	{
		/// <summary>
		/// Both change hooks are empty, so selection or current-item changes here invalidate
		/// nothing.
		/// </summary>
		protected override void OnCurrentChange()
		{
		}

		protected override void OnSelChange()
		{
		}

		private RoofDormerCollection(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// CAUTION: there are objects created before deserialize whithout this messages
			if (Count > 0)
				Clear();		
		}			
	}
}
