/*
 * A geometry variation group that reports ObjectPartGroupGeometry as its variation type instead of
 * ObjectGeometry. It keeps the base class's ID, description and item list.
 */
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Sani
{
	/// <summary>
	/// Represents Variation Group for the GeometryObjectPartVariations
	/// </summary>
	public class GeometryObjectPartGroupVariationGroup : GeometryVariationGroup
	{
		public GeometryObjectPartGroupVariationGroup(uint id, string description)
			: base(id, description)
		{
		}

		public override SanitaryVariationTypes VariationType
		{
			get { return SanitaryVariationTypes.ObjectPartGroupGeometry; }
		}
	}
}
