/*
 * Reads and writes materials across the whole element tree of a constructive aperture, and renders
 * a material preview at a given size. Collection walks each top-level element and then its
 * children depth-first, keeping the first material seen for each destination. Assignment walks the
 * same tree and sets one destination on every element.
 */
using System.Collections.Generic;
using System.Drawing;

using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Materials;
using static Priteza.Framework.Get;
using Priteza.Framework.Materials;
using Priteza.Framework.Util;

namespace ApertureMaterialTools
{
	public static class ApertureMaterialHelper
	{
		/// <summary>
		/// Returns an empty dictionary when the aperture has no elements.
		/// </summary>
		public static Dictionary<MaterialDestination, Material> CollectMaterialsByDestination(ConstructiveAperture ap)
		{
			Dictionary<MaterialDestination, Material> result = new Dictionary<MaterialDestination, Material>();

			foreach (var element in ap.Elements)
				getElementMaterials(result, element);

			return result;
		}

		public static Image GetMaterialPreviewImage(Material material, Size size)
		{
			// A material that isn't a RegionMaterial is wrapped in a new one before the preview is
			// requested.
			var mat = material as RegionMaterial ?? new RegionMaterial(material);

			return ImageUtil.FitImageToScale(MaterialsHelper.GetMaterialPreview(mat), size);
		}

		/// <summary>
		/// A parent is visited before its children, so when destinations repeat, the first material
		/// found wins and later ones are skipped rather than overwritten.
		/// </summary>
		static void getElementMaterials(Dictionary<MaterialDestination, Material> appData, ConstructiveElement element)
		{
			foreach (var pair in element.GetMaterials())
			{
				if(appData.ContainsKey(pair.Key) == false)
					appData.Add(pair.Key, pair.Value);
			}

			foreach (var child in element.ChildElements)
				getElementMaterials(appData, child);
		}

		public static void AssignMaterialToAperture(ConstructiveAperture ap, MaterialDestination destination, Material mat)
		{
			foreach (var element in ap.Elements)
				AssignMaterialToElements(element, destination, mat);
		}

		static void AssignMaterialToElements(ConstructiveElement elem, MaterialDestination destination, Material material)
		{
			elem.AssignMaterial(destination, material);

			foreach (var child in elem.ChildElements)
				AssignMaterialToElements(child, destination, material);
		}
	}
}
