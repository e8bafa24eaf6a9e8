/*
 * Answers lookups over the catalog of categories, subcategories and object types that the class
 * keeps in typesByCategory, typesBySubCategory and MapObjectTypes, and converts between legacy
 * Drametro type ids, IDM ids and sanitary type ids. InitDrametroTypeMapping fills the forward
 * Drametro map, then builds its reverse, then fills the IDM map, and the Drametro conversion
 * methods read these maps, so they rely on that setup having run. Read methods either copy whole
 * collections into new lists or rebuild filtered copies, leaving the stored dictionaries
 * untouched. The Is* predicates classify an object only by testing its type id against fixed sets
 * or ranges, with one also checking the mounting type.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.ExternalManagment;

namespace Priteza.Framework.Sanitary
{
    public partial class SanitaryObjectTypeManager : ISanitaryObjectTypeManager, IExternalManager
    {
        /// <summary>
        /// Copies the dictionary values into a new list, so callers may add or remove entries
        /// without touching typesByCategory, but the SanitaryCategory objects themselves are
        /// shared, not copied. An empty dictionary gives an empty list, never null.
        /// </summary>
        public List<SanitaryCategory> GetCategories()
        {
            List<SanitaryCategory> list = new List<SanitaryCategory>();
            foreach (KeyValuePair<SanitaryCategoryTypes, SanitaryCategory> keyValuePair in this.typesByCategory)
            {
                list.Add(keyValuePair.Value);
            }
            return list;
        }

        /// <summary>
        /// Returns null, not an exception, for a category that was never registered, so callers
        /// must null-check the result.
        /// </summary>
        public SanitaryCategory GetCategory(SanitaryCategoryTypes category)
        {
            if (!this.typesByCategory.ContainsKey(category))
            {
                return null;
            }
            return this.typesByCategory[category];
        }

        /// <summary>
        /// The result holds filtered copies of the categories and subcategories. The stored ones
        /// keep every subcategory and object type for GetCategories and GetCategory.
        /// </summary>
        public List<SanitaryCategory> GetFilteredCategories()
        {
            List<SanitaryCategory> list = new List<SanitaryCategory>();
            foreach (KeyValuePair<SanitaryCategoryTypes, SanitaryCategory> keyValuePair in this.typesByCategory)
            {
                // Decoration is dropped entirely here, so when it is registered the result has one
                // category fewer than GetCategories returns.
                if (keyValuePair.Key != SanitaryCategoryTypes.Decoration)
                {
                    List<SanitarySubCategory> subCategories = new List<SanitarySubCategory>();
                    foreach (SanitarySubCategory sanitarySubCategory in keyValuePair.Value.SubCategories)
                    {
                        // A hidden subcategory is removed outright rather than kept with an empty
                        // type list.
                        if (this.HiddenSubCategoryTypes.Contains(sanitarySubCategory.Type))
                        {
                            continue;
                        }
                        List<SanitaryObjectType> objectTypes = new List<SanitaryObjectType>();
                        foreach (SanitaryObjectType sanitaryObjectType in sanitarySubCategory.ObjectTypes)
                        {
                            // Only individually hidden type ids are dropped; a subcategory whose
                            // types are all hidden still appears, with an empty ObjectTypes list.
                            if (!this.HiddenObjectTypesIDs.Contains(sanitaryObjectType.ObjectTypeID))
                            {
                                objectTypes.Add(sanitaryObjectType);
                            }
                        }
                        // The rebuilt subcategory keeps the original Type, Description, Category
                        // and SizeFormat; only its ObjectTypes list is filtered.
                        subCategories.Add(new SanitarySubCategory(sanitarySubCategory.Type, sanitarySubCategory.Description, sanitarySubCategory.Category, objectTypes, sanitarySubCategory.SizeFormat));
                    }
                    // The new category takes its type from the dictionary key rather than from the
                    // stored value.
                    list.Add(new SanitaryCategory(keyValuePair.Key, keyValuePair.Value.Description, subCategories));
                }
            }
            return list;
        }

        /// <summary>
        /// Same copy pattern as GetCategories: a new list over the typesBySubCategory values, with
        /// the subcategory objects shared.
        /// </summary>
        public List<SanitarySubCategory> GetSubcategories()
        {
            List<SanitarySubCategory> list = new List<SanitarySubCategory>();
            foreach (KeyValuePair<SanitarySubCategoryTypes, SanitarySubCategory> keyValuePair in this.typesBySubCategory)
            {
                list.Add(keyValuePair.Value);
            }
            return list;
        }

        /// <summary>
        /// Null for an unregistered subcategory, matching GetCategory.
        /// </summary>
        public SanitarySubCategory GetSubcategory(SanitarySubCategoryTypes subcategory)
        {
            if (!this.typesBySubCategory.ContainsKey(subcategory))
            {
                return null;
            }
            return this.typesBySubCategory[subcategory];
        }

        /// <summary>
        /// Includes hidden object types; GetAllTypesVisibleToUser is the filtered counterpart over
        /// the same map.
        /// </summary>
        public List<SanitaryObjectType> GetAllObjectTypes()
        {
            List<SanitaryObjectType> list = new List<SanitaryObjectType>();
            foreach (KeyValuePair<uint, SanitaryObjectType> keyValuePair in this.MapObjectTypes)
            {
                list.Add(keyValuePair.Value);
            }
            return list;
        }

        public Dictionary<uint, uint> GetDrametroObjectTypeMap()
        {
            // Returns a new dictionary built from the forward map, so callers can edit it freely;
            // since keys and values are uint, nothing is shared with
            // MapDrametroTypeIDToSaniTypeID.
            return new Dictionary<uint, uint>(this.MapDrametroTypeIDToSaniTypeID);
        }

        /// <summary>
        /// Falls back to FrameworkStrings.UNKNOWN instead of null, so callers always get a
        /// displayable string.
        /// </summary>
        public string GetTypeDescription(SanitarySubCategoryTypes subcategory)
        {
            if (this.typesBySubCategory.ContainsKey(subcategory))
            {
                return this.typesBySubCategory[subcategory].Description;
            }
            return FrameworkStrings.UNKNOWN;
        }

        /// <summary>
        /// Two different failures end in the same result: an id missing from the legacy map (null
        /// below) and an id whose target is absent from MapObjectTypes (UnknownType below) both
        /// come back as UnknownType.ObjectTypeID. For example, 1030 maps to 1000 and returns 1000
        /// when MapObjectTypes holds key 1000, while an id such as 99999 that is not in the legacy
        /// map returns the unknown id.
        /// </summary>
        public uint ConvertDrametroTypeIDToSanitary(uint drametroTypeID)
        {
            SanitaryObjectType sanitaryObjectType = this.GetObjectTypeByDrametroTypeID(drametroTypeID);
            if (sanitaryObjectType == null)
            {
                return UnknownType.ObjectTypeID;
            }
            return sanitaryObjectType.ObjectTypeID;
        }

        /// <summary>
        /// Returns the first legacy id listed for the target. For targets with several sources, the
        /// result depends on the enumeration order used in BuildSanitaryToDrametroTypeMap: 300000 comes
        /// from 11000, 15000 and 15100, but only one of them comes back. Returns 0 when nothing
        /// maps to the id. 0 is also a real legacy key in the forward map, so the result cannot
        /// tell "no mapping" apart from legacy id 0.
        /// </summary>
        public uint ConvertSanitaryTypeIDToDrametro(uint sanitaryTypeID)
        {
            if (this.MapSanitaryTypeIDToDrametroTypeID.ContainsKey(sanitaryTypeID))
            {
                List<uint> list = this.MapSanitaryTypeIDToDrametroTypeID[sanitaryTypeID];
                // Lists built by BuildSanitaryToDrametroTypeMap always start with one key, so the
                // check only matters if the map was filled some other way.
                if (list != null && list.Count > 0)
                {
                    return list[0];
                }
            }
            return 0U;
        }

        /// <summary>
        /// Has three outcomes: null when the legacy id is not in the forward map, UnknownType when
        /// it is mapped but the target id has no entry in MapObjectTypes, and the stored type
        /// otherwise. For example, legacy 0 maps to 1000000, and the result is UnknownType unless
        /// MapObjectTypes holds key 1000000.
        /// </summary>
        private SanitaryObjectType GetObjectTypeByDrametroTypeID(uint drametroType)
        {
            if (this.MapDrametroTypeIDToSaniTypeID.ContainsKey(drametroType))
            {
                uint key = this.MapDrametroTypeIDToSaniTypeID[drametroType];
                if (this.MapObjectTypes.ContainsKey(key))
                {
                    return this.MapObjectTypes[key];
                }
                return UnknownType;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Builds the reverse of MapDrametroTypeIDToSaniTypeID. The forward map is many-to-one, so each
        /// target id keeps a list of every legacy id that points to it. For example, 301004
        /// collects both 15012 and 15025, and 1000000 collects about two dozen keys. This must run
        /// after InitDrametroTypeMap, and again whenever that map changes, or the reverse lookups go
        /// stale.
        /// </summary>
        private void BuildSanitaryToDrametroTypeMap()
        {
            // A fresh dictionary replaces the old one, so calling this again after the forward map
            // changes does not append duplicate legacy ids to existing lists.
            this.MapSanitaryTypeIDToDrametroTypeID = new Dictionary<uint, List<uint>>();
            using (Dictionary<uint, uint>.Enumerator enumerator = this.MapDrametroTypeIDToSaniTypeID.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    KeyValuePair<uint, uint> keyValuePair = enumerator.Current;
                    uint key = keyValuePair.Key;
                    uint value = keyValuePair.Value;
                    // The first legacy id seen for a target creates its list and later ones
                    // append; 15012 creates the list for 301004 and 15025 is then added to it.
                    if (!this.MapSanitaryTypeIDToDrametroTypeID.ContainsKey(value))
                    {
                        List<uint> list = new List<uint>();
                        list.Add(key);
                        this.MapSanitaryTypeIDToDrametroTypeID.Add(value, list);
                    }
                    else
                    {
                        this.MapSanitaryTypeIDToDrametroTypeID[value].Add(key);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a fresh category through the matching Create* factory instead of reading
        /// typesByCategory, so the ids come straight from the factory, including types listed in
        /// HiddenObjectTypesIDs. The ids are cast from uint to int; the ids seen in this file, up
        /// to 1000000, fit within int range.
        /// </summary>
        public List<int> GetAllIndexesByType(SanitaryCategoryTypes categoryType)
        {
            List<int> list = new List<int>();

            SanitaryCategory sanitaryCategory;
            switch (categoryType)
            {
                case SanitaryCategoryTypes.Electrical:
                    {
                        sanitaryCategory = this.CreateElectricityCategory();
                        break;
                    }
                case SanitaryCategoryTypes.Furniture:
                    {
                        sanitaryCategory = this.CreateFurnitureCategory();
                        break;
                    }
                case SanitaryCategoryTypes.Heating:
                    {
                        sanitaryCategory = this.CreateHeatingCategory();
                        break;
                    }
                case SanitaryCategoryTypes.Lights:
                    {
                        sanitaryCategory = this.CreateLightsCategory();
                        break;
                    }

                case SanitaryCategoryTypes.Accessory:
                    {
                        sanitaryCategory = CreateAccessoryCategory();
                        break;
                    }

                case SanitaryCategoryTypes.Kitchen:
                    {
                        sanitaryCategory = CreateKitchenCategory();
                        break;
                    }
                
                case SanitaryCategoryTypes.Sanitary:
                    {
                        sanitaryCategory = CreateSanitaryObjectList();
                        break;
                    }

                case SanitaryCategoryTypes.Armature:
                    {
                        sanitaryCategory = CreateArmatureCategory();
                        break;
                    }

                // Decoration and any enum value not listed above both land here, so an unexpected
                // category yields the decoration ids rather than an empty list.
                default:
                    {
                        sanitaryCategory = this.CreateDecorationCategory();
                        break;
                    }
            }
            // Ids come out in subcategory order, then object-type order within each subcategory,
            // and an id listed in two subcategories would appear twice.
            foreach(var subcat in sanitaryCategory.SubCategories)
            {
                foreach(var type in subcat.ObjectTypes)
                {
                    list.Add((int)type.ObjectTypeID);
                }
            }
            return list;
        }

        /// <summary>
        /// The order matters: the reverse map is built from the forward map, so it must follow
        /// InitDrametroTypeMap; the IDM map does not depend on either.
        /// </summary>
        private void InitDrametroTypeMapping()
        {
            InitDrametroTypeMap();
            BuildSanitaryToDrametroTypeMap();
            InitIDMTypeMap();
        }

        /// <summary>
        /// Each IDM id n maps to 800000 + n × 1000 + 1, so 1 gives 801001 and 17 gives 817001. Ids
        /// such as 16, 23 and 25 are not listed, so lookups for them find no entry.
        /// </summary>
        private void InitIDMTypeMap()
        {
            this.MapIDMTypeIDToSaniTypeID = new Dictionary<uint, uint>();
            Dictionary<uint, uint> idmTypeIDToSaniTypeID = this.MapIDMTypeIDToSaniTypeID;
            idmTypeIDToSaniTypeID.Add(1U, 801001U);
            idmTypeIDToSaniTypeID.Add(2U, 802001U);
            idmTypeIDToSaniTypeID.Add(3U, 803001U);
            idmTypeIDToSaniTypeID.Add(4U, 804001U);
            idmTypeIDToSaniTypeID.Add(5U, 805001U);
            idmTypeIDToSaniTypeID.Add(6U, 806001U);
            idmTypeIDToSaniTypeID.Add(7U, 807001U);
            idmTypeIDToSaniTypeID.Add(8U, 808001U);
            idmTypeIDToSaniTypeID.Add(9U, 809001U);
            idmTypeIDToSaniTypeID.Add(10U, 810001U);
            idmTypeIDToSaniTypeID.Add(11U, 811001U);
            idmTypeIDToSaniTypeID.Add(12U, 812001U);
            idmTypeIDToSaniTypeID.Add(13U, 813001U);
            idmTypeIDToSaniTypeID.Add(14U, 814001U);
            idmTypeIDToSaniTypeID.Add(15U, 815001U);
            idmTypeIDToSaniTypeID.Add(17U, 817001U);
            idmTypeIDToSaniTypeID.Add(18U, 818001U);
            idmTypeIDToSaniTypeID.Add(19U, 819001U);
            idmTypeIDToSaniTypeID.Add(20U, 820001U);
            idmTypeIDToSaniTypeID.Add(21U, 821001U);
            idmTypeIDToSaniTypeID.Add(22U, 822001U);
            idmTypeIDToSaniTypeID.Add(24U, 824001U);
            idmTypeIDToSaniTypeID.Add(26U, 826001U);
            idmTypeIDToSaniTypeID.Add(27U, 827001U);
            idmTypeIDToSaniTypeID.Add(28U, 828001U);
            idmTypeIDToSaniTypeID.Add(29U, 829001U);
            idmTypeIDToSaniTypeID.Add(30U, 830001U);
            idmTypeIDToSaniTypeID.Add(35U, 835001U);
            idmTypeIDToSaniTypeID.Add(37U, 837001U);
            idmTypeIDToSaniTypeID.Add(38U, 838001U);
            idmTypeIDToSaniTypeID.Add(41U, 841001U);
            idmTypeIDToSaniTypeID.Add(42U, 842001U);
        }
        /// <summary>
        /// Replaced wholesale by InitIDMTypeMap rather than cleared, so re-running that method
        /// starts from an empty map.
        /// </summary>
        private Dictionary<uint, uint> MapIDMTypeIDToSaniTypeID { get; set; }

        /// <summary>
        /// Each legacy id may be added only once, because Dictionary.Add throws on a duplicate key.
        /// Several legacy ids may share one target, as 8000 and 3000 both do with 501001.
        /// BuildSanitaryToDrametroTypeMap depends on this map being filled first.
        /// </summary>
        private void InitDrametroTypeMap()
        {
            // Creating a new dictionary here lets the method run again without Add throwing on
            // keys left from an earlier run; the reverse map must then be rebuilt.
            this.MapDrametroTypeIDToSaniTypeID = new Dictionary<uint, uint>();
            Dictionary<uint, uint> drametroTypeIDToSaniTypeID = this.MapDrametroTypeIDToSaniTypeID;
            drametroTypeIDToSaniTypeID.Add(1026U, 2001U);
            drametroTypeIDToSaniTypeID.Add(1024U, 3001U);
            drametroTypeIDToSaniTypeID.Add(1025U, 3002U);
            drametroTypeIDToSaniTypeID.Add(1007U, 4001U);
            drametroTypeIDToSaniTypeID.Add(1008U, 4002U);
            drametroTypeIDToSaniTypeID.Add(1002U, 5003U);
            drametroTypeIDToSaniTypeID.Add(1009U, 5004U);
            drametroTypeIDToSaniTypeID.Add(1023U, 304013U);
            // 1000 maps to itself, and 1030 further down also maps to 1000, so the reverse list
            // for 1000 holds both.
            drametroTypeIDToSaniTypeID.Add(1000U, 1000U);
            drametroTypeIDToSaniTypeID.Add(1022U, 7001U);
            drametroTypeIDToSaniTypeID.Add(1020U, 8001U);
            drametroTypeIDToSaniTypeID.Add(1021U, 8002U);
            drametroTypeIDToSaniTypeID.Add(2021U, 8003U);
            drametroTypeIDToSaniTypeID.Add(1019U, 9001U);
            drametroTypeIDToSaniTypeID.Add(1004U, 10001U);
            drametroTypeIDToSaniTypeID.Add(1016U, 11002U);
            drametroTypeIDToSaniTypeID.Add(1017U, 11003U);
            drametroTypeIDToSaniTypeID.Add(1006U, 12001U);
            drametroTypeIDToSaniTypeID.Add(1014U, 12002U);
            drametroTypeIDToSaniTypeID.Add(1003U, 13001U);
            drametroTypeIDToSaniTypeID.Add(1010U, 13002U);
            drametroTypeIDToSaniTypeID.Add(1011U, 13003U);
            drametroTypeIDToSaniTypeID.Add(1012U, 13004U);
            drametroTypeIDToSaniTypeID.Add(1013U, 13005U);
            drametroTypeIDToSaniTypeID.Add(1015U, 13006U);
            drametroTypeIDToSaniTypeID.Add(1001U, 14001U);
            drametroTypeIDToSaniTypeID.Add(1005U, 13007U);
            drametroTypeIDToSaniTypeID.Add(2010U, 101001U);
            drametroTypeIDToSaniTypeID.Add(2011U, 101002U);
            drametroTypeIDToSaniTypeID.Add(2017U, 101004U);
            drametroTypeIDToSaniTypeID.Add(2020U, 101005U);
            drametroTypeIDToSaniTypeID.Add(2029U, 101006U);
            drametroTypeIDToSaniTypeID.Add(2030U, 101007U);
            drametroTypeIDToSaniTypeID.Add(2031U, 101008U);
            drametroTypeIDToSaniTypeID.Add(2032U, 101009U);
            drametroTypeIDToSaniTypeID.Add(2034U, 101010U);
            drametroTypeIDToSaniTypeID.Add(2035U, 101011U);
            drametroTypeIDToSaniTypeID.Add(2006U, 102001U);
            drametroTypeIDToSaniTypeID.Add(2014U, 102002U);
            drametroTypeIDToSaniTypeID.Add(2025U, 102003U);
            drametroTypeIDToSaniTypeID.Add(2001U, 103001U);
            drametroTypeIDToSaniTypeID.Add(2002U, 103002U);
            drametroTypeIDToSaniTypeID.Add(2003U, 103003U);
            drametroTypeIDToSaniTypeID.Add(2007U, 103004U);
            drametroTypeIDToSaniTypeID.Add(2008U, 103005U);
            drametroTypeIDToSaniTypeID.Add(2009U, 103006U);
            drametroTypeIDToSaniTypeID.Add(2018U, 103007U);
            drametroTypeIDToSaniTypeID.Add(2022U, 103008U);
            drametroTypeIDToSaniTypeID.Add(2026U, 103009U);
            drametroTypeIDToSaniTypeID.Add(2027U, 103011U);
            drametroTypeIDToSaniTypeID.Add(2004U, 104001U);
            drametroTypeIDToSaniTypeID.Add(2005U, 104002U);
            drametroTypeIDToSaniTypeID.Add(2015U, 104004U);
            drametroTypeIDToSaniTypeID.Add(2016U, 104005U);
            drametroTypeIDToSaniTypeID.Add(2023U, 104006U);
            drametroTypeIDToSaniTypeID.Add(2024U, 104007U);
            drametroTypeIDToSaniTypeID.Add(2028U, 104008U);
            drametroTypeIDToSaniTypeID.Add(2036U, 104009U);
            drametroTypeIDToSaniTypeID.Add(2037U, 104010U);
            drametroTypeIDToSaniTypeID.Add(2000U, 100000U);
            drametroTypeIDToSaniTypeID.Add(5000U, 200001U);
            drametroTypeIDToSaniTypeID.Add(15002U, 301001U);
            drametroTypeIDToSaniTypeID.Add(15005U, 301002U);
            drametroTypeIDToSaniTypeID.Add(15011U, 301003U);
            drametroTypeIDToSaniTypeID.Add(15012U, 301004U);
            drametroTypeIDToSaniTypeID.Add(15025U, 301004U);
            drametroTypeIDToSaniTypeID.Add(16007U, 301005U);
            drametroTypeIDToSaniTypeID.Add(15013U, 302001U);
            drametroTypeIDToSaniTypeID.Add(15018U, 302002U);
            drametroTypeIDToSaniTypeID.Add(15113U, 302002U);
            drametroTypeIDToSaniTypeID.Add(15008U, 303001U);
            drametroTypeIDToSaniTypeID.Add(15014U, 303002U);
            drametroTypeIDToSaniTypeID.Add(15015U, 303003U);
            drametroTypeIDToSaniTypeID.Add(15017U, 303004U);
            drametroTypeIDToSaniTypeID.Add(15001U, 303006U);
            drametroTypeIDToSaniTypeID.Add(15019U, 303005U);
            drametroTypeIDToSaniTypeID.Add(11000U, 300000U);
            drametroTypeIDToSaniTypeID.Add(15004U, 304001U);
            drametroTypeIDToSaniTypeID.Add(15009U, 305001U);
            drametroTypeIDToSaniTypeID.Add(16000U, 305002U);
            drametroTypeIDToSaniTypeID.Add(16001U, 305003U);
            drametroTypeIDToSaniTypeID.Add(16002U, 305004U);
            drametroTypeIDToSaniTypeID.Add(16003U, 305005U);
            drametroTypeIDToSaniTypeID.Add(16004U, 305006U);
            drametroTypeIDToSaniTypeID.Add(16005U, 305007U);
            drametroTypeIDToSaniTypeID.Add(15003U, 306001U);
            drametroTypeIDToSaniTypeID.Add(15000U, 300000U);
            drametroTypeIDToSaniTypeID.Add(15006U, 307001U);
            drametroTypeIDToSaniTypeID.Add(15007U, 307002U);
            drametroTypeIDToSaniTypeID.Add(15010U, 307003U);
            drametroTypeIDToSaniTypeID.Add(15016U, 307004U);
            drametroTypeIDToSaniTypeID.Add(21000U, 401001U);
            drametroTypeIDToSaniTypeID.Add(21001U, 401002U);
            drametroTypeIDToSaniTypeID.Add(30000U, 402001U);
            drametroTypeIDToSaniTypeID.Add(30001U, 402002U);
            drametroTypeIDToSaniTypeID.Add(30003U, 402004U);
            drametroTypeIDToSaniTypeID.Add(21002U, 403001U);
            drametroTypeIDToSaniTypeID.Add(3000U, 501001U);
            drametroTypeIDToSaniTypeID.Add(3001U, 501002U);
            drametroTypeIDToSaniTypeID.Add(3002U, 501003U);
            drametroTypeIDToSaniTypeID.Add(3003U, 501004U);
            drametroTypeIDToSaniTypeID.Add(3004U, 501005U);
            drametroTypeIDToSaniTypeID.Add(6001U, 501006U);
            drametroTypeIDToSaniTypeID.Add(8000U, 501001U);
            drametroTypeIDToSaniTypeID.Add(4000U, 502001U);
            drametroTypeIDToSaniTypeID.Add(4001U, 502002U);
            drametroTypeIDToSaniTypeID.Add(4002U, 502003U);
            drametroTypeIDToSaniTypeID.Add(9000U, 502001U);
            drametroTypeIDToSaniTypeID.Add(9001U, 502002U);
            drametroTypeIDToSaniTypeID.Add(9002U, 502003U);
            drametroTypeIDToSaniTypeID.Add(9003U, 502007U);
            drametroTypeIDToSaniTypeID.Add(17000U, 503001U);
            drametroTypeIDToSaniTypeID.Add(17001U, 503002U);
            drametroTypeIDToSaniTypeID.Add(17002U, 503003U);
            drametroTypeIDToSaniTypeID.Add(17003U, 503004U);
            drametroTypeIDToSaniTypeID.Add(17004U, 503005U);
            drametroTypeIDToSaniTypeID.Add(17005U, 503006U);
            drametroTypeIDToSaniTypeID.Add(17006U, 503007U);
            drametroTypeIDToSaniTypeID.Add(17007U, 503008U);
            drametroTypeIDToSaniTypeID.Add(17008U, 503009U);
            drametroTypeIDToSaniTypeID.Add(17009U, 503010U);
            drametroTypeIDToSaniTypeID.Add(17010U, 503011U);
            drametroTypeIDToSaniTypeID.Add(17011U, 503012U);
            drametroTypeIDToSaniTypeID.Add(6000U, 504001U);
            drametroTypeIDToSaniTypeID.Add(6002U, 504002U);
            // 105000 shares target 307001 with 15006, so ConvertSanitaryTypeIDToDrametro(307001)
            // returns only one of the two.
            drametroTypeIDToSaniTypeID.Add(105000U, 307001U);
            drametroTypeIDToSaniTypeID.Add(6003U, 509001U);
            drametroTypeIDToSaniTypeID.Add(6005U, 504003U);
            drametroTypeIDToSaniTypeID.Add(6006U, 504004U);
            drametroTypeIDToSaniTypeID.Add(6007U, 504005U);
            drametroTypeIDToSaniTypeID.Add(6008U, 504006U);
            drametroTypeIDToSaniTypeID.Add(6009U, 504007U);
            // 6003 and 6010 both map to 509001, an id outside the 504xxx group the surrounding
            // 6xxx keys use.
            drametroTypeIDToSaniTypeID.Add(6010U, 509001U);
            drametroTypeIDToSaniTypeID.Add(10000U, 504008U);
            drametroTypeIDToSaniTypeID.Add(7000U, 505001U);
            drametroTypeIDToSaniTypeID.Add(7001U, 505002U);
            drametroTypeIDToSaniTypeID.Add(7002U, 505003U);
            drametroTypeIDToSaniTypeID.Add(7003U, 505004U);
            drametroTypeIDToSaniTypeID.Add(7004U, 505005U);
            drametroTypeIDToSaniTypeID.Add(12000U, 506001U);
            // 12000 and 18000 both map to 506001, and 506002 has no legacy source in this map,
            // although IsUrinal accepts it.
            drametroTypeIDToSaniTypeID.Add(18000U, 506001U);
            drametroTypeIDToSaniTypeID.Add(18001U, 506003U);
            drametroTypeIDToSaniTypeID.Add(18002U, 506004U);
            drametroTypeIDToSaniTypeID.Add(18003U, 506005U);
            drametroTypeIDToSaniTypeID.Add(13000U, 507001U);
            drametroTypeIDToSaniTypeID.Add(19000U, 507001U);
            drametroTypeIDToSaniTypeID.Add(19001U, 507003U);
            drametroTypeIDToSaniTypeID.Add(19002U, 507004U);
            drametroTypeIDToSaniTypeID.Add(19003U, 507005U);
            drametroTypeIDToSaniTypeID.Add(19004U, 507006U);
            drametroTypeIDToSaniTypeID.Add(19005U, 507007U);
            drametroTypeIDToSaniTypeID.Add(19006U, 507008U);
            drametroTypeIDToSaniTypeID.Add(19007U, 507009U);
            drametroTypeIDToSaniTypeID.Add(19008U, 507010U);
            drametroTypeIDToSaniTypeID.Add(14000U, 508001U);
            // 14000 and 20000 both map to 508001, and no legacy id maps to 508002.
            drametroTypeIDToSaniTypeID.Add(20000U, 508001U);
            drametroTypeIDToSaniTypeID.Add(20001U, 508003U);
            drametroTypeIDToSaniTypeID.Add(20002U, 508004U);
            drametroTypeIDToSaniTypeID.Add(20003U, 508005U);
            drametroTypeIDToSaniTypeID.Add(20004U, 508006U);
            drametroTypeIDToSaniTypeID.Add(21003U, 601001U);
            drametroTypeIDToSaniTypeID.Add(21004U, 601002U);
            drametroTypeIDToSaniTypeID.Add(15100U, 300000U);
            drametroTypeIDToSaniTypeID.Add(1030U, 1000U);
            drametroTypeIDToSaniTypeID.Add(0U, 1000000U);
            drametroTypeIDToSaniTypeID.Add(1099U, 1000000U);
            drametroTypeIDToSaniTypeID.Add(2019U, 1000000U);
            drametroTypeIDToSaniTypeID.Add(15102U, 1000000U);
            drametroTypeIDToSaniTypeID.Add(17012U, 1000000U);
            drametroTypeIDToSaniTypeID.Add(18004U, 1000000U);
            drametroTypeIDToSaniTypeID.Add(20005U, 1000000U);
            drametroTypeIDToSaniTypeID.Add(20006U, 1000000U);
            drametroTypeIDToSaniTypeID.Add(21005U, 1000000U);
            drametroTypeIDToSaniTypeID.Add(22000U, 1000000U);
            drametroTypeIDToSaniTypeID.Add(40000U, 1000000U);
            drametroTypeIDToSaniTypeID.Add(41000U, 1000000U);
            drametroTypeIDToSaniTypeID.Add(42000U, 1000000U);
            drametroTypeIDToSaniTypeID.Add(2040U, 1000000U);
            drametroTypeIDToSaniTypeID.Add(3010U, 1000000U);
            drametroTypeIDToSaniTypeID.Add(6020U, 1000000U);
            drametroTypeIDToSaniTypeID.Add(7010U, 1000000U);
            drametroTypeIDToSaniTypeID.Add(15030U, 1000000U);
            drametroTypeIDToSaniTypeID.Add(18006U, 1000000U);
            drametroTypeIDToSaniTypeID.Add(19009U, 1000000U);
            drametroTypeIDToSaniTypeID.Add(23000U, 1000000U);
            drametroTypeIDToSaniTypeID.Add(23001U, 1000000U);
            drametroTypeIDToSaniTypeID.Add(43000U, 1000000U);
        }
        /// <summary>
        /// Filters only by HiddenObjectTypesIDs; it does not consult HiddenSubCategoryTypes or skip
        /// Decoration, so its result can hold types that a flattened GetFilteredCategories would
        /// leave out.
        /// </summary>
        public List<SanitaryObjectType> GetAllTypesVisibleToUser()
        {
            List<SanitaryObjectType> list = new List<SanitaryObjectType>();
            foreach (KeyValuePair<uint, SanitaryObjectType> keyValuePair in this.MapObjectTypes)
            {
                if (!this.HiddenObjectTypesIDs.Contains(keyValuePair.Value.ObjectTypeID))
                {
                    list.Add(keyValuePair.Value);
                }
            }
            return list;
        }

        /// <summary>
        /// The caller must pass a non-null object, since GetObjectTypeID is called on it directly.
        /// Accepted ids are 502001 to 502003 and 502007, which are the targets of legacy ids 4000
        /// to 4002 and 9000 to 9003.
        /// </summary>
        public bool IsBidet(ISanitary sanitaryObject)
        {
            uint objectTypeID = sanitaryObject.GetObjectTypeID();
            return objectTypeID == 502001U || objectTypeID == 502002U || objectTypeID == 502003U || objectTypeID == 502007U;
        }

        /// <summary>
        /// Accepts 508001 and 508003 to 508006; 508002 is not in the set. Like IsBidet, it calls
        /// GetObjectTypeID on the argument without a null check.
        /// </summary>
        public bool IsWC(ISanitary sanitaryObject)
        {
            uint objectTypeID = sanitaryObject.GetObjectTypeID();
            return objectTypeID == 508001U ||objectTypeID == 508003U ||objectTypeID == 508004U ||objectTypeID == 508005U ||objectTypeID == 508006U;
        }

        /// <summary>
        /// Accepts 507001 and 507003 to 507014, so 507002 returns false. The legacy map only
        /// reaches 507001 and 507003 to 507010; the higher ids must be assigned elsewhere.
        /// </summary>
        public bool IsWashbasin(ISanitary sanitaryObject)
        {
            uint objectTypeID = sanitaryObject.GetObjectTypeID();
            return objectTypeID == 507001U || objectTypeID == 507003U || objectTypeID == 507004U || objectTypeID == 507005U || objectTypeID == 507006U || objectTypeID == 507007U || objectTypeID == 507008U || objectTypeID == 507009U || objectTypeID == 507010U || objectTypeID == 507011U || objectTypeID == 507012U || objectTypeID == 507013U || objectTypeID == 507014U;
        }

        /// <summary>
        /// A contiguous set, 506001 to 506005, written as separate comparisons rather than a range
        /// test.
        /// </summary>
        public bool IsUrinal(ISanitary sanitaryObject)
        {
            uint objectTypeID = sanitaryObject.GetObjectTypeID();
            return objectTypeID == 506001U || objectTypeID == 506002U || objectTypeID == 506003U || objectTypeID == 506004U || objectTypeID == 506005U;
        }

        /// <summary>
        /// Two gates must both pass: the object type's mounting must be WashBasin, Bidet or Bath,
        /// and the type id must be in the tap list below. A null object returns false here, unlike
        /// the other predicates in this file.
        /// </summary>
        public bool IsTapMountedOnSanitary(ISanitary sanitaryObject)
        {
            if (sanitaryObject == null)
            {
                return false;
            }
            MountingTypes mountingType = sanitaryObject.GetObjectType().MountingType;
            // Any other mounting type ends the check before the id is read, so a listed tap id
            // such as 102001 with a different mounting returns false.
            if (mountingType != MountingTypes.WashBasin && mountingType != MountingTypes.Bidet && mountingType != MountingTypes.Bath)
            {
                return false;
            }
            uint objectTypeID = sanitaryObject.GetObjectTypeID();
            // Only some 102xxx and 104xxx ids count. For example, 104002 and 104005 are excluded
            // even though legacy 2005 and 2016 map to them, and no 103xxx id is accepted.
            return objectTypeID == 102001U || objectTypeID == 102002U || objectTypeID == 102003U || objectTypeID == 104001U || objectTypeID == 104003U || objectTypeID == 104004U || objectTypeID == 104006U || objectTypeID == 104007U || objectTypeID == 104008U || objectTypeID == 104009U || objectTypeID == 104010U;
        }

        public bool IsDecoration(ISanitary sanitaryObject)
        {
            uint objectTypeID = sanitaryObject.GetObjectTypeID();
            // Accepts 200001, 201001 to 201003, then the first id of each group from 202001
            // through 212001 in steps of 1000, plus 15001. Other ids within those groups, such as
            // 202002, return false.
            return objectTypeID == 200001U || objectTypeID == 201001U || objectTypeID == 201002U || objectTypeID == 201003U || objectTypeID == 202001U || objectTypeID == 203001U || objectTypeID == 204001U || objectTypeID == 205001U || objectTypeID == 206001U || objectTypeID == 207001U || objectTypeID == 208001U || objectTypeID == 209001U || objectTypeID == 210001U || objectTypeID == 211001U || objectTypeID == 212001U || objectTypeID == 15001U;
        }

        public bool IsShowerDrainObject(ISanitary sanitaryObject)
        {
            uint objectTypeID = sanitaryObject.GetObjectTypeID();
            // An inclusive range of seven ids, 504009 to 504015. The legacy map's 504xxx targets
            // stop at 504008, so 504008 returns false and 504009 returns true.
            return objectTypeID >= 504009U && objectTypeID <= 504015U;
        }
    }
}
