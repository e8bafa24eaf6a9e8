/*
 * Removes material and geometry variation groups from a manufacturer database and cleans up what
 * they leave behind. DeleteMaterialVariationGroupIfNotUsed is the entry point. It checks for
 * references and calls DeleteMaterialVariationGroup, which deletes the group, then deletes items
 * and other groups left without use while gathering texture file names. Those names then go to
 * DeleteTextures. Texture files are removed only after the database rows, so the reference check
 * on each file sees the state after deletion.
 */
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
			// The item list is taken before the group row is deleted, so its items can still be
			// visited afterwards.
			List<MaterialVariationItem> materialVariations = materialVariationGroup.MaterialVariations;
			dbManager.DeleteVariationGroup(materialVariationGroup);
			List<uint> sharingGroupIDs = new List<uint>();
			foreach (MaterialVariationItem item in materialVariations)
			{
				if (item == null)
				{
					continue;
				}
				// Once the group is deleted, an empty ID list marks the item as belonging to no
				// group. A null result skips the item entirely.
				List<uint> variationGroupIDs = dbManager.GetVariationGroupIDs(item.VariationID);
				if (variationGroupIDs == null)
				{
					continue;
				}
				// Each group that still holds one of these items is gathered once, as a candidate
				// for removal in the second pass.
				foreach (uint groupID in variationGroupIDs)
				{
					if (!sharingGroupIDs.Contains(groupID))
					{
						sharingGroupIDs.Add(groupID);
					}
				}
				if (variationGroupIDs.Count <= 0)
				{
					// Texture names are collected from the item's material before the item row is
					// deleted.
					textureFileNames.AddRange(GetTexturesToDeleteFromMaterial(item.SaniMaterial.Material));
					dbManager.DeleteVariationItem(item.VariationID);
				}
			}
			foreach (uint groupID in sharingGroupIDs)
			{
				// Second pass: a candidate group that is still referenced is kept.
				if (dbManager.HaveReferencesToVariationGroup(groupID))
				{
					continue;
				}
				MaterialVariationGroup sharingGroup = dbManager.GetMaterialVariationGroup(groupID);
				if (sharingGroup == null)
				{
					continue;
				}
				List<uint> firstItemGroupIDs = dbManager.GetVariationGroupIDs(sharingGroup.MaterialVariations[0].VariationID);
				// A candidate is kept when its first item belongs to more than two groups. With
				// two or fewer, the group is deleted along with any of its items that then have no
				// group.
				if (firstItemGroupIDs != null && firstItemGroupIDs.Count > 2)
				{
					continue;
				}
				if (firstItemGroupIDs != null && firstItemGroupIDs.Count > 0)
				{
					foreach (uint otherGroupID in firstItemGroupIDs)
					{
						dbManager.HaveReferencesToVariationGroup(otherGroupID);
					}
				}
				dbManager.DeleteVariationGroup(groupID);
				foreach (MaterialVariationItem materialVariation in sharingGroup.MaterialVariations)
				{
					List<uint> itemGroupIDs = dbManager.GetVariationGroupIDs(materialVariation.VariationID);
					if (itemGroupIDs == null || itemGroupIDs.Count <= 0)
					{
						textureFileNames.AddRange(GetTexturesToDeleteFromMaterial(materialVariation.SaniMaterial.Material));
						dbManager.DeleteVariationItem(materialVariation.VariationID);
					}
				}
			}
		}

		/// <summary>
		/// Does nothing when the group is referenced. Otherwise the texture names gathered during
		/// deletion are deleted as files afterwards.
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

		/// <summary>
		/// Skips each name that is empty or still referenced by the database. Otherwise it removes
		/// the file under SaniDatabasePath/brand/Textures if present, the same folder
		/// CopyTextureToDatabaseFolder writes to.
		/// </summary>
		public static void DeleteTextures(SaniManufacturerDBManager dbManager, List<string> textureFileNames)
		{
			foreach (string textureFileName in textureFileNames)
			{
				if (!string.IsNullOrEmpty(textureFileName) && !dbManager.HaveReferencesToTexture(textureFileName))
				{
					string texturePath = Path.Combine(Get.PritezaSettings.SaniDatabasePath, dbManager.DBInfo.BrandID, "Textures", textureFileName);
					if (File.Exists(texturePath))
					{
						File.Delete(texturePath);
					}
				}
			}
		}

		/// <summary>
		/// Returns the file names of the diffuse, reflection, glossiness and bump maps without
		/// duplicates. An absent map contributes one empty string, which DeleteTextures skips.
		/// </summary>
		private static List<string> GetTexturesToDeleteFromMaterial(Datamodel.Materials.Material material)
		{
			List<string> fileNames = new List<string>();
			string diffuseFileName = string.Empty;
			string reflectionFileName = string.Empty;
			string glossinessFileName = string.Empty;
			string bumpFileName = string.Empty;
			if (material.DiffuseMap != null)
			{
				diffuseFileName = Path.GetFileName(material.DiffuseMap.GetPreferredExportFilename());
			}
			if (material.BumpMap != null)
			{
				bumpFileName = Path.GetFileName(material.BumpMap.GetPreferredExportFilename());
			}
			if (material.ReflectionMap != null)
			{
				reflectionFileName = Path.GetFileName(material.ReflectionMap.GetPreferredExportFilename());
			}
			if (material.GlossinessMap != null)
			{
				glossinessFileName = Path.GetFileName(material.GlossinessMap.GetPreferredExportFilename());
			}
			if (!fileNames.Contains(diffuseFileName))
			{
				fileNames.Add(diffuseFileName);
			}
			if (!fileNames.Contains(reflectionFileName))
			{
				fileNames.Add(reflectionFileName);
			}
			if (!fileNames.Contains(glossinessFileName))
			{
				fileNames.Add(glossinessFileName);
			}
			if (!fileNames.Contains(bumpFileName))
			{
				fileNames.Add(bumpFileName);
			}
			return fileNames;
		}

		/// <summary>
		/// Deletes the group, then deletes each of its items whose group-ID list comes back empty.
		/// A null list leaves the item alone.
		/// </summary>
		public static void DeleteGeometryVariationGroup(SaniManufacturerDBManager dbManager, GeometryVariationGroup geometryVariationGroup)
		{
			List<GeometryVariationItem> geometryVariations = geometryVariationGroup.GeometryVariations;
			dbManager.DeleteVariationGroup(geometryVariationGroup);
			List<uint> sharingGroupIDs = new List<uint>();
			foreach (GeometryVariationItem item in geometryVariations)
			{
				List<uint> variationGroupIDs = dbManager.GetVariationGroupIDs(item.VariationID);
				if (variationGroupIDs == null)
				{
					continue;
				}
				foreach (uint groupID in variationGroupIDs)
				{
					if (!sharingGroupIDs.Contains(groupID))
					{
						sharingGroupIDs.Add(groupID);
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
