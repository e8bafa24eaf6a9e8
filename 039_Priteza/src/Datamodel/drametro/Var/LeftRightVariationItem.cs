using Priteza.Datamodel.Drametro;


namespace Priteza.Datamodel.Drametro.Var
{
	/// <summary>
	/// Summary description for LeftRightVariationItem.
	/// </summary>
	public class LeftRightVariationItem : VariationPropertyItem
	{
        /// <summary>
        /// 
        /// </summary>
        /// <param name="property"></param>
        /// <param name="id"></param>
		public LeftRightVariationItem(VariationProperty property, string id)
			: base(property, id)
		{
		}
        
        /// <summary>
        /// 
        /// </summary>
        /// <param name="variationProperty"></param>
        /// <param name="variationItem"></param>
		public LeftRightVariationItem(
            LeftRightVariation variationProperty,
			LeftRightVariationItem variationItem)
			: base(variationProperty, variationItem.Code)
		{
		}

        /// <summary>
        /// Wenn der <see cref="AVObject"/> im GeoObkekt ein
        /// <see cref="Selection"/> darstellt, dann muss diesem das LeftRight - Merkmal zugewiesenw erden.
        /// </summary>
        /// <param name="obj"></param>
        internal override void Process(DrametroObject obj, int depth)
        {
            // Records the selected value as the object's left/right side before the base
            // processing runs.
            obj.LeftRight = Auswahl;

            base.Process (obj,depth);
		}

        public override LeftRightVariationItem GetLeftRightVariationItem()
        {
            return this;
        }
	}
}
