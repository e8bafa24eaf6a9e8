/*
 * Defines the accessory category of object sets: ten accessory subcategories seed the type groups,
 * and object types are accepted or mapped onto them by ObjectTypeID. ObjectSet calls InitTypes on
 * first access to its groups, and calls GetSubCategoryType and SupportsObjectType when objects are
 * added, so GetCoveredCategories decides which group an object lands in.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Sanitary.Sets
{
    [Serializable]
    public sealed class AccessorySet : ObjectSet
    {
        public AccessorySet(string name, string dbName, string seriesName, Version version)
            : base(name, dbName, seriesName, version)
        { }

        /// <summary>
        /// Creates one empty group per supported subcategory, in the order GetSupportedTypes lists
        /// them.
        /// </summary>
        protected override void InitTypes()
        {
            TypeGroups = new List<TypeGroup>();

            List<SanitarySubCategoryTypes> types = GetSupportedTypes();
            foreach (SanitarySubCategoryTypes type in types)
                TypeGroups.Add(new TypeGroup(type));
        }

        /// <summary>
        /// Returns a new list on each call, so callers may change it freely.
        /// </summary>
        public static List<SanitarySubCategoryTypes> GetSupportedTypes()
        {
            return new List<SanitarySubCategoryTypes>
            {
                SanitarySubCategoryTypes.GlassHolder,
                SanitarySubCategoryTypes.TowelHook,
                SanitarySubCategoryTypes.SoapDish,
                SanitarySubCategoryTypes.SoapDispencer,
                SanitarySubCategoryTypes.ToiletBrush,
                SanitarySubCategoryTypes.ToilerPaperHolder,
                SanitarySubCategoryTypes.TowelHolder,
                SanitarySubCategoryTypes.Lights,
                SanitarySubCategoryTypes.SpongeHolder,
                SanitarySubCategoryTypes.Towels
            };
        }

        public override SanitaryCategoryTypes Category
        {
            get { return SanitaryCategoryTypes.Accessory; }
        }

        /// <summary>
        /// Every listed subcategory passes here, Lights included; the object-type overload narrows
        /// Lights further.
        /// </summary>
        public override bool SupportsObjectType(SanitarySubCategoryTypes subcategory)
        {
            return GetSupportedTypes().Contains(subcategory);
        }

        public override bool SupportsObjectType(SanitaryObjectType type)
        {
            if (type?.SubCategory == null)
                return false;

            SanitarySubCategoryTypes subtype = type.SubCategory.Type;
            // Lights are accepted only for the three IDs below; any other light is rejected
            // without consulting the subcategory list.
            if (subtype == SanitarySubCategoryTypes.Lights)
            {
                if (type.ObjectTypeID == 304003)
                    return true;
                else if (type.ObjectTypeID == 304004)
                    return true;
                else if (type.ObjectTypeID == 304013)
                    return true;

                return false;
            }

            // A niche is judged by its first mapped category; an unlisted niche ID maps back to
            // Niches, which is not in the supported list, so it is rejected.
            if (subtype == SanitarySubCategoryTypes.Niches)
            {
                List<SanitarySubCategoryTypes> coveredCategories = GetCoveredCategories(type);

                return SupportsObjectType(coveredCategories[0]);
            }

            return SupportsObjectType(subtype);
        }

        /// <summary>
        /// Uses the first covered category, so ID 14507 is filed under ToilerPaperHolder, not
        /// ToiletBrush.
        /// </summary>
        public override SanitarySubCategoryTypes GetSubCategoryType(SanitaryObjectType type)
        {
            return GetCoveredCategories(type)[0];
        }

        /// <summary>
        /// Needs a non-null type; the listed IDs map to fixed categories and any other ID falls
        /// back to its own subcategory. The list holds one or two entries, and grouping uses the
        /// first.
        /// </summary>
        public static List<SanitarySubCategoryTypes> GetCoveredCategories(SanitaryObjectType type)
        {
            List<SanitarySubCategoryTypes> coveredCategories = new List<SanitarySubCategoryTypes>();

            if (type.ObjectTypeID == 14504)
            {
                coveredCategories.Add(SanitarySubCategoryTypes.ToiletBrush);
            }
            else if (type.ObjectTypeID == 14505)
            {
                coveredCategories.Add(SanitarySubCategoryTypes.ToilerPaperHolder);
            }
            else if (type.ObjectTypeID == 14507)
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

        public AccessorySet(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
