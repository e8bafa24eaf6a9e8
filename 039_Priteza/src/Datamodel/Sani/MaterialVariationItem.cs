/*
 * Ties one SaniMaterial to a variation ID and description, and reports Material as its variation
 * type.
 */
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Sani
{
	public class MaterialVariationItem : VariationItem
	{
		private SaniMaterial m_saniMaterial;

		public MaterialVariationItem(uint id, string description, SaniMaterial saniSaniMaterial)
			: base(id, description)
		{
			m_saniMaterial = saniSaniMaterial;
		}

		public SaniMaterial SaniMaterial
		{
			get { return m_saniMaterial; }
			set { m_saniMaterial = value; }
		}

		public override SanitaryVariationTypes VariationType
		{
			get { return SanitaryVariationTypes.Material; }
		}

		public override string ToString()
		{
			// For example, VariationID 7 and Description "Weiss" give "MaterialVariationItemID-7
			// Weiss", with three spaces between the two parts.
			return "MaterialVariationItemID-" + VariationID + "   " + Description;
		}
	}
}
