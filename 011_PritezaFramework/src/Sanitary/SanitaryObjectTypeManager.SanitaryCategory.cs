/*
 * Builds the whole sanitary catalogue as a three-level tree: one category, ten subcategories and
 * seventy-eight object types. Each subcategory is created with a read-only view of a list that is
 * still empty and is filled afterwards. That works because List.AsReadOnly wraps the live list
 * rather than copying it, so later Add calls show through the view. Parent links run upward: each
 * subcategory receives the category, and each type receives the subcategory appended just before
 * it. The method reads no fields and creates new objects on every call.
 */
using System.Collections.Generic;

using Priteza.Datamodel;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.ExternalManagment;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Framework.Sanitary
{
    /// <summary>
    /// Manager for sanitary objects.
    /// </summary>
    public partial class SanitaryObjectTypeManager : ISanitaryObjectTypeManager, IExternalManager
    {
        #region Privates

        /// <summary>
        /// The construction order inside each block is fixed: create the type list, append the
        /// subcategory, read it back, then add its types. If the types were added before the
        /// read-back, they would point at the previous block's subcategory, or at null in the first
        /// block. The subcategory list handed to the category is filled in insertion order, bath
        /// first and shower door last.
        /// </summary>
        private static Priteza.Datamodel.Architect.SanitaryObjects.SanitaryCategory CreateSanitaryObjectList()
        {
            // Stays a mutable list so that subcategories can be appended after the category has
            // already received its read-only wrapper of this same list.
            List<Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategory> subCategories = new List<SanitarySubCategory>();

            // The category has to exist before any subcategory, because each subcategory
            // constructor takes it as its parent. At this point the wrapped list is empty, and it
            // holds ten entries by the time the method returns.
            Priteza.Datamodel.Architect.SanitaryObjects.SanitaryCategory sanitary = new SanitaryCategory(Priteza.Datamodel.Architect.SanitaryObjects.SanitaryCategoryTypes.Sanitary, FrameworkStrings.SANITARY, subCategories.AsReadOnly());

            // Reassigned in every block to the subcategory just appended, so the types that follow
            // name it as their parent. It starts null and is not read before its first assignment.
            Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategory subCategory = null;

            #region bate
            // Wrapped by AsReadOnly before it has any entries, so the bath subcategory's view
            // grows with each Add below.
            List<Priteza.Datamodel.Architect.SanitaryObjects.SanitaryObjectType> battypes = new List<Priteza.Datamodel.Architect.SanitaryObjects.SanitaryObjectType>();
            // Every one of the ten subcategories uses SizeFormats.WidthThicknessHeight, so none of
            // them differs in size format.
            subCategories.Add(new Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategory(Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategoryTypes.Bath, FrameworkStrings.BATH, sanitary, battypes.AsReadOnly(), SizeFormats.WidthThicknessHeight));
            // Reading back the last element returns the instance that was just appended. For
            // example, after the first Add, Count is 1, so index 0 is the bath subcategory. The
            // same expression yields index 1 for bidets, and so on up to index 9 for shower doors.
            subCategory = subCategories[subCategories.Count - 1];

            // In most blocks the first three digits of the ID are shared by the whole block: 501
            // here, 502 for bidets, and so on up to 509 for shower doors. The last three digits
            // count up within the block. Each ID appears only once in this method. This run skips
            // 501006, which is used in the shower list instead. All thirteen bath entries are
            // floor mounted.
            battypes.Add(new SanitaryObjectType(501001, FrameworkStrings.BATHS_DEFAULT, subCategory, MountingTypes.Floor));
            battypes.Add(new SanitaryObjectType(501002, FrameworkStrings.BATHS_WITH_STEPS, subCategory, MountingTypes.Floor));
            battypes.Add(new SanitaryObjectType(501003, FrameworkStrings.CORNER_BATH_CONCAVE, subCategory, MountingTypes.Floor));
            battypes.Add(new SanitaryObjectType(501004, FrameworkStrings.OVAL_TUB_INSTALLATION, subCategory, MountingTypes.Floor));
            battypes.Add(new SanitaryObjectType(501005, FrameworkStrings.BATHS_CONCAVE, subCategory, MountingTypes.Floor));
            battypes.Add(new SanitaryObjectType(501007, FrameworkStrings.BATH, subCategory, MountingTypes.Floor));
            battypes.Add(new SanitaryObjectType(501008, FrameworkStrings.BATH_FREE_STANDING, subCategory, MountingTypes.Floor));
            battypes.Add(new SanitaryObjectType(501009, FrameworkStrings.BATH_WITH_COVER, subCategory, MountingTypes.Floor));
            battypes.Add(new SanitaryObjectType(501010, FrameworkStrings.SIX_CORNER, subCategory, MountingTypes.Floor));
            battypes.Add(new SanitaryObjectType(501011, FrameworkStrings.CONCAVE_CORNER_LEFT, subCategory, MountingTypes.Floor));
            battypes.Add(new SanitaryObjectType(501012, FrameworkStrings.CONCAVE_CORNER_RIGHT, subCategory, MountingTypes.Floor));
            battypes.Add(new SanitaryObjectType(501013, FrameworkStrings.CONCAVE_CORNER_LEFT_WITH_SCREEN, subCategory, MountingTypes.Floor));
            battypes.Add(new SanitaryObjectType(501014, FrameworkStrings.CONCAVE_CORNER_RIGHT_WITH_SCREEN, subCategory, MountingTypes.Floor));

            #endregion

            #region biden
            // The bidet list holds four entries, and its IDs jump from 502003 to 502007.
            List<Priteza.Datamodel.Architect.SanitaryObjects.SanitaryObjectType> bidetypes = new List<Priteza.Datamodel.Architect.SanitaryObjects.SanitaryObjectType>();
            subCategories.Add(new Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategory(Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategoryTypes.Bidet, FrameworkStrings.BIDET, sanitary, bidetypes.AsReadOnly(), SizeFormats.WidthThicknessHeight));
            subCategory = subCategories[subCategories.Count - 1];

            // The first entry of most blocks uses MountingTypes.DEFAULT. The entries after it
            // carry a specific value, here Floor or Wall.
            bidetypes.Add(new SanitaryObjectType(502001, FrameworkStrings.BIDET_DEFAULT, subCategory, MountingTypes.DEFAULT));
            bidetypes.Add(new SanitaryObjectType(502002, FrameworkStrings.BIDET_FLOOR_MOUNTED, subCategory, MountingTypes.Floor));
            bidetypes.Add(new SanitaryObjectType(502003, FrameworkStrings.BIDET_WALL_MOUNTED, subCategory, MountingTypes.Wall));
            bidetypes.Add(new SanitaryObjectType(502007, FrameworkStrings.BIDET_WALL_MOUNTED_FOR_INSTALATION_SYSTEM, subCategory, MountingTypes.Wall));
            #endregion

            #region Смив
            // Flush fittings form an unbroken run of IDs, 503001 through 503012, twelve entries in
            // all.
            List<Priteza.Datamodel.Architect.SanitaryObjects.SanitaryObjectType> flushTypes = new List<Priteza.Datamodel.Architect.SanitaryObjects.SanitaryObjectType>();
            subCategories.Add(new Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategory(Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategoryTypes.Flush, FrameworkStrings.FLUSH, sanitary, flushTypes.AsReadOnly(), SizeFormats.WidthThicknessHeight));
            subCategory = subCategories[subCategories.Count - 1];

            // Only this first flush entry uses DEFAULT. The remaining eleven are all Wall mounted.
            flushTypes.Add(new SanitaryObjectType(503001, FrameworkStrings.FLUSH_DEVICES, subCategory, MountingTypes.DEFAULT));
            flushTypes.Add(new SanitaryObjectType(503002, FrameworkStrings.COVER_TOILET_CISTERN, subCategory, MountingTypes.Wall));
            flushTypes.Add(new SanitaryObjectType(503003, FrameworkStrings.WC_FLUSH_VALVE_COVER, subCategory, MountingTypes.Wall));
            flushTypes.Add(new SanitaryObjectType(503004, FrameworkStrings.ELECTRONIC_URINAL_COVER_PLATE, subCategory, MountingTypes.Wall));
            flushTypes.Add(new SanitaryObjectType(503005, FrameworkStrings.URINAL_FLUSH_VALVE_COVER, subCategory, MountingTypes.Wall));
            flushTypes.Add(new SanitaryObjectType(503006, FrameworkStrings.URINAL_FLUSH_VALVE_EXPOSED, subCategory, MountingTypes.Wall));
            flushTypes.Add(new SanitaryObjectType(503007, FrameworkStrings.ELECTRONIC_URINAL_FLUSH, subCategory, MountingTypes.Wall));
            flushTypes.Add(new SanitaryObjectType(503008, FrameworkStrings.URINAL_FLUSH_VALVE_CONCEALED, subCategory, MountingTypes.Wall));
            flushTypes.Add(new SanitaryObjectType(503009, FrameworkStrings.WC_FLUSH_VALVE_CONCEALED_WITH_FLUSH_PIPE, subCategory, MountingTypes.Wall));
            flushTypes.Add(new SanitaryObjectType(503010, FrameworkStrings.TOILET_CISTERN_WALL_MOUNTED, subCategory, MountingTypes.Wall));
            flushTypes.Add(new SanitaryObjectType(503011, FrameworkStrings.TOILET_CISTERN_FOR_FLOOR_STANDING_WC_WC_MOUNTING, subCategory, MountingTypes.Wall));
            flushTypes.Add(new SanitaryObjectType(503012, FrameworkStrings.TOILET_CISTERN_FLUSH, subCategory, MountingTypes.Wall));
            #endregion

            #region Кади за измиване
            // The shower subcategory mixes ID ranges: its first entry carries 501006 from the bath
            // numbering, and the rest run from 504001 to 504008.
            List<Priteza.Datamodel.Architect.SanitaryObjects.SanitaryObjectType> showerTypes = new List<Priteza.Datamodel.Architect.SanitaryObjects.SanitaryObjectType>();
            subCategories.Add(new Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategory(Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategoryTypes.Shower, FrameworkStrings.SHOWER, sanitary, showerTypes.AsReadOnly(), SizeFormats.WidthThicknessHeight));
            subCategory = subCategories[subCategories.Count - 1];
            // BATH_SCREEN is placed under showers even though its ID follows the bath numbering.
            // Because the parent comes from subCategory, the list an entry is added to decides its
            // parent, not its ID.
            showerTypes.Add(new SanitaryObjectType(501006, FrameworkStrings.BATH_SCREEN, subCategory, MountingTypes.Wall));
            showerTypes.Add(new SanitaryObjectType(504001, FrameworkStrings.SHOWER_SECTIONS_DEFAULT, subCategory, MountingTypes.DEFAULT));
            showerTypes.Add(new SanitaryObjectType(504002, FrameworkStrings.PENTAGON_SHOWER_ENCLOSURE, subCategory, MountingTypes.Floor));
            showerTypes.Add(new SanitaryObjectType(504003, FrameworkStrings.TWO_PART_CORNER_ENTRY, subCategory, MountingTypes.Floor));
            showerTypes.Add(new SanitaryObjectType(504004, FrameworkStrings.THREE_PART_CORNER_ENTRY, subCategory, MountingTypes.Floor));
            showerTypes.Add(new SanitaryObjectType(504005, FrameworkStrings.ROUND_SHOWER, subCategory, MountingTypes.Floor));
            showerTypes.Add(new SanitaryObjectType(504006, FrameworkStrings.ROUND_SHOWER_WITH_2_PARTS, subCategory, MountingTypes.Floor));
            showerTypes.Add(new SanitaryObjectType(504007, FrameworkStrings.ROUND_SHOWER_WITH_3_PARTS, subCategory, MountingTypes.Floor));
            // The shower list ends at 504008, and the shower drain list continues the same 504
            // range from 504009. So the first three digits alone do not identify the subcategory.
            showerTypes.Add(new SanitaryObjectType(504008, FrameworkStrings.DEFAULT_SHOWER_GROUP, subCategory, MountingTypes.DEFAULT));
             #endregion

            #region Шахти за душ
            // The shower drain block follows the same pattern as the others: wrap, append, read
            // back, then fill.
            List<Priteza.Datamodel.Architect.SanitaryObjects.SanitaryObjectType> showerDrainTypes = new List<Priteza.Datamodel.Architect.SanitaryObjects.SanitaryObjectType>();
            subCategories.Add(new Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategory(Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategoryTypes.ShowerDrain, FrameworkStrings.SHOWER_DRAIN, sanitary, showerDrainTypes.AsReadOnly(), SizeFormats.WidthThicknessHeight));
            subCategory = subCategories[subCategories.Count - 1];

            // This type and its subcategory share FrameworkStrings.SHOWER_DRAIN as their label.
            // They remain separate objects, told apart by the subcategory enum value and by ID
            // 504009. The same label sharing occurs for BATH (501007), WASHBASIN (507010) and
            // SHOWER_DOOR (509001).
            showerDrainTypes.Add(new SanitaryObjectType(504009, FrameworkStrings.SHOWER_DRAIN, subCategory, MountingTypes.Floor));
            showerDrainTypes.Add(new SanitaryObjectType(504010, FrameworkStrings.LINEAR_SHOWER_DRAIN, subCategory, MountingTypes.Floor));
            showerDrainTypes.Add(new SanitaryObjectType(504011, FrameworkStrings.SHOWER_DRAIN_WITH_TILEABLE_REGION, subCategory, MountingTypes.Floor));
            showerDrainTypes.Add(new SanitaryObjectType(504012, FrameworkStrings.LINEAR_SHOWER_DRAIN_WITH_TILEABLE_REGION, subCategory, MountingTypes.Floor));
            // This is the only Wall entry in an otherwise floor-mounted list of seven drains.
            showerDrainTypes.Add(new SanitaryObjectType(504013, FrameworkStrings.WALL_SHOWER_DRAIN, subCategory, MountingTypes.Wall));
            showerDrainTypes.Add(new SanitaryObjectType(504014, FrameworkStrings.LINEAR_DRAIN_SHORTABLE, subCategory, MountingTypes.Floor));
            showerDrainTypes.Add(new SanitaryObjectType(504015, FrameworkStrings.LINEAR_DRAIN_SHORTABLE_WITH_TILEABLE_REGION, subCategory, MountingTypes.Floor));
            #endregion

            #region Поддонка
            // Shower trays hold eight entries, 505001 to 505008, and every one is floor mounted.
            List<Priteza.Datamodel.Architect.SanitaryObjects.SanitaryObjectType> showerpan = new List<Priteza.Datamodel.Architect.SanitaryObjects.SanitaryObjectType>();
            subCategories.Add(new Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategory(Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategoryTypes.ShowerTray, FrameworkStrings.SHOWER_TRAY, sanitary, showerpan.AsReadOnly(), SizeFormats.WidthThicknessHeight));
            subCategory = subCategories[subCategories.Count - 1];

            showerpan.Add(new SanitaryObjectType(505001, FrameworkStrings.SHOWER_PAN_DEFAULT, subCategory, MountingTypes.Floor));
            showerpan.Add(new SanitaryObjectType(505002, FrameworkStrings.SHOWER_PAN_CONCAVE, subCategory, MountingTypes.Floor));
            showerpan.Add(new SanitaryObjectType(505003, FrameworkStrings.SHOWER_PAN_PENTAGONAL, subCategory, MountingTypes.Floor));
            showerpan.Add(new SanitaryObjectType(505004, FrameworkStrings.SHOWER_PAN_ROUND, subCategory, MountingTypes.Floor));
            showerpan.Add(new SanitaryObjectType(505005, FrameworkStrings.SHOWER_PAN_QUADRILATERAL, subCategory, MountingTypes.Floor));
            showerpan.Add(new SanitaryObjectType(505006, FrameworkStrings.SHOWER_PAN_WITH_COVER, subCategory, MountingTypes.Floor));
            showerpan.Add(new SanitaryObjectType(505007, FrameworkStrings.FLUSH_FITTING_SHOWER_TRAY, subCategory, MountingTypes.Floor));
            showerpan.Add(new SanitaryObjectType(505008, FrameworkStrings.FLUSH_FITTING_SHOWER_TRAY_TILEABLE, subCategory, MountingTypes.Floor));
            #endregion

            #region Писоари
            // The urinal list has four entries, and 506002 is absent from its numbering.
            List<Priteza.Datamodel.Architect.SanitaryObjects.SanitaryObjectType> urinalsTypes = new List<Priteza.Datamodel.Architect.SanitaryObjects.SanitaryObjectType>();
            subCategories.Add(new Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategory(Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategoryTypes.Urinal, FrameworkStrings.URINAL, sanitary, urinalsTypes.AsReadOnly(), SizeFormats.WidthThicknessHeight));
            subCategory = subCategories[subCategories.Count - 1];

            // The urinal default uses DEFAULT mounting. The lid, partition and flush entries after
            // it are Wall mounted.
            urinalsTypes.Add(new SanitaryObjectType(506001, FrameworkStrings.URINAL_DEFAULT, subCategory, MountingTypes.DEFAULT));
            urinalsTypes.Add(new SanitaryObjectType(506003, FrameworkStrings.URINAL_WITH_LID_WALL_MOUNTED, subCategory, MountingTypes.Wall));
            urinalsTypes.Add(new SanitaryObjectType(506004, FrameworkStrings.URINAL_PARTITION, subCategory, MountingTypes.Wall));
            urinalsTypes.Add(new SanitaryObjectType(506005, FrameworkStrings.URINAL_FLUSH, subCategory, MountingTypes.Wall));
            #endregion

            #region Умивалници
            // With thirteen entries, washbasins use the widest mix of mounting values in the
            // method: DEFAULT, MULTIPLE, WallCorner, Wall, Floor and CORNER_FLOOR_MOUNTED.
            List<Priteza.Datamodel.Architect.SanitaryObjects.SanitaryObjectType> washBasinsTypes = new List<Priteza.Datamodel.Architect.SanitaryObjects.SanitaryObjectType>();
            subCategories.Add(new Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategory(Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategoryTypes.WashBasin, FrameworkStrings.WASHBASIN, sanitary, washBasinsTypes.AsReadOnly(), SizeFormats.WidthThicknessHeight));
            subCategory = subCategories[subCategories.Count - 1];

            // The washbasin IDs start at 507001 and then continue from 507003, so 507002 is not
            // used.
            washBasinsTypes.Add(new SanitaryObjectType(507001, FrameworkStrings.WASHBASIN_DEFAULT, subCategory, MountingTypes.DEFAULT));
            // MULTIPLE is used here and for the two basins with a table. CORNER_WASHBASIN below is
            // the only place in the method that uses CORNER_FLOOR_MOUNTED.
            washBasinsTypes.Add(new SanitaryObjectType(507003, FrameworkStrings.DOUBLE_WASHBASIN, subCategory, MountingTypes.MULTIPLE));
            washBasinsTypes.Add(new SanitaryObjectType(507004, FrameworkStrings.WASHBASIN_BOTTOM_COVER_HALF_COLUMN, subCategory, MountingTypes.WallCorner));
            washBasinsTypes.Add(new SanitaryObjectType(507005, FrameworkStrings.HAND_WASH_BASIN, subCategory, MountingTypes.Wall));
            washBasinsTypes.Add(new SanitaryObjectType(507006, FrameworkStrings.PEDESTAL_WASHBASIN, subCategory, MountingTypes.Floor));
            washBasinsTypes.Add(new SanitaryObjectType(507007, FrameworkStrings.WASHBASIN_WITH_TABLE, subCategory, MountingTypes.MULTIPLE));
            washBasinsTypes.Add(new SanitaryObjectType(507008, FrameworkStrings.CORNER_WASHBASIN_WITH_TABLE, subCategory, MountingTypes.MULTIPLE));
            washBasinsTypes.Add(new SanitaryObjectType(507009, FrameworkStrings.CORNER_WASHBASIN, subCategory, MountingTypes.CORNER_FLOOR_MOUNTED));
            washBasinsTypes.Add(new SanitaryObjectType(507010, FrameworkStrings.WASHBASIN, subCategory, MountingTypes.Wall));
            washBasinsTypes.Add(new SanitaryObjectType(507011, FrameworkStrings.BUILT_IN_WASHBASIN, subCategory, MountingTypes.DEFAULT));
            washBasinsTypes.Add(new SanitaryObjectType(507012, FrameworkStrings.BUILT_UNDER_WASHBASIN, subCategory, MountingTypes.DEFAULT));
            washBasinsTypes.Add(new SanitaryObjectType(507013, FrameworkStrings.BUILT_ON_WASHBASIN, subCategory, MountingTypes.WallCorner));
            washBasinsTypes.Add(new SanitaryObjectType(507014, FrameworkStrings.WASHBASIN_HALF_BUILT_IN, subCategory, MountingTypes.DEFAULT));
            #endregion

            #region Тоалетни
            // The WC list has five entries, and its IDs skip 508002 in the same way as the urinal
            // and washbasin lists.
            List<Priteza.Datamodel.Architect.SanitaryObjects.SanitaryObjectType> wcTypes = new List<Priteza.Datamodel.Architect.SanitaryObjects.SanitaryObjectType>();
            subCategories.Add(new Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategory(Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategoryTypes.WC, FrameworkStrings.WC, sanitary, wcTypes.AsReadOnly(), SizeFormats.WidthThicknessHeight));
            subCategory = subCategories[subCategories.Count - 1];

            // Besides the DEFAULT entry, DOUCHE_WC and WC_WITH_FLUSHING_TANK use MULTIPLE, while
            // the floor and wall variants carry Floor and Wall.
            wcTypes.Add(new SanitaryObjectType(508001, FrameworkStrings.WC_DEFAULT, subCategory, MountingTypes.DEFAULT));
            wcTypes.Add(new SanitaryObjectType(508003, FrameworkStrings.DOUCHE_WC, subCategory, MountingTypes.MULTIPLE));
            wcTypes.Add(new SanitaryObjectType(508004, FrameworkStrings.WC_FLOOR_MOUNTED, subCategory, MountingTypes.Floor));
            wcTypes.Add(new SanitaryObjectType(508005, FrameworkStrings.WC_WALL_MOUNTED, subCategory, MountingTypes.Wall));
            wcTypes.Add(new SanitaryObjectType(508006, FrameworkStrings.WC_WITH_FLUSHING_TANK, subCategory, MountingTypes.MULTIPLE));
            #endregion

            #region Врати за душ
            // Shower doors are the last block, so this subcategory ends up at index 9 of the
            // subcategory list.
            List<Priteza.Datamodel.Architect.SanitaryObjects.SanitaryObjectType> showerdoor = new List<Priteza.Datamodel.Architect.SanitaryObjects.SanitaryObjectType>();
            subCategories.Add(new Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategory(Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategoryTypes.ShowerDoor, FrameworkStrings.SHOWER_DOOR, sanitary, showerdoor.AsReadOnly(), SizeFormats.WidthThicknessHeight));
            subCategory = subCategories[subCategories.Count - 1];

            // All three shower door entries use MountingTypes.DEFAULT.
            showerdoor.Add(new SanitaryObjectType(509001, FrameworkStrings.SHOWER_DOOR, subCategory, MountingTypes.DEFAULT));
            showerdoor.Add(new SanitaryObjectType(509002, FrameworkStrings.SHOWER_DOOR_ROUND, subCategory, MountingTypes.DEFAULT));
            showerdoor.Add(new SanitaryObjectType(509003, FrameworkStrings.SHOWER_DOOR_PENTAGONAL, subCategory, MountingTypes.DEFAULT));
            #endregion

            // On return, the category holds ten subcategories. In order, they contain 13, 4, 12,
            // 9, 7, 8, 4, 13, 5 and 3 types, 78 in total. A new block has to be added before this
            // return, and its position in the subcategory list follows where it is inserted.
            return sanitary;
        }
        #endregion
    }
}
