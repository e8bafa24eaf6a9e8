/*
 * Defines the variation property and item types used for geometry transformations.
 * GeometryTransformationVariation creates a GeometryTransformationVariationItem for each code it
 * builds. It is applicable to any build data and conflicts with no other property. Each item
 * carries an upper and a lower bound, an interval and a default value. When processed, an item
 * registers itself on the drametro object, in the list that GeoGeometryTransformation searches to
 * find a variation's item.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.drametro.Var
{
    public class GeometryTransformationVariation : global::Priteza.Datamodel.Drametro.Var.VariationProperty
    {
        public GeometryTransformationVariation()
        {

        }

        public GeometryTransformationVariation(GeometryTransformationVariation geometryTransformationVariation) : base(geometryTransformationVariation)
        {

        }

        protected override global::Priteza.Datamodel.Drametro.Var.VariationPropertyItem BuildNewPropertyItem(string code)
        {
            return new GeometryTransformationVariationItem(this, code);
        }

        protected override bool ApplableTo(global::Priteza.Datamodel.Drametro.BuildData data) => true;
        protected override bool ConflictWith(global::Priteza.Datamodel.Drametro.Var.VariationProperty property) => false;

        /// <summary>
        /// Returns the first entry of Values that is a GeometryTransformationVariationItem, or null
        /// when there is none.
        /// </summary>
        public GeometryTransformationVariationItem GetFirstVariationItem()
        {
            foreach (var value in Values.Values)
            {
                if (value is GeometryTransformationVariationItem geometryTransformationVariationItem) return geometryTransformationVariationItem;
            }

            return null;
        }

        public override GeometryTransformationVariation GetGeometryTransformationVariation() => this;
    }

    public class GeometryTransformationVariationItem : global::Priteza.Datamodel.Drametro.Var.VariationPropertyItem
    {
        public GeometryTransformationVariationItem(global::Priteza.Datamodel.Drametro.Var.VariationProperty property, string id) : base(property, id)
        {

        }

        /// <summary>
        /// Copies an item onto another property. Description is assigned only when the source's is
        /// non-empty; all other values are copied unconditionally.
        /// </summary>
        public GeometryTransformationVariationItem(global::Priteza.Datamodel.Drametro.Var.VariationProperty property, GeometryTransformationVariationItem variationItem)
            : base(property, variationItem.Code)
        {
            if (!string.IsNullOrEmpty(variationItem.Description))
            {
                Description = variationItem.Description;
            }

            InternalDescription = variationItem.InternalDescription;
            Key = variationItem.Key;
            Auswahl = variationItem.Auswahl;
            InternalAuswahl = variationItem.InternalAuswahl;
            Wert_OG = variationItem.Wert_OG;
            Wert_UG = variationItem.Wert_UG;
            Intervall = variationItem.Intervall;
            Standardwert = variationItem.Standardwert;
        }

        public uint Wert_OG { get; set; }
        public uint Wert_UG { get; set; }
        public uint Intervall { get; set; }
        public uint Standardwert { get; set; }

        /// <summary>
        /// Adds the item to the object's geometry transformation list before the base processing
        /// runs.
        /// </summary>
        internal override void Process(global::Priteza.Datamodel.Drametro.DrametroObject drametroObject, int depth)
        {
            drametroObject.GeometryTransformationVariationItems.Add(this);
            base.Process(drametroObject, depth);
        }

        public override GeometryTransformationVariationItem GetGeometryTransformationVariationItem() => this;       
    }
}
