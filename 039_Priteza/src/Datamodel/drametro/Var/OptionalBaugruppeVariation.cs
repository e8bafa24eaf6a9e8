/*
 * A variation property for an optional Baugruppe. A property whose MerkmalsID is "AV" applies to
 * every object; any other applies only when the scene's GeoObject reports this property as an
 * optional Baugruppe. It conflicts only with itself under the == operator, and its items are
 * OptionalBaugruppeVariationItem instances. GetItemByAuswahl returns every item whose Auswahl
 * matches. GetSecondaryItemByAuswahl does the same for another property's items but skips items of
 * other types.
 */
using System.Collections.Generic;
using List = System.Collections.Generic.List<Priteza.Datamodel.Drametro.Var.OptionalBaugruppeVariationItem>;

namespace Priteza.Datamodel.Drametro.Var
{
	/// <summary>
	/// Summary description for OptionalBaugruppeVariation.
	/// </summary>
	public class OptionalBaugruppeVariation : VariationProperty
	{
		private const int MAX_RECURSIVE_DEPTH = 256;

		/// <summary>
		/// 
		/// </summary>
		public OptionalBaugruppeVariation()
		{
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="optionalBaugruppe"></param>
		public OptionalBaugruppeVariation(OptionalBaugruppeVariation optionalBaugruppe)
			: base(optionalBaugruppe)
		{
			this.Geometriegruppe = optionalBaugruppe.Geometriegruppe;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		protected override bool ApplableTo(BuildData data)
		{
            // The "AV" case is accepted without consulting the scene.
            if(this.MerkmalsID == "AV")
            {
                return true;
            }

            return data.DrametroObject.SceneObject.GeoObject.HasOptionalBaugruppe(this);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="property"></param>
		/// <returns></returns>
		protected override bool ConflictWith(VariationProperty property)
		{
            // Decided by the == operator, so two different instances with equal content do not
            // conflict unless that operator is overloaded.
            return this == property;
		}


		/// <summary>
		/// 
		/// </summary>
		/// <param name="code"></param>
		/// <returns></returns>
		protected override VariationPropertyItem BuildNewPropertyItem(string code)
		{
			return new OptionalBaugruppeVariationItem(this,code);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="auswahl"></param>
		/// <returns></returns>
		internal List GetItemByAuswahl(string auswahl)
		{
			var returnList = new List();

			// Every value is cast in the foreach, so a value of another type throws
			// InvalidCastException; a miss returns an empty list, not null.
			foreach(OptionalBaugruppeVariationItem variationItem in this.Values.Values)
			{
				if(variationItem.Auswahl == auswahl)
				{
					returnList.Add(variationItem);
				}
			}

			return returnList;
		}

        private List GetSecondaryItemByAuswahl(VariationProperty secondary, string auswahl, int? stackDepth = null)
        {
            var returnList = new List();

            if (stackDepth == null)
                stackDepth = 0;
            else
                stackDepth = stackDepth + 1;

            foreach (VariationPropertyItem property in secondary.Values.Values)
            {
                // Unlike GetItemByAuswahl, items of other types are skipped instead of cast.
                var var = property as OptionalBaugruppeVariationItem;
                if (var == null)
                {
                    continue;
                }
                
                if (var.Auswahl == auswahl)
                {
                    returnList.Add(var);
                }
            }

            return returnList;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public override OptionalBaugruppeVariation GetOptionalBaugruppeVariation()
        {
            return this;
        }

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
            return "OptionalBaugruppeVariation: " + base.ToString();
		}
	}
}
