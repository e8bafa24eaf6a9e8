/*
 * Wraps one Drametro VariationPropertyItem together with the variation group it belongs to,
 * exposing it through the ISanitaryVariationItem interface. Next, Previous and GetAllVariations
 * step through the underlying property's items and wrap each result in a new DrametroVariationItem
 * that shares the same group. VariationType and GetObject3D branch on the concrete subclass of the
 * property or item to tell material, optional-assembly and left/right variations apart.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Drametro.Var;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect.SanitaryObjects
{
	/// <summary>
	///     Represent a variationItem of a drametroBaugruppe
	/// </summary>
	public class DrametroVariationItem : ISanitaryVariationItem
	{
		/// <summary>
		/// The same group reference is handed to every wrapper created by Next, Previous and
		/// GetAllVariations.
		/// </summary>
		private readonly ISanitaryVariationGroup m_variationGroup;

		public DrametroVariationItem(VariationPropertyItem variationPropertyItem,
			ISanitaryVariationGroup variationGroup)
		{
			VariationPropertyItem = variationPropertyItem;
			// Description is read once here and never re-read from VariationPropertyItem
			// afterwards.
			Description = variationPropertyItem.Description;
			m_variationGroup = variationGroup;
		}

		public string Description { get; private set; }

		public ISanitaryVariationGroup VariationGroup => m_variationGroup;

		public VariationPropertyItem VariationPropertyItem { get; private set; }

		public System.Drawing.Color DiffuseColor
		{
			get
			{
				// This is only valid for material variation items. For any other item the as-cast
				// yields null and the dereference throws.
				return (VariationPropertyItem as MaterialVariationItem).Material.Definition.Diffuse;
			}
		}

		public ISanitaryVariationItem Next
		{
			// Each access builds a fresh wrapper, so reference equality between wrappers never
			// holds. Use IsEqualTo to compare them.
			get { return new DrametroVariationItem(VariationPropertyItem.Next, VariationGroup); }
		}

		public ISanitaryVariationItem Previous
		{
			get
			{
				return new DrametroVariationItem(VariationPropertyItem.Prev, VariationGroup);
			}
		}

		public List<ISanitaryVariationItem> GetAllVariations()
		{
			var l_returnValue = new List<ISanitaryVariationItem>();

			// Each dictionary entry's Value is wrapped in enumeration order, giving every item of
			// this item's variation property.
			foreach (System.Collections.DictionaryEntry l_item in VariationPropertyItem.VariationProperty.Values)
			{
				var l_propertyItem = l_item.Value as VariationPropertyItem;

				l_returnValue.Add(new DrametroVariationItem(l_propertyItem, VariationGroup));
			}

			return l_returnValue;
		}

		public SanitaryVariationTypes VariationType
		{
			get
			{
				// The checks test the property's concrete type. Any variation type other than
				// these three makes the getter throw ArgumentException.
				if (VariationPropertyItem.VariationProperty is MaterialVariation)
				{
					return SanitaryVariationTypes.Material;
				}

				if (VariationPropertyItem.VariationProperty is OptionalBaugruppeVariation)
				{
					return SanitaryVariationTypes.ObjectGeometry;
				}

				if (VariationPropertyItem.VariationProperty is LeftRightVariation)
				{
					return SanitaryVariationTypes.LeftRight;
				}

				throw new ArgumentException();
			}
		}

		public bool IsSimilarMaterial(ISanitaryVariationItem sanitaryVariationItem)
		{
			var l_variationItem = sanitaryVariationItem as DrametroVariationItem;

			if (l_variationItem == null)
			{
				// Not of the same type
				return false;
			}

			var l_sameVariationMaterialItem = l_variationItem.VariationPropertyItem as MaterialVariationItem;
			var l_thisMaterialVariationItem = VariationPropertyItem as MaterialVariationItem;

			if (l_sameVariationMaterialItem == null ||
			    l_thisMaterialVariationItem == null)
			{
				// not a materialVariatio
				return false;
			}

			// Two different items count as similar when both their material Definition and Texture
			// compare equal with ==.
			if (l_sameVariationMaterialItem.Material.Definition == l_thisMaterialVariationItem.Material.Definition &&
			    l_sameVariationMaterialItem.Material.Texture == l_thisMaterialVariationItem.Material.Texture)
			{
				return true;
			}

			return false;
		}

		public bool IsEqualTo(ISanitaryVariationItem item)
		{
			var l_drametroItem = item as DrametroVariationItem;

			// Equality follows the wrapped VariationPropertyItem, so two wrappers returned by
			// separate Next calls for the same item are equal.
			return l_drametroItem != null && l_drametroItem.VariationPropertyItem == VariationPropertyItem;
		}

		public Object3D GetObject3D(ISanitary sanitaryObject)
		{
			// Null is returned unless this is an optional-assembly item with an assembly and the
			// sanitary object is DrametroObjectData.
			var l_optionlBaugruppeItem = VariationPropertyItem as OptionalBaugruppeVariationItem;

			if (l_optionlBaugruppeItem == null ||
			    l_optionlBaugruppeItem.Baugruppe == null)
			{
				return null;
			}

			var l_drametroSanitaryData = sanitaryObject as DrametroObjectData;

			if (l_drametroSanitaryData == null)
			{
				return null;
			}

			// The assembly is built against the DrametroObject of the given sanitary object, starting
			// at level 0.
			return l_optionlBaugruppeItem.Baugruppe.BuildThisBaugruppe(
				new Drametro.BuildData(l_drametroSanitaryData.DrametroObject), 0);
		}
	}
}
