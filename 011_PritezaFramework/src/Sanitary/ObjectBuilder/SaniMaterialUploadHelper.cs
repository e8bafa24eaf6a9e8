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
		/// Works on a clone so the caller's material keeps its original texture sources. A map
		/// whose copy fails keeps its old source instead of being cleared.
		/// </summary>
		public static Datamodel.Materials.Material CopyTexturesToDatabaseFolder(string brandID, Datamodel.Materials.Material material)
		{
			Datamodel.Materials.Material material2 = (Datamodel.Materials.Material)material.Clone();
			// HasTexture is read from the original, but each map is read and replaced on the
			// clone.
			if (material.HasTexture)
			{
				if (material2.DiffuseMap != null)
				{
					string text = CopyTextureToDatabaseFolder(brandID, material2.DiffuseMap);
					if (!string.IsNullOrEmpty(text))
					{
						material2.DiffuseMap = new SaniTextureSource(text);
					}
				}
				if (material2.BumpMap != null)
				{
					string text2 = CopyTextureToDatabaseFolder(brandID, material2.BumpMap);
					if (!string.IsNullOrEmpty(text2))
					{
						material2.BumpMap = new SaniTextureSource(text2);
					}
				}
				if (material2.ReflectionMap != null)
				{
					string text3 = CopyTextureToDatabaseFolder(brandID, material2.ReflectionMap);
					if (!string.IsNullOrEmpty(text3))
					{
						material2.ReflectionMap = new SaniTextureSource(text3);
					}
				}
				if (material2.GlossinessMap != null)
				{
					string text4 = CopyTextureToDatabaseFolder(brandID, material2.GlossinessMap);
					if (!string.IsNullOrEmpty(text4))
					{
						material2.GlossinessMap = new SaniTextureSource(text4);
					}
				}
				if (material2.DisplacementMap != null)
				{
					string text5 = CopyTextureToDatabaseFolder(brandID, material2.DisplacementMap);
					if (!string.IsNullOrEmpty(text5))
					{
						material2.DisplacementMap = new SaniTextureSource(text5);
					}
				}
				if (material2.NormalMap != null)
				{
					string text6 = CopyTextureToDatabaseFolder(brandID, material2.NormalMap);
					if (!string.IsNullOrEmpty(text6))
					{
						material2.NormalMap = new SaniTextureSource(text6);
					}
				}
				if (material2.AmbientOcclusionMap != null)
				{
					string text7 = CopyTextureToDatabaseFolder(brandID, material2.AmbientOcclusionMap);
					if (!string.IsNullOrEmpty(text7))
					{
						material2.AmbientOcclusionMap = new SaniTextureSource(text7);
					}
				}
			}
			return material2;
		}

		/// <summary>
		/// Returns a path relative to the database root, such as "&lt;brand&gt;\Textures\wood.jpg",
		/// or an empty string if there is no stream or the copy fails.
		/// </summary>
		private static string CopyTextureToDatabaseFolder(string brandID, ITextureSource texture)
		{
			string fileName = Path.GetFileName(texture.GetPreferredExportFilename());
			string text = Path.Combine(Get.PritezaSettings.SaniDatabasePath, brandID, "Textures", fileName);
			System.IO.Stream stream = texture.GetStream();
			if (stream == null)
			{
				return string.Empty;
			}
			// A file of the same name and byte length is treated as the same texture and reused
			// without copying. A different length makes GenerateNextFileName choose a new name, so
			// the existing file is never overwritten.
			if (File.Exists(text))
			{
				if (stream.Length == new FileInfo(text).Length)
				{
					return Path.Combine(brandID, "Textures", Path.GetFileName(text));
				}
				text = FileNameGenerator.GenerateNextFileName(text);
			}
			try
			{
				string directoryName = Path.GetDirectoryName(text);
				if (!Directory.Exists(directoryName))
				{
					Directory.CreateDirectory(directoryName);
				}
				using (FileStream fileStream = new FileStream(text, FileMode.Create))
				{
					stream.CopyTo(fileStream);
				}
			}
			catch (Exception)
			{
				return string.Empty;
			}
			return Path.Combine(brandID, "Textures", Path.GetFileName(text));
		}

		/// <summary>
		/// A part alone in its material group, or in no group, has its material edited in place. A
		/// part sharing a group with others is moved to a group with an equal material, or gets a
		/// new material and a new group of its own.
		/// </summary>
		public static void ReplaceMaterial(EditableSaniObject editableSaniObject, ObjectPart objectPart, Datamodel.Materials.Material newMaterial)
		{
			SaniManufacturerDBManager manufacturerDBManager = SaniDBManager.Instance.GetManufacturerDBManager(editableSaniObject.DBInfo);
			ObjectPartGroup materialObjectPartGroup = editableSaniObject.GetMaterialObjectPartGroup(objectPart);
			string text = objectPart.SaniMaterial.Material.Name;
			if (materialObjectPartGroup == null || materialObjectPartGroup.ObjectParts.Count == 1)
			{
				objectPart.SaniMaterial.Material = CopyTexturesToDatabaseFolder(editableSaniObject.DBInfo.BrandID, newMaterial);
				string text2 = objectPart.SaniMaterial.Material.Name;
				// The name chosen here is reassigned to the same material, so a non-empty new name
				// wins; otherwise the old name is kept, and a generated name is used only when
				// both are empty.
				if (!string.IsNullOrEmpty(text2) && text2 != text)
				{
					objectPart.SaniMaterial.Material.Name = text2;
				}
				else if (string.IsNullOrEmpty(text2) && string.IsNullOrEmpty(text))
				{
					objectPart.SaniMaterial.Material.Name = BuildMaterialName(objectPart.SaniMaterial);
				}
				else
				{
					objectPart.SaniMaterial.Material.Name = text;
				}
				// A MaterialID of 0 marks a material not yet stored; the part is updated after the
				// insert so it refers to the new material row.
				if (objectPart.SaniMaterial.MaterialID == 0)
				{
					manufacturerDBManager.InsertMaterial(objectPart.SaniMaterial);
					manufacturerDBManager.UpdateObjectPart(objectPart);
				}
				else
				{
					manufacturerDBManager.UpdateMaterial(objectPart.SaniMaterial);
				}
				// A material edited in place no longer matches a variation, so the group's link to
				// its variation group is cleared.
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
				bool flag = materialObjectPartGroupWithEqualsMaterial.ObjectPartGroupID == materialObjectPartGroup.ObjectPartGroupID;
				if (!flag)
				{
					materialObjectPartGroup.ObjectParts.Remove(objectPart);
					manufacturerDBManager.UpdateObjectPartGroup(materialObjectPartGroup);
				}
				// The part takes the same SaniMaterial instance as the first member of the target
				// group, so the material is shared, not copied.
				objectPart.SaniMaterial = materialObjectPartGroupWithEqualsMaterial.ObjectParts[0].SaniMaterial;
				manufacturerDBManager.UpdateObjectPart(objectPart);
				if (!flag)
				{
					materialObjectPartGroupWithEqualsMaterial.ObjectParts.Add(objectPart);
					manufacturerDBManager.UpdateObjectPartGroup(materialObjectPartGroupWithEqualsMaterial);
				}
				objectPart.SaniMaterial.Modified = false;
				return;
			}
			materialObjectPartGroup.ObjectParts.Remove(objectPart);
			manufacturerDBManager.UpdateObjectPartGroup(materialObjectPartGroup);
			// BuildMaterialName runs after InsertMaterial so the name can end with the MaterialID
			// the insert assigned.
			SaniMaterial saniMaterial = new SaniMaterial(0, CopyTexturesToDatabaseFolder(editableSaniObject.DBInfo.BrandID, newMaterial));
			manufacturerDBManager.InsertMaterial(saniMaterial);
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
		/// A TemplateVariationName replaces the whole prefix. For example, Description "Oak",
		/// TemplateName "Wood" and ID 12 give "Oak_Wood_12".
		/// </summary>
		private static string BuildMaterialName(SaniMaterial mat)
		{
			string text = mat.Material.Description;
			if (!string.IsNullOrEmpty(mat.Material.TemplateName) && mat.Material.Description != mat.Material.TemplateName)
			{
				text = text + "_" + mat.Material.TemplateName;
			}
			if (!string.IsNullOrEmpty(mat.Material.TemplateVariationName))
			{
				text = mat.Material.TemplateVariationName;
			}
			text = text + "_" + mat.MaterialID;
			return text;
		}
	}
}
