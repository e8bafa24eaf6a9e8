/*
 * Keeps one shared registry of material categories and types, built in code and keyed by numeric
 * ID. The instance is created on first access of Instance, and its constructor fills two
 * dictionaries through InitializeTypes; ReInitialize clears and refills them with fresh objects.
 * Each category holds exactly one type that shares its ID and display string, so a category and a
 * type looked up by the same ID form a matching pair. Callers get read-only copies of the values,
 * ID lookups that return null on a miss, and a mapping from description strings to types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel;
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;

namespace Priteza.Framework.Materials
{
    public class MaterialTypeManager
    {
        private static MaterialTypeManager instance;

        /// <summary>
        /// Private, so instances come only through Instance.
        /// </summary>
        private MaterialTypeManager()
        {
            InitializeTypes();
        }

        /// <summary>
        /// Created lazily and without locking; the first caller builds the registry.
        /// </summary>
        public static MaterialTypeManager Instance
        {
            get
            {
                if (instance == null)
                    instance = new MaterialTypeManager();

                return instance;
            }
        }

        /// <summary>
        /// Each get copies the current values into a new list, so the result does not follow a
        /// later ReInitialize. The order comes from dictionary enumeration.
        /// </summary>
        public IList<MaterialType> MaterialTypes
        {
            get { return RegisteredMaterialTypes.Values.ToList().AsReadOnly(); }
        }

        public IList<MaterialCategory> MaterialCategories
        {
            get { return RegisteredMaterialCategories.Values.ToList().AsReadOnly(); }
        }

        /// <summary>
        /// Private aliases over the backing dictionaries, used by the lookups so they always read
        /// the live registry.
        /// </summary>
        private IDictionary<uint, MaterialType> RegisteredMaterialTypes
        {
            get { return materialTypes; }
        }

        private IDictionary<uint, MaterialCategory> RegisteredMaterialCategories
        {
            get { return materialCategories; }
        }

        /// <summary>
        /// Replaces every category and type with new instances. Objects handed out earlier keep
        /// their old state and are no longer the registered ones.
        /// </summary>
        public void ReInitialize()
        {
            InitializeTypes();
        }
        private void InitializeTypes()
        {
            // Clearing first lets the final Add calls run again without duplicate-key exceptions.
            // The dictionaries already exist here even during the constructor, because field
            // initializers run before the constructor body.
            materialCategories.Clear();
            materialTypes.Clear();

            //Initial types
            List<MaterialCategory> matCategories = new List<MaterialCategory>();
            List<MaterialType> matTypes = new List<MaterialType>();
            // The category receives a read-only view over matTypes before the type is added. The
            // view wraps the same list, so the type added next still shows in the category's
            // MaterialTypes. A new list is assigned before each later category, so each category's
            // view holds only its own type.
            MaterialCategory category = new MaterialCategory(CERAMIC_ID, FrameworkStrings.CERAMIC, matTypes.AsReadOnly());
            matTypes.Add(new MaterialType(CERAMIC_ID, FrameworkStrings.CERAMIC, category));

            matCategories.Add(category);

            matTypes = new List<MaterialType>();
            category = new MaterialCategory(CARPET_ID, FrameworkStrings.CARPET, matTypes.AsReadOnly());
            matTypes.Add(new MaterialType(CARPET_ID, FrameworkStrings.CARPET, category));
            matCategories.Add(category);

            matTypes = new List<MaterialType>();
            category = new MaterialCategory(COLOR_ID, FrameworkStrings.COLOR, matTypes.AsReadOnly());
            matTypes.Add(new MaterialType(COLOR_ID, FrameworkStrings.COLOR, category));
            matCategories.Add(category);


            matTypes = new List<MaterialType>();
            category = new MaterialCategory(CONCRETE_ID, FrameworkStrings.CONCRETE, matTypes.AsReadOnly());
            matTypes.Add(new MaterialType(CONCRETE_ID, FrameworkStrings.CONCRETE, category));
            matCategories.Add(category);


            matTypes = new List<MaterialType>();
            category = new MaterialCategory(FABRIC_ID, FrameworkStrings.FABRIC, matTypes.AsReadOnly());
            matTypes.Add(new MaterialType(FABRIC_ID, FrameworkStrings.FABRIC, category));
            matCategories.Add(category);


            matTypes = new List<MaterialType>();
            category = new MaterialCategory(MIRROR_ID, FrameworkStrings.MIRRORSANDGLASS, matTypes.AsReadOnly());
            matTypes.Add(new MaterialType(MIRROR_ID, FrameworkStrings.MIRRORSANDGLASS, category));
            matCategories.Add(category);


            matTypes = new List<MaterialType>();
            category = new MaterialCategory(LIQUID_ID, FrameworkStrings.LIQUID, matTypes.AsReadOnly());
            matTypes.Add(new MaterialType(LIQUID_ID, FrameworkStrings.LIQUID, category));
            matCategories.Add(category);


            matTypes = new List<MaterialType>();
            category = new MaterialCategory(METAL_ID, FrameworkStrings.METAL, matTypes.AsReadOnly());
            matTypes.Add(new MaterialType(METAL_ID, FrameworkStrings.METAL, category));
            matCategories.Add(category);


            matTypes = new List<MaterialType>();
            category = new MaterialCategory(MISC_ID, FrameworkStrings.MISCELLANAEOUS, matTypes.AsReadOnly());
            matTypes.Add(new MaterialType(MISC_ID, FrameworkStrings.MISCELLANAEOUS, category));
            matCategories.Add(category);


            matTypes = new List<MaterialType>();
            category = new MaterialCategory(PLASTIC_ID, FrameworkStrings.PLASTIC, matTypes.AsReadOnly());
            matTypes.Add(new MaterialType(PLASTIC_ID, FrameworkStrings.PLASTIC, category));
            matCategories.Add(category);


            matTypes = new List<MaterialType>();
            category = new MaterialCategory(STONE_ID, FrameworkStrings.STONE, matTypes.AsReadOnly());
            matTypes.Add(new MaterialType(STONE_ID, FrameworkStrings.STONE, category));
            matCategories.Add(category);

            matTypes = new List<MaterialType>();
            category = new MaterialCategory(STUCCO_ID, FrameworkStrings.STUCCO, matTypes.AsReadOnly());
            matTypes.Add(new MaterialType(STUCCO_ID, FrameworkStrings.STUCCO, category));
            matCategories.Add(category);


            matTypes = new List<MaterialType>();
            category = new MaterialCategory(WALLPAPER_ID, FrameworkStrings.WALLPAPER, matTypes.AsReadOnly());
            matTypes.Add(new MaterialType(WALLPAPER_ID, FrameworkStrings.WALLPAPER, category));
            matCategories.Add(category);


            matTypes = new List<MaterialType>();
            category = new MaterialCategory(WOOD_ID, FrameworkStrings.WOOD, matTypes.AsReadOnly());
            matTypes.Add(new MaterialType(WOOD_ID, FrameworkStrings.WOOD, category));
            matCategories.Add(category);


            matTypes = new List<MaterialType>();
            category = new MaterialCategory(LEATHER_ID, FrameworkStrings.LEATHER, matTypes.AsReadOnly());
            matTypes.Add(new MaterialType(LEATHER_ID, FrameworkStrings.LEATHER, category));
            matCategories.Add(category);


            matTypes = new List<MaterialType>();
            category = new MaterialCategory(PHOTOS_ID, FrameworkStrings.PHOTOS, matTypes.AsReadOnly());
            matTypes.Add(new MaterialType(PHOTOS_ID, FrameworkStrings.PHOTOS, category));
            matCategories.Add(category);


            matTypes = new List<MaterialType>();
            category = new MaterialCategory(PAINTINGS_ID, FrameworkStrings.PAINTINGS, matTypes.AsReadOnly());
            matTypes.Add(new MaterialType(PAINTINGS_ID, FrameworkStrings.PAINTINGS, category));
            matCategories.Add(category);


            matTypes = new List<MaterialType>();
            category = new MaterialCategory(GROUTS_ID, FrameworkStrings.GROUTS, matTypes.AsReadOnly());
            matTypes.Add(new MaterialType(GROUTS_ID, FrameworkStrings.GROUTS, category));
            matCategories.Add(category);


            matTypes = new List<MaterialType>();
            category = new MaterialCategory(TILES_ID, FrameworkStrings.TILES, matTypes.AsReadOnly());
            matTypes.Add(new MaterialType(TILES_ID, FrameworkStrings.TILES, category));
            matCategories.Add(category);

            matTypes = new List<MaterialType>();
            category = new MaterialCategory(EFFECTS_ID, FrameworkStrings.EFFECTS, matTypes.AsReadOnly());
            matTypes.Add(new MaterialType(EFFECTS_ID, FrameworkStrings.EFFECTS, category));
            matCategories.Add(category);

            matTypes = new List<MaterialType>();
            // The undefined category with ID 0 is what ConvertFrom falls back to for unknown
            // descriptions.
            category = new MaterialCategory(NONE_ID, FrameworkStrings.UNDEFINED, matTypes.AsReadOnly());
            matTypes.Add(new MaterialType(NONE_ID, FrameworkStrings.UNDEFINED, category));
            matCategories.Add(category);

            // Registers each category and every type in its view. A repeated ID would make
            // Dictionary.Add throw ArgumentException and stop the rebuild partway.
            foreach (MaterialCategory matCategory in matCategories)
            {
                materialCategories.Add(matCategory.CategoryID, matCategory);
                foreach (MaterialType type in matCategory.MaterialTypes)
                    materialTypes.Add(type.TypeID, type);
            }
        }

        #region IDs

        /// <summary>
        /// IDs are spaced by 1000 and serve both as category IDs and type IDs; NONE_ID 0 marks the
        /// undefined entry.
        /// </summary>
        private const uint CERAMIC_ID = 1000;
        private const uint CARPET_ID = 2000;
        private const uint COLOR_ID = 3000;
        private const uint CONCRETE_ID = 4000;
        private const uint FABRIC_ID = 5000;
        private const uint MIRROR_ID = 6000;
        private const uint LIQUID_ID = 7000;
        private const uint METAL_ID = 8000;
        private const uint MISC_ID = 9000;
        private const uint PLASTIC_ID = 10000;
        private const uint STONE_ID = 11000;
        private const uint STUCCO_ID = 12000;
        private const uint WALLPAPER_ID = 13000;
        private const uint WOOD_ID = 14000;
        private const uint LEATHER_ID = 15000;
        private const uint PHOTOS_ID = 16000;
        private const uint PAINTINGS_ID = 17000;
        private const uint GROUTS_ID = 18000;
        private const uint TILES_ID = 19000;
        private const uint EFFECTS_ID = 20000;
        private const uint NONE_ID = 0;

        #endregion


        /// <summary>
        /// Initialized at declaration so they exist before the constructor calls InitializeTypes.
        /// They are readonly, so ReInitialize clears them in place instead of replacing them.
        /// </summary>
        private readonly Dictionary<uint, MaterialType> materialTypes = new Dictionary<uint, MaterialType>();
        private readonly Dictionary<uint, MaterialCategory> materialCategories = new Dictionary<uint, MaterialCategory>();

        /// <summary>
        /// These checks compare only the category ID, so any category object carrying that ID
        /// matches. A null category throws NullReferenceException.
        /// </summary>
        public bool IsStucco_Category(MaterialCategory category)
        {
            return category.CategoryID == STUCCO_ID;
        }

        public bool IsWallCovering_Category(MaterialCategory category)
        {
            return category.CategoryID == WALLPAPER_ID;
        }

        public bool IsUndefined_Category(MaterialCategory category)
        {
            return category.CategoryID == NONE_ID;
        }

        /// <summary>
        /// Returns null for an ID that was never registered, such as 500 or 1001.
        /// </summary>
        public MaterialCategory GetCategory(uint categoryID)
        {
            if (RegisteredMaterialCategories.ContainsKey(categoryID))
            {
                return RegisteredMaterialCategories[categoryID];
            }

            return null;
        }

        /// <summary>
        /// Each shortcut resolves a fixed ID through GetCategory, so after ReInitialize it returns
        /// the new instance.
        /// </summary>
        public MaterialCategory GetPhotosCategory()
        {
            return GetCategory(MaterialTypeManager.PHOTOS_ID);
        }

        public MaterialCategory GetPlasticCategory()
        {
            return GetCategory(MaterialTypeManager.PLASTIC_ID);
        }

        public MaterialCategory GetWoodCategory()
        {
            return GetCategory(MaterialTypeManager.WOOD_ID);
        }

        public MaterialCategory GetMetalCategory()
        {
            return GetCategory(MaterialTypeManager.METAL_ID);
        }

        public MaterialCategory GetStoneCategory()
        {
            return GetCategory(MaterialTypeManager.STONE_ID);
        }

        /// <summary>
        /// Glass maps to the mirrors-and-glass category, whose ID is MIRROR_ID.
        /// </summary>
        public MaterialCategory GetGlassCategory()
        {
            return GetCategory(MaterialTypeManager.MIRROR_ID);
        }

        public MaterialCategory GetColorCategory()
        {
            return GetCategory(MaterialTypeManager.COLOR_ID);
        }

        /// <summary>
        /// Returns null for unknown IDs. Since type IDs equal category IDs, GetMaterialType(14000)
        /// gives the single type of the wood category.
        /// </summary>
        public MaterialType GetMaterialType(uint typeID)
        {
            if (RegisteredMaterialTypes.ContainsKey(typeID))
            {
                return RegisteredMaterialTypes[typeID];
            }

            return null;
        }

        /// <summary>
        /// Matches the upper-cased description exactly, so "window glass" matches but
        /// "Window-Glass" or text with extra spaces falls to the undefined type. Several names
        /// share a type: "TILE" and "PARQUET" both give the ceramic type, and "SILK" gives carpet.
        /// The indexer is used directly and relies on InitializeTypes having registered every ID
        /// named here. A null description throws before the switch.
        /// </summary>
        public MaterialType ConvertFrom(string description)
        {
            switch (description.ToUpperInvariant())
            {
                case "REGION":
                case "TILE":
                case "PARQUET":
                    return RegisteredMaterialTypes[MaterialTypeManager.CERAMIC_ID];
                case "MIRROR":
                case "MIRROR_TEMPORARY":
                    return RegisteredMaterialTypes[MaterialTypeManager.MIRROR_ID];
                case "CHROME":
                case "BRONZE":
                case "COPPER":
                case "GOLD":
                case "STEEL":
                    return RegisteredMaterialTypes[MaterialTypeManager.METAL_ID];
                case "CERAMICS":
                case "CERAMICS_TEMPORARY":
                    return RegisteredMaterialTypes[MaterialTypeManager.CERAMIC_ID];
                case "GLASS":
                case "WINDOW GLASS":
                case "SHOWER GLASS":
                    return RegisteredMaterialTypes[MaterialTypeManager.MIRROR_ID];
                case "WATER":
                    return RegisteredMaterialTypes[MaterialTypeManager.LIQUID_ID];
                case "CARPET":
                case "SILK":
                    return RegisteredMaterialTypes[MaterialTypeManager.CARPET_ID];
                case "LEATHER":
                    return RegisteredMaterialTypes[MaterialTypeManager.LEATHER_ID];
                case "FABRIC":
                    return RegisteredMaterialTypes[MaterialTypeManager.FABRIC_ID];
                case "WOOD":
                    return RegisteredMaterialTypes[MaterialTypeManager.WOOD_ID];
                case "STONE":
                    return RegisteredMaterialTypes[MaterialTypeManager.STONE_ID];
                case "PLASTIC":
                    return RegisteredMaterialTypes[MaterialTypeManager.PLASTIC_ID];
                // Any other text, including an empty string, yields the registered undefined type
                // rather than null.
                default:
                    return RegisteredMaterialTypes[MaterialTypeManager.NONE_ID];
            }
        }
    }
}
