/*
 * An item of a material variation that carries a Material. When processed, it records that
 * material for its property's Geometriegruppe on the object and then continues with the base
 * processing. The copy-style constructor takes its code, key and descriptions from an existing
 * item, but sets both Auswahl values to the given material's ID string. GetAllColors returns every
 * item of the owning property, not just this one.
 */
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Geom3D;


namespace Priteza.Datamodel.Drametro.Var
{
    /// <summary>
    /// Summary description for MaterialVariationItem.
    /// </summary>
    public class MaterialVariationItem : VariationPropertyItem
    {
        private Material m_material;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="property"></param>
        /// <param name="id"></param>
        public MaterialVariationItem(VariationProperty property, string id)
            : base(property, id)
        {
        }

        /// <summary></summary>
        /// <param name="material"></param>
        /// <param name="property"></param>
        /// <param name="variationItem"></param>
        public MaterialVariationItem(
            Material material,
            VariationProperty property,
            MaterialVariationItem variationItem)
			: base(property, variationItem.Code)
		{
            this.m_material = material;
            // Both the visible and the internal selection become the material ID, e.g. "17" for
            // MaterialID 17.
            this.Auswahl = material.MaterialID.ToString();
            this.InternalAuswahl = material.MaterialID.ToString();
            // A description is taken over only when non-empty, so an empty source leaves the value
            // set by the base constructor.
            if (!string.IsNullOrEmpty(variationItem.Description))
                this.Description = variationItem.Description;
            this.InternalDescription = variationItem.InternalDescription;
            this.Key = variationItem.Key;
        }

        /// <summary>
        /// 
        /// </summary>
        public Material Material
        {
            get { return this.m_material; }
            set { this.m_material = value; }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="drametroObject"></param>
        internal override void Process(DrametroObject drametroObject, int recurseDepth)
        {
            MaterialVariation materialVariation=
                this.VariationProperty.GetMaterialVariation();
               
            // The first material recorded for a group is kept, so a later item for the same group
            // does not replace it.
            if(!drametroObject.MapGeometriegruppeToMaterial.ContainsKey(materialVariation.Geometriegruppe))
            {
                drametroObject.MapGeometriegruppeToMaterial.Add(
                    materialVariation.Geometriegruppe,
                    this.Material);
            }

            base.Process (drametroObject,recurseDepth);
		}
        
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public ICollection GetAllColors()
        {
            // All items of the owning property, which are the sibling choices of this item.
            return this.VariationProperty.Values.Values;
        }

        public override MaterialVariationItem GetMaterialVariationItem()
        {
            return this;
        }
	}
}
