/*
 * Keeps the material variation items of one group in a list that callers change directly through
 * MaterialVariations. GetVariationItems and ToString present the group to base-class code and to
 * displays.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Sani
{
	public class MaterialVariationGroup : VariationGroup
	{
		private List<MaterialVariationItem> m_materialVariations = new List<MaterialVariationItem>();

		public MaterialVariationGroup(uint id, string description)
			: base(id, description)
		{
		}

		public override SanitaryVariationTypes VariationType
		{
			get { return SanitaryVariationTypes.Material; }
		}

		public List<MaterialVariationItem> MaterialVariations
		{
			get { return m_materialVariations; }
		}

		/// <summary>
		/// Builds a new base-typed list from the current items. Adding to or removing from the
		/// returned list leaves MaterialVariations unchanged.
		/// </summary>
		protected override List<VariationItem> GetVariationItems()
		{
			List<VariationItem> items = new List<VariationItem>();
			foreach (MaterialVariationItem item in MaterialVariations)
			{
				items.Add(item);
			}
			return items;
		}

		public override string ToString()
		{
			// The result has the form Description (StringID) - (VariationGroupID). For example, a
			// description "Chrome" with StringID "C" and group ID 5 gives "Chrome (C) - (5)".
			return Description + " (" + StringID + ") - (" + VariationGroupID + ")";
		}
	}
}
