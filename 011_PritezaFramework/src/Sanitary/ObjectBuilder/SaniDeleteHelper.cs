using System;
using System.Collections.Generic;
using System.IO;
using Priteza.Framework.DB.Sani;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Datamodel.Sani;
using Priteza.Framework;

namespace Priteza.Framework.Sanitary.ObjectBuilder
{
	public class SaniDeleteHelper
	{
		public static void DeleteMaterialVariationGroup(SaniManufacturerDBManager dbManager, MaterialVariationGroup materialVariationGroup, List<string> textureFileNames)
		{
			// The item list is captured before the group is deleted so its items can still be
			// checked for other groups afterwards.
			List<MaterialVariationItem> materialVariations = materialVariationGroup.MaterialVariations;
			dbManager.DeleteVariationGroup(materialVariationGroup);
			List<uint> list = new List<uint>();
			foreach (MaterialVariationItem item in materialVariations)
			{
				if (item == null)
				{
					continue;
				}
				// Any group IDs still returned belong to other groups that share this item; they
				// are collected so those groups can be checked for orphaning below.
				List<uint> variationGroupIDs = dbManager.GetVariationGroupIDs(item.VariationID);
				if (variationGroupIDs == null)
				{
					continue;
				}
				foreach (uint item2 in variationGroupIDs)
				{
					if (!list.Contains(item2))
					{
						list.Add(item2);
					}
				}
				// An empty ID list means no group uses the item any more, so its textures are
				// queued and the item row is removed.
				if (variationGroupIDs.Count <= 0)
				{
					textureFileNames.AddRange(GetTexturesToDeleteFromMaterial(item.SaniMaterial.Material));
					dbManager.DeleteVariationItem(item.VariationID);
				}
			}
			foreach (uint item3 in list)
			{
				// Groups still referenced elsewhere are kept.
				if (dbManager.HaveReferencesToVariationGroup(item3))
				{
					continue;
				}
				MaterialVariationGroup materialVariationGroup2 = dbManager.GetMaterialVariationGroup(item3);
				if (materialVariationGroup2 == null)
				{
					continue;
				}
				// Only the first item of the group is checked; a group whose first item sits in
				// more than two groups is kept.
				List<uint> variationGroupIDs2 = dbManager.GetVariationGroupIDs(materialVariationGroup2.MaterialVariations[0].VariationID);
				if (variationGroupIDs2 != null && variationGroupIDs2.Count > 2)
				{
					continue;
				}
				if (variationGroupIDs2 != null && variationGroupIDs2.Count > 0)
				{
					foreach (uint item4 in variationGroupIDs2)
					{
						dbManager.HaveReferencesToVariationGroup(item4);
					}
				}
				dbManager.DeleteVariationGroup(item3);
				foreach (MaterialVariationItem materialVariation in materialVariationGroup2.MaterialVariations)
				{
					// Items of the deleted group that now belong to no group are removed, and
					// their texture names are queued.
					List<uint> variationGroupIDs3 = dbManager.GetVariationGroupIDs(materialVariation.VariationID);
					if (variationGroupIDs3 == null || variationGroupIDs3.Count <= 0)
					{
						textureFileNames.AddRange(GetTexturesToDeleteFromMaterial(materialVariation.SaniMaterial.Material));
						dbManager.DeleteVariationItem(materialVariation.VariationID);
					}
				}
			}
		}

		/// <summary>
		/// Does nothing while anything still references the group; texture files are deleted only
		/// after the database rows are gone.
		/// </summary>
		public static void DeleteMaterialVariationGroupIfNotUsed(MaterialVariationGroup materialVariationGroup, string brandID)
		{
			SaniManufacturerDBManager manufacturerDBManager = SaniDBManager.Instance.GetManufacturerDBManager(brandID);
			if (manufacturerDBManager.HaveReferencesToVariationGroup(materialVariationGroup.VariationGroupID))
			{
				return;
			}
			List<string> textureFileNames = new List<string>();
			DeleteMaterialVariationGroup(manufacturerDBManager, materialVariationGroup, textureFileNames);
			DeleteTextures(manufacturerDBManager, textureFileNames);
		}

		public static void DeleteTextures(SaniManufacturerDBManager dbManager, List<string> textureFileNames)
		{
			foreach (string textureFileName in textureFileNames)
			{
				// Empty names come from maps that GetTexturesToDeleteFromMaterial found missing,
				// and files still referenced by another material stay on disk.
				if (!string.IsNullOrEmpty(textureFileName) && !dbManager.HaveReferencesToTexture(textureFileName))
				{
					string text = Path.Combine(Get.PritezaSettings.SaniDatabasePath, dbManager.DBInfo.BrandID, "Textures", textureFileName);
					if (File.Exists(text))
					{
						File.Delete(text);
					}
				}
			}
		}

		/// <summary>
		/// Returns one name per map slot, deduplicated, so absent maps add a single empty string
		/// that DeleteTextures skips.
		/// </summary>
		private static List<string> GetTexturesToDeleteFromMaterial(Datamodel.Materials.Material material)
		{
			List<string> list = new List<string>();
			string text = string.Empty;
			string text2 = string.Empty;
			string text3 = string.Empty;
			string text4 = string.Empty;
			if (material.DiffuseMap != null)
			{
				text = Path.GetFileName(material.DiffuseMap.GetPreferredExportFilename());
			}
			if (material.BumpMap != null)
			{
				text4 = Path.GetFileName(material.BumpMap.GetPreferredExportFilename());
			}
			if (material.ReflectionMap != null)
			{
				text2 = Path.GetFileName(material.ReflectionMap.GetPreferredExportFilename());
			}
			if (material.GlossinessMap != null)
			{
				text3 = Path.GetFileName(material.GlossinessMap.GetPreferredExportFilename());
			}
			if (!list.Contains(text))
			{
				list.Add(text);
			}
			if (!list.Contains(text2))
			{
				list.Add(text2);
			}
			if (!list.Contains(text3))
			{
				list.Add(text3);
			}
			if (!list.Contains(text4))
			{
				list.Add(text4);
			}
			return list;
		}

		/// <summary>
		/// Unlike the material variant, groups sharing these items are collected but not deleted,
		/// and no texture files are touched.
		/// </summary>
		public static void DeleteGeometryVariationGroup(SaniManufacturerDBManager dbManager, GeometryVariationGroup geometryVariationGroup)
		{
			List<GeometryVariationItem> geometryVariations = geometryVariationGroup.GeometryVariations;
			dbManager.DeleteVariationGroup(geometryVariationGroup);
			List<uint> list = new List<uint>();
			foreach (GeometryVariationItem item in geometryVariations)
			{
				List<uint> variationGroupIDs = dbManager.GetVariationGroupIDs(item.VariationID);
				if (variationGroupIDs == null)
				{
					continue;
				}
				foreach (uint item2 in variationGroupIDs)
				{
					if (!list.Contains(item2))
					{
						list.Add(item2);
					}
				}
				if (variationGroupIDs.Count <= 0)
				{
					dbManager.DeleteVariationItem(item.VariationID);
				}
			}
		}
	}
}
