/*
 * Keeps the geometry variation items of one group in a list, and GeometryVariations hands out that
 * list itself. Callers add or remove items directly on the returned list, and GetVariationItems
 * exposes those same items to base-class code as plain VariationItems.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Sani
{
	/// <summary>
	/// Represents a group of geometry variants e.g. 80cm volvo is variant of <see cref="GeometryVariationGroup"/> object
	/// </summary>
	public class GeometryVariationGroup : VariationGroup
	{
		private List<GeometryVariationItem> m_variations = new List<GeometryVariationItem>();

		public GeometryVariationGroup(uint id, string description)
			: base(id, description)
		{
		}

		public override SanitaryVariationTypes VariationType
		{
			get { return SanitaryVariationTypes.ObjectGeometry; }
		}

		public virtual List<GeometryVariationItem> GeometryVariations
		{
			get { return m_variations; }
		}


		/// <summary>
		/// Copies the items into a new list of the base type and reads them through the virtual
		/// GeometryVariations property, so any override of that property decides the result.
		/// Changing the returned list does not change the group.
		/// </summary>
		protected override List<VariationItem> GetVariationItems()
		{
			List<VariationItem> items = new List<VariationItem>();
			foreach (GeometryVariationItem item in GeometryVariations)
			{
				items.Add(item);
			}
			return items;
		}
	}
}
