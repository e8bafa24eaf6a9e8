using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM;

namespace Priteza.Framework.Sanitary.IDM.Helpers
{
    /// <summary> Class for converting some ID to its corresponding
    /// string representation
    /// </summary>
    public class IDMStringHelper
    {
        #region GetShortLanguageID
        /// <summary> 
        /// Returns a two-character string code for the given language.
        /// </summary>
        public static string GetShortLanguageID(string language)
        {
            // Starts empty, but every path through the switch below assigns it, so an empty string
            // is never returned.
            string shortLanguageID = "";

            // Matching is ordinal and case-sensitive on the English language name, so "german" or
            // " German" fall to the default. A null language also lands in the default, because
            // switching on a null string matches no case label.
            switch (language)
            {
                case "German":
                    shortLanguageID = "de";
                    break;
                case "Russian":
                    shortLanguageID = "ru";
                    break;
                case "Slovenian":
                    shortLanguageID = "sl";
                    break;
                case "Croatian":
                    shortLanguageID = "cr";
                    break;
                case "Serbian":
                    shortLanguageID = "cr";
                    break;
                case "French":
                    shortLanguageID = "fr";
                    break;
                case "Dutch":
                    shortLanguageID = "nl";
                    break;
                case "English":
                    shortLanguageID = "en";
                    break;
                // Both names share one code, so a Catalan caller gets the same resources as a
                // Spanish one.
                case "Spanish":
                case "Catalan":
                    shortLanguageID = "es";
                    break;
                case "Czech":
                    shortLanguageID = "cz";
                    break;
                case "Hungarian":
                    shortLanguageID = "hu";
                    break;
                case "Italian":
                    shortLanguageID = "it";
                    break;
                case "Romanian":
                    shortLanguageID = "ro";
                    break;
                case "Polish":
                    shortLanguageID = "pl";
                    break;
                case "Greek":
                    shortLanguageID = "gr";
                    break;
                // Any unlisted or unrecognised language gets "en", so callers always receive a
                // usable two-character code and never an empty one.
                default:
                    shortLanguageID = "en";
                    break;
            }

            // The result is always two characters long, because every branch assigns one of the
            // literals above.
            return shortLanguageID;

        }
        #endregion

        #region GetTypeKeyName
        /// <summary>
        /// Overload for raw numeric catalogue values. The cast does not check that the number is a
        /// defined member of IDMTypeKeys, so unknown numbers are passed on and end up in the
        /// fallback.
        /// </summary>
        public static string GetTypeKeyName(uint typekeyID)
        {
            return GetTypeKeyName((IDMTypeKeys)typekeyID);
        }

        /// <summary>
        /// Maps an article type key to its localized label from FrameworkStrings. Adding a new
        /// IDMTypeKeys member without a case here still works, but it shows the member name instead
        /// of a translated text.
        /// </summary>
        public static string GetTypeKeyName(IDMTypeKeys typekey)
        {
            switch (typekey)
            {
                case IDMTypeKeys.BASE_CABINET:
                    return FrameworkStrings.BASE_CABINET;
                case IDMTypeKeys.TALL_CABINET:
                    return FrameworkStrings.TALL_CABINET;
                case IDMTypeKeys.WALL_CABINET:
                    return FrameworkStrings.WALL_CABINET;
                case IDMTypeKeys.WORKTOP_TOP_CABINET:
                    return FrameworkStrings.WORKTOP_TOP_CABINET;
                case IDMTypeKeys.RECESS_ELEMENTS:
                    return FrameworkStrings.RECESS_ELEMENTS;
                case IDMTypeKeys.HIGHBOARD:
                    return FrameworkStrings.HIGHBOARD;
                case IDMTypeKeys.RECESS_CABINET:
                    return FrameworkStrings.RECESS_CABINET;
                case IDMTypeKeys.SOLITAIRE_FURNITURE:
                    return FrameworkStrings.SOLITAIRE_FURNITURE;
                case IDMTypeKeys.FRONT_ELEMENT:
                    return FrameworkStrings.FRONT_ELEMENT;
                case IDMTypeKeys.MODULE_ELEMENT:
                    return FrameworkStrings.MODULE_ELEMENT;
                case IDMTypeKeys.CORNICE_PROFILE:
                    return FrameworkStrings.CORNICE_PROFILE;
                case IDMTypeKeys.LIGHT_PELMET:
                    return FrameworkStrings.LIGHT_PELMET;
                case IDMTypeKeys.CEILING_FILLER:
                    return FrameworkStrings.CEILING_FILLER;
                case IDMTypeKeys.PLINTH_BLIND:
                    return FrameworkStrings.PLINTH_BLIND;
                case IDMTypeKeys.PLINTH_BOARD:
                    return FrameworkStrings.PLINTH_BOARD;
                case IDMTypeKeys.WORKTOP:
                    return FrameworkStrings.WORKTOP;
                case IDMTypeKeys.WORKTOP_UPSTAND_PROFILE:
                    return FrameworkStrings.WORKTOP_UPSTAND_PROFILE;
                case IDMTypeKeys.COVER_SHELF:
                    return FrameworkStrings.COVER_SHELF;
                case IDMTypeKeys.GALLERY_SHELF_CANOPY:
                    return FrameworkStrings.GALLERY_SHELF_CANOPY;
                case IDMTypeKeys.GALLERY_SHELF_OVERSHELF:
                    return FrameworkStrings.GALLERY_SHELF_OVERSHELF;
                case IDMTypeKeys.CONSTRUCTION_SHELF:
                    return FrameworkStrings.CONSTRUCTION_SHELF;
                case IDMTypeKeys.CHIMNEY:
                    return FrameworkStrings.CHIMNEY;
                case IDMTypeKeys.ELECTRICAL_APPLIANCE:
                    return FrameworkStrings.ELECTRICAL_APPLIANCE;
                case IDMTypeKeys.GAS_APPLIANCE:
                    return FrameworkStrings.GAS_APPLIANCE;
                case IDMTypeKeys.SMALL_APPLIANCE:
                    return FrameworkStrings.SMALL_APPLIANCE;
                case IDMTypeKeys.SINK:
                    return FrameworkStrings.SINK;
                case IDMTypeKeys.FITTING:
                    return FrameworkStrings.FITTING;
                case IDMTypeKeys.LIGHTING:
                    return FrameworkStrings.LIGHTING;
                case IDMTypeKeys.GENERAL_ACCESSORIES:
                    return FrameworkStrings.GENERAL_ACCESSORIES;
                case IDMTypeKeys.MISCELLANEOUS:
                    return FrameworkStrings.MISCELLANEOUS;
                case IDMTypeKeys.BLOCK:
                    return FrameworkStrings.BLOCK;
                case IDMTypeKeys.ADDITIONA_EQUPMENT:
                    return FrameworkStrings.ADDITIONA_EQUPMENT;
                case IDMTypeKeys.VALUE_CLEARING:
                    return FrameworkStrings.VALUE_CLEARING;
                case IDMTypeKeys.RECYCLING_FEES:
                    return FrameworkStrings.RECYCLING_FEES;
                case IDMTypeKeys.INFORMATION_AS_SUBTEXT:
                    return FrameworkStrings.INFORMATION_AS_SUBTEXT;
                case IDMTypeKeys.GENERAL_TEXT_INFORMATION:
                    return FrameworkStrings.GENERAL_TEXT_INFORMATION;
            }

            // Fallback for members without a label and for undefined numeric values. Enum.ToString
            // returns the member name, for example "BLOCK", or the decimal number for a value with
            // no member, for example 9999 gives "9999". The result is therefore never empty.
            return typekey.ToString();
        }
        #endregion

        #region GetInstallationInformationKeyName
        /// <summary>
        /// Maps an installation information key to its localized label. There is no uint overload
        /// here, so callers holding a raw number must cast it to IDMInstallationInformationKey
        /// themselves.
        /// </summary>
        public static string GetInstallationInformationKeyName(IDMInstallationInformationKey installationType)
        {
            switch (installationType)
            {
                case IDMInstallationInformationKey.FOR_INTEGRATED_FITTING:
                    return FrameworkStrings.FOR_INTEGRATED_FITTING;
                case IDMInstallationInformationKey.INSTALLATION:
                    return FrameworkStrings.INSTALLATION;
                case IDMInstallationInformationKey.SUPPORT_BASE:
                    return FrameworkStrings.SUPPORT_BASE;
                case IDMInstallationInformationKey.STAND_ALONE_APPLIANCE:
                    return FrameworkStrings.STAND_ALONE_APPLIANCE;
                case IDMInstallationInformationKey.FULLY_INTEGRATED:
                    return FrameworkStrings.FULLY_INTEGRATED;
                case IDMInstallationInformationKey.INTEGRATED_NICHE:
                    return FrameworkStrings.INTEGRATED_NICHE;
                case IDMInstallationInformationKey.OPEN_NICHE:
                    return FrameworkStrings.OPEN_NICHE;
                case IDMInstallationInformationKey.FLUSH_WITH_FRONT:
                    return FrameworkStrings.FLUSH_WITH_FRONT;
                case IDMInstallationInformationKey.FLUSH_WITH_ELEMENT:
                    return FrameworkStrings.FLUSH_WITH_ELEMENT;
                case IDMInstallationInformationKey.FLUSH_WITH_SURFACE:
                    return FrameworkStrings.FLUSH_WITH_SURFACE;
                case IDMInstallationInformationKey.SURFACE_MOUNTED:
                    return FrameworkStrings.SURFACE_MOUNTED;
                case IDMInstallationInformationKey.MODULES:
                    return FrameworkStrings.MODULES;
                case IDMInstallationInformationKey.STAND_ALONE:
                    return FrameworkStrings.STAND_ALONE;
                case IDMInstallationInformationKey.FREE_HANGING:
                    return FrameworkStrings.FREE_HANGING;
                case IDMInstallationInformationKey.WALL_MOUNTED:
                    return FrameworkStrings.WALL_MOUNTED;
                case IDMInstallationInformationKey.VISIBLE_SIDE:
                    return FrameworkStrings.VISIBLE_SIDE;
                case IDMInstallationInformationKey.SIDE_PLINTH:
                    return FrameworkStrings.SIDE_PLINTH;
                case IDMInstallationInformationKey.MOULDING:
                    return FrameworkStrings.MOULDING;
                case IDMInstallationInformationKey.RETURN:
                    return FrameworkStrings.RETURN;
                case IDMInstallationInformationKey.TRANSITION:
                    return FrameworkStrings.TRANSITION;
                case IDMInstallationInformationKey.MITRE_PROFILING_SURCHARGE:
                    return FrameworkStrings.MITRE_PROFILING_SURCHARGE;
                case IDMInstallationInformationKey.WIDTH_REDUCTION:
                    return FrameworkStrings.WIDTH_REDUCTION;
                case IDMInstallationInformationKey.DEPTH_REDUCTION:
                    return FrameworkStrings.DEPTH_REDUCTION;
                case IDMInstallationInformationKey.HEIGHT_REDUCTION:
                    return FrameworkStrings.HEIGHT_REDUCTION;
                case IDMInstallationInformationKey.CUTOUT:
                    return FrameworkStrings.CUTOUT;
                case IDMInstallationInformationKey.ANGLED_CUT:
                    return FrameworkStrings.ANGLED_CUT;
                case IDMInstallationInformationKey.ROUNDING:
                    return FrameworkStrings.ROUNDING;
                case IDMInstallationInformationKey.CONNECTION:
                    return FrameworkStrings.CONNECTION;
                case IDMInstallationInformationKey.CUTOUT2:
                    return FrameworkStrings.CUTOUT2;
                case IDMInstallationInformationKey.PROCESSING:
                    return FrameworkStrings.PROCESSING;
                case IDMInstallationInformationKey.ROW60CM:
                    return FrameworkStrings.ROW60CM;
                case IDMInstallationInformationKey.CORNER:
                    return FrameworkStrings.CORNER;
                case IDMInstallationInformationKey.ROW60CM_CORNER:
                    return FrameworkStrings.ROW60CM_CORNER;
                case IDMInstallationInformationKey.SPECIAL_CABINET:
                    return FrameworkStrings.SPECIAL_CABINET;
            }

            // Unmapped or undefined keys return the enum member name or the plain number, never an
            // empty string.
            return installationType.ToString();
        }
        #endregion

        #region GetMaterialKeyName
        /// <summary>
        /// Maps a material key to its localized label. Unlike the sibling methods, an unmapped
        /// value does not fall back to the code.
        /// </summary>
        public static string GetMaterialKeyName(IDMMaterialKeys id)
        {
            switch (id)
            {

                case IDMMaterialKeys.KITCHEN_PLASTIC:
                    return FrameworkStrings.KITCHEN_PLASTIC;
                case IDMMaterialKeys.KITCHEN_COREAN:
                    return FrameworkStrings.KITCHEN_COREAN;
                case IDMMaterialKeys.KITCHEN_WOOD:
                    return FrameworkStrings.KITCHEN_WOOD;
                case IDMMaterialKeys.KITCHEN_NATURAL_STONE:
                    return FrameworkStrings.KITCHEN_NATURAL_STONE;
                case IDMMaterialKeys.KITCHEN_METAL:
                    return FrameworkStrings.KITCHEN_METAL;
                case IDMMaterialKeys.KITCHEN_TILES:
                    return FrameworkStrings.KITCHEN_TILES;
                case IDMMaterialKeys.KITCHEN_GLASS:
                    return FrameworkStrings.KITCHEN_GLASS;
                case IDMMaterialKeys.KITCHEN_COMPOSITE_MATERIAL:
                    return FrameworkStrings.KITCHEN_COMPOSITE_MATERIAL;
                case IDMMaterialKeys.KITCHEN_STAINLESSSTEEL:
                    return FrameworkStrings.KITCHEN_STAINLESSSTEEL;
                case IDMMaterialKeys.KITCHEN_ALUMINIUM:
                    return FrameworkStrings.KITCHEN_ALUMINIUM;
                case IDMMaterialKeys.KITCHEN_ENAMELEDSTEEL:
                    return FrameworkStrings.KITCHEN_ENAMELEDSTEEL;
                case IDMMaterialKeys.KITCHEN_CERAMIC:
                    return FrameworkStrings.KITCHEN_CERAMIC;
                // Unknown or undefined material keys return string.Empty, not the code. Callers
                // that display or concatenate the result must allow for an empty label, and an
                // empty result cannot be told apart from a FrameworkStrings entry that is itself
                // empty.
                default:
                    return string.Empty;
            }
        }
        #endregion

        #region GetShapeKeyName
        /// <summary>
        /// Maps a shape key to its localized label. The angle members (45, 90, 135 and the free
        /// angle) are labelled separately from the outline shapes.
        /// </summary>
        public static string GetShapeKeyName(IDMShapeKeys shapeType)
        {

            switch (shapeType)
            {
                case IDMShapeKeys.SQUARE:
                    return FrameworkStrings.SQUARE;
                case IDMShapeKeys.DIAGONAL:
                    return FrameworkStrings.DIAGONAL;
                case IDMShapeKeys.INSIDECURVE:
                    return FrameworkStrings.INSIDECURVE;
                case IDMShapeKeys.SHAPE_ROUND:
                	return FrameworkStrings.SHAPE_ROUND;
                case IDMShapeKeys.HALFROUND_ROUNDING:
                	return FrameworkStrings.HALFROUND_ROUNDING;
                case IDMShapeKeys.ANGLED:
                    return FrameworkStrings.ANGLED;
                case IDMShapeKeys.ZFORM_3D:
                    return FrameworkStrings.ZFORM_3D;
                case IDMShapeKeys.WAVY:
                    return FrameworkStrings.WAVY;
                case IDMShapeKeys.DEGREE45:
                    return FrameworkStrings.DEGREE45;
                case IDMShapeKeys.DEGREE90:
                    return FrameworkStrings.DEGREE90;
                case IDMShapeKeys.DEGREE135:
                    return FrameworkStrings.DEGREE135;
                case IDMShapeKeys.NDEGREE:
                    return FrameworkStrings.NDEGREE;
                // Unmapped or undefined shapes return the enum member name or the decimal value,
                // so the result is never empty.
                default:
                    return shapeType.ToString();
            }
        }
        #endregion

        #region GetTypesSTR

        /// <summary>
        /// Always returns an empty string; typesSTR is never reassigned after its initialisation.
        /// </summary>
        public static string GetTypesSTR()
        {
            string typesSTR = "";

            // The value returned by this lookup is not used.
            IDMVariationDictionary.GetVariationInfoType((uint)IDMVariationTypes.IDM_PROGRAMM_STYLE);

            return typesSTR;
        }

        #endregion

        #region Equipment

        /// <summary>
        /// Overload for raw numeric equipment identifiers. The cast performs no range check, so
        /// undefined numbers reach the fallback of the typed overload.
        /// </summary>
        public static string GetEquipmentKeyName(uint equipmentTypeId)
        {
            return GetEquipmentKeyName((IDMEquipmentTypes)equipmentTypeId);
        }

        /// <summary>
        /// Maps an equipment type to its localized label, covering both cabinet fittings and
        /// appliances.
        /// </summary>
        public static string GetEquipmentKeyName(IDMEquipmentTypes equipmentType)
        {
            switch (equipmentType)
            {
                case IDMEquipmentTypes.UNIVERSAL_CUTTER:
                    return FrameworkStrings.UNIVERSAL_CUTTER;
                case IDMEquipmentTypes.BREAD:
                    return FrameworkStrings.BREAD;
                case IDMEquipmentTypes.ROTATING_SHELF:
                    return FrameworkStrings.ROTATING_SHELF;
                case IDMEquipmentTypes.BOTTLES:
                    return FrameworkStrings.BOTTLES;
                case IDMEquipmentTypes.SHAPE_GLASS:
                    return FrameworkStrings.SHAPE_GLASS;
                case IDMEquipmentTypes.SHAPE_TOWEL:
                    return FrameworkStrings.SHAPE_TOWEL;
                case IDMEquipmentTypes.ITERIOR_DRAWE:
                    return FrameworkStrings.ITERIOR_DRAWE;
                case IDMEquipmentTypes.DETERGENTS_BROOM:
                    return FrameworkStrings.DETERGENTS_BROOM;
                case IDMEquipmentTypes.WASTE_SORTER_SYSTEM:
                    return FrameworkStrings.WASTE_SORTER_SYSTEM;
                case IDMEquipmentTypes.SWIVEL_MECHANISM:
                    return FrameworkStrings.SWIVEL_MECHANISM;
                case IDMEquipmentTypes.EXTRACTABLE_TABLE:
                    return FrameworkStrings.EXTRACTABLE_TABLE;
                case IDMEquipmentTypes.LARDER:
                    return FrameworkStrings.LARDER;
                case IDMEquipmentTypes.LINEN:
                    return FrameworkStrings.LINEN;
                case IDMEquipmentTypes.SPICE:
                    return FrameworkStrings.SPICE;
                case IDMEquipmentTypes.DRYER:
                    return FrameworkStrings.DRYER;
                case IDMEquipmentTypes.COOKER:
                    return FrameworkStrings.COOKER;
                case IDMEquipmentTypes.OVEN:
                    return FrameworkStrings.OVEN;
                case IDMEquipmentTypes.HOB:
                    return FrameworkStrings.HOB;
                case IDMEquipmentTypes.CERAMIC_HOB:
                    return FrameworkStrings.CERAMIC_HOB;
                case IDMEquipmentTypes.EXTRACTOR_HOOD:
                    return FrameworkStrings.EXTRACTOR_HOOD;
                case IDMEquipmentTypes.EXTRACTOR:
                    return FrameworkStrings.EXTRACTOR;
                case IDMEquipmentTypes.EXTRACTOR_ELEMENT:
                    return FrameworkStrings.EXTRACTOR_ELEMENT;
                case IDMEquipmentTypes.MICROWAVE:
                    return FrameworkStrings.MICROWAVE;
                case IDMEquipmentTypes.DISHWASHER:
                    return FrameworkStrings.DISHWASHER;
                case IDMEquipmentTypes.FREEZER:
                    return FrameworkStrings.FREEZER;
                case IDMEquipmentTypes.FRIDGE:
                    return FrameworkStrings.FRIDGE;
                case IDMEquipmentTypes.WASHING_MASHINE:
                    return FrameworkStrings.WASHING_MASHINE;
                case IDMEquipmentTypes.CONTROL_PANEL:
                    return FrameworkStrings.CONTROL_PANEL;
                case IDMEquipmentTypes.DOUBLE_OVEN:
                    return FrameworkStrings.DOUBLE_OVEN;
                case IDMEquipmentTypes.SHAPE_SINK:
                    return FrameworkStrings.SHAPE_SINK;
                case IDMEquipmentTypes.STEAM_COOKER:
                    return FrameworkStrings.STEAM_COOKER;
                case IDMEquipmentTypes.WARMING_ZONE:
                    return FrameworkStrings.WARMING_ZONE;
                case IDMEquipmentTypes.GRILL:
                    return FrameworkStrings.GRILL;
                case IDMEquipmentTypes.FRYER_FRYER:
                    return FrameworkStrings.FRYER_FRYER;
                case IDMEquipmentTypes.CHOPPING_BOARD:
                    return FrameworkStrings.CHOPPING_BOARD;
                case IDMEquipmentTypes.COFFEE_MASHINE:
                    return FrameworkStrings.COFFEE_MASHINE;
                case IDMEquipmentTypes.FRIDGE_FREEZER_COMBINATION:
                    return FrameworkStrings.FRIDGE_FREEZER_COMBINATION;
                case IDMEquipmentTypes.OVEN_MICROWAVE_COMBINATION:
                    return FrameworkStrings.OVEN_MICROWAVE_COMBINATION;
                case IDMEquipmentTypes.OVEN_WARMING:
                    return FrameworkStrings.OVEN_WARMING;
                case IDMEquipmentTypes.LOW_PRESSURE:
                    return FrameworkStrings.LOW_PRESSURE;
                case IDMEquipmentTypes.HIGH_PRESSURE:
                    return FrameworkStrings.HIGH_PRESSURE;
                case IDMEquipmentTypes.TV:
                    return FrameworkStrings.TV;
                case IDMEquipmentTypes.WATER_DISPENCER:
                    return FrameworkStrings.WATER_DISPENCER;
                case IDMEquipmentTypes.DISH_WARMER:
                    return FrameworkStrings.DISH_WARMER;
                case IDMEquipmentTypes.DOWNDRAFT_COOKTOP_EXTRACTOR_FAN:
                    return FrameworkStrings.DOWNDRAFT_COOKTOP_EXTRACTOR_FAN;
                case IDMEquipmentTypes.ICE_CUBE_CUTTER:
                    return FrameworkStrings.ICE_CUBE_CUTTER;
                case IDMEquipmentTypes.BEER_COOLER:
                    return FrameworkStrings.BEER_COOLER;
                case IDMEquipmentTypes.DRAWER:
                    return FrameworkStrings.DRAWER;
            }

            // Unmapped or undefined equipment types return the enum member name or the plain
            // number, so callers always get a non-empty string.
            return equipmentType.ToString();
        }

        #endregion

        #region TypeKeyClass
        /// <summary>
        /// Overload for raw numeric type key class identifiers. There is no range check, and
        /// undefined numbers reach the default branch of the typed overload.
        /// </summary>
        public static string GetTypeKeyClass(uint typeKeyClassID)
        {
            return GetTypeKeyClass((IDMTypeKeyClass)typeKeyClassID);
        }

        /// <summary>
        /// Maps a type key class to its localized label. Some member names are German terms and are
        /// used as they stand, both here and as FrameworkStrings keys.
        /// </summary>
        public static string GetTypeKeyClass(IDMTypeKeyClass typeKeyClass)
        {
            switch (typeKeyClass)
            {
                case IDMTypeKeyClass.NORMAL:
                    return FrameworkStrings.NORMAL;
                case IDMTypeKeyClass.KITCHEN_SHELF:
                    return FrameworkStrings.KITCHEN_SHELF;
                case IDMTypeKeyClass.FRAME:
                    return FrameworkStrings.FRAME;
                case IDMTypeKeyClass.SIDE_CLADDING:
                    return FrameworkStrings.SIDE_CLADDING;
                case IDMTypeKeyClass.REAR_CLADDING:
                    return FrameworkStrings.REAR_CLADDING;
                case IDMTypeKeyClass.FRONT_FACING:
                    return FrameworkStrings.FRONT_FACING;
                case IDMTypeKeyClass.DECORATIVE_FACING:
                    return FrameworkStrings.DECORATIVE_FACING;
                case IDMTypeKeyClass.SHAPED_CHEEK:
                    return FrameworkStrings.SHAPED_CHEEK;
                case IDMTypeKeyClass.ROOM_DIVIDER:
                    return FrameworkStrings.ROOM_DIVIDER;
                case IDMTypeKeyClass.SUBSTRUCTURE:
                    return FrameworkStrings.SUBSTRUCTURE;
                case IDMTypeKeyClass.CAP:
                    return FrameworkStrings.CAP;
                case IDMTypeKeyClass.FILLER:
                    return FrameworkStrings.FILLER;
                case IDMTypeKeyClass.BAFFLE:
                    return FrameworkStrings.BAFFLE;
                case IDMTypeKeyClass.UMBAU:
                    return FrameworkStrings.UMBAU;
                case IDMTypeKeyClass.MODULE_HOUSING:
                    return FrameworkStrings.MODULE_HOUSING;
                case IDMTypeKeyClass.KITCHEN_EINLEGEBODEN:
                    return FrameworkStrings.KITCHEN_EINLEGEBODEN;
                case IDMTypeKeyClass.BAR_TOP:
                    return FrameworkStrings.BAR_TOP;
                case IDMTypeKeyClass.FIXED_TABLE:
                    return FrameworkStrings.FIXED_TABLE;
                case IDMTypeKeyClass.PILASTER:
                    return FrameworkStrings.PILASTER;
                case IDMTypeKeyClass.STOLLEN:
                    return FrameworkStrings.STOLLEN;
                case IDMTypeKeyClass.PANEL:
                    return FrameworkStrings.PANEL;
                case IDMTypeKeyClass.BOARD_TABLE:
                    return FrameworkStrings.BOARD_TABLE;
                case IDMTypeKeyClass.RAIL:
                    return FrameworkStrings.RAIL;
                case IDMTypeKeyClass.EINHEBELMISCHER:
                    return FrameworkStrings.EINHEBELMISCHER;
                case IDMTypeKeyClass.ZWEIGRIFFARMATUR:
                    return FrameworkStrings.ZWEIGRIFFARMATUR;
                case IDMTypeKeyClass.ARMATUREN:
                    return FrameworkStrings.ARMATUREN;
                case IDMTypeKeyClass.UMLUFT:
                    return FrameworkStrings.UMLUFT;
                case IDMTypeKeyClass.ABLUFT:
                    return FrameworkStrings.ABLUFT;
                case IDMTypeKeyClass.KITCHEN_ACCESSORY:
                    return FrameworkStrings.KITCHEN_ACCESSORY;
                // Unmapped or undefined classes return the enum member name or the decimal value,
                // never an empty string.
                default:
                    return typeKeyClass.ToString();
            }
        }
        #endregion

        #region Front appearance type
        /// <summary>
        /// Overload for raw numeric front appearance identifiers. The cast accepts any uint,
        /// including values with no member.
        /// </summary>
        public static string GetFrontAppearanceName(uint frontAppearanceTypeId)
        {
            return GetFrontAppearanceName((IDMFrontAppearanceTypes)frontAppearanceTypeId);
        }

        /// <summary>
        /// Maps a front appearance type to its localized label. Besides door and drawer fronts, the
        /// same enum holds sink bowl layouts, tap spout variants and hob ring counts, and all of
        /// them are resolved here.
        /// </summary>
        public static string GetFrontAppearanceName(IDMFrontAppearanceTypes frontAppearanceType)
        {
            switch (frontAppearanceType)
            {
                case IDMFrontAppearanceTypes.FRONT_APPEREANCE_DOOR:
                    return FrameworkStrings.FRONT_APPEREANCE_DOOR;
                case IDMFrontAppearanceTypes.FRONT_APPEREANCE_DRAWER:
                    return FrameworkStrings.FRONT_APPEREANCE_DRAWER;
                case IDMFrontAppearanceTypes.FRONT_APPEREANCE_PULL_OUT:
                    return FrameworkStrings.FRONT_APPEREANCE_PULL_OUT;
                case IDMFrontAppearanceTypes.FRONT_APPEREANCE_GLASS_DOOR:
                    return FrameworkStrings.FRONT_APPEREANCE_GLASS_DOOR;
                case IDMFrontAppearanceTypes.FRONT_APPEREANCE_LID_FLAP:
                    return FrameworkStrings.FRONT_APPEREANCE_LID_FLAP;
                case IDMFrontAppearanceTypes.FRONT_APPEREANCE_SWITCH_CABINET_BEZEL:
                    return FrameworkStrings.FRONT_APPEREANCE_SWITCH_CABINET_BEZEL;
                case IDMFrontAppearanceTypes.FRONT_APPEREANCE_BLIND:
                    return FrameworkStrings.FRONT_APPEREANCE_BLIND;
                case IDMFrontAppearanceTypes.FRONT_APPEREANCE_SLIDING_DOOR:
                    return FrameworkStrings.FRONT_APPEREANCE_SLIDING_DOOR;
                case IDMFrontAppearanceTypes.FRONT_APPEREANCE_FOLDING_DOOR:
                    return FrameworkStrings.FRONT_APPEREANCE_FOLDING_DOOR;
                case IDMFrontAppearanceTypes.FRONT_APPEREANCE_ROLLERSHUTTER_FRONT:
                    return FrameworkStrings.FRONT_APPEREANCE_ROLLERSHUTTER_FRONT;
                case IDMFrontAppearanceTypes.FRONT_APPEREANCE_DOOR_DRAWER:
                    return FrameworkStrings.FRONT_APPEREANCE_DOOR_DRAWER;
                case IDMFrontAppearanceTypes.FRONT_APPEREANCE_PULL_OUT_DRAWER:
                    return FrameworkStrings.FRONT_APPEREANCE_PULL_OUT_DRAWER;
                case IDMFrontAppearanceTypes.FRONT_APPEREANCE_DRAWER_BLIND:
                    return FrameworkStrings.FRONT_APPEREANCE_DRAWER_BLIND;
                case IDMFrontAppearanceTypes.FRONT_APPEREANCE_PULL_OUT_DOOR:
                    return FrameworkStrings.FRONT_APPEREANCE_PULL_OUT_DOOR;
                case IDMFrontAppearanceTypes.FRONT_APPEREANCE_PULL_OUT_DRAWER_DOOR:
                    return FrameworkStrings.FRONT_APPEREANCE_PULL_OUT_DRAWER_DOOR;
                case IDMFrontAppearanceTypes.FRONT_APPEREANCE_DOOR_FLAP:
                    return FrameworkStrings.FRONT_APPEREANCE_DOOR_FLAP;
                case IDMFrontAppearanceTypes.FRONT_APPEREANCE_PULLOUT_DRAWER_FLAP:
                    return FrameworkStrings.FRONT_APPEREANCE_PULLOUT_DRAWER_FLAP;
                case IDMFrontAppearanceTypes.FRONT_APPEREANCE_DRAWER_ROLLERSHUTTER_FRONT:
                    return FrameworkStrings.FRONT_APPEREANCE_DRAWER_ROLLERSHUTTER_FRONT;
                case IDMFrontAppearanceTypes.FRONT_APPEREANCE_WITHOUT_FRONT:
                    return FrameworkStrings.FRONT_APPEREANCE_WITHOUT_FRONT;
                case IDMFrontAppearanceTypes.FRONT_APPEREANCE_1BOWL_WITHOUT_STRAINER_BOWL:
                    return FrameworkStrings.FRONT_APPEREANCE_1BOWL_WITHOUT_STRAINER_BOWL;
                case IDMFrontAppearanceTypes.FRONT_APPEREANCE_1_5BOWLS_WITHOUT_STRAINER_BOWL:
                    return FrameworkStrings.FRONT_APPEREANCE_1_5BOWLS_WITHOUT_STRAINER_BOWL;
                case IDMFrontAppearanceTypes.FRONT_APPEREANCE_2BOWLS_WITHOUT_STRAINER_BOWL:
                    return FrameworkStrings.FRONT_APPEREANCE_2BOWLS_WITHOUT_STRAINER_BOWL;
                case IDMFrontAppearanceTypes.FRONT_APPEREANCE_1BOWL_WITH_STRAINER_BOWL:
                    return FrameworkStrings.FRONT_APPEREANCE_1BOWL_WITH_STRAINER_BOWL;
                case IDMFrontAppearanceTypes.FRONT_APPEREANCE_1_5BOWLS_WITH_STRAINER_BOWL:
                    return FrameworkStrings.FRONT_APPEREANCE_1_5BOWLS_WITH_STRAINER_BOWL;
                case IDMFrontAppearanceTypes.FRONT_APPEREANCE_2BOWLS_WITH_STRAINER_BOWL:
                    return FrameworkStrings.FRONT_APPEREANCE_2BOWLS_WITH_STRAINER_BOWL;
                case IDMFrontAppearanceTypes.FRONT_APPEREANCE_STRAINER_BOWL:
                    return FrameworkStrings.FRONT_APPEREANCE_STRAINER_BOWL;
                case IDMFrontAppearanceTypes.FRONT_APPEREANCE_1_5_BOWLS_WITH_RUBBISH_CONTAINER:
                    return FrameworkStrings.FRONT_APPEREANCE_1_5_BOWLS_WITH_RUBBISH_CONTAINER;
                case IDMFrontAppearanceTypes.FRONT_APPEREANCE_2_BOWLS_WITH_RUBBISH_CONTAINER:
                    return FrameworkStrings.FRONT_APPEREANCE_2_BOWLS_WITH_RUBBISH_CONTAINER;
                case IDMFrontAppearanceTypes.FRONT_APPEREANCE_1_BOWL_WITH_STRAINER_BOWL_AND_RUBBISH:
                    return FrameworkStrings.FRONT_APPEREANCE_1_BOWL_WITH_STRAINER_BOWL_AND_RUBBISH;
                case IDMFrontAppearanceTypes.FRONT_APPEREANCE_1_5_BOWLS_WITH_STRAINER_BOWL_AND_RUBBISH:
                    return FrameworkStrings.FRONT_APPEREANCE_1_5_BOWLS_WITH_STRAINER_BOWL_AND_RUBBISH;
                case IDMFrontAppearanceTypes.FRONT_APPEREANCE_RUBBISH:
                    return FrameworkStrings.FRONT_APPEREANCE_RUBBISH;
                case IDMFrontAppearanceTypes.FRONT_APPEREANCE_WITH_SPOUT:
                    return FrameworkStrings.FRONT_APPEREANCE_WITH_SPOUT;
                case IDMFrontAppearanceTypes.FRONT_APPEREANCE_WITH_SPOUT_REPOSITIONED_UNINSTALLED:
                    return FrameworkStrings.FRONT_APPEREANCE_WITH_SPOUT_REPOSITIONED_UNINSTALLED;
                case IDMFrontAppearanceTypes.FRONT_APPEREANCE_WITHE_HOSE_SPRAY_HEAD:
                    return FrameworkStrings.FRONT_APPEREANCE_WITHE_HOSE_SPRAY_HEAD;
                case IDMFrontAppearanceTypes.FRONT_APPEREANCE_WITHE_HOSE_SPRAY_HEAD_REPOSITIONED_UNINSTALLED:
                    return FrameworkStrings.FRONT_APPEREANCE_WITHE_HOSE_SPRAY_HEAD_REPOSITIONED_UNINSTALLED;
                // The ring members are spelled out one by one from 1 to 9. A ring count outside
                // this range has no case and falls back to ToString.
                case IDMFrontAppearanceTypes.FRONT_APPEREANCE_1_RING:
                    return FrameworkStrings.FRONT_APPEREANCE_1_RING;
                case IDMFrontAppearanceTypes.FRONT_APPEREANCE_2_RING:
                    return FrameworkStrings.FRONT_APPEREANCE_2_RING;
                case IDMFrontAppearanceTypes.FRONT_APPEREANCE_3_RING:
                    return FrameworkStrings.FRONT_APPEREANCE_3_RING;
                case IDMFrontAppearanceTypes.FRONT_APPEREANCE_4_RING:
                    return FrameworkStrings.FRONT_APPEREANCE_4_RING;
                case IDMFrontAppearanceTypes.FRONT_APPEREANCE_5_RING:
                    return FrameworkStrings.FRONT_APPEREANCE_5_RING;
                case IDMFrontAppearanceTypes.FRONT_APPEREANCE_6_RING:
                    return FrameworkStrings.FRONT_APPEREANCE_6_RING;
                case IDMFrontAppearanceTypes.FRONT_APPEREANCE_7_RING:
                    return FrameworkStrings.FRONT_APPEREANCE_7_RING;
                case IDMFrontAppearanceTypes.FRONT_APPEREANCE_8_RING:
                    return FrameworkStrings.FRONT_APPEREANCE_8_RING;
                case IDMFrontAppearanceTypes.FRONT_APPEREANCE_9_RING:
                    return FrameworkStrings.FRONT_APPEREANCE_9_RING;
            }

            // Unmapped or undefined appearance types return the enum member name or the decimal
            // number.
            return frontAppearanceType.ToString();
        }
        #endregion

        #region GetVariationType
        /// <summary>
        /// Overload for raw numeric variation type identifiers. Any uint is accepted, and undefined
        /// values reach the fallback of the typed overload.
        /// </summary>
        public static string GetVariationTypeName(uint typeID)
        {
            return GetVariationTypeName((IDMVariationTypes)typeID);
        }

        /// <summary>
        /// Accepts a feature identifier as text, as it can arrive from catalogue data. A numeric
        /// string is resolved to its label, and anything else is returned unchanged.
        /// </summary>
        public static string GetVariationTypeName(string featureID)
        {
            uint id;
            // uint.TryParse with the default integer style accepts leading and trailing white
            // space, so " 12 " parses. It rejects a leading minus sign, decimals, an empty string,
            // null, and values above 4294967295.
            if (uint.TryParse(featureID, out id))
            {
                // A numeric string that is not a defined member still goes through the typed
                // overload and comes back as its decimal text. For example, "777" returns "777"
                // when 777 has no member.
                return GetVariationTypeName((IDMVariationTypes)id);
            }
            else
            {
                // A non-numeric identifier is passed through as it is. A null featureID therefore
                // returns null, and an empty one returns an empty string.
                return featureID;
            }
        }

        /// <summary>
        /// Maps a variation type to its localized label. This is the largest mapping, covering
        /// programme style, fronts, carcase, handles, plinth, shelves, worktops, appliances, sinks
        /// and the numbered miscellaneous slots.
        /// </summary>
        public static string GetVariationTypeName(IDMVariationTypes variationType)
        {
            switch (variationType)
            {
                case IDMVariationTypes.IDM_PROGRAMM_STYLE:
                    return FrameworkStrings.IDM_PROGRAMM_STYLE;
                case IDMVariationTypes.IDM_SERIAL_NUMBER:
                    return FrameworkStrings.IDM_SERIAL_NUMBER;
                case IDMVariationTypes.IDM_FRONT_FINISH:
                    return FrameworkStrings.IDM_FRONT_FINISH;
                case IDMVariationTypes.IDM_FRONT_COLOUR_1:
                    return FrameworkStrings.IDM_FRONT_COLOUR_1;
                case IDMVariationTypes.IDM_FRONT_COLOUR_2:
                    return FrameworkStrings.IDM_FRONT_COLOUR_2;
                case IDMVariationTypes.IDM_FRONT_COLOUR_3:
                    return FrameworkStrings.IDM_FRONT_COLOUR_3;
                case IDMVariationTypes.IDM_EDGE_COLOUR_FRONT:
                    return FrameworkStrings.IDM_EDGE_COLOUR_FRONT;
                case IDMVariationTypes.IDM_FRONT_COMBINATION:
                    return FrameworkStrings.IDM_FRONT_COMBINATION;
                case IDMVariationTypes.IDM_FRONT_GROUP:
                    return FrameworkStrings.IDM_FRONT_GROUP;
                case IDMVariationTypes.IDM_FRONT_FINISH_CONTRAST_COLOUR_1:
                    return FrameworkStrings.IDM_FRONT_FINISH_CONTRAST_COLOUR_1;
                case IDMVariationTypes.IDM_FRONT_COLOUR_1_CONTRAST_COLOUR_1:
                    return FrameworkStrings.IDM_FRONT_COLOUR_1_CONTRAST_COLOUR_1;
                case IDMVariationTypes.IDM_FRONT_COLOUR_2_CONTRAST_COLOUR_1:
                    return FrameworkStrings.IDM_FRONT_COLOUR_2_CONTRAST_COLOUR_1;
                case IDMVariationTypes.IDM_FRONT_COLOUR_3_CONTRAST_COLOUR_1:
                    return FrameworkStrings.IDM_FRONT_COLOUR_3_CONTRAST_COLOUR_1;
                case IDMVariationTypes.IDM_EDGE_COLOUR_FRONT_CONTRAST_COLOUR_1:
                    return FrameworkStrings.IDM_EDGE_COLOUR_FRONT_CONTRAST_COLOUR_1;
                case IDMVariationTypes.IDM_FRONT_COMBINATION_CONTRAST_COLOUR_1:
                    return FrameworkStrings.IDM_FRONT_COMBINATION_CONTRAST_COLOUR_1;
                case IDMVariationTypes.IDM_FRONT_FINISH_CONTRAST_COLOUR_2:
                    return FrameworkStrings.IDM_FRONT_FINISH_CONTRAST_COLOUR_2;
                case IDMVariationTypes.IDM_FRONT_COLOUR_1_CONTRAST_COLOUR_2:
                    return FrameworkStrings.IDM_FRONT_COLOUR_1_CONTRAST_COLOUR_2;
                case IDMVariationTypes.IDM_FRONT_COLOUR_2_CONTRAST_COLOUR_2:
                    return FrameworkStrings.IDM_FRONT_COLOUR_2_CONTRAST_COLOUR_2;
                case IDMVariationTypes.IDM_FRONT_COLOUR_3_CONTRAST_COLOUR_2:
                    return FrameworkStrings.IDM_FRONT_COLOUR_3_CONTRAST_COLOUR_2;
                case IDMVariationTypes.IDM_EDGE_COLOUR_FRONT_CONTRAST_COLOUR_2:
                    return FrameworkStrings.IDM_EDGE_COLOUR_FRONT_CONTRAST_COLOUR_2;
                case IDMVariationTypes.IDM_FRONT_COMBINATION_CONTRAST_COLOUR_2:
                    return FrameworkStrings.IDM_FRONT_COMBINATION_CONTRAST_COLOUR_2;
                case IDMVariationTypes.IDM_GLASS_FINISH:
                    return FrameworkStrings.IDM_GLASS_FINISH;
                case IDMVariationTypes.IDM_GLASS_COLOUR:
                    return FrameworkStrings.IDM_GLASS_COLOUR;
                case IDMVariationTypes.IDM_MULLION_TYPE:
                    return FrameworkStrings.IDM_MULLION_TYPE;
                case IDMVariationTypes.IDM_MULLION_COLOUR:
                    return FrameworkStrings.IDM_MULLION_COLOUR;
                case IDMVariationTypes.IDM_TYPE_GLASS_DOOR_FRAME:
                    return FrameworkStrings.IDM_TYPE_GLASS_DOOR_FRAME;
                case IDMVariationTypes.IDM_COLOUR_GLASS_DOOR_FRAME:
                    return FrameworkStrings.IDM_COLOUR_GLASS_DOOR_FRAME;
                case IDMVariationTypes.IDM_TYPE_ROLLER_SHUTTER:
                    return FrameworkStrings.IDM_TYPE_ROLLER_SHUTTER;
                case IDMVariationTypes.IDM_COLOUR_ROLLER_SHUTTER:
                    return FrameworkStrings.IDM_COLOUR_ROLLER_SHUTTER;
                case IDMVariationTypes.IDM_TYPE_CONTAINER:
                    return FrameworkStrings.IDM_TYPE_CONTAINER;
                case IDMVariationTypes.IDM_COLOUR_CONTAINER:
                    return FrameworkStrings.IDM_COLOUR_CONTAINER;
                case IDMVariationTypes.IDM_TYPE_CARCASE:
                    return FrameworkStrings.IDM_TYPE_CARCASE;
                case IDMVariationTypes.IDM_CARCASE_COMBINATION:
                    return FrameworkStrings.IDM_CARCASE_COMBINATION;
                case IDMVariationTypes.IDM_EXTERIOR_CARCASE_COLOUR:
                    return FrameworkStrings.IDM_EXTERIOR_CARCASE_COLOUR;
                case IDMVariationTypes.IDM_INTERIOR_CARCASE_COLOUR:
                    return FrameworkStrings.IDM_INTERIOR_CARCASE_COLOUR;
                case IDMVariationTypes.IDM_EDGE_CARCASE:
                    return FrameworkStrings.IDM_EDGE_CARCASE;
                case IDMVariationTypes.IDM_EDGE_COLOUR_CARCASE:
                    return FrameworkStrings.IDM_EDGE_COLOUR_CARCASE;
                case IDMVariationTypes.IDM_TYPE_VISIBLE_SIDE:
                    return FrameworkStrings.IDM_TYPE_VISIBLE_SIDE;
                case IDMVariationTypes.IDM_COLOUR_VISIBLE_SIDE:
                    return FrameworkStrings.IDM_COLOUR_VISIBLE_SIDE;
                case IDMVariationTypes.IDM_INTERIOR_CARCASE_COLOUR_FOR_GLASS_DOOR_CABINETS:
                    return FrameworkStrings.IDM_INTERIOR_CARCASE_COLOUR_FOR_GLASS_DOOR_CABINETS;
                case IDMVariationTypes.IDM_INTERIOR_CARCASE_FOR_GLASS_DOOR_CABINETS:
                    return FrameworkStrings.IDM_INTERIOR_CARCASE_FOR_GLASS_DOOR_CABINETS;
                case IDMVariationTypes.IDM_TYPE_HANDLE:
                    return FrameworkStrings.IDM_TYPE_HANDLE;
                case IDMVariationTypes.IDM_HANDLE_COLOUR_1:
                    return FrameworkStrings.IDM_HANDLE_COLOUR_1;
                case IDMVariationTypes.IDM_HANDLE_COLOUR_2:
                    return FrameworkStrings.IDM_HANDLE_COLOUR_2;
                case IDMVariationTypes.IDM_COMBINATION_OF_HANDLES:
                    return FrameworkStrings.IDM_COMBINATION_OF_HANDLES;
                case IDMVariationTypes.IDM_HANDLE_POSITIONS:
                    return FrameworkStrings.IDM_HANDLE_POSITIONS;
                case IDMVariationTypes.IDM_TYPE_PLINTH:
                    return FrameworkStrings.IDM_TYPE_PLINTH;
                case IDMVariationTypes.IDM_PLINTH_COLOUR:
                    return FrameworkStrings.IDM_PLINTH_COLOUR;
                case IDMVariationTypes.IDM_PLINTH_HEIGHT:
                    return FrameworkStrings.IDM_PLINTH_HEIGHT;
                case IDMVariationTypes.IDM_TYPE_PLINTH_BOTTOM:
                    return FrameworkStrings.IDM_TYPE_PLINTH_BOTTOM;
                case IDMVariationTypes.IDM_COLOUR_PLINTH_BOTTOM:
                    return FrameworkStrings.IDM_COLOUR_PLINTH_BOTTOM;
                case IDMVariationTypes.IDM_TYPE_SHELVES:
                    return FrameworkStrings.IDM_TYPE_SHELVES;
                case IDMVariationTypes.IDM_COLOUR_SHELVES:
                    return FrameworkStrings.IDM_COLOUR_SHELVES;
                case IDMVariationTypes.IDM_TYPE_CORNICE:
                    return FrameworkStrings.IDM_TYPE_CORNICE;
                case IDMVariationTypes.IDM_COLOUR_CORNICE:
                    return FrameworkStrings.IDM_COLOUR_CORNICE;
                case IDMVariationTypes.IDM_TYPE_LIGHT_PELMENT:
                    return FrameworkStrings.IDM_TYPE_LIGHT_PELMENT;
                case IDMVariationTypes.IDM_COLOUR_LIGHT_PELMET:
                    return FrameworkStrings.IDM_COLOUR_LIGHT_PELMET;
                case IDMVariationTypes.IDM_TYPE_CEILING_FILLER:
                    return FrameworkStrings.IDM_TYPE_CEILING_FILLER;
                case IDMVariationTypes.IDM_COLOUR_CEILING_FILLER:
                    return FrameworkStrings.IDM_COLOUR_CEILING_FILLER;
                case IDMVariationTypes.IDM_TYPE_FILLER:
                    return FrameworkStrings.IDM_TYPE_FILLER;
                case IDMVariationTypes.IDM_COLOUR_BOTTOPM_LEDGE:
                    return FrameworkStrings.IDM_COLOUR_BOTTOPM_LEDGE;
                case IDMVariationTypes.IDM_TYPE_GALLERY_SHELF:
                    return FrameworkStrings.IDM_TYPE_GALLERY_SHELF;
                case IDMVariationTypes.IDM_COLOUR_GALLERY_SHELF:
                    return FrameworkStrings.IDM_COLOUR_GALLERY_SHELF;
                case IDMVariationTypes.IDM_TYPE_GALLERY_SHELF_EDGE:
                    return FrameworkStrings.IDM_TYPE_GALLERY_SHELF_EDGE;
                case IDMVariationTypes.IDM_COLOUR_GALLERY_SHELF_EDGE:
                    return FrameworkStrings.IDM_COLOUR_GALLERY_SHELF_EDGE;
                case IDMVariationTypes.IDM_TYPE_BOARD:
                    return FrameworkStrings.IDM_TYPE_BOARD;
                case IDMVariationTypes.IDM_COLOUR_BOARD:
                    return FrameworkStrings.IDM_COLOUR_BOARD;
                case IDMVariationTypes.IDM_TYPE_BOARD_EDGE:
                    return FrameworkStrings.IDM_TYPE_BOARD_EDGE;
                case IDMVariationTypes.IDM_COLOUR_BOARD_EDGE:
                    return FrameworkStrings.IDM_COLOUR_BOARD_EDGE;
                case IDMVariationTypes.IDM_TYPE_SIDE_PANELS_BARS:
                    return FrameworkStrings.IDM_TYPE_SIDE_PANELS_BARS;
                case IDMVariationTypes.IDM_COLOUR_SIDE_PANELS_BARS:
                    return FrameworkStrings.IDM_COLOUR_SIDE_PANELS_BARS;
                case IDMVariationTypes.IDM_TYPE_BAR_PANEL_EDGE:
                    return FrameworkStrings.IDM_TYPE_BAR_PANEL_EDGE;
                case IDMVariationTypes.IDM_COLOUR_BAR_PANEL_EDGE:
                    return FrameworkStrings.IDM_COLOUR_BAR_PANEL_EDGE;
                case IDMVariationTypes.IDM_TYPE_BOTTOM_SHELF:
                    return FrameworkStrings.IDM_TYPE_BOTTOM_SHELF;
                case IDMVariationTypes.IDM_COLOUR_BOTTOM_SHELF:
                    return FrameworkStrings.IDM_COLOUR_BOTTOM_SHELF;
                case IDMVariationTypes.IDM_TYPE_BOTTOM_SHELF_EDGE:
                    return FrameworkStrings.IDM_TYPE_BOTTOM_SHELF_EDGE;
                case IDMVariationTypes.IDM_COLOUR_BOTTOM_SHELF_EDGE:
                    return FrameworkStrings.IDM_COLOUR_BOTTOM_SHELF_EDGE;
                case IDMVariationTypes.IDM_TYPE_RECESS:
                    return FrameworkStrings.IDM_TYPE_RECESS;
                case IDMVariationTypes.IDM_COLOUR_RECESS:
                    return FrameworkStrings.IDM_COLOUR_RECESS;
                case IDMVariationTypes.IDM_TYPE_RECESS_ACCESSORIES:
                    return FrameworkStrings.IDM_TYPE_RECESS_ACCESSORIES;
                case IDMVariationTypes.IDM_COLOUR_RECESS_ACCESSORIES:
                    return FrameworkStrings.IDM_COLOUR_RECESS_ACCESSORIES;
                case IDMVariationTypes.IDM_TYPE_PILASTER:
                    return FrameworkStrings.IDM_TYPE_PILASTER;
                case IDMVariationTypes.IDM_COLOUR_PILASTER:
                    return FrameworkStrings.IDM_COLOUR_PILASTER;
                case IDMVariationTypes.IDM_TYPE_PILASTER_EDGE:
                    return FrameworkStrings.IDM_TYPE_PILASTER_EDGE;
                case IDMVariationTypes.IDM_COLOUR_PILASTER_EDGE:
                    return FrameworkStrings.IDM_COLOUR_PILASTER_EDGE;
                case IDMVariationTypes.IDM_TYPE_WORKTOP:
                    return FrameworkStrings.IDM_TYPE_WORKTOP;
                case IDMVariationTypes.IDM_COLOUR_WORKTOP:
                    return FrameworkStrings.IDM_COLOUR_WORKTOP;
                case IDMVariationTypes.IDM_TYPE_WORKTOP_EDGE:
                    return FrameworkStrings.IDM_TYPE_WORKTOP_EDGE;
                case IDMVariationTypes.IDM_COLOUR_WORKTOP_EDGE:
                    return FrameworkStrings.IDM_COLOUR_WORKTOP_EDGE;
                case IDMVariationTypes.IDM_TYPE_COUNTERTOP:
                    return FrameworkStrings.IDM_TYPE_COUNTERTOP;
                case IDMVariationTypes.IDM_COLOUR_COUNTERTOP:
                    return FrameworkStrings.IDM_COLOUR_COUNTERTOP;
                case IDMVariationTypes.IDM_TYPE_COUNTERTOP_EDGE:
                    return FrameworkStrings.IDM_TYPE_COUNTERTOP_EDGE;
                case IDMVariationTypes.IDM_COLOUR_COUNTERTOP_EDGE:
                    return FrameworkStrings.IDM_COLOUR_COUNTERTOP_EDGE;
                case IDMVariationTypes.IDM_TYPE_COVER_SHELF:
                    return FrameworkStrings.IDM_TYPE_COVER_SHELF;
                case IDMVariationTypes.IDM_COLOUR_COVER_SHELF:
                    return FrameworkStrings.IDM_COLOUR_COVER_SHELF;
                case IDMVariationTypes.IDM_TYPE_COVER_SHELF_EDGE:
                    return FrameworkStrings.IDM_TYPE_COVER_SHELF_EDGE;
                case IDMVariationTypes.IDM_COLOUR_COVER_SHELF_EDGE:
                    return FrameworkStrings.IDM_COLOUR_COVER_SHELF;
                case IDMVariationTypes.IDM_TYPE_ATTACHMENT_TABLE:
                    return FrameworkStrings.IDM_TYPE_ATTACHMENT_TABLE;
                case IDMVariationTypes.IDM_COLOUR_ATTACHMENT_TABLE:
                    return FrameworkStrings.IDM_COLOUR_ATTACHMENT_TABLE;
                case IDMVariationTypes.IDM_TYPE_ATTACHMENT_TABLE_EDGE:
                    return FrameworkStrings.IDM_TYPE_ATTACHMENT_TABLE_EDGE;
                case IDMVariationTypes.IDM_COLOUR_ATTACHMENT_TABLE_EDGE:
                    return FrameworkStrings.IDM_COLOUR_ATTACHMENT_TABLE_EDGE;
                case IDMVariationTypes.IDM_TYPE_WORKTOP_UPSTAND:
                    return FrameworkStrings.IDM_TYPE_WORKTOP_UPSTAND;
                case IDMVariationTypes.IDM_COLOUR_WORKTOP_UPSTAND:
                    return FrameworkStrings.IDM_COLOUR_WORKTOP_UPSTAND;
                case IDMVariationTypes.IDM_TYPE_DRAWER:
                    return FrameworkStrings.IDM_TYPE_DRAWER;
                case IDMVariationTypes.IDM_COLOUR_DRAWER:
                    return FrameworkStrings.IDM_COLOUR_DRAWER;
                case IDMVariationTypes.IDM_TYPE_PULL_OUT:
                    return FrameworkStrings.IDM_TYPE_PULL_OUT;
                case IDMVariationTypes.IDM_COLOUR_PULL_OUT:
                    return FrameworkStrings.IDM_COLOUR_PULL_OUT;
                case IDMVariationTypes.IDM_SHAPE_WORKTOP:
                    return FrameworkStrings.IDM_SHAPE_WORKTOP;
                case IDMVariationTypes.IDM_SHAPE_CORNICE:
                    return FrameworkStrings.IDM_SHAPE_CORNICE;
                case IDMVariationTypes.IDM_SHAPE_LIGHT_PELMET:
                    return FrameworkStrings.IDM_SHAPE_LIGHT_PELMET;
                case IDMVariationTypes.IDM_SHAPE_PLINTH:
                    return FrameworkStrings.IDM_SHAPE_PLINTH;
                case IDMVariationTypes.IDM_SHAPE_WORKTOP_UPSTAND:
                    return FrameworkStrings.IDM_SHAPE_WORKTOP_UPSTAND;
                case IDMVariationTypes.IDM_SHAPE_COVER_SHELF:
                    return FrameworkStrings.IDM_SHAPE_COVER_SHELF;
                case IDMVariationTypes.IDM_SHAPE_COUNTERTOP:
                    return FrameworkStrings.IDM_SHAPE_COUNTERTOP;
                case IDMVariationTypes.IDM_TYPE_ELECTRICAL_APPLIANCE:
                    return FrameworkStrings.IDM_TYPE_ELECTRICAL_APPLIANCE;
                case IDMVariationTypes.IDM_COLOUR_ELECTRICAL_APPLIANCE:
                    return FrameworkStrings.IDM_COLOUR_ELECTRICAL_APPLIANCE;
                case IDMVariationTypes.IDM_COLOUR_ELECTR_APPLIANCES_ACCESSORIES:
                    return FrameworkStrings.IDM_COLOUR_ELECTR_APPLIANCES_ACCESSORIES;
                case IDMVariationTypes.IDM_TYPE_SINK:
                    return FrameworkStrings.IDM_TYPE_SINK;
                case IDMVariationTypes.IDM_COLOUR_SINK:
                    return FrameworkStrings.IDM_COLOUR_SINK;
                case IDMVariationTypes.IDM_COLOUR_SINK_ACCESSORIES:
                    return FrameworkStrings.IDM_COLOUR_SINK_ACCESSORIES;
                case IDMVariationTypes.IDM_COLOUR_MIXER_TAPS:
                    return FrameworkStrings.IDM_COLOUR_MIXER_TAPS;
                case IDMVariationTypes.IDM_TYPE_MIXER_TAPS:
                    return FrameworkStrings.IDM_TYPE_MIXER_TAPS;
                case IDMVariationTypes.IDM_TYPE_GENERAL_ACCESSORIES:
                    return FrameworkStrings.IDM_TYPE_GENERAL_ACCESSORIES;
                case IDMVariationTypes.IDM_COLOUR_GENERAL_ACCESSORIES:
                    return FrameworkStrings.IDM_COLOUR_GENERAL_ACCESSORIES;
                // Each additional graphical information type has two members, one with and one
                // without a trailing underscore, and each of them reads its own FrameworkStrings
                // entry.
                case IDMVariationTypes.IDM_ADDITIONAL_GRAPHICAL_RELEVANT_INFORMATION_ABOUT_TYPE_1:
                    return FrameworkStrings.IDM_ADDITIONAL_GRAPHICAL_RELEVANT_INFORMATION_ABOUT_TYPE_1;
                case IDMVariationTypes.IDM_ADDITIONAL_GRAPHICAL_RELEVANT_INFORMATION_ABOUT_TYPE_1_:
                    return FrameworkStrings.IDM_ADDITIONAL_GRAPHICAL_RELEVANT_INFORMATION_ABOUT_TYPE_1_;
                case IDMVariationTypes.IDM_ADDITIONAL_GRAPHICAL_RELEVANT_INFORMATION_ABOUT_TYPE_2:
                    return FrameworkStrings.IDM_ADDITIONAL_GRAPHICAL_RELEVANT_INFORMATION_ABOUT_TYPE_2;
                case IDMVariationTypes.IDM_ADDITIONAL_GRAPHICAL_RELEVANT_INFORMATION_ABOUT_TYPE_2_:
                    return FrameworkStrings.IDM_ADDITIONAL_GRAPHICAL_RELEVANT_INFORMATION_ABOUT_TYPE_2_;
                case IDMVariationTypes.IDM_ADDITIONAL_GRAPHICAL_RELEVANT_INFORMATION_ABOUT_TYPE_31:
                    return FrameworkStrings.IDM_ADDITIONAL_GRAPHICAL_RELEVANT_INFORMATION_ABOUT_TYPE_31;
                case IDMVariationTypes.IDM_ADDITIONAL_GRAPHICAL_RELEVANT_INFORMATION_ABOUT_TYPE_31_:
                    return FrameworkStrings.IDM_ADDITIONAL_GRAPHICAL_RELEVANT_INFORMATION_ABOUT_TYPE_31_;
                case IDMVariationTypes.IDM_ADDITIONAL_GRAPHICAL_RELEVANT_INFORMATION_ABOUT_TYPE_4:
                    return FrameworkStrings.IDM_ADDITIONAL_GRAPHICAL_RELEVANT_INFORMATION_ABOUT_TYPE_4;
                case IDMVariationTypes.IDM_ADDITIONAL_GRAPHICAL_RELEVANT_INFORMATION_ABOUT_TYPE_4_:
                    return FrameworkStrings.IDM_ADDITIONAL_GRAPHICAL_RELEVANT_INFORMATION_ABOUT_TYPE_4_;
                case IDMVariationTypes.IDM_ADDITIONAL_GRAPHICAL_RELEVANT_INFORMATION_ABOUT_TYPE_5:
                    return FrameworkStrings.IDM_ADDITIONAL_GRAPHICAL_RELEVANT_INFORMATION_ABOUT_TYPE_5;
                case IDMVariationTypes.IDM_ADDITIONAL_GRAPHICAL_RELEVANT_INFORMATION_ABOUT_TYPE_5_:
                    return FrameworkStrings.IDM_ADDITIONAL_GRAPHICAL_RELEVANT_INFORMATION_ABOUT_TYPE_5_;
                // The miscellaneous slots run from 1 to 20, each as a type and colour pair. A slot
                // number beyond 20 has no case here and shows its code.
                case IDMVariationTypes.IDM_TYPE_MISCELLANEOUS_1:
                    return FrameworkStrings.IDM_TYPE_MISCELLANEOUS_1;
                case IDMVariationTypes.IDM_COLOUR_MISCELLANEOUS_1:
                    return FrameworkStrings.IDM_COLOUR_MISCELLANEOUS_1;
                case IDMVariationTypes.IDM_TYPE_MISCELLANEOUS_2:
                    return FrameworkStrings.IDM_TYPE_MISCELLANEOUS_2;
                case IDMVariationTypes.IDM_COLOUR_MISCELLANEOUS_2:
                    return FrameworkStrings.IDM_COLOUR_MISCELLANEOUS_2;
                case IDMVariationTypes.IDM_TYPE_MISCELLANEOUS_3_:
                    return FrameworkStrings.IDM_TYPE_MISCELLANEOUS_3_;
                case IDMVariationTypes.IDM_COLOUR_MISCELLANEOUS_3:
                    return FrameworkStrings.IDM_COLOUR_MISCELLANEOUS_3;
                case IDMVariationTypes.IDM_TYPE_MISCELLANEOUS_4:
                    return FrameworkStrings.IDM_TYPE_MISCELLANEOUS_4;
                case IDMVariationTypes.IDM_COLOUR_MISCELLANEOUS_4:
                    return FrameworkStrings.IDM_COLOUR_MISCELLANEOUS_4;
                case IDMVariationTypes.IDM_TYPE_MISCELLANEOUS_5:
                    return FrameworkStrings.IDM_TYPE_MISCELLANEOUS_5;
                case IDMVariationTypes.IDM_COLOUR_MISCELLANEOUS_5:
                    return FrameworkStrings.IDM_COLOUR_MISCELLANEOUS_5;
                case IDMVariationTypes.IDM_TYPE_MISCELLANEOUS_6:
                    return FrameworkStrings.IDM_TYPE_MISCELLANEOUS_6;
                case IDMVariationTypes.IDM_COLOUR_MISCELLANEOUS_6:
                    return FrameworkStrings.IDM_COLOUR_MISCELLANEOUS_6;
                case IDMVariationTypes.IDM_TYPE_MISCELLANEOUS_7:
                    return FrameworkStrings.IDM_TYPE_MISCELLANEOUS_7;
                case IDMVariationTypes.IDM_COLOUR_MISCELLANEOUS_7:
                    return FrameworkStrings.IDM_COLOUR_MISCELLANEOUS_7;
                case IDMVariationTypes.IDM_TYPE_MISCELLANEOUS_8:
                    return FrameworkStrings.IDM_TYPE_MISCELLANEOUS_8;
                case IDMVariationTypes.IDM_COLOUR_MISCELLANEOUS_8:
                    return FrameworkStrings.IDM_COLOUR_MISCELLANEOUS_8;
                case IDMVariationTypes.IDM_TYPE_MISCELLANEOUS_9:
                    return FrameworkStrings.IDM_TYPE_MISCELLANEOUS_9;
                case IDMVariationTypes.IDM_COLOUR_MISCELLANEOUS_9:
                    return FrameworkStrings.IDM_COLOUR_MISCELLANEOUS_9;
                case IDMVariationTypes.IDM_TYPE_MISCELLANEOUS_10:
                    return FrameworkStrings.IDM_TYPE_MISCELLANEOUS_10;
                case IDMVariationTypes.IDM_COLOUR_MISCELLANEOUS_10:
                    return FrameworkStrings.IDM_COLOUR_MISCELLANEOUS_10;
                case IDMVariationTypes.IDM_TYPE_MISCELLANEOUS_11:
                    return FrameworkStrings.IDM_TYPE_MISCELLANEOUS_11;
                case IDMVariationTypes.IDM_COLOUR_MISCELLANEOUS_11:
                    return FrameworkStrings.IDM_COLOUR_MISCELLANEOUS_11;
                case IDMVariationTypes.IDM_TYPE_MISCELLANEOUS_12:
                    return FrameworkStrings.IDM_TYPE_MISCELLANEOUS_12;
                case IDMVariationTypes.IDM_COLOUR_MISCELLANEOUS_12:
                    return FrameworkStrings.IDM_COLOUR_MISCELLANEOUS_12;
                case IDMVariationTypes.IDM_TYPE_MISCELLANEOUS_13:
                    return FrameworkStrings.IDM_TYPE_MISCELLANEOUS_13;
                case IDMVariationTypes.IDM_COLOUR_MISCELLANEOUS_13:
                    return FrameworkStrings.IDM_COLOUR_MISCELLANEOUS_13;
                case IDMVariationTypes.IDM_TYPE_MISCELLANEOUS_14:
                    return FrameworkStrings.IDM_TYPE_MISCELLANEOUS_14;
                case IDMVariationTypes.IDM_COLOUR_MISCELLANEOUS_14:
                    return FrameworkStrings.IDM_COLOUR_MISCELLANEOUS_14;
                case IDMVariationTypes.IDM_TYPE_MISCELLANEOUS_15:
                    return FrameworkStrings.IDM_TYPE_MISCELLANEOUS_15;
                case IDMVariationTypes.IDM_COLOUR_MISCELLANEOUS_15:
                    return FrameworkStrings.IDM_COLOUR_MISCELLANEOUS_15;
                case IDMVariationTypes.IDM_TYPE_MISCELLANEOUS_16:
                    return FrameworkStrings.IDM_TYPE_MISCELLANEOUS_16;
                case IDMVariationTypes.IDM_COLOUR_MISCELLANEOUS_16:
                    return FrameworkStrings.IDM_COLOUR_MISCELLANEOUS_16;
                case IDMVariationTypes.IDM_TYPE_MISCELLANEOUS_17:
                    return FrameworkStrings.IDM_TYPE_MISCELLANEOUS_17;
                case IDMVariationTypes.IDM_COLOUR_MISCELLANEOUS_17:
                    return FrameworkStrings.IDM_COLOUR_MISCELLANEOUS_17;
                case IDMVariationTypes.IDM_TYPE_MISCELLANEOUS_18:
                    return FrameworkStrings.IDM_TYPE_MISCELLANEOUS_18;
                case IDMVariationTypes.IDM_COLOUR_MISCELLANEOUS_18:
                    return FrameworkStrings.IDM_COLOUR_MISCELLANEOUS_18;
                case IDMVariationTypes.IDM_TYPE_MISCELLANEOUS_19:
                    return FrameworkStrings.IDM_TYPE_MISCELLANEOUS_19;
                case IDMVariationTypes.IDM_COLOUR_MISCELLANEOUS_19:
                    return FrameworkStrings.IDM_COLOUR_MISCELLANEOUS_19;
                case IDMVariationTypes.IDM_TYPE_MISCELLANEOUS_20:
                    return FrameworkStrings.IDM_TYPE_MISCELLANEOUS_20;
                case IDMVariationTypes.IDM_COLOUR_MISCELLANEOUS_20:
                    return FrameworkStrings.IDM_COLOUR_MISCELLANEOUS_20;
                case IDMVariationTypes.IDM_CUSTOMER_SPECIFIC_MOTIFS:
                    return FrameworkStrings.IDM_CUSTOMER_SPECIFIC_MOTIFS;
                case IDMVariationTypes.IDM_FIXED_MATERIAL_ASSIGNMENT:
                    return FrameworkStrings.IDM_FIXED_MATERIAL_ASSIGNMENT;
            }

            // Unmapped or undefined variation types return the enum member name or the decimal
            // value, so this overload never returns null or an empty string.
            return variationType.ToString();
        }
        #endregion
    }
}
