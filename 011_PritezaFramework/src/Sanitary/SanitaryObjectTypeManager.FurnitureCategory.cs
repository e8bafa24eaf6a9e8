/*
 * Builds the furniture branch of the sanitary object catalogue as a three-level tree: one
 * SanitaryCategory, twelve SanitarySubCategory entries under it, and the SanitaryObjectType
 * entries under each subcategory. Each level is created before its children, because every child
 * constructor takes its parent object as an argument. Each parent is handed a read-only view of a
 * list that is still empty and is filled afterwards. Every subcategory block repeats the same
 * order of steps: create the object list, add the subcategory, read it back by index, then add its
 * object types. The method stores nothing in the manager; it builds the tree in local lists and
 * returns only the top category.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.ExternalManagment;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Framework.Sanitary
{
    public partial class SanitaryObjectTypeManager : ISanitaryObjectTypeManager, IExternalManager
    {

        #region Categories

        /// <summary>
        /// Builds a new furniture category on every call and caches nothing, so two calls give two
        /// separate trees that share no category, subcategory or object-type instances. The
        /// returned category is the only handle the caller gets to the tree.
        /// </summary>
        private SanitaryCategory CreateFurnitureCategory()
        {
            //sanitary furniture
            List<SanitarySubCategory> furnitureSubCategories = new List<SanitarySubCategory>();
            // The category is created with a read-only view of furnitureSubCategories while that
            // list is still empty. List AsReadOnly returns a wrapper over the list, not a copy, so
            // the twelve subcategories added below can be seen through that view. Additions have
            // to go through the local list, because the view itself rejects changes.
            SanitaryCategory furniture = new SanitaryCategory(SanitaryCategoryTypes.Furniture, FrameworkStrings.FURNITURE, furnitureSubCategories.AsReadOnly());

            //sanitary furniture - cabinets
            SanitarySubCategory cabinets = null;
            // The same pattern applies one level down. cabinetsObjects is wrapped with AsReadOnly
            // before any cabinet type exists, so the subcategory is built around an empty view
            // that the Add calls below then fill.
            List<SanitaryObjectType> cabinetsObjects = new List<SanitaryObjectType>();
            // Cabinet is the first subcategory added, so it sits at index 0 of
            // furnitureSubCategories. The order of these subcategory Add calls is the order of the
            // subcategories in the category, from Cabinet at index 0 to Beds at index 11. All
            // twelve subcategories use SizeFormats.WidthThicknessHeight.
            furnitureSubCategories.Add(new
            SanitarySubCategory(
            SanitarySubCategoryTypes.Cabinet,
            FrameworkStrings.CABINET,
            furniture,
            cabinetsObjects.AsReadOnly(),
            SizeFormats.WidthThicknessHeight));

            // Reads back the subcategory just appended: Count - 1 is the last index, and here
            // Count is 1, so this is index 0. Every object type below needs this parent reference,
            // so the lookup must come after the Add above and before any cabinet type is built.
            cabinets = furnitureSubCategories[furnitureSubCategories.Count - 1];

            // All six cabinet types use MountingTypes.Wall. Each id is a SanitaryObjectTypesId
            // member cast to uint, so its numeric value is what reaches the constructor.
            cabinetsObjects.Add(new
               SanitaryObjectType(
               (uint)SanitaryObjectTypesId.HighCabinet,
               FrameworkStrings.HIGH_CABINET,
               cabinets,
               MountingTypes.Wall));
            cabinetsObjects.Add(new
               SanitaryObjectType(
               (uint)SanitaryObjectTypesId.UpperCabinet,
               FrameworkStrings.UPPER_CABINET,
               cabinets,
               MountingTypes.Wall));
            cabinetsObjects.Add(new
               SanitaryObjectType(
               (uint)SanitaryObjectTypesId.MirrorCabinet,
               FrameworkStrings.MIRROR_CABINET,
               cabinets,
               MountingTypes.Wall));
            // The plain Cabinet type reuses FrameworkStrings.CABINET, the same string given to the
            // subcategory, so the two share that string and differ only by kind and id.
            cabinetsObjects.Add(new
               SanitaryObjectType(
               (uint)SanitaryObjectTypesId.Cabinet,
               FrameworkStrings.CABINET,
               cabinets,
               MountingTypes.Wall));
            cabinetsObjects.Add(new
               SanitaryObjectType(
               (uint)SanitaryObjectTypesId.CabinetWithThreeDoors,
               FrameworkStrings.MIRROR_CABINET_WITH_3_DOORS,
               cabinets,
               MountingTypes.Wall));
            cabinetsObjects.Add(new
               SanitaryObjectType(
               (uint)SanitaryObjectTypesId.WashbasinCabinetSet,
               FrameworkStrings.WASHBASIN_CABINET_SET,
               cabinets,
               MountingTypes.Wall));

            //sanitary furniture - countertops
            SanitarySubCategory countertops = null;
            // Countertops follow the same steps, and this subcategory becomes index 1.
            List<SanitaryObjectType> countertopsObjects = new List<SanitaryObjectType>();
            furnitureSubCategories.Add(new
            SanitarySubCategory(
            SanitarySubCategoryTypes.Countertop,
            FrameworkStrings.COUNTERTOP,
            furniture,
            countertopsObjects.AsReadOnly(),
            SizeFormats.WidthThicknessHeight));

            // Count is 2 at this point, so this reads index 1, the countertop subcategory created
            // just above.
            countertops = furnitureSubCategories[furnitureSubCategories.Count - 1];

            // Both countertop types use MountingTypes.Mount, and no other subcategory in this
            // method uses that mounting type.
            countertopsObjects.Add(new
               SanitaryObjectType(
               (uint)SanitaryObjectTypesId.WashSinkPlate,
               FrameworkStrings.WASH_SINK_PLATE,
               countertops,
               MountingTypes.Mount));
            // The Countertop type shares FrameworkStrings.COUNTERTOP with its subcategory, just as
            // the Cabinet type does.
            countertopsObjects.Add(new
               SanitaryObjectType(
               (uint)SanitaryObjectTypesId.Countertop,
               FrameworkStrings.COUNTERTOP,
               countertops,
               MountingTypes.Mount));

            //sanitary furniture - cupboards
            SanitarySubCategory cupboards = null;
            // Cupboards become index 2, and their ten object types are added after the lookup
            // below.
            List<SanitaryObjectType> cupboardsObjects = new List<SanitaryObjectType>();
            furnitureSubCategories.Add(new
            SanitarySubCategory(
            SanitarySubCategoryTypes.Cupboard,
            FrameworkStrings.CUPBOARD,
            furniture,
            cupboardsObjects.AsReadOnly(),
            SizeFormats.WidthThicknessHeight));

            // Count is 3 here, so index 2 is the cupboard subcategory.
            cupboards = furnitureSubCategories[furnitureSubCategories.Count - 1];

            // Cupboards mix mounting types. Seven of the ten use MountingTypes.Locker, while
            // WallUnit, BookCase and StorageCupboard use Floor.
            cupboardsObjects.Add(new SanitaryObjectType(
               (uint)SanitaryObjectTypesId.SidedCupboard,
               FrameworkStrings.SIDE_CUPBOARD,
               cupboards,
               MountingTypes.Locker));
            cupboardsObjects.Add(new
               SanitaryObjectType(
               (uint)SanitaryObjectTypesId.LowereCupboardWithSink,
               FrameworkStrings.LOWER_CUPBOARDS_WITH_SINK_MOUNTED,
               cupboards,
               MountingTypes.Locker));
            cupboardsObjects.Add(new
               SanitaryObjectType(
               (uint)SanitaryObjectTypesId.CornerCupboard,
               FrameworkStrings.CORNER_CUPBOARD,
               cupboards,
               MountingTypes.Locker));
            cupboardsObjects.Add(new
               SanitaryObjectType(
               (uint)SanitaryObjectTypesId.HalfCupboard,
               FrameworkStrings.HALF_CUPBOARD,
               cupboards,
               MountingTypes.Locker));
            cupboardsObjects.Add(new
               SanitaryObjectType(
               (uint)SanitaryObjectTypesId.Console,
               FrameworkStrings.CONSOLE,
               cupboards,
               MountingTypes.Locker));
            // WallUnit is the first of the three cupboard types on MountingTypes.Floor. Changing a
            // mounting type here changes only this one entry, since each object type carries its
            // own value.
            cupboardsObjects.Add(new
               SanitaryObjectType(
               (uint)SanitaryObjectTypesId.WallUnit,
               FrameworkStrings.WALL_UNIT,
               cupboards,
               MountingTypes.Floor));
            cupboardsObjects.Add(new
               SanitaryObjectType(
               (uint)SanitaryObjectTypesId.BookCase,
               FrameworkStrings.BOOKCASE,
               cupboards,
               MountingTypes.Floor));
            // The Cupboard type reuses FrameworkStrings.CUPBOARD, the string already given to its
            // subcategory.
            cupboardsObjects.Add(new
               SanitaryObjectType(
               (uint)SanitaryObjectTypesId.Cupboard,
               FrameworkStrings.CUPBOARD,
               cupboards,
               MountingTypes.Locker));
            cupboardsObjects.Add(new
               SanitaryObjectType(
               (uint)SanitaryObjectTypesId.LowerCupboard,
               FrameworkStrings.LOWER_CUPBOARD,
               cupboards,
               MountingTypes.Locker));
            // StorageCupboard is the last cupboard type and the third on MountingTypes.Floor.
            cupboardsObjects.Add(new
               SanitaryObjectType(
               (uint)SanitaryObjectTypesId.StorageCupboard,
               FrameworkStrings.STORAGE_CUPBOARD_ON_WHEELS,
               cupboards,
               MountingTypes.Floor));

            //unknown furniture
            SanitarySubCategory unknownFurniture = null;
            // The unknown-furniture subcategory becomes index 3, between cupboards and mirrors. It
            // holds a single object type.
            List<SanitaryObjectType> unknownFurnitureObjects = new List<SanitaryObjectType>();
            furnitureSubCategories.Add(new
            SanitarySubCategory(
            SanitarySubCategoryTypes.UnknownFurniture,
            FrameworkStrings.UNKNOWN_FURNITURE,
            furniture,
            unknownFurnitureObjects.AsReadOnly(),
            SizeFormats.WidthThicknessHeight));

            // Count is 4 here, so this reads index 3.
            unknownFurniture = furnitureSubCategories[furnitureSubCategories.Count - 1];

            // Its single type has MountingTypes.Unknown, so no mounting kind is tied to it.
            unknownFurnitureObjects.Add(
              new SanitaryObjectType(
               (uint)SanitaryObjectTypesId.UnknownFurniture,
               FrameworkStrings.UNKNOWN_FURNITURE,
               unknownFurniture,
               MountingTypes.Unknown));

            //sanitary furniture - mirrors
            SanitarySubCategory mirrors = null;
            // Mirrors become index 4 and receive nine object types.
            List<SanitaryObjectType> mirrorsObjects = new List<SanitaryObjectType>();
            furnitureSubCategories.Add(new
            SanitarySubCategory(
            SanitarySubCategoryTypes.Mirror,
            FrameworkStrings.MIRROR,
            furniture,
            mirrorsObjects.AsReadOnly(),
            SizeFormats.WidthThicknessHeight));

            // Count is 5 here, so index 4 is the mirror subcategory.
            mirrors = furnitureSubCategories[furnitureSubCategories.Count - 1];

            // The Mirror type shares FrameworkStrings.MIRROR with its subcategory.
            mirrorsObjects.Add(
              new SanitaryObjectType(
               (uint)SanitaryObjectTypesId.Mirror,
               FrameworkStrings.MIRROR,
               mirrors,
               MountingTypes.Wall));
            // MirrorDefault is the only mirror type with MountingTypes.Unknown; every other mirror
            // type is Wall.
            mirrorsObjects.Add(
              new SanitaryObjectType(
               (uint)SanitaryObjectTypesId.MirrorDefault,
               FrameworkStrings.MIRROR_DEFAULT,
               mirrors,
               MountingTypes.Unknown));
            // The framed, angular, oval, round, lit and shaving mirrors all use
            // MountingTypes.Wall, like the plain Mirror type.
            mirrorsObjects.Add(
              new SanitaryObjectType(
               (uint)SanitaryObjectTypesId.MirrorWithAngularFrame,
               FrameworkStrings.MIRROR_WITH_ANGULAR_FRAME,
               mirrors,
               MountingTypes.Wall));
            mirrorsObjects.Add(
              new SanitaryObjectType(
               (uint)SanitaryObjectTypesId.MirrorWithOvalFrame,
               FrameworkStrings.MIRROR_WITH_OVAL_FRAME,
               mirrors,
               MountingTypes.Wall));
            mirrorsObjects.Add(
              new SanitaryObjectType(
               (uint)SanitaryObjectTypesId.AngularMirror,
               FrameworkStrings.ANGULAR_MIRROR,
               mirrors,
               MountingTypes.Wall));
            mirrorsObjects.Add(
              new SanitaryObjectType(
               (uint)SanitaryObjectTypesId.OvalMirror,
               FrameworkStrings.OVAL_MIRROR,
               mirrors,
               MountingTypes.Wall));
            mirrorsObjects.Add(
              new SanitaryObjectType(
               (uint)SanitaryObjectTypesId.RoundMirror,
               FrameworkStrings.ROUND_MIRROR,
               mirrors,
               MountingTypes.Wall));
            mirrorsObjects.Add(
              new SanitaryObjectType(
               (uint)SanitaryObjectTypesId.MirrorWithLight,
               FrameworkStrings.MIRROR_WITH_LIGHT,
               mirrors,
               MountingTypes.Wall));
            mirrorsObjects.Add(
              new SanitaryObjectType(
               (uint)SanitaryObjectTypesId.ShavingMirror,
               FrameworkStrings.SHAVING_COSMETICS_MIRROR,
               mirrors,
               MountingTypes.Wall));

            //sanitary furniture - moldings
            SanitarySubCategory moldings = null;
            // Moldings become index 5 and hold a single object type.
            List<SanitaryObjectType> moldingsObjects = new List<SanitaryObjectType>();
            furnitureSubCategories.Add(new
            SanitarySubCategory(
            SanitarySubCategoryTypes.Molding,
            FrameworkStrings.MOLDING,
            furniture,
            moldingsObjects.AsReadOnly(),
            SizeFormats.WidthThicknessHeight));

            // Count is 6 here, so this reads index 5.
            moldings = furnitureSubCategories[furnitureSubCategories.Count - 1];

            // CrownMolding uses MountingTypes.Wall, the same as the cabinets and most shelves.
            moldingsObjects.Add(
                new SanitaryObjectType(
                    (uint)SanitaryObjectTypesId.CrownMolding,
                    FrameworkStrings.CROWN_MOLDING,
                    moldings,
                    MountingTypes.Wall));

            //sanitary furniture - shelves
            SanitarySubCategory shelves = null;
            // Shelves become index 6 and receive four object types.
            List<SanitaryObjectType> shelvesObjects = new List<SanitaryObjectType>();
            furnitureSubCategories.Add(new
            SanitarySubCategory(
            SanitarySubCategoryTypes.Shelf,
            FrameworkStrings.SHELF,
            furniture,
            shelvesObjects.AsReadOnly(),
            SizeFormats.WidthThicknessHeight));

            // Count is 7 here, so index 6 is the shelf subcategory.
            shelves = furnitureSubCategories[furnitureSubCategories.Count - 1];

            // The Shelf type shares FrameworkStrings.SHELF with its subcategory. Shelf,
            // FloatingShelf and Mirrorshelf use MountingTypes.Wall.
            shelvesObjects.Add(new
               SanitaryObjectType(
               (uint)SanitaryObjectTypesId.Shelf,
               FrameworkStrings.SHELF,
               shelves,
               MountingTypes.Wall));
            shelvesObjects.Add(new
               SanitaryObjectType(
               (uint)SanitaryObjectTypesId.FloatingShelf,
               FrameworkStrings.FLOATING_SHELF,
               shelves,
               MountingTypes.Wall));
            shelvesObjects.Add(new
               SanitaryObjectType(
               (uint)SanitaryObjectTypesId.Mirrorshelf,
               FrameworkStrings.MIRROR_SHELF,
               shelves,
               MountingTypes.Wall));
            // CornerShelf is the only shelf type that does not use MountingTypes.Wall. It uses
            // Locker, like most cupboard types.
            shelvesObjects.Add(new
               SanitaryObjectType(
               (uint)SanitaryObjectTypesId.CornerShelf,
               FrameworkStrings.CORNER_SHELF,
               shelves,
               MountingTypes.Locker));

            //sanitary furniture - chairs
            SanitarySubCategory chairs = null;
            // Chairs become index 7. From here to the end of the method, every object type in
            // every subcategory (chairs, tables, garden, sofas, beds) uses MountingTypes.Floor.
            List<SanitaryObjectType> chairsObjects = new List<SanitaryObjectType>();
            furnitureSubCategories.Add(new
            SanitarySubCategory(
            SanitarySubCategoryTypes.Chairs,
            FrameworkStrings.CHAIRS,
            furniture,
            chairsObjects.AsReadOnly(),
            SizeFormats.WidthThicknessHeight));

            // Count is 8 here, so this reads index 7.
            chairs = furnitureSubCategories[furnitureSubCategories.Count - 1];

            chairsObjects.Add(
                new SanitaryObjectType(
                    (uint)SanitaryObjectTypesId.Chair,
                    FrameworkStrings.CHAIR,
                    chairs,
                    MountingTypes.Floor));
            chairsObjects.Add(
                new SanitaryObjectType(
                    (uint)SanitaryObjectTypesId.ArmChair,
                    FrameworkStrings.ARM_CHAIR,
                    chairs,
                    MountingTypes.Floor));
            chairsObjects.Add(
                new SanitaryObjectType(
                    (uint)SanitaryObjectTypesId.PoufChair,
                    FrameworkStrings.POUF_CHAIR,
                    chairs,
                    MountingTypes.Floor));
            chairsObjects.Add(
                new SanitaryObjectType(
                    (uint)SanitaryObjectTypesId.Bench,
                    FrameworkStrings.BENCH,
                    chairs,
                    MountingTypes.Floor));
            chairsObjects.Add(
                new SanitaryObjectType(
                    (uint)SanitaryObjectTypesId.Stool,
                    FrameworkStrings.STOOL,
                    chairs,
                    MountingTypes.Floor));
            // ShowerChair is the sixth and last chair type, so the chair subcategory holds six
            // entries.
            chairsObjects.Add(
                new SanitaryObjectType(
                    (uint)SanitaryObjectTypesId.ShowerChair,
                    FrameworkStrings.SHOWER_CHAIR,
                    chairs,
                    MountingTypes.Floor));

            //sanitary furniture - tables
            SanitarySubCategory tables = null;
            // Tables become index 8 and receive four object types.
            List<SanitaryObjectType> tablesObjects = new List<SanitaryObjectType>();
            furnitureSubCategories.Add(new
            SanitarySubCategory(
            SanitarySubCategoryTypes.Tables,
            FrameworkStrings.TABLES,
            furniture,
            tablesObjects.AsReadOnly(),
            SizeFormats.WidthThicknessHeight));

            // Count is 9 here, so index 8 is the table subcategory.
            tables = furnitureSubCategories[furnitureSubCategories.Count - 1];

            tablesObjects.Add(
                new SanitaryObjectType(
                    (uint)SanitaryObjectTypesId.RectangularTable,
                    FrameworkStrings.RECTANGULAR_TABLE,
                    tables,
                    MountingTypes.Floor));
            tablesObjects.Add(
                new SanitaryObjectType(
                    (uint)SanitaryObjectTypesId.DiningTable,
                    FrameworkStrings.DINING_TABLE,
                    tables,
                    MountingTypes.Floor));
            tablesObjects.Add(
                new SanitaryObjectType(
                    (uint)SanitaryObjectTypesId.RoundTable,
                    FrameworkStrings.ROUND_TABLE,
                    tables,
                    MountingTypes.Floor));
            tablesObjects.Add(
                new SanitaryObjectType(
                    (uint)SanitaryObjectTypesId.CoffeeTable,
                    FrameworkStrings.COFFEE_TABLE,
                    tables,
                    MountingTypes.Floor));

            //sanitary furniture - garden
            SanitarySubCategory garden = null;
            // Garden becomes index 9 and receives four object types.
            List<SanitaryObjectType> gardenObjects = new List<SanitaryObjectType>();
            furnitureSubCategories.Add(new
            SanitarySubCategory(
            SanitarySubCategoryTypes.Garden,
            FrameworkStrings.GARDEN,
            furniture,
            gardenObjects.AsReadOnly(),
            SizeFormats.WidthThicknessHeight));

            // Count is 10 here, so this reads index 9.
            garden = furnitureSubCategories[furnitureSubCategories.Count - 1];

            gardenObjects.Add(
                new SanitaryObjectType(
                    (uint)SanitaryObjectTypesId.Swing,
                    FrameworkStrings.SWING,
                    garden,
                    MountingTypes.Floor));
            gardenObjects.Add(
                new SanitaryObjectType(
                    (uint)SanitaryObjectTypesId.Umbrella,
                    FrameworkStrings.UMBRELLA,
                    garden,
                    MountingTypes.Floor));
            gardenObjects.Add(
                new SanitaryObjectType(
                    (uint)SanitaryObjectTypesId.Lounge,
                    FrameworkStrings.LOUNGE,
                    garden,
                    MountingTypes.Floor));
            // TableWithChair is a garden type, separate from the entries in the tables
            // subcategory, even though it is also a table.
            gardenObjects.Add(
                new SanitaryObjectType(
                    (uint)SanitaryObjectTypesId.TableWithChair,
                    FrameworkStrings.TABLE_WITH_CHAIRS,
                    garden,
                    MountingTypes.Floor));

            //sanitary furniture -  sofas
            SanitarySubCategory sofas = null;
            // Sofas become index 10 and hold two object types.
            List<SanitaryObjectType> sofasObjects = new List<SanitaryObjectType>();
            furnitureSubCategories.Add(new
            SanitarySubCategory(
            SanitarySubCategoryTypes.Sofas,
            FrameworkStrings.SOFAS,
            furniture,
            sofasObjects.AsReadOnly(),
            SizeFormats.WidthThicknessHeight));

            // Count is 11 here, so index 10 is the sofa subcategory.
            sofas = furnitureSubCategories[furnitureSubCategories.Count - 1];

            sofasObjects.Add(
                new SanitaryObjectType(
                    (uint)SanitaryObjectTypesId.Sofa,
                    FrameworkStrings.SOFA,
                    sofas,
                    MountingTypes.Floor));
            sofasObjects.Add(
                new SanitaryObjectType(
                    (uint)SanitaryObjectTypesId.CornerSofa,
                    FrameworkStrings.CORNER_SOFA,
                    sofas,
                    MountingTypes.Floor));

            //sanitary furniture - beds
            SanitarySubCategory beds = null;
            // Beds become index 11, the last of the twelve subcategories. Any subcategory added
            // after this block would take index 12.
            List<SanitaryObjectType> bedsObjects = new List<SanitaryObjectType>();
            furnitureSubCategories.Add(new
            SanitarySubCategory(
            SanitarySubCategoryTypes.Beds,
            FrameworkStrings.BEDS,
            furniture,
            bedsObjects.AsReadOnly(),
            SizeFormats.WidthThicknessHeight));

            // Count is 12 here, so this reads index 11, the bed subcategory.
            beds = furnitureSubCategories[furnitureSubCategories.Count - 1];

            // Bed is the only bed type and, like every type added since the chairs, uses
            // MountingTypes.Floor.
            bedsObjects.Add(
                new SanitaryObjectType(
                    (uint)SanitaryObjectTypesId.Bed,
                    FrameworkStrings.BED,
                    beds,
                    MountingTypes.Floor));

            // Only the category created first is returned. No other reference to the local lists
            // leaves the method, so once it returns nothing can add to them, and the views handed
            // to the constructors above stay read-only.
            return furniture;
        }
        #endregion
    }
}
