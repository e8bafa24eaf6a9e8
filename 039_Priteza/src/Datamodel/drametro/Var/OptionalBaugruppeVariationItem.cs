/*
 * An item of an optional Baugruppe variation that can carry a Geo.Baugruppe. Processing adds the
 * item to the object's list of such items before the base processing runs.
 * TryGetBaugruppeFromSecondary follows the Secondary chain and returns the first Baugruppe found
 * on a secondary item, never this item's own. The copy-style constructor takes descriptions, key
 * and both Auswahl values, but not the Baugruppe.
 */
using Priteza.Datamodel.Drametro;


namespace Priteza.Datamodel.Drametro.Var
{
	/// <summary>
	/// Summary description for OptionalBaugruppeVariationItem.
	/// </summary>
    public class OptionalBaugruppeVariationItem : VariationPropertyItem
    {
        private Geo.Baugruppe m_bg;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="property"></param>
        /// <param name="id"></param>
        public OptionalBaugruppeVariationItem(VariationProperty property, string id)
            : base(property, id)
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="property"></param>
        /// <param name="variationItem"></param>
        public OptionalBaugruppeVariationItem(
            VariationProperty property,
            OptionalBaugruppeVariationItem variationItem)
            : base(property, variationItem.Code)
        {
            // A description is taken over only when non-empty; the internal description, key and
            // both selections are always copied.
            if (!string.IsNullOrEmpty(variationItem.Description))
                Description = variationItem.Description;
            this.InternalDescription = variationItem.InternalDescription;

            Key = variationItem.Key;
            Auswahl = variationItem.Auswahl;
            InternalAuswahl = variationItem.InternalAuswahl;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="drametroObj"></param>
        internal override void Process(DrametroObject drametroObj, int depth)
        {
            // Added before the base processing runs; duplicates are not checked here.
            drametroObj.OptionalBaugruppeVariationItems.Add(this);

            base.Process (drametroObj,depth);
        }

        /// <summary>
        /// 
        /// </summary>
        public Geo.Baugruppe Baugruppe
        {
            get
            {
                return this.m_bg;
            }
            set
            {
                this.m_bg = value;
            }
        }

        public Geo.Baugruppe TryGetBaugruppeFromSecondary(int steckDepth = 0)
        {
            // Stops after 66 nested calls and returns null instead of recursing further.
            if (steckDepth > 65)
                return null;
            else
                steckDepth++;

            // Example: A has Secondary B with no Baugruppe, and B has Secondary C with Baugruppe
            // X; A.TryGetBaugruppeFromSecondary() calls B's with depth 1, which returns X.
            if (this.Secondary != null)
            {
                var tmp = this.Secondary.GetOptionalBaugruppeVariationItem();
                if (tmp != null)
                {
                    if (tmp.Baugruppe != null)
                        return tmp.Baugruppe;
                    else if (tmp.Secondary != null)
                        return tmp.TryGetBaugruppeFromSecondary(steckDepth);
                }
            }

            return null;
        }

        public override OptionalBaugruppeVariationItem GetOptionalBaugruppeVariationItem()
        {
            return this;
        }

        public override string ToString()
        {
            // With no Baugruppe, the null-conditional access leaves the ID part empty instead of
            // throwing.
            return "OptionalBaugruppeVariationItem: baugrupeID:" + Baugruppe?.BaugruppeID + "; " + base.ToString();
        }
    }
}
