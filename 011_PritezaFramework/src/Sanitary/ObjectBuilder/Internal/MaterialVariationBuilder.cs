/*
 * Assigns SaniMaterial values to the parts of material variation groups from the object's selected
 * variations. Build handles each group in turn: first the material of the selected variation item,
 * optionally replaced by a clone renamed to the variation group's string ID, then per-part
 * overrides from mapModifiedMaterials. Afterwards, when variations are selected and the database
 * lists dependent variations, ApplyDependentMaterials sets the materials that root selections
 * imply on the matching groups. GetSaniMaterial loads variation items through a dictionary that
 * lives for one Build call, so each found item ID is loaded at most once per call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Sani;
using Priteza.Framework.DB.Sani;

namespace Priteza.Framework.Sanitary.ObjectBuilder.Internal
{
    class MaterialVariationBuilder
    {
        public static void Build(SaniObject saniObject, SaniManufacturerDBManager dbManager, List<ObjectPartGroup> materialObjectPartGroups,
            bool assingStringIDOfVariationGroup = false, Dictionary<ObjectPart, SaniMaterial> mapModifiedMaterials = null
            )
        {
            // Memo shared with ApplyDependentMaterials and filled by GetSaniMaterial.
            Dictionary<uint, MaterialVariationItem> variationItems = new Dictionary<uint, MaterialVariationItem>();
            foreach (var objectPartGroup in materialObjectPartGroups)
            {
                SaniMaterial selectedSaniMaterial = null;
                // Groups whose VariationGroupID has no selection keep their current material at
                // this step.
                if (saniObject.SelectedVariationIDs.ContainsKey(objectPartGroup.VariationGroupID))
                {
                    uint selectedVariationID = saniObject.SelectedVariationIDs[objectPartGroup.VariationGroupID];
                    selectedSaniMaterial = GetSaniMaterial(dbManager, variationItems, selectedVariationID);
                    if (selectedSaniMaterial != null)
                    {
                        foreach (ObjectPart objectPart in objectPartGroup.ObjectParts)
                        {
                            objectPart.SaniMaterial = selectedSaniMaterial;
                        }
                    }
                }

                // Renaming works on a clone, so the material held by the memoized item keeps its
                // name; the renamed clone is shared only by the parts of this group.
                if (selectedSaniMaterial != null && assingStringIDOfVariationGroup && objectPartGroup.VariationGroupID != 0)
                {
                    string variationGroupStringId = dbManager.GetStringIDOfVariationGroup(objectPartGroup.VariationGroupID);
                    // A group without a string ID keeps the selected material without renaming.
                    if (variationGroupStringId != null)
                    {
                        SaniMaterial clonedSaniMaterial = selectedSaniMaterial.Clone();
                        clonedSaniMaterial.Material.Name = variationGroupStringId;
                        foreach (ObjectPart objectPart in objectPartGroup.ObjectParts)
                        {
                            objectPart.SaniMaterial = clonedSaniMaterial;
                        }
                    }
                }
                // Overrides run after the selected and renamed materials, so they win for the
                // parts they list; parts not in the map are left as they are.
                if (mapModifiedMaterials != null && mapModifiedMaterials.Count > 0)
                {
                    foreach (ObjectPart objectPart in objectPartGroup.ObjectParts)
                    {
                        if (mapModifiedMaterials.ContainsKey(objectPart))
                        {
                            objectPart.SaniMaterial = mapModifiedMaterials[objectPart];
                        }
                    }
                }
            }
            // Dependent materials are applied last and replace both selections and overrides on
            // the groups they reach.
            if (saniObject.SelectedVariationIDs.Count > 0)
            {
                List<DependentVariation> dependentVariations = dbManager.GetDependentVariations(saniObject.ObjectID);
                if (dependentVariations.Count > 0)
                {
                    Dictionary<uint, List<ObjectPartGroup>> mapObjectPartGroupByVariationGroupID =
                        new Dictionary<uint, List<ObjectPartGroup>>();
                    // Groups with VariationGroupID 0 are left out, and several groups may share
                    // one ID, so each ID maps to a list.
                    foreach (ObjectPartGroup objectPartGroup in materialObjectPartGroups)
                    {
                        if (objectPartGroup.VariationGroupID != 0)
                        {
                            if (!mapObjectPartGroupByVariationGroupID.ContainsKey(objectPartGroup.VariationGroupID))
                            {
                                List<ObjectPartGroup> objectPartGroups = new List<ObjectPartGroup>();
                                objectPartGroups.Add(objectPartGroup);
                                mapObjectPartGroupByVariationGroupID.Add(objectPartGroup.VariationGroupID, objectPartGroups);
                            }
                            else
                            {
                                mapObjectPartGroupByVariationGroupID[objectPartGroup.VariationGroupID].Add(objectPartGroup);
                            }
                        }
                    }

                    ApplyDependentMaterials(dbManager, saniObject, variationItems, dependentVariations, mapObjectPartGroupByVariationGroupID);
                }
            }
        }
        /// <summary>
        /// Only variation groups named as the parent of a Root entry start a lookup. For each of
        /// those that has a selection, DependentVariationRequest yields the group and item pairs it
        /// implies. Every part of every group with that group ID then gets the item's material.
        /// </summary>
        private static void ApplyDependentMaterials(SaniManufacturerDBManager dbManager, SaniObject saniObject,
            Dictionary<uint, MaterialVariationItem> variationItems, List<DependentVariation> dependentVariations,
            Dictionary<uint, List<ObjectPartGroup>> mapObjectPartGroupByVariationGroupID)
        {
            List<uint> variationGroupIDs = new List<uint>();
            foreach (DependentVariation dependentVariation in dependentVariations)
            {
                if (dependentVariation.Root && !variationGroupIDs.Contains(dependentVariation.ParentVariationGroupID))
                {
                    variationGroupIDs.Add(dependentVariation.ParentVariationGroupID);
                }
            }

            foreach (var selectedVariationIDsPair in saniObject.SelectedVariationIDs)
            {
                if (variationGroupIDs.Contains(selectedVariationIDsPair.Key))
                {
                    var dependentVariationIDs = Priteza.Framework.Sanitary.Variation.DependentVariationRequest.GetDependentVariationIDs(selectedVariationIDsPair.Key, selectedVariationIDsPair.Value, dependentVariations);
                    foreach (var dependentVariationID in dependentVariationIDs)
                    {
                        if (mapObjectPartGroupByVariationGroupID.ContainsKey(dependentVariationID.VariationGroupID))
                        {
                            List<ObjectPartGroup> objectPartGroups = mapObjectPartGroupByVariationGroupID[dependentVariationID.VariationGroupID];
                            SaniMaterial dependentSaniMaterial = GetSaniMaterial(dbManager, variationItems, dependentVariationID.VariationItemID);
                            // A dependent item that cannot be loaded, or that has no material,
                            // leaves those groups as they were.
                            if (dependentSaniMaterial != null)
                            {
                                foreach (ObjectPartGroup objectPartGroup in objectPartGroups)
                                {
                                    foreach (ObjectPart objectPart in objectPartGroup.ObjectParts)
                                    {
                                        objectPart.SaniMaterial = dependentSaniMaterial;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns null when the database has no item for the ID; such misses are not stored, so
        /// the same ID is queried again on its next use. A stored item whose SaniMaterial is null
        /// also yields null.
        /// </summary>
        private static SaniMaterial GetSaniMaterial(SaniManufacturerDBManager dbManager, Dictionary<uint, MaterialVariationItem> variationItems, uint materialVariationItemId)
        {
            SaniMaterial selectedSaniMaterial = null;
            if (!variationItems.ContainsKey(materialVariationItemId))
            {
                MaterialVariationItem selectedMaterialVariationItem = dbManager.GetMaterialVariationItem(materialVariationItemId);
                if (selectedMaterialVariationItem == null) return selectedSaniMaterial;
                variationItems.Add(materialVariationItemId, selectedMaterialVariationItem);
            }
            selectedSaniMaterial = variationItems[materialVariationItemId].SaniMaterial;
            return selectedSaniMaterial;
        }
    }
}
