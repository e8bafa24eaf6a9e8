/*
 * Writes sanitary objects and their 3D geometry into a manufacturer database. SaveSaniObject
 * inserts a new object with its price and geometry. UpdateEditableSaniObject moves a replacement
 * model onto the old bounds and matches its parts, materials and variation groups against the
 * stored ones. Both walk the Object3D tree through SaveObjectGroup, which resolves each mesh's
 * material, creates or updates an ObjectPart and sorts it into a bucket by material key. Variation
 * groups are then built from those buckets. The static dictionaries are caches shared by every
 * method and reset at the start of each save, so each save assumes it has them to itself.
 */
using System;
using System.Collections.Generic;
using Priteza.Framework.DB.Sani;
using Priteza.Datamodel.Sani;
using Priteza.Framework.Util;
using Priteza.Geom3D.Objects3d;
using Priteza.Framework.Sanitary.ObjectBuilder;
using System.Drawing;
using System.IO;
using Priteza.Datamodel.Materials;
using Priteza.Geom3D;
using Priteza.Datamodel.Priteza.Geom3D.Objects3d.Effects;

namespace SanitaryBrowser
{
	public class SanitaryObjectPersister
	{
		/// <summary>
		/// Maps a material key to the object's previously stored variation group. Only
		/// UpdateEditableSaniObject fills it.
		/// </summary>
		private static Dictionary<string, ObjectPartGroup> existingGroups = new Dictionary<string, ObjectPartGroup>();

		private static Dictionary<string, SaniMaterial> existingGroupMaterials = new Dictionary<string, SaniMaterial>();

		/// <summary>
		/// Parts that survive an update, keyed by part ID. CreateOrUpdateObjectPart updates these
		/// in place instead of inserting new rows.
		/// </summary>
		private static Dictionary<uint, ObjectPart> existingParts = new Dictionary<uint, ObjectPart>();

		/// <summary>
		/// This and materialIds form a two-way cache, so each distinct Material is resolved or
		/// inserted once per save.
		/// </summary>
		private static Dictionary<uint, SaniMaterial> materialsById = new Dictionary<uint, SaniMaterial>();

		private static Dictionary<Material, uint> materialIds = new Dictionary<Material, uint>();

		/// <summary>
		/// Buckets of parts keyed by material ID followed by material name; for example, ID 12 with
		/// name "Chrome" gives "12Chrome". Each bucket becomes one variation group.
		/// </summary>
		private static Dictionary<string, List<ObjectPart>> partsByMaterialKey = new Dictionary<string, List<ObjectPart>>();

		/// <summary>
		/// Numbers the fallback names "Part0", "Part1" and so on, for meshes without a Tag.
		/// </summary>
		private static int partCounter = 0;

		/// <summary>
		/// The connection is closed in finally even if an insert throws. The preview is written
		/// only after the database steps succeed, and the image is disposed, so the caller must not
		/// reuse it.
		/// </summary>
		public static void SaveSaniObject(SaniObject obj, Object3D object3D, Image img, bool isNew = false)
		{
			SaniManufacturerDBManager protectedDBManager = SaniDBManager.Instance.GetManufacturerDBManager(obj.DBInfo);
			try
			{
				protectedDBManager.OpenConnection();
				protectedDBManager.InsertSaniObject(obj);
				string orderNumber = obj.OrderNumber;
				// A price row is written only when the object has an order number.
				if (!string.IsNullOrEmpty(orderNumber))
				{
					protectedDBManager.UpdatePrice(obj.ObjectID, orderNumber, obj.GetPrice(), Priteza.Datamodel.Details.Currency.Default);
				}
				SaveGeometry(protectedDBManager, obj.ObjectID, object3D, isNew);
			}
			finally
			{
				protectedDBManager.CloseConnection();
			}
			if (img != null)
			{
				string previewPath = GetPreviewPath(obj);
				// Creates the brand's preview folder on first use.
				if (!Directory.Exists(Path.GetDirectoryName(previewPath)))
				{
					Directory.CreateDirectory(Path.GetDirectoryName(previewPath));
				}
				ImageUtil.SaveEncodedVsPng(img, previewPath);
				img.Dispose();
				img = null;
			}
		}

		public static void UpdateEditableSaniObject(EditableSaniObject editableSaniObject, Object3D aObject3D, Image img)
		{
			// Clears the shared caches plus the group caches that ResetCaches leaves alone, so
			// nothing from an earlier save is matched.
			ResetCaches();
			existingGroups.Clear();
			existingGroupMaterials.Clear();
			existingParts.Clear();
			bool hasDoubleSide = editableSaniObject.HasDoubleSide();
			BoundingBox oldBounds = editableSaniObject.CalculateBoundingBox();
			BoundingBox newBounds = aObject3D.CalculateBoundingBox();
			// Moves the new model so its minimum corner lands on the old one. For example, old min
			// (0,0,0) and new min (-50,10,0) give a translation of (50,-10,0). The transform is
			// compiled before any geometry is saved.
			aObject3D.Transform = Matrix4D.BuildTranslation(oldBounds.MinX - newBounds.MinX, oldBounds.MinY - newBounds.MinY, oldBounds.MinZ - newBounds.MinZ);
			aObject3D.CompileTransform();
			SaniManufacturerDBManager protectedDBManager = SaniDBManager.Instance.GetManufacturerDBManager(editableSaniObject.DBInfo);
			protectedDBManager.OpenConnection();
			try
			{
				List<ObjectPartGroup> emptyGroups = new List<ObjectPartGroup>();
				// For each stored group, the materials of its parts are seeded into the cache so
				// GetOrCreateMaterial reuses their IDs. The group is remembered under its first
				// part's key and emptied so it can be refilled from the new model. Groups that are
				// already empty are queued for deletion.
				foreach (ObjectPartGroup materialObjectPartGroup in editableSaniObject.MaterialObjectPartGroups)
				{
					if (materialObjectPartGroup.ObjectParts.Count > 0)
					{
						foreach (ObjectPart groupPart in materialObjectPartGroup.ObjectParts)
						{
							SaniMaterial saniMaterial = groupPart.SaniMaterial;
							if (!materialsById.ContainsKey(saniMaterial.MaterialID))
							{
								materialsById.Add(saniMaterial.MaterialID, saniMaterial.Clone());
								if (!materialIds.ContainsKey(saniMaterial.Material))
								{
									materialIds.Add(saniMaterial.Material.Copy(), saniMaterial.MaterialID);
								}
							}
						}
						SaniMaterial firstPartMaterial = materialObjectPartGroup.ObjectParts[0].SaniMaterial;
						// Uses the same format as AddToMaterialGroup, so parts of the new model
						// with the same material fall back into this group.
						string key = $"{firstPartMaterial.MaterialID}{firstPartMaterial.Material.Name}";
						if (!existingGroups.ContainsKey(key))
						{
							existingGroups.Add(key, materialObjectPartGroup);
							existingGroupMaterials.Add(key, firstPartMaterial);
						}
						materialObjectPartGroup.ObjectParts.Clear();
					}
					else
					{
						emptyGroups.Add(materialObjectPartGroup);
					}
				}
				// Old parts whose IDs no longer appear in the new model's Tags are deleted. The
				// rest are kept for in-place update.
				List<uint> modelPartIds = new List<uint>();
				CollectPartIds(aObject3D, modelPartIds);
				foreach (ObjectPart existingPart in editableSaniObject.ObjectParts)
				{
					if (!modelPartIds.Contains(existingPart.ObjectPartID))
					{
						protectedDBManager.DeleteObjectPart(existingPart);
					}
					else
					{
						existingParts.Add(existingPart.ObjectPartID, existingPart);
					}
				}
				// Passes true so materials are matched by name and by the SL_ and VAR prefixes,
				// not only by equality.
				SaveObjectGroup(protectedDBManager, editableSaniObject.ObjectID, aObject3D as Object3DGroup, true);
				List<string> newGroupKeys = new List<string>();
				// Buckets that match a stored group refill it. All others become new groups below.
				foreach (KeyValuePair<string, List<ObjectPart>> materialParts in partsByMaterialKey)
				{
					if (existingGroups.ContainsKey(materialParts.Key))
					{
						existingGroups[materialParts.Key].ObjectParts.AddRange(materialParts.Value);
					}
					else
					{
						newGroupKeys.Add(materialParts.Key);
					}
				}
				// Groups that received parts are updated, and a missing variation group ID is
				// looked up by the first part's material name. Groups that received no parts are
				// deleted.
				foreach (KeyValuePair<string, ObjectPartGroup> existingGroup in existingGroups)
				{
					if (existingGroup.Value.ObjectParts.Count > 0)
					{
						if (existingGroup.Value.VariationGroupID == 0)
						{
							existingGroup.Value.VariationGroupID = protectedDBManager.GetVariationGroupIDByStringID(existingGroup.Value.ObjectParts[0].SaniMaterial.Material.Name);
						}
						protectedDBManager.UpdateObjectPartGroup(existingGroup.Value);
						continue;
					}
					protectedDBManager.DeleteObjectPartGroup(existingGroup.Value);
				}
				foreach (ObjectPartGroup emptyGroup in emptyGroups)
				{
					protectedDBManager.DeleteObjectPartGroup(emptyGroup);
				}
				foreach (string newGroupKey in newGroupKeys)
				{
					ObjectPartGroup objectPartGroup = new ObjectPartGroup(0u, ObjectPartGroupTypes.Variation, editableSaniObject.ObjectID);
					objectPartGroup.ObjectParts.AddRange(partsByMaterialKey[newGroupKey]);
					string stringID = objectPartGroup.ObjectParts[0].SaniMaterial.Material.Name;
					objectPartGroup.VariationGroupID = GetVariationGroupId(protectedDBManager, stringID);
					protectedDBManager.InsertObjectPartGroup(objectPartGroup);
				}
				// The double-side flag is written only when it is true.
				if (hasDoubleSide)
				{
					protectedDBManager.UpdateDoubleSide(editableSaniObject.ObjectID, hasDoubleSide);
				}
				// The translation does not change size, so the new bounds give the dimensions: X
				// is width, Z is height and Y is thickness.
				editableSaniObject.Width = newBounds.SizeX;
				editableSaniObject.Height = newBounds.SizeZ;
				editableSaniObject.Thickness = newBounds.SizeY;
				protectedDBManager.UpdateSaniObject(editableSaniObject);
				// Unlike SaveSaniObject, this path does not create the preview folder, so the
				// folder must already exist.
				string previewPath = GetPreviewPath(editableSaniObject);
				if (img != null)
				{
					ImageUtil.SaveEncodedVsPng(img, previewPath);
					img.Dispose();
					img = null;
				}
			}
			finally
			{
				protectedDBManager.CloseConnection();
			}
		}

		/// <summary>
		/// Gathers the part IDs parsed from mesh Tags, going depth-first through groups. An ID of
		/// zero is treated as no ID, and duplicates are skipped.
		/// </summary>
		private static void CollectPartIds(Object3D model, List<uint> partIds)
		{
			if (model is MaterialObejct3D)
			{
				if (model is MaterialObejct3D materialObject && materialObject.Tag != null)
				{
					uint partId = ObjectPart.ParseID(materialObject.Tag.ToString());
					if (partId != 0 && !partIds.Contains(partId))
					{
						partIds.Add(partId);
					}
				}
				return;
			}
			foreach (Object3D child in (model as Object3DGroup).Children)
			{
				if (child is Object3DGroup)
				{
					CollectPartIds(child, partIds);
				}
				if (child is MaterialObejct3D childMaterialObject && childMaterialObject.Tag != null)
				{
					uint childPartId = ObjectPart.ParseID(childMaterialObject.Tag.ToString());
					if (childPartId != 0 && !partIds.Contains(childPartId))
					{
						partIds.Add(childPartId);
					}
				}
			}
		}

		/// <summary>
		/// InsertVariationGroups must run after SaveObjectGroup, because it reads the buckets that
		/// the walk fills.
		/// </summary>
		private static void SaveGeometry(SaniManufacturerDBManager protectedDBManager, uint objectID, Object3D threeDObject, bool isNew)
		{
			ResetCaches();
			SaveObjectGroup(protectedDBManager, objectID, threeDObject as Object3DGroup, isNew);
			InsertVariationGroups(protectedDBManager, objectID);
		}

		/// <summary>
		/// Leaves existingGroups and existingGroupMaterials alone; UpdateEditableSaniObject clears
		/// those itself.
		/// </summary>
		private static void ResetCaches()
		{
			materialIds.Clear();
			materialsById.Clear();
			partsByMaterialKey.Clear();
			partCounter = 0;
			existingParts.Clear();
		}

		/// <summary>
		/// For example, a settings path of "root", brand "B1" and object 42 give
		/// "root\B1\Previews\42.png".
		/// </summary>
		private static string GetPreviewPath(SaniObject saniObject)
		{
			return $"{Path.Combine(Priteza.Framework.Get.PritezaSettings.SaniDatabasePath, saniObject.DBInfo.BrandID, "Previews\\")}{saniObject.ObjectID}.png";
		}

		/// <summary>
		/// Resolves a mesh material in this order: cache, then a database material for SL_ names,
		/// then the default variation for VAR names, then a newly inserted copy. The prefix checks
		/// run only when isChapter is true. Every result is cached under the original Material, so
		/// later meshes with the same material reuse it.
		/// </summary>
		private static SaniMaterial GetOrCreateMaterial(SaniManufacturerDBManager DBManager, Material material, bool isChapter = false)
		{
			foreach (KeyValuePair<Material, uint> knownMaterial in materialIds)
			{
				// In chapter mode, cache hits compare names ignoring case. A cached material with
				// an empty name falls back to Equals.
				if (isChapter && !string.IsNullOrEmpty(knownMaterial.Key.Name))
				{
					if (knownMaterial.Key.Name.ToLower() == material.Name.ToLower())
					{
						uint materialID = materialIds[knownMaterial.Key];
						return materialsById[materialID];
					}
				}
				else if (knownMaterial.Key.Equals(material))
				{
					uint materialID = materialIds[knownMaterial.Key];
					return materialsById[materialID];
				}
			}
			// Upper-casing first makes the prefix test ignore case, so "sl_tile" also matches.
			if (isChapter && !string.IsNullOrEmpty(material.Name) && material.Name.ToUpper().IndexOf("SL_", StringComparison.Ordinal) == 0)
			{
				if (DBManager.GetMaterial(material.Name) is SaniMaterial saniMaterial)
				{
					materialIds.Add(material, saniMaterial.MaterialID);
					materialsById.Add(saniMaterial.MaterialID, saniMaterial);
					return saniMaterial;
				}
			}
			if (isChapter && !string.IsNullOrEmpty(material.Name) && material.Name.ToUpper().IndexOf("VAR", StringComparison.Ordinal) == 0)
			{
				uint variationGroupIDByStringID = DBManager.GetVariationGroupIDByStringID(material.Name);
				if (variationGroupIDByStringID != 0)
				{
					MaterialVariationGroup materialVariationGroup = DBManager.GetMaterialVariationGroup(variationGroupIDByStringID);
					MaterialVariationItem materialVariationItem = null;
					foreach (MaterialVariationItem materialVariation in materialVariationGroup.MaterialVariations)
					{
						if (materialVariationGroup.DefaultVariationID == materialVariation.VariationID)
						{
							materialVariationItem = materialVariation;
							break;
						}
					}
					if (materialVariationItem == null)
					{
						// Falls back to the first variation when none matches the group's default
						// ID.
						materialVariationItem = materialVariationGroup.MaterialVariations[0];
					}
					if (materialVariationItem != null)
					{
						materialIds.Add(material, materialVariationItem.SaniMaterial.MaterialID);
						if (!materialsById.ContainsKey(materialVariationItem.SaniMaterial.MaterialID))
						{
							materialsById.Add(materialVariationItem.SaniMaterial.MaterialID, materialVariationItem.SaniMaterial);
						}
						// Renames the shared variation material to the mesh material's name. Later
						// lookups of variation group IDs by material name then find it.
						materialVariationItem.SaniMaterial.Material.Name = material.Name;
						return materialVariationItem.SaniMaterial;
					}
				}
			}
			// Last resort: the textures are copied into the brand folder and a new material is
			// inserted. Its MaterialID, read after the insert, becomes the cache key.
			Material material2 = SanitaryBuilder.Instance.CopyMaterialTexturesToDatabaseFolder(DBManager.DBInfo.BrandID, material);
			SaniMaterial saniMaterial2 = new SaniMaterial(0u, material2);
			DBManager.InsertMaterial(saniMaterial2);
			materialIds.Add(material, saniMaterial2.MaterialID);
			materialsById.Add(saniMaterial2.MaterialID, saniMaterial2);
			return saniMaterial2;
		}

		/// <summary>
		/// Depth-first walk. The bucket key uses the mesh's own material name, read before the
		/// material is resolved.
		/// </summary>
		private static void SaveObjectGroup(SaniManufacturerDBManager DBManager, uint objectID, Object3DGroup threeDObject, bool isNew = false)
		{
			foreach (Object3D child in threeDObject.Children)
			{
				if (child is Object3DGroup)
				{
					SaveObjectGroup(DBManager, objectID, child as Object3DGroup, isNew);
				}
				if (child is MaterialObejct3D)
				{
					string name = (child as MaterialObejct3D).Material.Name;
					SaniMaterial saniMaterial = GetOrCreateMaterial(DBManager, (child as MaterialObejct3D).Material, isNew);
					ObjectPart objectPart = CreateOrUpdateObjectPart(DBManager, objectID, saniMaterial, child as MaterialObejct3D);
					AddToMaterialGroup(saniMaterial.MaterialID, name, objectPart);
				}
			}
		}

		/// <summary>
		/// Meshes without a Tag get a counter name and ID 0, so a new part is always inserted for
		/// them. A tagged mesh whose parsed ID is in existingParts is updated in place. That only
		/// happens during UpdateEditableSaniObject, because SaveGeometry leaves existingParts
		/// empty.
		/// </summary>
		private static ObjectPart CreateOrUpdateObjectPart(SaniManufacturerDBManager DBManager, uint objectID, SaniMaterial saniMaterial, MaterialObejct3D materialObject)
		{
			string partName = string.Empty;
			if (materialObject.Tag != null)
			{
				partName = (materialObject.Tag as string);
			}
			uint partId = 0u;
			if (string.IsNullOrEmpty(partName))
			{
				partName = $"Part{partCounter++}";
			}
			else
			{
				partId = ObjectPart.ParseID(partName);
			}
			ObjectPart objectPart = null;
			if (partId != 0 && existingParts.ContainsKey(partId))
			{
				objectPart = existingParts[partId];
				objectPart.SaniGeometry.Geometry = (materialObject.Geometry as IndexedFaceSet);
				objectPart.SaniMaterial = saniMaterial;
				objectPart.Name = partName;
				DBManager.UpdateGeometryOfObjectPart(objectPart);
				DBManager.UpdateObjectPart(objectPart);
			}
			else
			{
				// A new part inserts its geometry with the brand's default location type, then the
				// part itself.
				SaniGeometry geometry = new SaniGeometry(0u, materialObject.Geometry as IndexedFaceSet);
				geometry.GeometryLocationTypeID = SaniDBInfo.GetDefaultGeometryLocationTypeID(DBManager.DBInfo);
				DBManager.InsertGeometry(geometry);
				objectPart = new ObjectPart(0u, partName, objectID, geometry, saniMaterial);
				DBManager.InsertObjectPart(objectPart);
				// Prefixes the name with the assigned ID; for example, ID 57 and "Part3" give
				// "57_Part3".
				objectPart.Name = $"{objectPart.ObjectPartID}_{objectPart.Name}";
				if (materialObject is LightMaterialObject3D)
				{
					LightMaterialObject3D lightMaterialObject3D = materialObject as LightMaterialObject3D;
					SaniEffect saniEffect = new SaniLightEffect(0u, string.Empty, lightMaterialObject3D.ObjectLight);
					DBManager.InsertEffect(saniEffect);
					objectPart.SaniEffect = saniEffect;
				}
				// If a mesh has both a light and a hair effect, the hair effect wins, because it
				// is assigned last.
				if (materialObject.GeomEffect != null && materialObject.GeomEffect is GeomHairEffect geomHairEffect)
				{
					SaniEffect saniEffect2 = new Priteza.Datamodel.Priteza.Datamodel.Sani.SaniHairEffect(0u, string.Empty, geomHairEffect);
					DBManager.InsertEffect(saniEffect2);
					objectPart.SaniEffect = saniEffect2;
				}
				// Saves the prefixed name and any effect, which were set after the insert.
				DBManager.UpdateObjectPart(objectPart);
			}
			return objectPart;
		}

		private static void InsertVariationGroups(SaniManufacturerDBManager DBManager, uint objectID)
		{
			foreach (KeyValuePair<string, List<ObjectPart>> materialParts in partsByMaterialKey)
			{
				ObjectPartGroup objectPartGroup = new ObjectPartGroup(0u, ObjectPartGroupTypes.Variation, objectID);
				objectPartGroup.Type = ObjectPartGroupTypes.Variation;
				objectPartGroup.ObjectParts.AddRange(materialParts.Value);
				SaniMaterial saniMaterial = objectPartGroup.ObjectParts[0].SaniMaterial;
				// Strips the material ID from the key to recover the name used for lookup; for
				// example, "12Chrome" becomes "Chrome".
				string stringID = materialParts.Key.Replace(saniMaterial.MaterialID.ToString(), "");
				objectPartGroup.VariationGroupID = GetVariationGroupId(DBManager, stringID);
				DBManager.InsertObjectPartGroup(objectPartGroup);
			}
		}

		private static uint GetVariationGroupId(SaniManufacturerDBManager DBManager, string stringID)
		{
			return DBManager.GetVariationGroupIDByStringID(stringID);
		}

		/// <summary>
		/// Creates a bucket on first use. Parts keep the order in which the walk met them.
		/// </summary>
		private static void AddToMaterialGroup(uint materialID, string materialName, ObjectPart objectPart)
		{
			string key = $"{materialID}{materialName}";
			if (partsByMaterialKey.ContainsKey(key))
			{
				partsByMaterialKey[key].Add(objectPart);
				return;
			}
			List<ObjectPart> parts = new List<ObjectPart>();
			parts.Add(objectPart);
			partsByMaterialKey.Add(key, parts);
		}
	}
}
