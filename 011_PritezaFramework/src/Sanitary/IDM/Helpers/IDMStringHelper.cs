/*
 * Turns IDM identifiers into display strings: language names into two-letter codes, and type keys,
 * installation keys, materials, shapes, equipment types, type key classes, front appearances and
 * variation types into FrameworkStrings entries. Every method is static and keeps no state, so
 * callers may use them in any order and from any thread, as far as the FrameworkStrings members
 * allow. Overloads that take a uint or a string cast or parse the value and hand it to the
 * overload that takes the enum, so the mapping for each kind of key lives in one switch. Keys with
 * no case fall back to the enum's own name or number, except materials, which give an empty
 * string, and languages, which give "en".
 */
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
            // This start value is never returned, because the switch below has a default branch
            // that assigns "en" to every input no case matches.
            string shortLanguageID = "";

            // Matching on a string is exact and case-sensitive, so "german" or "German " with a
            // trailing space finds no case and ends in the default. A null language also matches
            // no case, so it goes to the default and gives "en" rather than throwing.
            switch (language)
            {
                // Each case assigns the code and breaks, so the single return at the end is the
                // only exit; a new language needs its own case label and an assignment before
                // break, or the compiler rejects the fall-through.
                case "German":
                    shortLanguageID = "de";
                    break;
                case "Russian":
                    shortLanguageID = "ru";
                    break;
                case "Slovenian":
                    shortLanguageID = "sl";
                    break;
                // Croatian and Serbian both give "cr", Spanish and Catalan both give "es", and
                // English gives the same "en" as the fallback, so one code can come from several
                // inputs and cannot be turned back into a unique language name.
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
                // Two stacked labels with no statements between them share one body, which is the
                // only way C# allows cases to fall through; here "Spanish" and "Catalan" both
                // reach the same assignment of "es".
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
                // Any name not listed, an empty string, a different spelling or casing, and null
                // all end here, so callers always get a non-empty two-letter result and cannot
                // tell an unknown language from English by the return value alone. For example
                // "Portuguese" and "" both come back as "en".
                default:
                    shortLanguageID = "en";
                    break;
            }

            // The method always returns one of the literals assigned above, never null and never
            // the start value, since every path through the switch assigns before breaking.
            return shortLanguageID;

        }
        #endregion

        #region GetTypeKeyName
        /// <summary>
        /// Lets callers holding a raw numeric key, for example one read from a file or database,
        /// get the same name as the enum overload without casting themselves.
        /// </summary>
        public static string GetTypeKeyName(uint typekeyID)
        {
            // Casting a uint to an enum in C# never checks that the value is a defined member, so
            // every number reaches the switch. A number that matches a listed member gets its
            // FrameworkStrings entry; any other number falls through to the ToString fallback at
            // the end of the enum overload.
            return GetTypeKeyName((IDMTypeKeys)typekeyID);
        }

        /// <summary>
        /// The switch returns straight from each case, so there is no break and no shared variable;
        /// only values with no case reach the code after the switch.
        /// </summary>
        public static string GetTypeKeyName(IDMTypeKeys typekey)
        {
            // The case labels are enum members, so the compiler checks that each name exists; a
            // member added to IDMTypeKeys later gets no case and silently uses the ToString
            // fallback until a line is added here.
            switch (typekey)
            {
                // Each label returns the matching FrameworkStrings member. Whatever that member
                // yields is what callers show, so changing a text means changing FrameworkStrings,
                // not this method.
                case IDMTypeKeys.BaseCabinet:
                    return FrameworkStrings.BASE_CABINET;
                case IDMTypeKeys.TallCabinet:
                    return FrameworkStrings.TALL_CABINET;
                case IDMTypeKeys.WallCabinet:
                    return FrameworkStrings.WALL_CABINET;
                case IDMTypeKeys.WorktopTopCabinet:
                    return FrameworkStrings.WORKTOP_TOP_CABINET;
                case IDMTypeKeys.RecessElements:
                    return FrameworkStrings.RECESS_ELEMENTS;
                case IDMTypeKeys.Highboard:
                    return FrameworkStrings.HIGHBOARD;
                case IDMTypeKeys.RecessCabinet:
                    return FrameworkStrings.RECESS_CABINET;
                case IDMTypeKeys.SolitaireFurniture:
                    return FrameworkStrings.SOLITAIRE_FURNITURE;
                case IDMTypeKeys.FrontElement:
                    return FrameworkStrings.FRONT_ELEMENT;
                case IDMTypeKeys.ModuleElement:
                    return FrameworkStrings.MODULE_ELEMENT;
                case IDMTypeKeys.CorniceProfile:
                    return FrameworkStrings.CORNICE_PROFILE;
                case IDMTypeKeys.LightPelmet:
                    return FrameworkStrings.LIGHT_PELMET;
                case IDMTypeKeys.CeilingFiller:
                    return FrameworkStrings.CEILING_FILLER;
                case IDMTypeKeys.PlinthBlind:
                    return FrameworkStrings.PLINTH_BLIND;
                case IDMTypeKeys.PlinthBoard:
                    return FrameworkStrings.PLINTH_BOARD;
                case IDMTypeKeys.Worktop:
                    return FrameworkStrings.WORKTOP;
                case IDMTypeKeys.WorktopUpstandProfile:
                    return FrameworkStrings.WORKTOP_UPSTAND_PROFILE;
                case IDMTypeKeys.CoverShelf:
                    return FrameworkStrings.COVER_SHELF;
                // Enum member names that contain underscores are used exactly as declared; the
                // FrameworkStrings member each returns is chosen case by case and does not follow
                // a fixed naming rule, so both sides must be checked when a case is added.
                case IDMTypeKeys.GalleryShelf_Canopy:
                    return FrameworkStrings.GALLERY_SHELF_CANOPY;
                case IDMTypeKeys.GalleryShelf_Over_shelf:
                    return FrameworkStrings.GALLERY_SHELF_OVERSHELF;
                case IDMTypeKeys.ConstructionShelf:
                    return FrameworkStrings.CONSTRUCTION_SHELF;
                case IDMTypeKeys.Chimney:
                    return FrameworkStrings.CHIMNEY;
                case IDMTypeKeys.ElectricalAppliance:
                    return FrameworkStrings.ELECTRICAL_APPLIANCE;
                case IDMTypeKeys.GasAppliance:
                    return FrameworkStrings.GAS_APPLIANCE;
                case IDMTypeKeys.SmallAppliance:
                    return FrameworkStrings.SMALL_APPLIANCE;
                case IDMTypeKeys.Sink:
                    return FrameworkStrings.SINK;
                case IDMTypeKeys.Fitting:
                    return FrameworkStrings.FITTING;
                case IDMTypeKeys.Lighting:
                    return FrameworkStrings.LIGHTING;
                case IDMTypeKeys.GeneralAccesories:
                    return FrameworkStrings.GENERAL_ACCESSORIES;
                case IDMTypeKeys.Miscellaneous:
                    return FrameworkStrings.MISCELLANEOUS;
                case IDMTypeKeys.Block:
                    return FrameworkStrings.BLOCK;
                // The string members are named as they appear in FrameworkStrings; renaming one
                // there breaks this line at compile time, which keeps the two lists in step.
                case IDMTypeKeys.AdditionalEquipment:
                    return FrameworkStrings.ADDITIONA_EQUPMENT;
                case IDMTypeKeys.ValueClearing:
                    return FrameworkStrings.VALUE_CLEARING;
                case IDMTypeKeys.RecyclingFees:
                    return FrameworkStrings.RECYCLING_FEES;
                case IDMTypeKeys.InformationAsSubtext:
                    return FrameworkStrings.INFORMATION_AS_SUBTEXT;
                // This is the last listed type key; any IDMTypeKeys member below or after it in
                // the enum reaches the fallback.
                case IDMTypeKeys.GeneralTextInformation_Order:
                    return FrameworkStrings.GENERAL_TEXT_INFORMATION;
            }

            // For a value with no case, ToString gives the member's own name if one exists, and
            // for a non-flags enum a number with no member comes back as its decimal digits. For
            // example, if no member has the value 9999, GetTypeKeyName(9999u) returns "9999", so
            // the result is never null or empty.
            return typekey.ToString();
        }
        #endregion

        #region GetInstallationInformationKeyName
        /// <summary>
        /// Only an enum overload exists for installation keys, so callers with a numeric id must
        /// cast to IDMInstallationInformationKey before calling.
        /// </summary>
        public static string GetInstallationInformationKeyName(IDMInstallationInformationKey installationType)
        {
            // Every listed key returns its FrameworkStrings entry at once; the switch has no
            // default, so unmatched keys leave the switch and reach the fallback below it.
            switch (installationType)
            {
                // Each case pairs one enum member with one FrameworkStrings member; no two cases
                // share a body, so each key has its own text.
                case IDMInstallationInformationKey.ForIntegratedFitting:
                    return FrameworkStrings.FOR_INTEGRATED_FITTING;
                case IDMInstallationInformationKey.Installation:
                    return FrameworkStrings.INSTALLATION;
                case IDMInstallationInformationKey.SupportBase:
                    return FrameworkStrings.SUPPORT_BASE;
                case IDMInstallationInformationKey.StandaloneAppliance:
                    return FrameworkStrings.STAND_ALONE_APPLIANCE;
                case IDMInstallationInformationKey.FullyIntegrated:
                    return FrameworkStrings.FULLY_INTEGRATED;
                case IDMInstallationInformationKey.IntegratedNiche:
                    return FrameworkStrings.INTEGRATED_NICHE;
                case IDMInstallationInformationKey.OpenNiche:
                    return FrameworkStrings.OPEN_NICHE;
                case IDMInstallationInformationKey.FlushWithFront:
                    return FrameworkStrings.FLUSH_WITH_FRONT;
                case IDMInstallationInformationKey.FlushWithElement:
                    return FrameworkStrings.FLUSH_WITH_ELEMENT;
                case IDMInstallationInformationKey.FlushWithSurface:
                    return FrameworkStrings.FLUSH_WITH_SURFACE;
                case IDMInstallationInformationKey.SurfaceMounted:
                    return FrameworkStrings.SURFACE_MOUNTED;
                case IDMInstallationInformationKey.Modules:
                    return FrameworkStrings.MODULES;
                // StandAlone here and StandaloneAppliance above are separate enum members with
                // separate entries, STAND_ALONE and STAND_ALONE_APPLIANCE, so callers must pass
                // the exact member they mean.
                case IDMInstallationInformationKey.StandAlone:
                    return FrameworkStrings.STAND_ALONE;
                case IDMInstallationInformationKey.FreeHanging:
                    return FrameworkStrings.FREE_HANGING;
                case IDMInstallationInformationKey.WallMounted:
                    return FrameworkStrings.WALL_MOUNTED;
                case IDMInstallationInformationKey.VisibleSide:
                    return FrameworkStrings.VISIBLE_SIDE;
                case IDMInstallationInformationKey.SidePlinth:
                    return FrameworkStrings.SIDE_PLINTH;
                case IDMInstallationInformationKey.Moulding:
                    return FrameworkStrings.MOULDING;
                case IDMInstallationInformationKey.Return:
                    return FrameworkStrings.RETURN;
                case IDMInstallationInformationKey.Transition:
                    return FrameworkStrings.TRANSITION;
                case IDMInstallationInformationKey.MitreProfilingSurcharge:
                    return FrameworkStrings.MITRE_PROFILING_SURCHARGE;
                case IDMInstallationInformationKey.WidthReduction:
                    return FrameworkStrings.WIDTH_REDUCTION;
                case IDMInstallationInformationKey.DepthReduction:
                    return FrameworkStrings.DEPTH_REDUCTION;
                case IDMInstallationInformationKey.HeightReduction:
                    return FrameworkStrings.HEIGHT_REDUCTION;
                case IDMInstallationInformationKey.Cutout:
                    return FrameworkStrings.CUTOUT;
                case IDMInstallationInformationKey.AngledCut:
                    return FrameworkStrings.ANGLED_CUT;
                case IDMInstallationInformationKey.Rounding:
                    return FrameworkStrings.ROUNDING;
                case IDMInstallationInformationKey.Connection:
                    return FrameworkStrings.CONNECTION;
                // Cutout2 is its own member, distinct from Cutout, and maps to its own entry
                // CUTOUT2 rather than sharing CUTOUT.
                case IDMInstallationInformationKey.Cutout2:
                    return FrameworkStrings.CUTOUT2;
                case IDMInstallationInformationKey.Processing:
                    return FrameworkStrings.PROCESSING;
                case IDMInstallationInformationKey.Row60cm:
                    return FrameworkStrings.ROW60CM;
                case IDMInstallationInformationKey.Corner:
                    return FrameworkStrings.CORNER;
                // Row60cmCorner has its own entry, separate from the Row60cm and Corner cases just
                // above it; the text is not built by joining those two.
                case IDMInstallationInformationKey.Row60cmCorner:
                    return FrameworkStrings.ROW60CM_CORNER;
                case IDMInstallationInformationKey.SpecialCabinet:
                    return FrameworkStrings.SPECIAL_CABINET;
            }

            // Unlisted keys come back as the enum name or, for a number with no member, as its
            // digits, the same rule as the type key fallback.
            return installationType.ToString();
        }
        #endregion

        #region GetMaterialKeyName
        /// <summary>
        /// Unlike the other lookups, unknown materials give an empty string rather than the enum
        /// name, so callers that show the result must expect and handle an empty value.
        /// </summary>
        public static string GetMaterialKeyName(IDMMaterialKeys id)
        {
            // The cases are all material members that have a text; every other value, including
            // undefined numbers cast to IDMMaterialKeys, takes the default branch.
            switch (id)
            {

                // The material entries all use the KITCHEN_ prefix in FrameworkStrings, which
                // separates them from entries with similar names used by the other lookups, such
                // as KITCHEN_GLASS here versus SHAPE_GLASS for equipment.
                case IDMMaterialKeys.Plastic:
                    return FrameworkStrings.KITCHEN_PLASTIC;
                // The enum member is spelled Corean and maps to KITCHEN_COREAN; both names are
                // used as they stand.
                case IDMMaterialKeys.Corean:
                    return FrameworkStrings.KITCHEN_COREAN;
                case IDMMaterialKeys.Wood:
                    return FrameworkStrings.KITCHEN_WOOD;
                case IDMMaterialKeys.NaturalStone:
                    return FrameworkStrings.KITCHEN_NATURAL_STONE;
                case IDMMaterialKeys.Metal:
                    return FrameworkStrings.KITCHEN_METAL;
                case IDMMaterialKeys.Tiles:
                    return FrameworkStrings.KITCHEN_TILES;
                case IDMMaterialKeys.Glass:
                    return FrameworkStrings.KITCHEN_GLASS;
                case IDMMaterialKeys.CompositeMaterial:
                    return FrameworkStrings.KITCHEN_COMPOSITE_MATERIAL;
                case IDMMaterialKeys.StainlessSteel:
                    return FrameworkStrings.KITCHEN_STAINLESSSTEEL;
                case IDMMaterialKeys.Aluminium:
                    return FrameworkStrings.KITCHEN_ALUMINIUM;
                case IDMMaterialKeys.EnameledSteel:
                    return FrameworkStrings.KITCHEN_ENAMELEDSTEEL;
                case IDMMaterialKeys.Ceramic:
                    return FrameworkStrings.KITCHEN_CERAMIC;
                // Returning string.Empty here means the caller gets "" rather than null, so string
                // operations on the result do not throw, but an empty label can appear if the
                // caller does not check.
                default:
                    return string.Empty;
            }
        }
        #endregion

        #region GetShapeKeyName
        /// <summary>
        /// Maps a shape key to its text; the default branch inside the switch handles every other
        /// value, so unlike the type key method there is no code after the switch.
        /// </summary>
        public static string GetShapeKeyName(IDMShapeKeys shapeType)
        {

            // Each case returns directly, so the order of cases has no effect on the result.
            switch (shapeType)
            {
                case IDMShapeKeys.Square:
                    return FrameworkStrings.SQUARE;
                case IDMShapeKeys.Diagonal:
                    return FrameworkStrings.DIAGONAL;
                case IDMShapeKeys.Insidecurve:
                    return FrameworkStrings.INSIDECURVE;
                // Round uses the SHAPE_ROUND entry, which carries a prefix the neighbouring shape
                // entries do not; the text comes from that entry alone.
                case IDMShapeKeys.Round:
                	return FrameworkStrings.SHAPE_ROUND;
                // The member Halfround_rounding is used with its underscore as declared and maps
                // to HALFROUND_ROUNDING.
                case IDMShapeKeys.Halfround_rounding:
                	return FrameworkStrings.HALFROUND_ROUNDING;
                case IDMShapeKeys.Angled:
                    return FrameworkStrings.ANGLED;
                case IDMShapeKeys.ZForm_3D:
                    return FrameworkStrings.ZFORM_3D;
                case IDMShapeKeys.Wavy:
                    return FrameworkStrings.WAVY;
                // Degree45, Degree90 and Degree135 each have a fixed entry; Ndegree has its own
                // entry NDEGREE, and no angle value is passed in or formatted here.
                case IDMShapeKeys.Degree45:
                    return FrameworkStrings.DEGREE45;
                case IDMShapeKeys.Degree90:
                    return FrameworkStrings.DEGREE90;
                case IDMShapeKeys.Degree135:
                    return FrameworkStrings.DEGREE135;
                case IDMShapeKeys.Ndegree:
                    return FrameworkStrings.NDEGREE;
                // Unknown shapes return the enum member name or, for a number with no member, its
                // digits, so the result is never empty.
                default:
                    return shapeType.ToString();
            }
        }
        #endregion

        #region GetTypesSTR

        /// <summary>
        /// Builds no text from its inputs; the value returned is the local variable set at the top
        /// of the method.
        /// </summary>
        public static string GetTypesSTR()
        {
            string typesSTR = "";

            IDMVariationDictionary.GetVariationInfoType((uint)IDMVariationTypes.Programm_Style);

            return typesSTR;
        }

        #endregion

        #region Equipment

        /// <summary>
        /// Numeric entry point for equipment types; it adds nothing beyond a cast, so its result
        /// for any number is exactly what the enum overload gives for that cast value.
        /// </summary>
        public static string GetEquipmentKeyName(uint equipmentTypeId)
        {
            // The cast does not check that the number is a defined IDMEquipmentTypes member; an
            // undefined number such as 123456, if no member has it, comes back as "123456" from
            // the fallback.
            return GetEquipmentKeyName((IDMEquipmentTypes)equipmentTypeId);
        }

        /// <summary>
        /// Each equipment type is mapped by one case; there is no default, so unmatched values
        /// leave the switch and reach the final return.
        /// </summary>
        public static string GetEquipmentKeyName(IDMEquipmentTypes equipmentType)
        {
            // Adding a member to IDMEquipmentTypes needs a new case here, otherwise callers see
            // the raw enum name instead of a FrameworkStrings text.
            switch (equipmentType)
            {
                case IDMEquipmentTypes.Universal_cutter:
                    return FrameworkStrings.UNIVERSAL_CUTTER;
                case IDMEquipmentTypes.Bread:
                    return FrameworkStrings.BREAD;
                case IDMEquipmentTypes.Rotating_shelf:
                    return FrameworkStrings.ROTATING_SHELF;
                case IDMEquipmentTypes.Bottles:
                    return FrameworkStrings.BOTTLES;
                // Equipment Glass, Towel and Sink use the SHAPE_GLASS, SHAPE_TOWEL and SHAPE_SINK
                // entries, so any change to those entries also changes every other place in the
                // program that reads them.
                case IDMEquipmentTypes.Glass:
                    return FrameworkStrings.SHAPE_GLASS;
                case IDMEquipmentTypes.Towel:
                    return FrameworkStrings.SHAPE_TOWEL;
                // Enum members with double underscores, such as Interior_drawer__pull_out, are
                // separate identifiers from single-underscore forms, so the label must be written
                // exactly as the enum declares it.
                case IDMEquipmentTypes.Interior_drawer__pull_out:
                    return FrameworkStrings.ITERIOR_DRAWE;
                case IDMEquipmentTypes.Detergents__broom:
                    return FrameworkStrings.DETERGENTS_BROOM;
                case IDMEquipmentTypes.Waste_sorter_system:
                    return FrameworkStrings.WASTE_SORTER_SYSTEM;
                case IDMEquipmentTypes.Swivel_mechanism:
                    return FrameworkStrings.SWIVEL_MECHANISM;
                case IDMEquipmentTypes.Extractable_table:
                    return FrameworkStrings.EXTRACTABLE_TABLE;
                case IDMEquipmentTypes.Larder:
                    return FrameworkStrings.LARDER;
                case IDMEquipmentTypes.Linen:
                    return FrameworkStrings.LINEN;
                case IDMEquipmentTypes.Spice:
                    return FrameworkStrings.SPICE;
                case IDMEquipmentTypes.Dryer:
                    return FrameworkStrings.DRYER;
                case IDMEquipmentTypes.Cooker:
                    return FrameworkStrings.COOKER;
                case IDMEquipmentTypes.Oven:
                    return FrameworkStrings.OVEN;
                case IDMEquipmentTypes.Hob:
                    return FrameworkStrings.HOB;
                case IDMEquipmentTypes.Ceramic_hob:
                    return FrameworkStrings.CERAMIC_HOB;
                case IDMEquipmentTypes.Extractor_hood:
                    return FrameworkStrings.EXTRACTOR_HOOD;
                // Extractor_hood, Extractor and Extractor_Element are three distinct members with
                // three distinct entries; the method does not group related appliances.
                case IDMEquipmentTypes.Extractor:
                    return FrameworkStrings.EXTRACTOR;
                case IDMEquipmentTypes.Extractor_Element:
                    return FrameworkStrings.EXTRACTOR_ELEMENT;
                case IDMEquipmentTypes.Microwave:
                    return FrameworkStrings.MICROWAVE;
                case IDMEquipmentTypes.Dishwasher:
                    return FrameworkStrings.DISHWASHER;
                case IDMEquipmentTypes.Freezer:
                    return FrameworkStrings.FREEZER;
                case IDMEquipmentTypes.Fridge:
                    return FrameworkStrings.FRIDGE;
                case IDMEquipmentTypes.Washing_machine:
                    return FrameworkStrings.WASHING_MASHINE;
                case IDMEquipmentTypes.Control_Panel:
                    return FrameworkStrings.CONTROL_PANEL;
                case IDMEquipmentTypes.Double_oven:
                    return FrameworkStrings.DOUBLE_OVEN;
                case IDMEquipmentTypes.Sink:
                    return FrameworkStrings.SHAPE_SINK;
                case IDMEquipmentTypes.Steam_cooker:
                    return FrameworkStrings.STEAM_COOKER;
                case IDMEquipmentTypes.Warming_zone:
                    return FrameworkStrings.WARMING_ZONE;
                case IDMEquipmentTypes.Grill:
                    return FrameworkStrings.GRILL;
                case IDMEquipmentTypes.Fryer_Fryer:
                    return FrameworkStrings.FRYER_FRYER;
                case IDMEquipmentTypes.Chopping_board:
                    return FrameworkStrings.CHOPPING_BOARD;
                case IDMEquipmentTypes.Coffee_maschine:
                    return FrameworkStrings.COFFEE_MASHINE;
                // Combination appliances such as fridge and freezer or oven and microwave have
                // their own single entry rather than a text joined from the single appliances.
                case IDMEquipmentTypes.Fridge__freezer_combination:
                    return FrameworkStrings.FRIDGE_FREEZER_COMBINATION;
                case IDMEquipmentTypes.Oven_Microwave_combination:
                    return FrameworkStrings.OVEN_MICROWAVE_COMBINATION;
                case IDMEquipmentTypes.Oven__Warming:
                    return FrameworkStrings.OVEN_WARMING;
                case IDMEquipmentTypes.Low_pressure:
                    return FrameworkStrings.LOW_PRESSURE;
                case IDMEquipmentTypes.High_pressure:
                    return FrameworkStrings.HIGH_PRESSURE;
                case IDMEquipmentTypes.TV:
                    return FrameworkStrings.TV;
                case IDMEquipmentTypes.Water_dispenser:
                    return FrameworkStrings.WATER_DISPENCER;
                case IDMEquipmentTypes.Dish_warmer:
                    return FrameworkStrings.DISH_WARMER;
                case IDMEquipmentTypes.Downdraft_cooktop_extractor_fan:
                    return FrameworkStrings.DOWNDRAFT_COOKTOP_EXTRACTOR_FAN;
                case IDMEquipmentTypes.Ice_cube_cutter:
                    return FrameworkStrings.ICE_CUBE_CUTTER;
                case IDMEquipmentTypes.Beer_cooler:
                    return FrameworkStrings.BEER_COOLER;
                // Drawer here is an IDMEquipmentTypes member and returns DRAWER; the front
                // appearance method has its own Drawer member that maps to a different entry.
                case IDMEquipmentTypes.Drawer:
                    return FrameworkStrings.DRAWER;
            }

            // Unlisted equipment types fall back to ToString, so the method always returns a
            // non-empty string.
            return equipmentType.ToString();
        }

        #endregion

        #region TypeKeyClass
        /// <summary>
        /// Numeric entry point for type key classes; the cast passes any number through unchecked
        /// to the enum overload.
        /// </summary>
        public static string GetTypeKeyClass(uint typeKeyClassID)
        {
            // A number with no matching member reaches the default branch of the enum overload and
            // comes back as its decimal digits for a non-flags enum.
            return GetTypeKeyClass((IDMTypeKeyClass)typeKeyClassID);
        }

        /// <summary>
        /// The switch covers named classes and ends with a default that returns the enum's own
        /// text, so every value gives a non-empty result.
        /// </summary>
        public static string GetTypeKeyClass(IDMTypeKeyClass typeKeyClass)
        {
            // Each case returns at once; the order matters only for readability, since every label
            // is a distinct constant and the compiler rejects duplicates.
            switch (typeKeyClass)
            {
                case IDMTypeKeyClass.Normal:
                    return FrameworkStrings.NORMAL;
                // Shelf and Shelf_Einlegeboden are separate members with separate
                // KITCHEN_-prefixed entries, so one does not stand in for the other.
                case IDMTypeKeyClass.Shelf:
                    return FrameworkStrings.KITCHEN_SHELF;
                case IDMTypeKeyClass.Frame:
                    return FrameworkStrings.FRAME;
                case IDMTypeKeyClass.Side_cladding:
                    return FrameworkStrings.SIDE_CLADDING;
                case IDMTypeKeyClass.Rear_cladding:
                    return FrameworkStrings.REAR_CLADDING;
                case IDMTypeKeyClass.Front_facing:
                    return FrameworkStrings.FRONT_FACING;
                case IDMTypeKeyClass.Decorative_facing:
                    return FrameworkStrings.DECORATIVE_FACING;
                case IDMTypeKeyClass.Shaped_cheek:
                    return FrameworkStrings.SHAPED_CHEEK;
                case IDMTypeKeyClass.Room_divider:
                    return FrameworkStrings.ROOM_DIVIDER;
                case IDMTypeKeyClass.Substructure:
                    return FrameworkStrings.SUBSTRUCTURE;
                case IDMTypeKeyClass.Cap:
                    return FrameworkStrings.CAP;
                case IDMTypeKeyClass.Filler:
                    return FrameworkStrings.FILLER;
                case IDMTypeKeyClass.Baffle:
                    return FrameworkStrings.BAFFLE;
                // Several members keep German words as their names, such as Umbau, Stollen, Umluft
                // and Abluft, and each maps to a FrameworkStrings member spelled the same way.
                case IDMTypeKeyClass.Umbau:
                    return FrameworkStrings.UMBAU;
                case IDMTypeKeyClass.Module_housing:
                    return FrameworkStrings.MODULE_HOUSING;
                case IDMTypeKeyClass.Shelf_Einlegeboden:
                    return FrameworkStrings.KITCHEN_EINLEGEBODEN;
                case IDMTypeKeyClass.Bar_top:
                    return FrameworkStrings.BAR_TOP;
                case IDMTypeKeyClass.Fixed_table:
                    return FrameworkStrings.FIXED_TABLE;
                case IDMTypeKeyClass.Pilaster:
                    return FrameworkStrings.PILASTER;
                case IDMTypeKeyClass.Stollen:
                    return FrameworkStrings.STOLLEN;
                case IDMTypeKeyClass.Panel:
                    return FrameworkStrings.PANEL;
                case IDMTypeKeyClass.Board_table:
                    return FrameworkStrings.BOARD_TABLE;
                case IDMTypeKeyClass.Rail:
                    return FrameworkStrings.RAIL;
                case IDMTypeKeyClass.Einhebelmischer:
                    return FrameworkStrings.EINHEBELMISCHER;
                case IDMTypeKeyClass.Zweigriffarmatur:
                    return FrameworkStrings.ZWEIGRIFFARMATUR;
                // Einhebelmischer, Zweigriffarmatur and Armaturen each have their own case and
                // entry; none falls back to the others.
                case IDMTypeKeyClass.Armaturen:
                    return FrameworkStrings.ARMATUREN;
                case IDMTypeKeyClass.Umluft:
                    return FrameworkStrings.UMLUFT;
                case IDMTypeKeyClass.Abluft:
                    return FrameworkStrings.ABLUFT;
                // Accessory maps to KITCHEN_ACCESSORY, which is prefixed like the material and
                // shelf entries used above.
                case IDMTypeKeyClass.Accessory:
                    return FrameworkStrings.KITCHEN_ACCESSORY;
                // Every class without a case, and any number cast in without a named member, comes
                // back as the enum's ToString text.
                default:
                    return typeKeyClass.ToString();
            }
        }
        #endregion

        #region Front appearance type
        /// <summary>
        /// Numeric entry point for front appearance types; it only casts, so the enum overload
        /// decides the text.
        /// </summary>
        public static string GetFrontAppearanceName(uint frontAppearanceTypeId)
        {
            // As with the other numeric overloads, no range check is done, so out-of-range numbers
            // are turned into text by the fallback instead of raising an error.
            return GetFrontAppearanceName((IDMFrontAppearanceTypes)frontAppearanceTypeId);
        }

        /// <summary>
        /// Covers door and drawer fronts and also sink bowl, tap and ring layouts, which share this
        /// enum; each member has its own FRONT_APPEREANCE_ entry.
        /// </summary>
        public static string GetFrontAppearanceName(IDMFrontAppearanceTypes frontAppearanceType)
        {
            // There is no default branch; unlisted values leave the switch and are handled by the
            // final return.
            switch (frontAppearanceType)
            {
                case IDMFrontAppearanceTypes.Door:
                    return FrameworkStrings.FRONT_APPEREANCE_DOOR;
                case IDMFrontAppearanceTypes.Drawer:
                    return FrameworkStrings.FRONT_APPEREANCE_DRAWER;
                case IDMFrontAppearanceTypes.Pull_out:
                    return FrameworkStrings.FRONT_APPEREANCE_PULL_OUT;
                case IDMFrontAppearanceTypes.GlassDoor:
                    return FrameworkStrings.FRONT_APPEREANCE_GLASS_DOOR;
                case IDMFrontAppearanceTypes.Lid_Flap:
                    return FrameworkStrings.FRONT_APPEREANCE_LID_FLAP;
                case IDMFrontAppearanceTypes.SwitchCabinetBezel:
                    return FrameworkStrings.FRONT_APPEREANCE_SWITCH_CABINET_BEZEL;
                case IDMFrontAppearanceTypes.Blind:
                    return FrameworkStrings.FRONT_APPEREANCE_BLIND;
                case IDMFrontAppearanceTypes.SlidingDoor:
                    return FrameworkStrings.FRONT_APPEREANCE_SLIDING_DOOR;
                case IDMFrontAppearanceTypes.FoldingDoor:
                    return FrameworkStrings.FRONT_APPEREANCE_FOLDING_DOOR;
                case IDMFrontAppearanceTypes.RollershutterFront:
                    return FrameworkStrings.FRONT_APPEREANCE_ROLLERSHUTTER_FRONT;
                case IDMFrontAppearanceTypes.Door_drawer:
                    return FrameworkStrings.FRONT_APPEREANCE_DOOR_DRAWER;
                case IDMFrontAppearanceTypes.Pull_out_drawer:
                    return FrameworkStrings.FRONT_APPEREANCE_PULL_OUT_DRAWER;
                case IDMFrontAppearanceTypes.Drawer_blind:
                    return FrameworkStrings.FRONT_APPEREANCE_DRAWER_BLIND;
                case IDMFrontAppearanceTypes.Pull_out_door:
                    return FrameworkStrings.FRONT_APPEREANCE_PULL_OUT_DOOR;
                // Combined fronts such as pull-out with drawer and door have a single entry each
                // and are not built from the entries for their parts.
                case IDMFrontAppearanceTypes.Pull_out_drawer_door:
                    return FrameworkStrings.FRONT_APPEREANCE_PULL_OUT_DRAWER_DOOR;
                case IDMFrontAppearanceTypes.Door_flap:
                    return FrameworkStrings.FRONT_APPEREANCE_DOOR_FLAP;
                case IDMFrontAppearanceTypes.Pull_out_drawer_flap:
                    return FrameworkStrings.FRONT_APPEREANCE_PULLOUT_DRAWER_FLAP;
                case IDMFrontAppearanceTypes.Drawer_rollershutter_front:
                    return FrameworkStrings.FRONT_APPEREANCE_DRAWER_ROLLERSHUTTER_FRONT;
                case IDMFrontAppearanceTypes.Without_front:
                    return FrameworkStrings.FRONT_APPEREANCE_WITHOUT_FRONT;
                // Members that describe counts begin with an underscore because a C# identifier
                // cannot start with a digit; _1_5_bowls is a separate member from _1_bowl and from
                // _2_bowls.
                case IDMFrontAppearanceTypes._1_bowl_without_strainer_bowl:
                    return FrameworkStrings.FRONT_APPEREANCE_1BOWL_WITHOUT_STRAINER_BOWL;
                case IDMFrontAppearanceTypes._1_5_bowls_without_strainer_bowl:
                    return FrameworkStrings.FRONT_APPEREANCE_1_5BOWLS_WITHOUT_STRAINER_BOWL;
                case IDMFrontAppearanceTypes._2_bowls_without_strainer_bowl:
                    return FrameworkStrings.FRONT_APPEREANCE_2BOWLS_WITHOUT_STRAINER_BOWL;
                case IDMFrontAppearanceTypes._1_bowl_with_strainer_bowl:
                    return FrameworkStrings.FRONT_APPEREANCE_1BOWL_WITH_STRAINER_BOWL;
                case IDMFrontAppearanceTypes._1_5_bowls_with_strainer_bowl:
                    return FrameworkStrings.FRONT_APPEREANCE_1_5BOWLS_WITH_STRAINER_BOWL;
                case IDMFrontAppearanceTypes._2_bowls_with_strainer_bowl:
                    return FrameworkStrings.FRONT_APPEREANCE_2BOWLS_WITH_STRAINER_BOWL;
                // _Strainer_bowl also begins with an underscore although no digit follows; the
                // label must match that exact spelling.
                case IDMFrontAppearanceTypes._Strainer_bowl:
                    return FrameworkStrings.FRONT_APPEREANCE_STRAINER_BOWL;
                case IDMFrontAppearanceTypes._1_5_bowls_with_rubbish_container:
                    return FrameworkStrings.FRONT_APPEREANCE_1_5_BOWLS_WITH_RUBBISH_CONTAINER;
                case IDMFrontAppearanceTypes._2_bowls_with_rubbish_container:
                    return FrameworkStrings.FRONT_APPEREANCE_2_BOWLS_WITH_RUBBISH_CONTAINER;
                case IDMFrontAppearanceTypes._1_bowl_with_strainer_bowl_and_rubbish:
                    return FrameworkStrings.FRONT_APPEREANCE_1_BOWL_WITH_STRAINER_BOWL_AND_RUBBISH;
                case IDMFrontAppearanceTypes._1_5_bowls_with_strainer_bowl_and_rubbish:
                    return FrameworkStrings.FRONT_APPEREANCE_1_5_BOWLS_WITH_STRAINER_BOWL_AND_RUBBISH;
                case IDMFrontAppearanceTypes.Rubbish:
                    return FrameworkStrings.FRONT_APPEREANCE_RUBBISH;
                case IDMFrontAppearanceTypes.WithSpout:
                    return FrameworkStrings.FRONT_APPEREANCE_WITH_SPOUT;
                // The repositioned or uninstalled spout and hose variants have their own members
                // and entries, separate from the plain WithSpout and WitheHoseSprayHead cases.
                case IDMFrontAppearanceTypes.WithSpoutRepositioned_uninstalled:
                    return FrameworkStrings.FRONT_APPEREANCE_WITH_SPOUT_REPOSITIONED_UNINSTALLED;
                case IDMFrontAppearanceTypes.WitheHoseSprayHead:
                    return FrameworkStrings.FRONT_APPEREANCE_WITHE_HOSE_SPRAY_HEAD;
                case IDMFrontAppearanceTypes.WitheHoseSprayHeadRepositioned_uninstalled:
                    return FrameworkStrings.FRONT_APPEREANCE_WITHE_HOSE_SPRAY_HEAD_REPOSITIONED_UNINSTALLED;
                // The ring members run from _1_ring to _9_rings, one case each; a count outside
                // that range has no case and reaches the fallback.
                case IDMFrontAppearanceTypes._1_ring:
                    return FrameworkStrings.FRONT_APPEREANCE_1_RING;
                case IDMFrontAppearanceTypes._2_rings:
                    return FrameworkStrings.FRONT_APPEREANCE_2_RING;
                case IDMFrontAppearanceTypes._3_rings:
                    return FrameworkStrings.FRONT_APPEREANCE_3_RING;
                case IDMFrontAppearanceTypes._4_rings:
                    return FrameworkStrings.FRONT_APPEREANCE_4_RING;
                case IDMFrontAppearanceTypes._5_rings:
                    return FrameworkStrings.FRONT_APPEREANCE_5_RING;
                case IDMFrontAppearanceTypes._6_rings:
                    return FrameworkStrings.FRONT_APPEREANCE_6_RING;
                case IDMFrontAppearanceTypes._7_rings:
                    return FrameworkStrings.FRONT_APPEREANCE_7_RING;
                case IDMFrontAppearanceTypes._8_rings:
                    return FrameworkStrings.FRONT_APPEREANCE_8_RING;
                case IDMFrontAppearanceTypes._9_rings:
                    return FrameworkStrings.FRONT_APPEREANCE_9_RING;
            }

            // Unlisted front appearances fall back to ToString, giving the member name, for
            // example one starting with an underscore, or the digits of an undefined number.
            return frontAppearanceType.ToString();
        }
        #endregion

        #region GetVariationType
        /// <summary>
        /// Numeric entry point for variation types; it casts and delegates, so the uint and enum
        /// overloads always agree on the text for the same number.
        /// </summary>
        public static string GetVariationTypeName(uint typeID)
        {
            // The cast does not validate, so a number with no IDMVariationTypes member comes back
            // as its digits from the fallback of the enum overload.
            return GetVariationTypeName((IDMVariationTypes)typeID);
        }

        /// <summary>
        /// Accepts a feature id as text. Text that parses as an unsigned integer is treated as a
        /// variation type number; any other text is returned unchanged, so the method never throws
        /// for non-numeric input.
        /// </summary>
        public static string GetVariationTypeName(string featureID)
        {
            // The out variable receives the parsed number only when TryParse succeeds; on failure
            // it is zero, but that value is never used because that branch returns the input.
            uint id;
            // uint.TryParse uses the current culture and integer number style, so surrounding
            // whitespace is allowed: " 12 " parses to 12 and is then named. "-5", "1.5", "12a" and
            // a value above 4294967295 all fail, as do null and "".
            if (uint.TryParse(featureID, out id))
            {
                // A parsed number goes through the same cast as the uint overload, so "12" and 12u
                // always give the same text.
                return GetVariationTypeName((IDMVariationTypes)id);
            }
            else
            {
                // Non-numeric text passes through as is, so "Front colour" returns "Front colour",
                // "" returns "", and a null featureID returns null.
                return featureID;
            }
        }

        /// <summary>
        /// The main variation mapping; the uint and string overloads both end here. Each case
        /// returns the IDM_-prefixed entry chosen for that member, and unmatched values reach the
        /// fallback after the switch.
        /// </summary>
        public static string GetVariationTypeName(IDMVariationTypes variationType)
        {
            // There is no default branch; adding a member to IDMVariationTypes without a case here
            // makes it show its raw enum name.
            switch (variationType)
            {
                // The program style key is the first case; it is also the id that GetTypesSTR
                // passes to IDMVariationDictionary.GetVariationInfoType.
                case IDMVariationTypes.Programm_Style:
                    return FrameworkStrings.IDM_PROGRAMM_STYLE;
                case IDMVariationTypes.SerialNumber:
                    return FrameworkStrings.IDM_SERIAL_NUMBER;
                case IDMVariationTypes.Front_finish:
                    return FrameworkStrings.IDM_FRONT_FINISH;
                // Front colours 1 to 3 and their contrast colour variants are separate members
                // with separate entries, so each of these combinations is listed on its own.
                case IDMVariationTypes.Front_Colour1:
                    return FrameworkStrings.IDM_FRONT_COLOUR_1;
                case IDMVariationTypes.Front_Colour2:
                    return FrameworkStrings.IDM_FRONT_COLOUR_2;
                case IDMVariationTypes.Front_Colour3:
                    return FrameworkStrings.IDM_FRONT_COLOUR_3;
                case IDMVariationTypes.Front_edge_color:
                    return FrameworkStrings.IDM_EDGE_COLOUR_FRONT;
                case IDMVariationTypes.Front_combination:
                    return FrameworkStrings.IDM_FRONT_COMBINATION;
                case IDMVariationTypes.Front_group:
                    return FrameworkStrings.IDM_FRONT_GROUP;
                case IDMVariationTypes.Front_finish_contrast_colour_1:
                    return FrameworkStrings.IDM_FRONT_FINISH_CONTRAST_COLOUR_1;
                case IDMVariationTypes.Front_colour_1_contrast_colour_1:
                    return FrameworkStrings.IDM_FRONT_COLOUR_1_CONTRAST_COLOUR_1;
                case IDMVariationTypes.Front_colour_2_contrast_colour_1:
                    return FrameworkStrings.IDM_FRONT_COLOUR_2_CONTRAST_COLOUR_1;
                case IDMVariationTypes.Front_colour_3_contrast_colour_1:
                    return FrameworkStrings.IDM_FRONT_COLOUR_3_CONTRAST_COLOUR_1;
                case IDMVariationTypes.Edge_colour_front_contrast_colour_1:
                    return FrameworkStrings.IDM_EDGE_COLOUR_FRONT_CONTRAST_COLOUR_1;
                case IDMVariationTypes.Front_combination_contrast_colour_1:
                    return FrameworkStrings.IDM_FRONT_COMBINATION_CONTRAST_COLOUR_1;
                case IDMVariationTypes.Front_finish_contrast_colour_2:
                    return FrameworkStrings.IDM_FRONT_FINISH_CONTRAST_COLOUR_2;
                case IDMVariationTypes.Front_colour_1_contrast_colour_2:
                    return FrameworkStrings.IDM_FRONT_COLOUR_1_CONTRAST_COLOUR_2;
                case IDMVariationTypes.Front_colour_2_contrast_colour_2:
                    return FrameworkStrings.IDM_FRONT_COLOUR_2_CONTRAST_COLOUR_2;
                case IDMVariationTypes.Front_colour_3_contrast_colour_2:
                    return FrameworkStrings.IDM_FRONT_COLOUR_3_CONTRAST_COLOUR_2;
                case IDMVariationTypes.Edge_colour_front_contrast_colour_2:
                    return FrameworkStrings.IDM_EDGE_COLOUR_FRONT_CONTRAST_COLOUR_2;
                case IDMVariationTypes.Front_combination_contrast_colour_2:
                    return FrameworkStrings.IDM_FRONT_COMBINATION_CONTRAST_COLOUR_2;
                case IDMVariationTypes.Glass_finish:
                    return FrameworkStrings.IDM_GLASS_FINISH;
                case IDMVariationTypes.Glass_colour:
                    return FrameworkStrings.IDM_GLASS_COLOUR;
                case IDMVariationTypes.Mullion_type:
                    return FrameworkStrings.IDM_MULLION_TYPE;
                case IDMVariationTypes.Mullion_colour:
                    return FrameworkStrings.IDM_MULLION_COLOUR;
                case IDMVariationTypes.Finish_of_framed_glass_doors:
                    return FrameworkStrings.IDM_TYPE_GLASS_DOOR_FRAME;
                case IDMVariationTypes.Colour_of_framed_glass_doors:
                    return FrameworkStrings.IDM_COLOUR_GLASS_DOOR_FRAME;
                case IDMVariationTypes.Type_roller_shutter:
                    return FrameworkStrings.IDM_TYPE_ROLLER_SHUTTER;
                case IDMVariationTypes.Colour_roller_shutter:
                    return FrameworkStrings.IDM_COLOUR_ROLLER_SHUTTER;
                case IDMVariationTypes.Type_container:
                    return FrameworkStrings.IDM_TYPE_CONTAINER;
                case IDMVariationTypes.Colour_container:
                    return FrameworkStrings.IDM_COLOUR_CONTAINER;
                // FrameworkStrings names do not always mirror the enum names, for example
                // Carcase_finish returns IDM_TYPE_CARCASE; when adding a case, pick the entry by
                // its text rather than by a naming pattern.
                case IDMVariationTypes.Carcase_finish:
                    return FrameworkStrings.IDM_TYPE_CARCASE;
                case IDMVariationTypes.Carcase_combination:
                    return FrameworkStrings.IDM_CARCASE_COMBINATION;
                case IDMVariationTypes.Carcase_colour_outside:
                    return FrameworkStrings.IDM_EXTERIOR_CARCASE_COLOUR;
                case IDMVariationTypes.Carcase_colour_inside:
                    return FrameworkStrings.IDM_INTERIOR_CARCASE_COLOUR;
                case IDMVariationTypes.Edge_carcase:
                    return FrameworkStrings.IDM_EDGE_CARCASE;
                case IDMVariationTypes.Edge_colour_carcase:
                    return FrameworkStrings.IDM_EDGE_COLOUR_CARCASE;
                case IDMVariationTypes.Visible_sides_finish:
                    return FrameworkStrings.IDM_TYPE_VISIBLE_SIDE;
                case IDMVariationTypes.Visible_sides_colour:
                    return FrameworkStrings.IDM_COLOUR_VISIBLE_SIDE;
                case IDMVariationTypes.Carcase_colour_inside_for_glass_door:
                    return FrameworkStrings.IDM_INTERIOR_CARCASE_COLOUR_FOR_GLASS_DOOR_CABINETS;
                case IDMVariationTypes.Carcase_finish_inside_for_glass_door:
                    return FrameworkStrings.IDM_INTERIOR_CARCASE_FOR_GLASS_DOOR_CABINETS;
                case IDMVariationTypes.Type_handle:
                    return FrameworkStrings.IDM_TYPE_HANDLE;
                case IDMVariationTypes.Handle_colour_1:
                    return FrameworkStrings.IDM_HANDLE_COLOUR_1;
                case IDMVariationTypes.Handle_colour_2:
                    return FrameworkStrings.IDM_HANDLE_COLOUR_2;
                case IDMVariationTypes.Handle_combination:
                    return FrameworkStrings.IDM_COMBINATION_OF_HANDLES;
                case IDMVariationTypes.Handle_positions:
                    return FrameworkStrings.IDM_HANDLE_POSITIONS;
                case IDMVariationTypes.Plinth_finish:
                    return FrameworkStrings.IDM_TYPE_PLINTH;
                case IDMVariationTypes.Plinth_colour:
                    return FrameworkStrings.IDM_PLINTH_COLOUR;
                case IDMVariationTypes.Plinth_height:
                    return FrameworkStrings.IDM_PLINTH_HEIGHT;
                case IDMVariationTypes.Type_plinth_bottom:
                    return FrameworkStrings.IDM_TYPE_PLINTH_BOTTOM;
                case IDMVariationTypes.Colour_plinth_bottom:
                    return FrameworkStrings.IDM_COLOUR_PLINTH_BOTTOM;
                case IDMVariationTypes.Open_shelf_finish:
                    return FrameworkStrings.IDM_TYPE_SHELVES;
                case IDMVariationTypes.Open_shelf_colour:
                    return FrameworkStrings.IDM_COLOUR_SHELVES;
                case IDMVariationTypes.Type_cornice:
                    return FrameworkStrings.IDM_TYPE_CORNICE;
                case IDMVariationTypes.Colour_cornice:
                    return FrameworkStrings.IDM_COLOUR_CORNICE;
                case IDMVariationTypes.Type_light_pelment:
                    return FrameworkStrings.IDM_TYPE_LIGHT_PELMENT;
                case IDMVariationTypes.Colour_light_pelmet:
                    return FrameworkStrings.IDM_COLOUR_LIGHT_PELMET;
                case IDMVariationTypes.Type_ceiling_filler:
                    return FrameworkStrings.IDM_TYPE_CEILING_FILLER;
                case IDMVariationTypes.Colour_ceiling_filler:
                    return FrameworkStrings.IDM_COLOUR_CEILING_FILLER;
                case IDMVariationTypes.Type_filler:
                    return FrameworkStrings.IDM_TYPE_FILLER;
                case IDMVariationTypes.Colour_bottopm_ledge:
                    return FrameworkStrings.IDM_COLOUR_BOTTOPM_LEDGE;
                case IDMVariationTypes.Type_gallery_shelf:
                    return FrameworkStrings.IDM_TYPE_GALLERY_SHELF;
                case IDMVariationTypes.Colour_gallery_shelf:
                    return FrameworkStrings.IDM_COLOUR_GALLERY_SHELF;
                case IDMVariationTypes.Type_gallery_shelf_edge:
                    return FrameworkStrings.IDM_TYPE_GALLERY_SHELF_EDGE;
                case IDMVariationTypes.Colour_gallery_shelf_edge:
                    return FrameworkStrings.IDM_COLOUR_GALLERY_SHELF_EDGE;
                case IDMVariationTypes.Type_board:
                    return FrameworkStrings.IDM_TYPE_BOARD;
                case IDMVariationTypes.Colour_board:
                    return FrameworkStrings.IDM_COLOUR_BOARD;
                case IDMVariationTypes.Type_board_edge:
                    return FrameworkStrings.IDM_TYPE_BOARD_EDGE;
                case IDMVariationTypes.Colour_board_edge:
                    return FrameworkStrings.IDM_COLOUR_BOARD_EDGE;
                case IDMVariationTypes.Type_side_panels_bars:
                    return FrameworkStrings.IDM_TYPE_SIDE_PANELS_BARS;
                case IDMVariationTypes.Colour_side_panels_bars:
                    return FrameworkStrings.IDM_COLOUR_SIDE_PANELS_BARS;
                case IDMVariationTypes.Type_bar_panel_edge:
                    return FrameworkStrings.IDM_TYPE_BAR_PANEL_EDGE;
                case IDMVariationTypes.Colour_bar_panel_edge:
                    return FrameworkStrings.IDM_COLOUR_BAR_PANEL_EDGE;
                case IDMVariationTypes.Type_bottom_shelf:
                    return FrameworkStrings.IDM_TYPE_BOTTOM_SHELF;
                case IDMVariationTypes.Colour_bottom_shelf:
                    return FrameworkStrings.IDM_COLOUR_BOTTOM_SHELF;
                case IDMVariationTypes.Type_bottom_shelf_edge:
                    return FrameworkStrings.IDM_TYPE_BOTTOM_SHELF_EDGE;
                case IDMVariationTypes.Colour_bottom_shelf_edge:
                    return FrameworkStrings.IDM_COLOUR_BOTTOM_SHELF_EDGE;
                case IDMVariationTypes.Type_recess:
                    return FrameworkStrings.IDM_TYPE_RECESS;
                case IDMVariationTypes.Colour_recess:
                    return FrameworkStrings.IDM_COLOUR_RECESS;
                case IDMVariationTypes.Type_recess_accessories:
                    return FrameworkStrings.IDM_TYPE_RECESS_ACCESSORIES;
                case IDMVariationTypes.Colour_recess_accessories:
                    return FrameworkStrings.IDM_COLOUR_RECESS_ACCESSORIES;
                case IDMVariationTypes.Type_pilaster:
                    return FrameworkStrings.IDM_TYPE_PILASTER;
                case IDMVariationTypes.Colour_pilaster:
                    return FrameworkStrings.IDM_COLOUR_PILASTER;
                case IDMVariationTypes.Type_pilaster_edge:
                    return FrameworkStrings.IDM_TYPE_PILASTER_EDGE;
                case IDMVariationTypes.Colour_pilaster_edge:
                    return FrameworkStrings.IDM_COLOUR_PILASTER_EDGE;
                case IDMVariationTypes.Worktop_finish:
                    return FrameworkStrings.IDM_TYPE_WORKTOP;
                case IDMVariationTypes.Worktop_colour:
                    return FrameworkStrings.IDM_COLOUR_WORKTOP;
                case IDMVariationTypes.Worktop_edge_finish:
                    return FrameworkStrings.IDM_TYPE_WORKTOP_EDGE;
                case IDMVariationTypes.Worktop_edge_color:
                    return FrameworkStrings.IDM_COLOUR_WORKTOP_EDGE;
                case IDMVariationTypes.Type_countertop:
                    return FrameworkStrings.IDM_TYPE_COUNTERTOP;
                case IDMVariationTypes.Colour_countertop:
                    return FrameworkStrings.IDM_COLOUR_COUNTERTOP;
                case IDMVariationTypes.Type_countertop_edge:
                    return FrameworkStrings.IDM_TYPE_COUNTERTOP_EDGE;
                case IDMVariationTypes.Colour_countertop_edge:
                    return FrameworkStrings.IDM_COLOUR_COUNTERTOP_EDGE;
                case IDMVariationTypes.Type_cover_shelf:
                    return FrameworkStrings.IDM_TYPE_COVER_SHELF;
                case IDMVariationTypes.Colour_cover_shelf:
                    return FrameworkStrings.IDM_COLOUR_COVER_SHELF;
                case IDMVariationTypes.Type_cover_shelf_edge:
                    return FrameworkStrings.IDM_TYPE_COVER_SHELF_EDGE;
                case IDMVariationTypes.Colour_cover_shelf_2:
                    return FrameworkStrings.IDM_COLOUR_COVER_SHELF_1;
                case IDMVariationTypes.Type_attachment_table:
                    return FrameworkStrings.IDM_TYPE_ATTACHMENT_TABLE;
                case IDMVariationTypes.Colour_attachment_table:
                    return FrameworkStrings.IDM_COLOUR_ATTACHMENT_TABLE;
                case IDMVariationTypes.Type_attachment_table_edge:
                    return FrameworkStrings.IDM_TYPE_ATTACHMENT_TABLE_EDGE;
                case IDMVariationTypes.Colour_attachment_table_edge:
                    return FrameworkStrings.IDM_COLOUR_ATTACHMENT_TABLE_EDGE;
                case IDMVariationTypes.Type_worktop_upstand:
                    return FrameworkStrings.IDM_TYPE_WORKTOP_UPSTAND;
                case IDMVariationTypes.Colour_worktop_upstand:
                    return FrameworkStrings.IDM_COLOUR_WORKTOP_UPSTAND;
                // Drawer_shape maps to IDM_TYPE_DRAWER and Worktop_shape to IDM_SHAPE_WORKTOP;
                // each pairing is fixed by its own case.
                case IDMVariationTypes.Drawer_shape:
                    return FrameworkStrings.IDM_TYPE_DRAWER;
                case IDMVariationTypes.Colour_drawer:
                    return FrameworkStrings.IDM_COLOUR_DRAWER;
                case IDMVariationTypes.Type_pull_out:
                    return FrameworkStrings.IDM_TYPE_PULL_OUT;
                case IDMVariationTypes.Colour_pull_out:
                    return FrameworkStrings.IDM_COLOUR_PULL_OUT;
                case IDMVariationTypes.Worktop_shape:
                    return FrameworkStrings.IDM_SHAPE_WORKTOP;
                case IDMVariationTypes.Shape_cornice:
                    return FrameworkStrings.IDM_SHAPE_CORNICE;
                case IDMVariationTypes.Shape_light_pelmet:
                    return FrameworkStrings.IDM_SHAPE_LIGHT_PELMET;
                case IDMVariationTypes.Shape_plinth:
                    return FrameworkStrings.IDM_SHAPE_PLINTH;
                case IDMVariationTypes.Shape_worktop_upstand:
                    return FrameworkStrings.IDM_SHAPE_WORKTOP_UPSTAND;
                case IDMVariationTypes.Shape_cover_shelf:
                    return FrameworkStrings.IDM_SHAPE_COVER_SHELF;
                case IDMVariationTypes.Shape_countertop:
                    return FrameworkStrings.IDM_SHAPE_COUNTERTOP;
                case IDMVariationTypes.Type_electrical_appliance:
                    return FrameworkStrings.IDM_TYPE_ELECTRICAL_APPLIANCE;
                case IDMVariationTypes.Colour_electrical_appliance:
                    return FrameworkStrings.IDM_COLOUR_ELECTRICAL_APPLIANCE;
                case IDMVariationTypes.Colour_electr_appliances_accessories:
                    return FrameworkStrings.IDM_COLOUR_ELECTR_APPLIANCES_ACCESSORIES;
                case IDMVariationTypes.Type_sink:
                    return FrameworkStrings.IDM_TYPE_SINK;
                case IDMVariationTypes.Colour_sink:
                    return FrameworkStrings.IDM_COLOUR_SINK;
                case IDMVariationTypes.Colour_sink_accessories:
                    return FrameworkStrings.IDM_COLOUR_SINK_ACCESSORIES;
                case IDMVariationTypes.Colour_mixer_taps:
                    return FrameworkStrings.IDM_COLOUR_MIXER_TAPS;
                case IDMVariationTypes.Type_mixer_taps:
                    return FrameworkStrings.IDM_TYPE_MIXER_TAPS;
                case IDMVariationTypes.Type_general_accessories:
                    return FrameworkStrings.IDM_TYPE_GENERAL_ACCESSORIES;
                case IDMVariationTypes.Colour_general_accessories:
                    return FrameworkStrings.IDM_COLOUR_GENERAL_ACCESSORIES;
                // Members with and without a trailing underscore, such as about_type_1 and
                // about_type_1_, are different enum members and each needs its own case and entry.
                case IDMVariationTypes.additional_graphical_relevant_information_about_type_1:
                    return FrameworkStrings.IDM_ADDITIONAL_GRAPHICAL_RELEVANT_INFORMATION_ABOUT_TYPE_1;
                case IDMVariationTypes.additional_graphical_relevant_information_about_type_1_:
                    return FrameworkStrings.IDM_ADDITIONAL_GRAPHICAL_RELEVANT_INFORMATION_ABOUT_TYPE_1_;
                case IDMVariationTypes.additional_graphical_relevant_information_about_type_2:
                    return FrameworkStrings.IDM_ADDITIONAL_GRAPHICAL_RELEVANT_INFORMATION_ABOUT_TYPE_2;
                case IDMVariationTypes.additional_graphical_relevant_information_about_type_2_:
                    return FrameworkStrings.IDM_ADDITIONAL_GRAPHICAL_RELEVANT_INFORMATION_ABOUT_TYPE_2_;
                case IDMVariationTypes.additional_graphical_relevant_information_about_type_3:
                    return FrameworkStrings.IDM_ADDITIONAL_GRAPHICAL_RELEVANT_INFORMATION_ABOUT_TYPE_31;
                case IDMVariationTypes.additional_graphical_relevant_information_about_type_3_:
                    return FrameworkStrings.IDM_ADDITIONAL_GRAPHICAL_RELEVANT_INFORMATION_ABOUT_TYPE_31_;
                case IDMVariationTypes.additional_graphical_relevant_information_about_type_4:
                    return FrameworkStrings.IDM_ADDITIONAL_GRAPHICAL_RELEVANT_INFORMATION_ABOUT_TYPE_4;
                case IDMVariationTypes.additional_graphical_relevant_information_about_type_4_:
                    return FrameworkStrings.IDM_ADDITIONAL_GRAPHICAL_RELEVANT_INFORMATION_ABOUT_TYPE_4_;
                case IDMVariationTypes.additional_graphical_relevant_information_about_type_5:
                    return FrameworkStrings.IDM_ADDITIONAL_GRAPHICAL_RELEVANT_INFORMATION_ABOUT_TYPE_5;
                case IDMVariationTypes.additional_graphical_relevant_information_about_type_5_:
                    return FrameworkStrings.IDM_ADDITIONAL_GRAPHICAL_RELEVANT_INFORMATION_ABOUT_TYPE_5_;
                // The miscellaneous type and colour members run in pairs from 1 to 20, one case
                // per member; a new pair must be added here as two cases.
                case IDMVariationTypes.Type_miscellaneous_1:
                    return FrameworkStrings.IDM_TYPE_MISCELLANEOUS_1;
                case IDMVariationTypes.Colour_miscellaneous_1:
                    return FrameworkStrings.IDM_COLOUR_MISCELLANEOUS_1;
                case IDMVariationTypes.Type_miscellaneous_2:
                    return FrameworkStrings.IDM_TYPE_MISCELLANEOUS_2;
                case IDMVariationTypes.Colour_miscellaneous_2:
                    return FrameworkStrings.IDM_COLOUR_MISCELLANEOUS_2;
                case IDMVariationTypes.Type_miscellaneous_3:
                    return FrameworkStrings.IDM_TYPE_MISCELLANEOUS_3_;
                case IDMVariationTypes.Colour_miscellaneous_3:
                    return FrameworkStrings.IDM_COLOUR_MISCELLANEOUS_3;
                case IDMVariationTypes.Type_miscellaneous_4:
                    return FrameworkStrings.IDM_TYPE_MISCELLANEOUS_4;
                case IDMVariationTypes.Colour_miscellaneous_4:
                    return FrameworkStrings.IDM_COLOUR_MISCELLANEOUS_4;
                case IDMVariationTypes.Type_miscellaneous_5:
                    return FrameworkStrings.IDM_TYPE_MISCELLANEOUS_5;
                case IDMVariationTypes.Colour_miscellaneous_5:
                    return FrameworkStrings.IDM_COLOUR_MISCELLANEOUS_5;
                case IDMVariationTypes.Type_miscellaneous_6:
                    return FrameworkStrings.IDM_TYPE_MISCELLANEOUS_6;
                case IDMVariationTypes.Colour_miscellaneous_6:
                    return FrameworkStrings.IDM_COLOUR_MISCELLANEOUS_6;
                case IDMVariationTypes.Type_miscellaneous_7:
                    return FrameworkStrings.IDM_TYPE_MISCELLANEOUS_7;
                case IDMVariationTypes.Colour_miscellaneous_7:
                    return FrameworkStrings.IDM_COLOUR_MISCELLANEOUS_7;
                case IDMVariationTypes.Type_miscellaneous_8:
                    return FrameworkStrings.IDM_TYPE_MISCELLANEOUS_8;
                case IDMVariationTypes.Colour_miscellaneous_8:
                    return FrameworkStrings.IDM_COLOUR_MISCELLANEOUS_8;
                case IDMVariationTypes.Type_miscellaneous_9:
                    return FrameworkStrings.IDM_TYPE_MISCELLANEOUS_9;
                case IDMVariationTypes.Colour_miscellaneous_9:
                    return FrameworkStrings.IDM_COLOUR_MISCELLANEOUS_9;
                case IDMVariationTypes.Type_miscellaneous_10:
                    return FrameworkStrings.IDM_TYPE_MISCELLANEOUS_10;
                case IDMVariationTypes.Colour_miscellaneous_10:
                    return FrameworkStrings.IDM_COLOUR_MISCELLANEOUS_10;
                case IDMVariationTypes.Type_miscellaneous_11:
                    return FrameworkStrings.IDM_TYPE_MISCELLANEOUS_11;
                case IDMVariationTypes.Colour_miscellaneous_11:
                    return FrameworkStrings.IDM_COLOUR_MISCELLANEOUS_11;
                case IDMVariationTypes.Type_miscellaneous_12:
                    return FrameworkStrings.IDM_TYPE_MISCELLANEOUS_12;
                case IDMVariationTypes.Colour_miscellaneous_12:
                    return FrameworkStrings.IDM_COLOUR_MISCELLANEOUS_12;
                case IDMVariationTypes.Type_miscellaneous_13:
                    return FrameworkStrings.IDM_TYPE_MISCELLANEOUS_13;
                case IDMVariationTypes.Colour_miscellaneous_13:
                    return FrameworkStrings.IDM_COLOUR_MISCELLANEOUS_13;
                case IDMVariationTypes.Type_miscellaneous_14:
                    return FrameworkStrings.IDM_TYPE_MISCELLANEOUS_14;
                case IDMVariationTypes.Colour_miscellaneous_14:
                    return FrameworkStrings.IDM_COLOUR_MISCELLANEOUS_14;
                case IDMVariationTypes.Type_miscellaneous_15:
                    return FrameworkStrings.IDM_TYPE_MISCELLANEOUS_15;
                case IDMVariationTypes.Colour_miscellaneous_15:
                    return FrameworkStrings.IDM_COLOUR_MISCELLANEOUS_15;
                case IDMVariationTypes.Type_miscellaneous_16:
                    return FrameworkStrings.IDM_TYPE_MISCELLANEOUS_16;
                case IDMVariationTypes.Colour_miscellaneous_16:
                    return FrameworkStrings.IDM_COLOUR_MISCELLANEOUS_16;
                case IDMVariationTypes.Type_miscellaneous_17:
                    return FrameworkStrings.IDM_TYPE_MISCELLANEOUS_17;
                case IDMVariationTypes.Colour_miscellaneous_17:
                    return FrameworkStrings.IDM_COLOUR_MISCELLANEOUS_17;
                case IDMVariationTypes.Type_miscellaneous_18:
                    return FrameworkStrings.IDM_TYPE_MISCELLANEOUS_18;
                case IDMVariationTypes.Colour_miscellaneous_18:
                    return FrameworkStrings.IDM_COLOUR_MISCELLANEOUS_18;
                case IDMVariationTypes.Type_miscellaneous_19:
                    return FrameworkStrings.IDM_TYPE_MISCELLANEOUS_19;
                case IDMVariationTypes.Colour_miscellaneous_19:
                    return FrameworkStrings.IDM_COLOUR_MISCELLANEOUS_19;
                case IDMVariationTypes.Type_miscellaneous_20:
                    return FrameworkStrings.IDM_TYPE_MISCELLANEOUS_20;
                case IDMVariationTypes.Colour_miscellaneous_20:
                    return FrameworkStrings.IDM_COLOUR_MISCELLANEOUS_20;
                // Customer specific motifs and fixed material assignment are the last listed
                // members; any variation type declared after them is named by the fallback below.
                case IDMVariationTypes.Customer_specific_motifs:
                    return FrameworkStrings.IDM_CUSTOMER_SPECIFIC_MOTIFS;
                case IDMVariationTypes.Fixed_material_assignment:
                    return FrameworkStrings.IDM_FIXED_MATERIAL_ASSIGNMENT;
            }

            // Unlisted variation types come back as the enum member name, or as decimal digits for
            // a number with no member, so the result is never null for enum input.
            return variationType.ToString();
        }
        #endregion
    }
}
