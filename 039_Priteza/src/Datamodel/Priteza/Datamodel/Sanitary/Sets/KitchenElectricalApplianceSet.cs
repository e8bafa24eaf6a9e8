/*
 * Object set for the kitchen category that supports one subcategory, ElectricalAppliance.
 * InitTypes and SupportsObjectType both build on GetSupportedTypes, so changing that list changes
 * the type groups and the accepted objects together. GetSubCategoryType takes the first entry of
 * GetCoveredCategories. GetTypeGroup collects this set's objects that match an IDM filter into a
 * new ElectricalAppliance group.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.Sanitary.Sets
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using global::Priteza.Datamodel.Priteza.Datamodel.IDM;
    using global::Priteza.Datamodel.Sanitary.Sets;
    using global::Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
    using global::Priteza.Datamodel.Architect.SanitaryObjects;

    [Serializable]
    public sealed class KitchenElectricalApplianceSet : ObjectSet
    {
        /// <summary>
        /// Built fresh on every get, so changes to the returned list are not kept.
        /// </summary>
        public List<IDMEquipmentTypes> ElectricalGroups
        {
            get
            {
                return new List<IDMEquipmentTypes> { IDMEquipmentTypes.Hob, IDMEquipmentTypes.Extractor_hood };
            }
        }

        public KitchenElectricalApplianceSet(string name, string dbName, string seriesName, Version version)
            : base(name, dbName, seriesName, version)
        {
        }

        protected override void InitTypes()
        {
            // Replaces any existing TypeGroups with one group per supported type.
            TypeGroups = new List<TypeGroup>();
            foreach (SanitarySubCategoryTypes type in GetSupportedTypes())
            {
                TypeGroups.Add(new TypeGroup(type));
            }
        }

        public static List<SanitarySubCategoryTypes> GetSupportedTypes()
        {
            return new List<SanitarySubCategoryTypes>
            {
                SanitarySubCategoryTypes.ElectricalAppliance
            };
        }

        public override SanitaryCategoryTypes Category => SanitaryCategoryTypes.Kitchen;

        public override bool SupportsObjectType(SanitarySubCategoryTypes subcategory)
        {
            return GetSupportedTypes().Contains(subcategory);
        }

        public override bool SupportsObjectType(SanitaryObjectType type)
        {
            // A null type or a null subcategory counts as unsupported instead of throwing.
            if (type?.SubCategory == null)
                return false;
            SanitarySubCategoryTypes subcategory = type.SubCategory.Type;
            return this.SupportsObjectType(subcategory);
        }

        public override SanitarySubCategoryTypes GetSubCategoryType(SanitaryObjectType type)
        {
            // For ObjectTypeID 14507 this is ToilerPaperHolder, the first of the two entries
            // added.
            return KitchenElectricalApplianceSet.GetCoveredCategories(type)[0];
        }

        /// <summary>
        /// Three specific object type IDs map to ToiletBrush, ToilerPaperHolder or both; any other
        /// type maps to its own subcategory.
        /// </summary>
        public static List<SanitarySubCategoryTypes> GetCoveredCategories(SanitaryObjectType type)
        {
            List<SanitarySubCategoryTypes> coveredCategories = new List<SanitarySubCategoryTypes>();
            if (type.ObjectTypeID == 14504U)
            {
                coveredCategories.Add(SanitarySubCategoryTypes.ToiletBrush);
            }
            else if (type.ObjectTypeID == 14505U)
            {
                coveredCategories.Add(SanitarySubCategoryTypes.ToilerPaperHolder);
            }
            else if (type.ObjectTypeID == 14507U)
            {
                coveredCategories.Add(SanitarySubCategoryTypes.ToilerPaperHolder);
                coveredCategories.Add(SanitarySubCategoryTypes.ToiletBrush);
            }
            else
            {
                coveredCategories.Add(type.SubCategory.Type);
            }
            return coveredCategories;
        }

        /// <summary>
        /// The class adds no fields, so restoring state is left to the base constructor.
        /// </summary>
        public KitchenElectricalApplianceSet(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Builds a new group on each call without storing it. Objects without IDM data or without
        /// an IDM object are skipped.
        /// </summary>
        public TypeGroup GetTypeGroup(IDMCombinationObjectFilter filter)
        {
            TypeGroup group = new TypeGroup(SanitarySubCategoryTypes.ElectricalAppliance);
            foreach (ISanitary item in this.GetAllObjects())
            {
                IDMObject objekt = item.GetIDMObjectData()?.IDMObject;
                if (objekt != null)
                {
                    if (filter.IsCorrespondingFilters(objekt))
                    {
                        group.Add(item);
                    }
                }
            }
            return group;
        }
    }
}
