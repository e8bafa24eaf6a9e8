/*
 * Stores materials for a brand's database by copying their textures into the brand's Textures
 * folder and by replacing a part's material while keeping material groups consistent.
 * ReplaceMaterial calls CopyTexturesToDatabaseFolder, which clones the material and, for each map,
 * calls CopyTextureToDatabaseFolder to write the file and return a brand-relative path that
 * replaces the map. ReplaceMaterial then saves the material, object part and object part groups
 * through the manufacturer database manager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Priteza.Framework.Util;
using Newtonsoft.Json;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Framework.DB.Sani;
using Priteza.Framework;
using Priteza.Datamodel.Sani;

namespace Priteza.Framework.Sanitary.ObjectBuilder
{
	internal class SaniMaterialUploadHelper
	{
		/// <summary>
		/// The input is cloned and left untouched. Each of the seven maps on the clone is replaced
		/// by a SaniTextureSource on the relative path only when its copy succeeded; otherwise the
		/// clone keeps the original map. HasTexture is read from the original.
		/// </summary>
		public static Datamodel.Materials.Material CopyTexturesToDatabaseFolder(string brandID, Datamodel.Materials.Material material)
		{
			Datamodel.Materials.Material materialCopy = (Datamodel.Materials.Material)material.Clone();
			if (material.HasTexture)
			{
				if (materialCopy.DiffuseMap != null)
				{
					string texturePath = CopyTextureToDatabaseFolder(brandID, materialCopy.DiffuseMap);
					if (!string.IsNullOrEmpty(texturePath))
					{
						materialCopy.DiffuseMap = new SaniTextureSource(texturePath);
					}
				}
				if (materialCopy.BumpMap != null)
				{
					string texturePath = CopyTextureToDatabaseFolder(brandID, materialCopy.BumpMap);
					if (!string.IsNullOrEmpty(texturePath))
					{
						materialCopy.BumpMap = new SaniTextureSource(texturePath);
					}
				}
				if (materialCopy.ReflectionMap != null)
				{
					string texturePath = CopyTextureToDatabaseFolder(brandID, materialCopy.ReflectionMap);
					if (!string.IsNullOrEmpty(texturePath))
					{
						materialCopy.ReflectionMap = new SaniTextureSource(texturePath);
					}
				}
				if (materialCopy.GlossinessMap != null)
				{
					string texturePath = CopyTextureToDatabaseFolder(brandID, materialCopy.GlossinessMap);
					if (!string.IsNullOrEmpty(texturePath))
					{
						materialCopy.GlossinessMap = new SaniTextureSource(texturePath);
					}
				}
				if (materialCopy.DisplacementMap != null)
				{
					string texturePath = CopyTextureToDatabaseFolder(brandID, materialCopy.DisplacementMap);
					if (!string.IsNullOrEmpty(texturePath))
					{
						materialCopy.DisplacementMap = new SaniTextureSource(texturePath);
					}
				}
				if (materialCopy.NormalMap != null)
				{
					string texturePath = CopyTextureToDatabaseFolder(brandID, materialCopy.NormalMap);
					if (!string.IsNullOrEmpty(texturePath))
					{
						materialCopy.NormalMap = new SaniTextureSource(texturePath);
					}
				}
				if (materialCopy.AmbientOcclusionMap != null)
				{
					string texturePath = CopyTextureToDatabaseFolder(brandID, materialCopy.AmbientOcclusionMap);
					if (!string.IsNullOrEmpty(texturePath))
					{
						materialCopy.AmbientOcclusionMap = new SaniTextureSource(texturePath);
					}
				}
			}
			return materialCopy;
		}

		private static string CopyTextureToDatabaseFolder(string brandID, ITextureSource texture)
		{
			// The target is SaniDatabasePath/brandID/Textures/file, while the returned path leaves
			// out SaniDatabasePath. For example, brand B1 and wood.jpg give B1/Textures/wood.jpg.
			string fileName = Path.GetFileName(texture.GetPreferredExportFilename());
			string targetPath = Path.Combine(Get.PritezaSettings.SaniDatabasePath, brandID, "Textures", fileName);
			System.IO.Stream stream = texture.GetStream();
			if (stream == null)
			{
				return string.Empty;
			}
			// An existing file of the same byte length counts as the same texture and is reused
			// without writing. A different length sends the copy to the name FileNameGenerator
			// returns.
			if (File.Exists(targetPath))
			{
				if (stream.Length == new FileInfo(targetPath).Length)
				{
					return Path.Combine(brandID, "Textures", Path.GetFileName(targetPath));
				}
				targetPath = FileNameGenerator.GenerateNextFileName(targetPath);
			}
			try
			{
				string directoryName = Path.GetDirectoryName(targetPath);
				if (!Directory.Exists(directoryName))
				{
					Directory.CreateDirectory(directoryName);
				}
				// FileMode.Create replaces a file at that path. Any exception while creating the
				// folder or copying yields an empty string, which the caller reads as failure.
				using (FileStream fileStream = new FileStream(targetPath, FileMode.Create))
				{
					stream.CopyTo(fileStream);
				}
			}
			catch (Exception)
			{
				return string.Empty;
			}
			return Path.Combine(brandID, "Textures", Path.GetFileName(targetPath));
		}

		/// <summary>
		/// Handles three cases. With no material group, or when the part is its group's only
		/// member, the material is changed in place. When another group already has an equal
		/// material, the part joins it. Otherwise the part leaves its group for a new material and
		/// a new group of its own.
		/// </summary>
		public static void ReplaceMaterial(EditableSaniObject editableSaniObject, ObjectPart objectPart, Datamodel.Materials.Material newMaterial)
		{
			SaniManufacturerDBManager manufacturerDBManager = SaniDBManager.Instance.GetManufacturerDBManager(editableSaniObject.DBInfo);
			ObjectPartGroup materialObjectPartGroup = editableSaniObject.GetMaterialObjectPartGroup(objectPart);
			string oldName = objectPart.SaniMaterial.Material.Name;
			if (materialObjectPartGroup == null || materialObjectPartGroup.ObjectParts.Count == 1)
			{
				objectPart.SaniMaterial.Material = CopyTexturesToDatabaseFolder(editableSaniObject.DBInfo.BrandID, newMaterial);
				string newName = objectPart.SaniMaterial.Material.Name;
				// A non-empty new name that differs from the old one is kept, and a name is built
				// when both are empty. Otherwise, when the new name is empty or equal, the old
				// name is restored.
				if (!string.IsNullOrEmpty(newName) && newName != oldName)
				{
					objectPart.SaniMaterial.Material.Name = newName;
				}
				else if (string.IsNullOrEmpty(newName) && string.IsNullOrEmpty(oldName))
				{
					objectPart.SaniMaterial.Material.Name = BuildMaterialName(objectPart.SaniMaterial);
				}
				else
				{
					objectPart.SaniMaterial.Material.Name = oldName;
				}
				// MaterialID 0 marks a material not yet in the database, so it is inserted and the
				// part is saved to point at it. Otherwise the existing row is updated.
				if (objectPart.SaniMaterial.MaterialID == 0)
				{
					manufacturerDBManager.InsertMaterial(objectPart.SaniMaterial);
					manufacturerDBManager.UpdateObjectPart(objectPart);
				}
				else
				{
					manufacturerDBManager.UpdateMaterial(objectPart.SaniMaterial);
				}
				// After an in-place change, the group's VariationGroupID is cleared to 0 and
				// saved.
				if (materialObjectPartGroup != null && materialObjectPartGroup.VariationGroupID != 0)
				{
					materialObjectPartGroup.VariationGroupID = 0;
					manufacturerDBManager.UpdateObjectPartGroup(materialObjectPartGroup);
				}
				return;
			}
			ObjectPartGroup materialObjectPartGroupWithEqualsMaterial = editableSaniObject.GetMaterialObjectPartGroupWithEqualsMaterial(newMaterial, objectPart);
			if (materialObjectPartGroupWithEqualsMaterial != null)
			{
				// When the equal material is in the part's own group, membership stays as is. Only
				// the part's material is set to that of the group's first part.
				bool isSameGroup = materialObjectPartGroupWithEqualsMaterial.ObjectPartGroupID == materialObjectPartGroup.ObjectPartGroupID;
				if (!isSameGroup)
				{
					materialObjectPartGroup.ObjectParts.Remove(objectPart);
					manufacturerDBManager.UpdateObjectPartGroup(materialObjectPartGroup);
				}
				objectPart.SaniMaterial = materialObjectPartGroupWithEqualsMaterial.ObjectParts[0].SaniMaterial;
				manufacturerDBManager.UpdateObjectPart(objectPart);
				if (!isSameGroup)
				{
					materialObjectPartGroupWithEqualsMaterial.ObjectParts.Add(objectPart);
					manufacturerDBManager.UpdateObjectPartGroup(materialObjectPartGroupWithEqualsMaterial);
				}
				objectPart.SaniMaterial.Modified = false;
				return;
			}
			materialObjectPartGroup.ObjectParts.Remove(objectPart);
			manufacturerDBManager.UpdateObjectPartGroup(materialObjectPartGroup);
			SaniMaterial saniMaterial = new SaniMaterial(0, CopyTexturesToDatabaseFolder(editableSaniObject.DBInfo.BrandID, newMaterial));
			manufacturerDBManager.InsertMaterial(saniMaterial);
			// The name is built after InsertMaterial, so its suffix carries the MaterialID the
			// material has after the insert, and is then saved with UpdateMaterial.
			if (string.IsNullOrEmpty(saniMaterial.Material.Name))
			{
				saniMaterial.Material.Name = BuildMaterialName(saniMaterial);
				manufacturerDBManager.UpdateMaterial(saniMaterial);
			}
			objectPart.SaniMaterial = saniMaterial;
			manufacturerDBManager.UpdateObjectPart(objectPart);
			ObjectPartGroup objectPartGroup = new ObjectPartGroup(0, ObjectPartGroupTypes.Material, editableSaniObject.ObjectID);
			objectPartGroup.ObjectParts.Add(objectPart);
			manufacturerDBManager.InsertObjectPartGroup(objectPartGroup);
			editableSaniObject.MaterialObjectPartGroups.Add(objectPartGroup);
			objectPart.SaniMaterial.Modified = false;
		}

		/// <summary>
		/// Joins Description and TemplateName with an underscore unless TemplateName is empty or
		/// equals Description. A non-empty TemplateVariationName replaces both, and MaterialID is
		/// always appended. Example: Oak, Wood, no variation name and ID 12 give Oak_Wood_12; with
		/// variation name Dark the result is Dark_12.
		/// </summary>
		private static string BuildMaterialName(SaniMaterial mat)
		{
			string name = mat.Material.Description;
			if (!string.IsNullOrEmpty(mat.Material.TemplateName) && mat.Material.Description != mat.Material.TemplateName)
			{
				name = name + "_" + mat.Material.TemplateName;
			}
			if (!string.IsNullOrEmpty(mat.Material.TemplateVariationName))
			{
				name = mat.Material.TemplateVariationName;
			}
			name = name + "_" + mat.MaterialID;
			return name;
		}
	}
}
