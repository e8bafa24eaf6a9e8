using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Sani
{
	/// <summary>
	/// That is how the single item of the VariationItem is represented ( i.e variant-object)
	/// </summary>
	public class GeometryVariationItem : VariationItem
	{
		private SaniObject m_saniObject;

		/// <summary>
		/// Lets subclasses such as part-group items build an item without a SaniObject; it stays
		/// null.
		/// </summary>
		protected GeometryVariationItem(uint id, string description)
			: base(id, description)
		{

		}
		public GeometryVariationItem(uint id, string description, SaniObject saniObject)
			: base(id, description)
		{
         m_saniObject = saniObject;
		}

		public override SanitaryVariationTypes VariationType
		{
			get { return SanitaryVariationTypes.ObjectGeometry; }
		}
		/// <summary>
		/// The Object which shall be shown e.g. list of variants object for volvo one of the variant
		/// </summary>
		public SaniObject SaniObject
		{
			get { return m_saniObject; }
            set { m_saniObject = value; }
		}
	}
}
