using System;
using System.Collections.Generic;
using System.IO;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Datamodel.Sani;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;

namespace SanitaryBrowser
{
    /// <summary>
    /// Has only static methods and no fields, so no state is kept between copies; the per-copy
    /// bookkeeping lives in local dictionaries inside CopyObject and CopyObjectPartGroups.
    /// </summary>
    public class SaniObjectCopier
    {
        /// <summary>
        /// Returns null without touching any database when sanitary is not a SaniObjectData;
        /// otherwise returns the newly inserted copy from CopyObjectWithConnection.
        /// </summary>
        public static Priteza.Datamodel.Sani.SaniObject CopyObjectIntoSeries(ISanitarySeries sanitarySeries, ISanitary sanitary, bool copyVariationGroups)
        {
            SaniSanitarySeries series = sanitarySeries as Priteza.Datamodel.Architect.SanitaryObjects.SaniSanitarySeries;
            SaniObjectData objectData = sanitary as Priteza.Datamodel.Architect.SanitaryObjects.SaniObjectData;
            if (objectData == null)
            {
                return null;
            }

            // This runs only for objects outside the custom database, and it clears DrametroObjectID
            // on the source object itself before it is cloned, so the caller's instance changes
            // too.
            if (objectData.BrandID != Priteza.Datamodel.Sani.SaniDBInfo.CUSTOM_DATABASE_ID)
            {
                objectData.SaniObject.DrametroObjectID = string.Empty;
            }
            // The copy goes into the SaniSeries wrapped by the architect series, so its database
            // is the one named by that series' DBInfo.
            return CopyObjectWithConnection(series.Series, objectData.SaniObject, copyVariationGroups);
        }

        /// <summary>
        /// Opens the target database connection for the whole copy and closes it in the finally
        /// block, even when CopyObject throws; rows inserted before such an exception are not
        /// removed by this method.
        /// </summary>
        public static Priteza.Datamodel.Sani.SaniObject CopyObjectWithConnection(SaniSeries series, Priteza.Datamodel.Sani.SaniObject saniObject, bool copyVariationGroups)
        {
            // The manager is chosen by the target series' DBInfo, so all inserts land in the
            // target database; CopyObjectPartGroups gets a separate manager for reading from the
            // source database.
            Priteza.Framework.DB.Sani.SaniManufacturerDBManager dbManager = Priteza.Framework.DB.Sani.SaniDBManager.Instance.GetManufacturerDBManager(series.DBInfo);
            try
            {
                dbManager.OpenConnection();
                return CopyObject(dbManager, series, saniObject, copyVariationGroups);
            }
            finally
            {
                dbManager.CloseConnection();
            }
        }

        private static Priteza.Datamodel.Sani.SaniObject CopyObject(Priteza.Framework.DB.Sani.SaniManufacturerDBManager dbManager, SaniSeries series, Priteza.Datamodel.Sani.SaniObject source, bool copyVariationGroups)
        {
            // Works on an editable copy built from the source. LoadConnections fills
            // copy.Connections, which are inserted near the end of this method.
            Priteza.Datamodel.Sani.EditableSaniObject copy = Priteza.Datamodel.Sani.SaniObject.Builder.BuildEditableSaniObject(source);
			Priteza.Datamodel.Sani.SaniObject.Builder.LoadConnections(copy);

            // The thumbnail name is taken from the source object, because the preview is copied
            // from the source file once the copy has its new ObjectID.
            string thumbnailFileName = source.ThumbnailFileName;

            // ObjectID 0 marks the copy as new. InsertSaniObject below leaves the new ID on the
            // copy, and every child row after it reads that ID as copy.ObjectID.
            copy.SetObjectID(0);         
            copy.Series = series;

            // When the target database already holds an object with this global unique ID, for
            // example when copying within the same database, the ID is cleared so the copy does
            // not clash. Otherwise the source's value is kept.
            if (dbManager.GetSaniObjectByGlobalUniqueID(copy.GlobalUniqueID) != null)
            {
                copy.SetGlobalUniqueID(string.Empty);
            }

            dbManager.InsertSaniObject(copy);

            // A price row is written only for prices above zero, and it is stored in
            // Currency.Default under the copy's new ID and order number.
            if (source.GetPrice() > 0)
            {
                dbManager.InsertPrice(copy.ObjectID, copy.OrderNumber, source.GetPrice(), Currency.Default);
            }

            // Keyed by the source MaterialID so that parts sharing a material share one inserted
            // clone. For example, parts with material IDs 5, 5 and 9 cause two material inserts,
            // and the first two parts both point to the clone made for 5.
            Dictionary<uint, SaniMaterial> materials = new Dictionary<uint, SaniMaterial>();

            foreach (ObjectPart objectPart in copy.ObjectParts)
            {
                // The part and its geometry get ID 0 so they are inserted as new rows. The
                // geometry's location type is replaced with the target database's default rather
                // than kept from the source.
                objectPart.SetObjectPartID(0);
                objectPart.SaniObjectID = copy.ObjectID;
                objectPart.SaniGeometry.SetGeometryID(0);
                objectPart.SaniGeometry.GeometryLocationTypeID = Priteza.Datamodel.Sani.SaniDBInfo.GetDefaultGeometryLocationTypeID(dbManager.DBInfo);
                // The geometry is inserted before the part so that the part carries the new
                // geometry ID when InsertObjectPart runs.
                dbManager.InsertGeometry(objectPart.SaniGeometry);

                var matId = objectPart.SaniMaterial.MaterialID;
                if (!materials.ContainsKey(matId))
                {
                    // The clone, not the part's own material object, gets ID 0 and has its
                    // textures copied into the target brand's database folder before it is
                    // inserted.
                    var saniMat = objectPart.SaniMaterial.Clone();
                    saniMat.SetMaterialID(0);
                    saniMat.Material = Priteza.Datamodel.Sani.SaniObject.Builder.CopyMaterialTexturesToDatabaseFolder(series.DBInfo.BrandID, saniMat.Material);
                    dbManager.InsertMaterial(saniMat);
                    materials.Add(matId, saniMat);
                }

                // Every part using this source material is repointed to the single inserted clone.
                objectPart.SaniMaterial = materials[matId];

                // Effects are optional. When present, each is inserted as a new row before its
                // part.
                if (objectPart.SaniEffect != null)
                {
                    objectPart.SaniEffect.SetEffectID(0);
                    dbManager.InsertEffect(objectPart.SaniEffect);
                }
                // The part is inserted last, after its geometry, material and effect have their
                // new IDs.
                dbManager.InsertObjectPart(objectPart);
            }

            // Part groups and the data that depends on them need copy.ObjectID, so they are copied
            // only after the object and its parts are in.
            CopyObjectPartGroups(dbManager, series, source, copyVariationGroups, copy);

            // Connections loaded at the start are rebound to the copy and inserted as new rows.
            foreach (ObjectConnection connection in copy.Connections)
            {
                connection.SetObjectConnectionID(0);
                connection.SaniObjectID = copy.ObjectID;
                dbManager.InsertObjectConnection(connection);
            }

            // The preview is copied after all database work. Its IOExceptions are reported inside
            // CopyPreviewFile and do not fail the copy.
            CopyPreviewFile(thumbnailFileName, copy);

            return copy;
        }

        /// <summary>
        /// Copies everything keyed by part groups. Groups are inserted first, and the dictionaries
        /// built along the way translate source IDs into the new rows for internal connections,
        /// geometry variations, dependent variations and order-number data.
        /// </summary>
        private static void CopyObjectPartGroups(Priteza.Framework.DB.Sani.SaniManufacturerDBManager dbManager, SaniSeries series, Priteza.Datamodel.Sani.SaniObject source, bool copyVariationGroups, Priteza.Datamodel.Sani.EditableSaniObject copy)
        {
            // Maps a source part group ID to its inserted group. The lookups for internal
            // connections and geometry variation items below throw KeyNotFoundException if they
            // name a group that was not copied.
            Dictionary<uint, ObjectPartGroup> partGroupsByOldID = new Dictionary<uint, ObjectPartGroup>();
            Dictionary<uint, MaterialVariationItem> variationItemsByOldID = new Dictionary<uint, MaterialVariationItem>();
            Dictionary<uint, MaterialVariationGroup> variationGroupsByOldID = new Dictionary<uint, MaterialVariationGroup>();
            // Animation properties are cloned and inserted before any group is processed, so a
            // child's parent reference can be resolved whatever the order of the groups.
            Dictionary<uint, AnimationProperties> animationPropertiesByOldID = CopyAnimationProperties(copy.AnimationObjectPartGroups, dbManager);
            Dictionary<uint, MaterialVariationGroup> suffixedGroupsByExistingID = new Dictionary<uint, MaterialVariationGroup>();
            // The source manager is picked by the source object's DBInfo. It is used only for
            // reads, and every insert goes through dbManager.
            Priteza.Framework.DB.Sani.SaniManufacturerDBManager sourceDbManager = Priteza.Framework.DB.Sani.SaniDBManager.Instance.GetManufacturerDBManager(source.DBInfo);
            // The source brand name is the suffix used to build the alternative string ID of a
            // variation group copied from another brand.
            string sourceBrandName = sourceDbManager.DBInfo.BrandName;

            foreach (ObjectPartGroup objectPartGroup in copy.GetAllObjectPartGroups())
            {
                // The old ID is kept before SetID(0), because it is the key that later lookups
                // use.
                uint objectPartGroupID = objectPartGroup.ObjectPartGroupID;
                objectPartGroup.SetID(0);
                objectPartGroup.SaniObjectID = copy.ObjectID;

                if (objectPartGroup.Type == ObjectPartGroupTypes.Animation)
                {
                    // The parent ID is read here because it still refers to the source database
                    // and must be mapped through animationPropertiesByOldID. Both lookups throw if the group or
                    // its parent was not among AnimationObjectPartGroups.
                    uint parentAnimationPropertiesID = objectPartGroup.AnimationProperties.ParetntAnimationPropertiesID;

                    // The group now refers to the already inserted clone rather than to the source
                    // properties.
                    objectPartGroup.AnimationProperties = animationPropertiesByOldID[objectPartGroup.AnimationProperties.AnimationPropertiesID];

                    if (parentAnimationPropertiesID > 0u)
                    {
                        objectPartGroup.AnimationProperties.ParetntAnimationPropertiesID = animationPropertiesByOldID[parentAnimationPropertiesID].AnimationPropertiesID;
                        // An update is needed because the clone was inserted in
                        // CopyAnimationProperties before its parent's new ID was known. For
                        // example, child 12 with parent 10 becomes clones 41 and 40; the child
                        // clone's parent field changes from 10 to 40 and is written back.
                        dbManager.UpdateAnimationProperties(objectPartGroup.AnimationProperties);
                    }

                    // Animation groups skip all variation handling and are inserted here.
                    dbManager.InsertObjectPartGroup(objectPartGroup);
                    partGroupsByOldID.Add(objectPartGroupID, objectPartGroup);
                    continue;
                }

                // Variation groups are remapped only when brands differ. Within one brand the
                // group ID stays as it is and no mapping is recorded in variationGroupsByOldID.
                if (objectPartGroup.VariationGroupID != 0u && series.DBInfo.BrandID != source.DBInfo.BrandID)
                {
                    // The group is read from the source database, because its ID still belongs
                    // there.
                    MaterialVariationGroup materialVariationGroup = sourceDbManager.GetMaterialVariationGroup(objectPartGroup.VariationGroupID);
                    uint variationGroupID = materialVariationGroup.VariationGroupID;

                    // Both "taken" flags are computed once, before StringID is changed. For
                    // StringID "Colors" and source brand "X", the branded ID is "Colors#X".
                    bool plainStringIDTaken = dbManager.GetVariationGroupIDByStringID(materialVariationGroup.StringID) != 0u;

                    string brandedStringID = materialVariationGroup.StringID + "#" + sourceBrandName;

                    bool brandedStringIDTaken = dbManager.GetVariationGroupIDByStringID(brandedStringID) != 0u;

                    // Yields the ID of a target group whose plain or branded string ID matches and
                    // whose materials match, or null if there is none.
                    uint? variationGroupIDByStringID = FindExistingVariationGroupID(dbManager, materialVariationGroup, brandedStringID);
                    // The non-short-circuit OR means a new group is inserted when no matching
                    // group exists or when copyVariationGroups is set; only otherwise is the
                    // existing target group reused.
                    if (!variationGroupIDByStringID.HasValue | copyVariationGroups)
                    {
                        // Holds the source's default item. Its new ID is known only after the
                        // group insert, so the default is written afterwards.
                        MaterialVariationItem materialVariationItem = null;
                        foreach (MaterialVariationItem materialVariationItem2 in materialVariationGroup.MaterialVariations)
                        {
                            if (materialVariationGroup.DefaultVariationID == materialVariationItem2.VariationID)
                            {
                                materialVariationItem = materialVariationItem2;
                            }

                            // variationItemsByOldID maps an old variation ID to the item instance that gets
                            // inserted. An item seen in an earlier group reuses that instance's ID
                            // and is not added again.
                            if (variationItemsByOldID.ContainsKey(materialVariationItem2.VariationID))
                            {
                                // The instance already prepared for an earlier group supplies the
                                // ID, and the item is not reset or recorded a second time.
                                materialVariationItem2.SetVariationID(variationItemsByOldID[materialVariationItem2.VariationID].VariationID);
                                continue;
                            }

                            uint variationID = materialVariationItem2.VariationID;
                            // The item and its material are reset to 0, and the textures are moved
                            // to the target brand folder. No separate item insert is made here;
                            // the items stay in MaterialVariations of the group passed to
                            // InsertMaterialVariationGroup.
                            materialVariationItem2.SetVariationID(0u);
                            materialVariationItem2.SaniMaterial.SetMaterialID(0u);
                            materialVariationItem2.SaniMaterial.Material = Priteza.Datamodel.Sani.SaniObject.Builder.CopyMaterialTexturesToDatabaseFolder(series.DBInfo.BrandID, materialVariationItem2.SaniMaterial.Material);
                            variationItemsByOldID.Add(variationID, materialVariationItem2);
                        }

                        // With the flags from above, if "Colors" is taken the group becomes
                        // "Colors#X"; if "Colors#X" is also taken it becomes "Colors#X#" plus a
                        // new GUID. If only the branded ID is taken, the result is "Colors#" plus
                        // a GUID.
                        if (plainStringIDTaken)
                        {
                            materialVariationGroup.StringID = brandedStringID;
                        }

                        if (brandedStringIDTaken)
                        {
                            materialVariationGroup.StringID = materialVariationGroup.StringID + "#" + Guid.NewGuid();
                        }

                        // The source default ID means nothing in the target database, so it is
                        // cleared for the insert and set again afterwards.
                        materialVariationGroup.SetVariationGroupID(0u);
                        materialVariationGroup.DefaultVariationID = 0u;
                        dbManager.InsertMaterialVariationGroup(materialVariationGroup);
                        if (materialVariationItem != null)
                        {
                            // Uses the default item's VariationID as it stands after the group
                            // insert, and writes it to both the in-memory group and the database.
                            materialVariationGroup.DefaultVariationID = materialVariationItem.VariationID;
                            dbManager.UpdateDefaultVariationItemInGroup(materialVariationGroup.VariationGroupID, materialVariationItem.VariationID);
                        }


						//if we should copy Material Variation Groups then
						//append #ObjectID to material variation string ID
						//in this way material variation string ID will give us information about object to which it belongs

						if (copyVariationGroups)
						{
							materialVariationGroup.StringID += "#" + copy.ObjectID;
							materialVariationGroup.SetVariationGroupID(0u);
							dbManager.InsertMaterialVariationGroup(materialVariationGroup);
						}

                        // When copyVariationGroups is set, this is the ID of the second, suffixed
                        // insert rather than the first.
                        objectPartGroup.VariationGroupID = materialVariationGroup.VariationGroupID;
                        // variationGroupsByOldID maps a source variation group ID to its target group. The
                        // first mapping wins when several part groups use the same source group.
                        if (!variationGroupsByOldID.ContainsKey(variationGroupID))
                        {
                            variationGroupsByOldID.Add(variationGroupID, materialVariationGroup);
                        }
                    }
                    else
                    {
                        // Reuse path: the matching target group is loaded by its ID, and by
                        // default the part group is simply pointed at it.
                        MaterialVariationGroup existingGroup = dbManager.GetMaterialVariationGroup(variationGroupIDByStringID.Value);

						//if we should copy Material Variation Groups then
						//append #ObjectID to material variation string ID
						//in this way material variation string ID will give us information about object to which it belongs

						if (copyVariationGroups)
						{
							// suffixedGroupsByExistingID is keyed by the existing group's ID, so each reused
							// group gets at most one "#ObjectID" copy per object, and later part
							// groups share it.
							if (!suffixedGroupsByExistingID.ContainsKey(existingGroup.VariationGroupID))
							{
								suffixedGroupsByExistingID.Add(existingGroup.VariationGroupID, existingGroup);
								// The key was taken before the ID reset, so a later part group
								// using the same existing group, for example ID 7, finds the
								// suffixed copy. With copy ObjectID 120, "Colors" is inserted
								// again as "Colors#120".
								existingGroup.StringID += "#" + copy.ObjectID;
								existingGroup.SetVariationGroupID(0u);
								dbManager.InsertMaterialVariationGroup(existingGroup);
							}
							else
							{
								existingGroup = suffixedGroupsByExistingID[existingGroup.VariationGroupID];
							}
						}

                        // Points at the reused group, or at its suffixed copy when
                        // copyVariationGroups is set.
                        objectPartGroup.VariationGroupID = existingGroup.VariationGroupID;
                        if (!variationGroupsByOldID.ContainsKey(variationGroupID))
                        {
                            variationGroupsByOldID.Add(variationGroupID, existingGroup);
                        }
                    }
                }

                // Non-animation groups are inserted here once their VariationGroupID is resolved.
                dbManager.InsertObjectPartGroup(objectPartGroup);
                partGroupsByOldID.Add(objectPartGroupID, objectPartGroup);
            }

            // Internal connections are read from the source by the source ObjectID. Their IDs and
            // any connection point ID are reset so they are inserted as new rows.
            foreach (InternalObjectConnection internalObjectConnection in sourceDbManager.GetInternalObjectConnections(source.ObjectID))
            {
                internalObjectConnection.SetID(0u);
                if (internalObjectConnection.ConnectionPoint != null)
                {
                    internalObjectConnection.ConnectionPoint.SetConnectionPointID(0u);
                }
                internalObjectConnection.SaniObjectID = copy.ObjectID;
                // Rebinds the connection to the copied part group. This throws if that group was
                // not among the groups copied above.
                internalObjectConnection.ObjectPartGroupID = partGroupsByOldID[internalObjectConnection.ObjectPartGroupID].ObjectPartGroupID;

                // The geometry variation group is fetched with the old ID before the field is
                // cleared. The field stays 0 when no such group exists.
                GeometryVariationGroup geometryVariationGroup = sourceDbManager.GetGeometryVariationGroup(internalObjectConnection.VariationGroupID);
                internalObjectConnection.VariationGroupID = 0u;

                if (geometryVariationGroup != null)
                {
                    geometryVariationGroup.SetVariationGroupID(0u);
                    // Only GeometryObjectPartGroupVariationItem entries are remapped and inserted.
                    // Each is inserted before the group so the default can be remapped first; for
                    // example, an old default of 30 inserted as 55 makes DefaultVariationID 55.
                    foreach (GeometryVariationItem geometryVariation in geometryVariationGroup.GeometryVariations)
                    {
                        if (geometryVariation is GeometryObjectPartGroupVariationItem)
                        {
                            GeometryObjectPartGroupVariationItem geometryObjectPartGroupVariationItem = (GeometryObjectPartGroupVariationItem)geometryVariation;
                            uint variationID2 = geometryObjectPartGroupVariationItem.VariationID;

                            geometryObjectPartGroupVariationItem.SetVariationID(0u);
                            geometryObjectPartGroupVariationItem.ObjectPartGroupID = partGroupsByOldID[geometryObjectPartGroupVariationItem.ObjectPartGroupID].ObjectPartGroupID;
                            dbManager.InsertGeometryVariationItem(geometryObjectPartGroupVariationItem);
                            if (geometryVariationGroup.DefaultVariationID == variationID2)
                            {
                                geometryVariationGroup.DefaultVariationID = geometryObjectPartGroupVariationItem.VariationID;
                            }
                        }
                    }
                    dbManager.InsertGeometryVariationGroup(geometryVariationGroup);
                    // The connection is linked to the newly inserted geometry variation group.
                    internalObjectConnection.VariationGroupID = geometryVariationGroup.VariationGroupID;
                }

                dbManager.InsertInternalObjectConnection(internalObjectConnection);
            }

            // Dependent variations are copied only when the source and target brands are the same.
            if (series.DBInfo.BrandID == source.DBInfo.BrandID)
            {
                foreach (DependentVariation dependentVariation in sourceDbManager.GetDependentVariations(source.ObjectID))
                {
                    if (series.DBInfo.BrandID != source.DBInfo.BrandID)
                    {
                        if (variationGroupsByOldID.ContainsKey(dependentVariation.DependedVariationGroupID))
                        {
                            dependentVariation.DependedVariationGroupID = variationGroupsByOldID[dependentVariation.DependedVariationGroupID].VariationGroupID;
                        }

                        if (variationItemsByOldID.ContainsKey(dependentVariation.DependedVariationItemID))
                        {
                            dependentVariation.DependedVariationItemID = variationItemsByOldID[dependentVariation.DependedVariationItemID].VariationID;
                        }

                        if (variationGroupsByOldID.ContainsKey(dependentVariation.ParentVariationGroupID))
                        {
                            dependentVariation.ParentVariationGroupID = variationGroupsByOldID[dependentVariation.ParentVariationGroupID].VariationGroupID;
                        }

                        if (variationItemsByOldID.ContainsKey(dependentVariation.ParentVariationItemID))
                        {
                            dependentVariation.ParentVariationItemID = variationItemsByOldID[dependentVariation.ParentVariationItemID].VariationID;
                        }
                    }

                    // Each dependent variation is rebound to the copied object and inserted as a
                    // new row.
                    dependentVariation.ObjectID = copy.ObjectID;
                    dbManager.InsertDependedVariation(dependentVariation);
                }
            }

            // Schemas are copied only for variation groups recorded in variationGroupsByOldID, which is
            // filled only for cross-brand copies. Same-brand copies therefore get no order-number
            // schema.
            foreach (OrderNumberSchema orderNumberSchema in sourceDbManager.GetOrderNumberSchema(source.ObjectID))
            {
                if (variationGroupsByOldID.ContainsKey(orderNumberSchema.VariationGroupID))
                {
                    // Position and Lenght are copied unchanged; only the object and variation
                    // group IDs are translated.
                    OrderNumberSchema schemaCopy = new OrderNumberSchema(0u, copy.ObjectID, variationGroupsByOldID[orderNumberSchema.VariationGroupID].VariationGroupID, orderNumberSchema.Position, orderNumberSchema.Lenght);
                    dbManager.InsertOrderNumberSchema(schemaCopy);
                }
            }

            // Order-number parts are read from the source with the old group ID (the key) and
            // written with the target group's ID (the value).
            foreach (KeyValuePair<uint, MaterialVariationGroup> keyValuePair in variationGroupsByOldID)
            {
                foreach (OrderNumberPart orderNumberPart in sourceDbManager.GetOrderNumberParts(source.ObjectID, keyValuePair.Key))
                {
                    // An item that is not in variationItemsByOldID, as on the reuse path where
                    // items are not remapped, is written with variation ID 0.
                    uint targetVariationID = 0u;
                    if (variationItemsByOldID.ContainsKey(orderNumberPart.VariationID))
                    {
                        targetVariationID = variationItemsByOldID[orderNumberPart.VariationID].VariationID;
                    }

                    OrderNumberPart partCopy = new OrderNumberPart(0u, copy.ObjectID, keyValuePair.Value.VariationGroupID, targetVariationID, orderNumberPart.PartValue);
                    dbManager.InsertOrderNumberPart(partCopy);
                }
            }
        }

        /// <summary>
        /// Tries the group's own string ID first and then the alternative, branded one. Returns
        /// null when neither names a target group with matching materials.
        /// </summary>
        private static uint? FindExistingVariationGroupID(Priteza.Framework.DB.Sani.SaniManufacturerDBManager dbManager, MaterialVariationGroup group, string alternativeStringID)
        {
            if (GetMatchingVariationGroupID(dbManager, group, group.StringID).HasValue)
            {
                return new uint?(dbManager.GetVariationGroupIDByStringID(group.StringID));
            }
            return GetMatchingVariationGroupID(dbManager, group, alternativeStringID);
        }

        /// <summary>
        /// Returns null when no target group has this string ID (lookup result 0), when the item
        /// counts differ, or when any existing item lacks a source item with an equal material.
        /// Only the existing-to-source direction is checked along with the counts, so existing {A,
        /// A} against source {A, B} still matches.
        /// </summary>
        private static uint? GetMatchingVariationGroupID(Priteza.Framework.DB.Sani.SaniManufacturerDBManager dbManager, MaterialVariationGroup group, string stringID)
        {
            uint variationGroupIDByStringID = dbManager.GetVariationGroupIDByStringID(stringID);
            if (variationGroupIDByStringID == 0u)
            {
                return null;
            }

            List<MaterialVariationItem> existingVariations = dbManager.GetMaterialVariationGroup(variationGroupIDByStringID).MaterialVariations;
            List<MaterialVariationItem> sourceVariations = group.MaterialVariations;

            if (existingVariations.Count != sourceVariations.Count)
            {
                return null;
            }

            foreach (MaterialVariationItem existingVariation in existingVariations)
            {
                bool hasEqualMaterial = false;
                SaniMaterial saniMaterial = existingVariation.SaniMaterial;

                foreach (MaterialVariationItem sourceVariation in sourceVariations)
                {
                    if (AreMaterialsEqual(sourceVariation.SaniMaterial, saniMaterial))
                    {
                        hasEqualMaterial = true;
                        break;
                    }
                }

                if (!hasEqualMaterial)
                {
                    return null;
                }
            }

            return new uint?(variationGroupIDByStringID);
        }

        /// <summary>
        /// Runs HasSameParameters in both directions, so every parameter of each material is
        /// compared against the other.
        /// </summary>
        private static bool AreMaterialsEqual(SaniMaterial first, SaniMaterial second)
        {
            Material material = first.Material;
            Material material2 = second.Material;
            if (!HasSameParameters(material, material2))
            {
                return false;
            }
            if (!HasSameParameters(material2, material))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// A parameter counts as equal when Equals holds or when both values are textures that
        /// AreTexturesEqual accepts; any other mismatch returns false at once.
        /// </summary>
        private static bool HasSameParameters(Material first, Material second)
        {
            foreach (MaterialParameter materialParameter in first.Parameters)
            {
                if (!second.Parameters[materialParameter.Name].Equals(materialParameter.Value))
                {
                    MaterialTexture materialTexture;
                    if ((materialTexture = (materialParameter.Value as MaterialTexture)) != null)
                    {
                        MaterialTexture materialTexture2 = second.Parameters[materialParameter.Name] as MaterialTexture;
                        MaterialTexture materialTexture3 = materialTexture2;
                        if (materialTexture2 != null && AreTexturesEqual(materialTexture, materialTexture3))
                        {
                            continue;
                        }
                    }

                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Two textures count as equal when both come from files with the same file name and the
        /// same length; their contents are not compared. For example, a/wood.jpg and b/wood.jpg of
        /// 2048 bytes each match. Non-file sources and any exception while reading the lengths give
        /// false.
        /// </summary>
        private static bool AreTexturesEqual(MaterialTexture first, MaterialTexture second)
        {
            string fullPath = (first.Source as FileTextureSource)?.FullPath;
            string fullPath2 = (second.Source as FileTextureSource)?.FullPath;

            if (fullPath == null || fullPath2 == null || Path.GetFileName(fullPath) != Path.GetFileName(fullPath2))
            {
                return false;
            }
            try
            {
                long length = new FileInfo(fullPath).Length;
                
                return length.Equals(new FileInfo(fullPath2).Length);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Clones and inserts the properties of each animation group, mapping the source properties
        /// ID to the inserted clone; parent links are fixed later in CopyObjectPartGroups.
        /// Dictionary.Add throws if two groups carry the same properties ID.
        /// </summary>
        private static Dictionary<uint, AnimationProperties> CopyAnimationProperties(List<ObjectPartGroup> groups, Priteza.Framework.DB.Sani.SaniManufacturerDBManager dbManager)
        {
            Dictionary<uint, AnimationProperties> clonesByOldID = new Dictionary<uint, AnimationProperties>();
            foreach (ObjectPartGroup objectPartGroup in groups)
            {
                if (objectPartGroup.Type == ObjectPartGroupTypes.Animation)
                {
                    AnimationProperties animationProperties = objectPartGroup.AnimationProperties.Clone();
                    animationProperties.SetID(0u);
                    dbManager.InsertAnimationProperties(animationProperties);
                    clonesByOldID.Add(objectPartGroup.AnimationProperties.AnimationPropertiesID, animationProperties);
                }
            }

            return clonesByOldID;
        }

        /// <summary>
        /// Writes the preview as SaniDatabasePath\BrandID\Previews\ followed by the ObjectID and
        /// the source extension, so ObjectID 120 with source x.png gives 120.png.
        /// </summary>
        private static void CopyPreviewFile(string sourceFileName, Priteza.Datamodel.Sani.EditableSaniObject saniObject)
        {
            string previewFolder = Path.Combine(Get.PritezaSettings.SaniDatabasePath, saniObject.DBInfo.BrandID, "Previews\\");
            string destFileName = previewFolder + saniObject.ObjectID + Path.GetExtension(sourceFileName);
            try
            {
                if (!Directory.Exists(previewFolder))
                {
                    Directory.CreateDirectory(previewFolder);
                }

                // File.Copy without overwrite throws when the target exists, so any old preview
                // under this ObjectID is deleted first.
                if (File.Exists(destFileName))
                {
                    File.Delete(destFileName);
                }

                File.Copy(sourceFileName, destFileName);
            }
            catch (IOException ex)
            {
                // Only IOException is caught and reported. Other exceptions, such as
                // UnauthorizedAccessException, propagate to the caller.
                ErrorManager.Report("SaniObjectCopier::CopyPreviewFile()", ex);
            }
        }
    }
}
