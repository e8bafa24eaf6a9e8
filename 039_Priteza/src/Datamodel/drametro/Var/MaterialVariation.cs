/*
 * A variation property tied to one Geometriegruppe. It applies to an object only when that object
 * has the group, and its items are MaterialVariationItem instances. It conflicts only with other
 * material variations of the same group, so variations for different groups can coexist.
 */
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Drametro.Geo;

namespace Priteza.Datamodel.Drametro.Var
{
	/// <summary>
	/// Summary description for MaterialVariation.
	/// </summary>
	public class MaterialVariation : VariationProperty
    {
        /// <summary>
        /// 
        /// </summary>
        public MaterialVariation()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="materialVariation"></param>
        public MaterialVariation(MaterialVariation materialVariation)
            : base(materialVariation)
		{
            // The base copy constructor runs first, and the group is then copied explicitly.
            this.Geometriegruppe = materialVariation.Geometriegruppe;
		}

        /// <summary>
        /// 
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
		protected override VariationPropertyItem BuildNewPropertyItem(string code)
		{
			return new MaterialVariationItem(this,code);
        }

		/// <summary>
		/// 
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		protected override bool ApplableTo(BuildData data)
		{   
            // Applicability is decided per object by the object owning the build data.
            return (data.DrametroObject.HasGeometriegruppe(this.Geometriegruppe, data));
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="property"></param>
		/// <returns></returns>
		protected override bool ConflictWith(VariationProperty property)
		{
            MaterialVariation mp = property as MaterialVariation;

            // Example: two material variations on group G conflict, but one on G and one on H do
            // not, and any non-material property never conflicts.
            return (mp != null && mp.Geometriegruppe == this.Geometriegruppe);
		}


        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public override MaterialVariation GetMaterialVariation()
        {
            // Typed accessor that returns this instance, so callers can avoid a cast.
            return this;
        }
    }
}
