/*
 * Defines the armature category of object sets: five armature subcategories seed the type groups,
 * and SupportsObjectType narrows wash basin and flush objects further by ObjectTypeID. ObjectSet
 * relies on these overrides when adding objects and when GetObjectOfType picks one object per
 * subcategory.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Sanitary.Sets
{
    [Serializable]
    public sealed class ArmatureSet : ObjectSet
    {
        public ArmatureSet(string name, string dbName, string seriesName, Version version)
            : base(name, dbName, seriesName, version)
        { }

        /// <summary>
        /// Runs on first access to ObjectSet.TypeGroups and creates one empty group per supported
        /// subcategory.
        /// </summary>
        protected override void InitTypes()
        {
            TypeGroups = new List<TypeGroup>();

            List<SanitarySubCategoryTypes> types = GetSupportedTypes();
            foreach (SanitarySubCategoryTypes type in types)
                TypeGroups.Add(new TypeGroup(type));
        }

        public static List<SanitarySubCategoryTypes> GetSupportedTypes()
        {
            return new List<SanitarySubCategoryTypes>
            {
                SanitarySubCategoryTypes.ArmatureWashBasin,
                SanitarySubCategoryTypes.ArmatureBidet,
                SanitarySubCategoryTypes.ArmatureShower,
                SanitarySubCategoryTypes.ArmatureBath,
                SanitarySubCategoryTypes.Flush
            };
        }

        public override SanitaryCategoryTypes Category
        {
            get { return SanitaryCategoryTypes.Armature; }
        }

        /// <summary>
        /// Only forwards to ObjectSet.ContainsType, which returns false for every type.
        /// </summary>
        public override bool ContainsType(SaniObjectType saniType)
        {
            return base.ContainsType(saniType);
        }

        /// <summary>
        /// Accepts exactly the five subcategories listed in GetSupportedTypes; the two lists are
        /// kept separately, so a subcategory added to only one of them would get a group whose
        /// objects GetObjectOfType then skips.
        /// </summary>
        public override bool SupportsObjectType(SanitarySubCategoryTypes subcategory)
        {
            switch (subcategory)
            {
                case SanitarySubCategoryTypes.ArmatureWashBasin:
                case SanitarySubCategoryTypes.ArmatureBidet:
                case SanitarySubCategoryTypes.ArmatureShower:
                case SanitarySubCategoryTypes.ArmatureBath:
                case SanitarySubCategoryTypes.Flush:
                    return true;

                default:
                    return false;
            }
        }

        public override bool SupportsObjectType(SanitaryObjectType type)
        {
            if (type?.SubCategory == null)
                return false;

            SanitarySubCategoryTypes subtype = type.SubCategory.Type;
            if (subtype == SanitarySubCategoryTypes.ArmatureWashBasin)
            {
                // armature wash basin single does not require an armature
                if (type.ObjectTypeID == 104005)
                    return false;

                return SupportsObjectType(subtype);
            }

            // Flush objects are accepted only for the four IDs below; any other flush is rejected
            // even though Flush itself is a supported subcategory.
            if (subtype == SanitarySubCategoryTypes.Flush)
            {
                if (type.ObjectTypeID == 503001)
                    return true;

                if (type.ObjectTypeID == 503003)
                    return true;

                if (type.ObjectTypeID == 503004)
                    return true;

                if (type.ObjectTypeID == 503012)
                    return true;

                return false;
            }

            // Every other subcategory is decided by the switch above.
            return SupportsObjectType(subtype);
        }

        public ArmatureSet(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
