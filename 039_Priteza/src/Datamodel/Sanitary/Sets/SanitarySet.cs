/*
 * Defines which sanitary object types and subcategories a sanitary set supports, and maps an
 * object type to the subcategories it covers. InitTypes builds one TypeGroup per enabled
 * subcategory. The SupportsSanitaryType overloads filter object types by subcategory with ID-based
 * exceptions, and GetCoveredCategories decides which groups an object belongs to. Both the support
 * checks and GetCoveredCategories use a lazily built list of extra mirror IDs.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Sanitary.Sets
{
    [Serializable]
    public sealed class SanitarySet : ObjectSet
    {

        public SanitarySet()
            : base()
        { }

        public SanitarySet(String name, String dbName, String seriesName, Version version)
            : base(name, dbName, seriesName, version)
        { }

        protected override void InitTypes()
        {
            // Replaces any existing groups; the seven groups follow the order of
            // GetEnabledSanitarySubCategoryTypes.
            TypeGroups = new List<TypeGroup>();
            foreach (SanitarySubCategoryTypes subCategory in GetEnabledSanitarySubCategoryTypes())
                TypeGroups.Add(new TypeGroup(subCategory));
        }

        public static List<SanitarySubCategoryTypes> GetEnabledSanitarySubCategoryTypes()
        {
            // A fresh list is built on each call, so callers may modify the result.
            return new List<SanitarySubCategoryTypes>
            {
                SanitarySubCategoryTypes.WashBasin,
                SanitarySubCategoryTypes.Mirror,
                SanitarySubCategoryTypes.WC,
                SanitarySubCategoryTypes.Bidet,
                SanitarySubCategoryTypes.ShowerTray,
                SanitarySubCategoryTypes.Bath,
                SanitarySubCategoryTypes.Radiator
            };
        }

        public override SanitaryCategoryTypes Category
        {
            get { return SanitaryCategoryTypes.Sanitary; }
        }

        public override bool ContainsType(SaniObjectType saniType)
        {
            SanitarySubCategoryTypes subCategory;
            // Each handled object type maps to one enabled subcategory; the answer is whether that
            // group currently holds any object.
            switch (saniType)
            {
                case SaniObjectType.WC:
                    subCategory = SanitarySubCategoryTypes.WC;
                    break;
                case SaniObjectType.Bidet:
                    subCategory = SanitarySubCategoryTypes.Bidet;
                    break;
                case SaniObjectType.BathTub:
                    subCategory = SanitarySubCategoryTypes.Bath;
                    break;
                case SaniObjectType.Shower:
                    subCategory = SanitarySubCategoryTypes.ShowerTray;
                    break;
                case SaniObjectType.WashBasin:
                    subCategory = SanitarySubCategoryTypes.WashBasin;
                    break;
                case SaniObjectType.Radiator:
                    subCategory = SanitarySubCategoryTypes.Radiator;
                    break;
                default:
                    throw new NotImplementedException();
            }

            return GetObjectsOfType(subCategory).Count > 0;
        }

        public override Boolean SupportsObjectType(SanitarySubCategoryTypes subcategory)
        {
            return SupportsSanitaryType(subcategory);
        }

        public static Boolean SupportsSanitaryType(SanitarySubCategoryTypes subcategory)
        {
            // Accepts exactly the seven subcategories listed by
            // GetEnabledSanitarySubCategoryTypes; every other subcategory, including Cabinet,
            // Cupboard and ShowerDrain, returns false here.
            switch (subcategory)
            {
                case SanitarySubCategoryTypes.Mirror:
                case SanitarySubCategoryTypes.Radiator:
                case SanitarySubCategoryTypes.Bath:
                case SanitarySubCategoryTypes.Bidet:
                case SanitarySubCategoryTypes.ShowerTray:
                case SanitarySubCategoryTypes.WashBasin:
                case SanitarySubCategoryTypes.WC:
                    return true;
                default:
                    return false;
            }
        }

        public override Boolean SupportsObjectType(SanitaryObjectType type)
        {
            return SupportsSanitaryType(type);
        }

        public static Boolean SupportsSanitaryType(SanitaryObjectType type)
        {
            // A null type, or a type without a SubCategory, is unsupported.
            if (type?.SubCategory == null)
                return false;
            
            var mainSubCategory = type.SubCategory.Type;

            // Cabinets pass only for ID 301006 or an ID in the additional mirror list. For
            // example, 301003 is accepted and any other cabinet ID is rejected.
            if (mainSubCategory == SanitarySubCategoryTypes.Cabinet)
            {
                if (type.ObjectTypeID == 301006)
                    return true;


                if (GetAdditionalMirrorTypes().Contains(type.ObjectTypeID))
                {
                    return true;
                }
                return false; 
            }
            // Cupboards pass only for ID 303002.
            if (mainSubCategory == SanitarySubCategoryTypes.Cupboard)
            {
                if (type.ObjectTypeID == 303002)
                    return true;
                return false;
            }
            
            // Wash basins and mirrors are accepted except for the listed IDs.
            if (mainSubCategory == SanitarySubCategoryTypes.WashBasin)
            {
                if (type.ObjectTypeID == 507004u)
                    return false;

                if (type.ObjectTypeID == 507006u)
                    return false;

                return true;
            }
            
            if (mainSubCategory == SanitarySubCategoryTypes.Mirror)
            {
                if (type.ObjectTypeID == 305009u)
                    return false;

                return true;
            }

            // ShowerDrain is accepted here although the subcategory overload rejects it;
            // GetCoveredCategories places it under ShowerTray.
            if (mainSubCategory == SanitarySubCategoryTypes.ShowerDrain)
                return true;

            // Every other subcategory falls back to the seven-entry switch above.
            return SupportsSanitaryType(mainSubCategory);
        }

        public static Boolean SupportsSanitaryType(ISanitary sanitary)
        {
            if (sanitary == null)
                return false;

            return SupportsSanitaryType(sanitary.GetObjectType());

        }

        public override SanitarySubCategoryTypes GetSubCategoryType(SanitaryObjectType type)
        {
            // Takes the first covered category, so for ID 301006 this is WashBasin rather than
            // Mirror.
            var result = GetCoveredCategories(type);

            return result[0];
        }

        public static List<SanitarySubCategoryTypes> GetCoveredCategories(SanitaryObjectType type)
        {
            // No null check is made: type must be non-null, and for IDs other than 303002 and
            // 301006 type.SubCategory must be too.
            var result = new List<SanitarySubCategoryTypes>();
       
            if (GetAdditionalMirrorTypes().Contains(type.ObjectTypeID))
                result.Add(SanitarySubCategoryTypes.Mirror);

            // Trace for 301006: the mirror check gives [Mirror], then WashBasin is inserted in
            // front, giving [WashBasin, Mirror]. ID 303002 gives [WashBasin], 301003 stays
            // [Mirror], a shower drain gives [ShowerTray], and anything else gets its own
            // subcategory.
            if (type.ObjectTypeID == 303002 || type.ObjectTypeID == 301006)
                result.Insert(0, SanitarySubCategoryTypes.WashBasin);
            else if (type.SubCategory.Type == SanitarySubCategoryTypes.ShowerDrain)
                result.Add(SanitarySubCategoryTypes.ShowerTray);
            else if(result.Count == 0)
                result.Add(type.SubCategory.Type);
            return result;
        }

        private static List<UInt32> m_additionalMirrorTypes;
        private static List<UInt32> GetAdditionalMirrorTypes()
        {
            // Built on first use and cached in the static field for all later calls.
            if (m_additionalMirrorTypes != null)
                return m_additionalMirrorTypes;

            m_additionalMirrorTypes = new List<UInt32>();
            m_additionalMirrorTypes.Add(301003);
            m_additionalMirrorTypes.Add(301005);
            m_additionalMirrorTypes.Add(301006);
            return m_additionalMirrorTypes;
        }

        #region Serialization/deserialization

        /// <summary>
        /// Private because the class is sealed; it adds nothing to the base constructor.
        /// </summary>
        private SanitarySet(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion Serialization/deserialization
    }
}
