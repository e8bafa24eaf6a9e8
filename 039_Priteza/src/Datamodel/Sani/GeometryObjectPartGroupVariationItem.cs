/*
 * A geometry variation item that refers to an object part group by ObjectPartGroupID and reports
 * ObjectPartGroupGeometry as its type. It uses the base constructor that sets no SaniObject, so
 * SaniObject starts as null.
 */
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Sani
{
	/// <summary>
	/// Represents part of Variation Group for the GeometryObjectPartVariations
	/// </summary>
	public class GeometryObjectPartGroupVariationItem : GeometryVariationItem
	{
		public GeometryObjectPartGroupVariationItem(uint id, string description, uint objectPartGroupID)
			: base(id, description)
		{
         ObjectPartGroupID = objectPartGroupID;
		}

      public uint ObjectPartGroupID { get; set; }

      public override SanitaryVariationTypes VariationType
      {
         get { return SanitaryVariationTypes.ObjectPartGroupGeometry; }
      }

	}
}
