/*
 * Builds and serves a static catalogue of cabinet filters, with one ordered list per IDMTypeKeys
 * category, and uses it to sort IDM objects into those filters. The private builder fills the
 * master dictionary the first time an accessor that reads it finds it null, and ClearFilters drops
 * it so the next such call rebuilds it. Per-brand lists are derived from the master set by keeping
 * only the filters that match at least one of the brand's objects, and they are cached by brand ID
 * until ClearFilters runs. FilterObjects and GetCombinationObjectFilter apply a filter to objects,
 * or choose a filter for an object, through the filter's own IsCorrespondingFilters test. The
 * Other entries act as catch-alls for objects that no other filter of their category accepts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;

namespace Priteza.Framework.DB.IDM
{
    /// <summary>
    /// All state here is static and shared by every caller. The master catalogue and the per-brand
    /// cache below live until ClearFilters resets them, and nothing in this class refreshes them
    /// otherwise.
    /// </summary>
    public class IDMCombinationFilters
    {

        //name of parent category, filters
        static Dictionary<IDMTypeKeys, List<IDMCombinationObjectFilter>> allCombinationFilters;

        /// <summary>
        /// Rebuilds the master catalogue. It creates one list per category, appends that list's
        /// entries in display order, and stores the list under its category key. Order matters:
        /// GetIndex reports positions within these lists, and GetCombinationObjectFilter picks by
        /// position among matches. Seven categories are stored: BaseCabinet, TallCabinet,
        /// WallCabinet, Highboard, WorktopTopCabinet, FrontElement and ElectricalAppliance. Each
        /// list ends with an All entry followed by an Other entry.
        /// </summary>
        private static void ClearFilter()
        {
            // A fresh dictionary is assigned before any Add, so a rebuild after ClearFilters
            // cannot hit Dictionary.Add's duplicate-key exception. Each of the seven keys is added
            // exactly once below.
            allCombinationFilters = new Dictionary<IDMTypeKeys, List<IDMCombinationObjectFilter>>();

            //------BASE------
            List<IDMCombinationObjectFilter> baseFilters = new List<IDMCombinationObjectFilter>();
            //ID=1001
            baseFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.BaseCabinetWithDoor)
            {
                Name = FrameworkStrings.WITH_DOOR,
                FrontAppearance = IDMFrontAppearanceTypes.Door,
                TypeKeyClass = IDMTypeKeyClass.Normal,
                NoContainsCarcaseShapeIDs = new List<uint>() { 18, 20, 27}, 
                NoContainsEquipmentTypes = new List<IDMEquipmentTypes>() { IDMEquipmentTypes.Sink },
                IconName = "001_Base_with doors.png"
            });
            //ID=1002
            baseFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.BaseCabinetWithPoolout)
            {
                Name = FrameworkStrings.WITH_PULLOUT,
                FrontAppearance = IDMFrontAppearanceTypes.Pull_out_drawer,
                TypeKeyClass = IDMTypeKeyClass.Normal,
                NoContainsCarcaseShapeIDs = new List<uint>() { 18, 20, 27 },
                NoContainsEquipmentTypes = new List<IDMEquipmentTypes>() { IDMEquipmentTypes.Sink },
                IconName = "003_Base_With drawer and pull-out.png"
            });
            //ID=1003
            baseFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.BaseCabinetWithDoorAndDrawer)
            {
                Name = FrameworkStrings.WITH_DOOR_AND_DRAWER,
                FrontAppearance = IDMFrontAppearanceTypes.Door_drawer,
                TypeKeyClass = IDMTypeKeyClass.Normal,
                NoContainsCarcaseShapeIDs = new List<uint>() { 18, 20, 27 },
                IconName = "002_Base_with doors and drawer.png"
            });
            //ID=1004
            baseFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.BaseCabinetWithDoorAndPoolout)
            {
                Name = FrameworkStrings.WITH_DOOR_AND_PULLOUT,
                FrontAppearance = IDMFrontAppearanceTypes.Pull_out_door,
                NoContainsCarcaseShapeIDs = new List<uint>() { 18, 20, 27 },
                TypeKeyClass = IDMTypeKeyClass.Normal,
                IconName = "003_Base_With drawer and pull-out.png"
            });
            //ID=1005
            baseFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.BaseCabinetWithGlassDoor)
            {
                Name = FrameworkStrings.WITH_GLASS_DOORS,
                FrontAppearance = IDMFrontAppearanceTypes.GlassDoor,
                NoContainsCarcaseShapeIDs = new List<uint>() { 18, 20, 27 },
                TypeKeyClass = IDMTypeKeyClass.Normal,
                IconName = "001_Base_with glass doors.png"
            });
            //ID=1006
            baseFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.BaseCabinetOpenShelfCabinet)
            {
                Name = FrameworkStrings.OPEN_SHELF_CABINET,
                FrontAppearance = IDMFrontAppearanceTypes.Without_front,
                TypeKeyClass = IDMTypeKeyClass.Shelf,
                NoContainsCarcaseShapeIDs = new List<uint>() { 0 },
                IconName = "004_Base_Open shelf cabinet.png"
            });
            //ID=1007
            baseFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.BaseCabinetCornerCabinet)
            {
                Name = FrameworkStrings.CORNER_CABINET,
                CarcaseBasicShapeIDs = new List<uint>() { 18, 20, 27 },
                TypeKeyClass = IDMTypeKeyClass.Normal,
                IconName = "005_Base_Corner cabinet.png"
            });
            //ID=1008, Separate list for cooking appliences
            baseFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.BaseCabinetForHobsAndOvens)
            {
                Name = FrameworkStrings.FOR_HOBS_AND_OVENS,
                EquipmentTypes = new List<IDMEquipmentTypes>() { IDMEquipmentTypes.Cooker },
                IconName = "006_Base_4 hobs and ovens.png"
            });
            // This entry lists several equipment types. Whether an object needs one or all of them
            // is decided inside IsCorrespondingFilters, not here. The same three oven types appear
            // in the electrical Oven entry built by GetElectricalApplianceFilters.
            baseFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.BaseCabinetForOvens)
            {
                Name = FrameworkStrings.FOR_OVENS,
                EquipmentTypes = new List<IDMEquipmentTypes>() { IDMEquipmentTypes.Oven, IDMEquipmentTypes.Double_oven, IDMEquipmentTypes.Oven__Warming },
                IconName = "007_Base_4ovens.png"
            });
            // Hob and Ceramic_hob are grouped together here and again in the electrical Hob entry,
            // so both categories treat the two hob kinds alike.
            baseFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.BaseCabinetForHobs)
            {
                Name = FrameworkStrings.FOR_HOBS,
                EquipmentTypes = new List<IDMEquipmentTypes>() { IDMEquipmentTypes.Hob, IDMEquipmentTypes.Ceramic_hob },
                IconName = "008_Base_4 hobs.png"
            });
            baseFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.BaseCabinetForMicrowawe)
            {
                Name = FrameworkStrings.FOR_MICROWAWE,
                EquipmentTypes = new List<IDMEquipmentTypes>() {IDMEquipmentTypes.Microwave},
                IconName = "009_Base_4 microwave.png"
            });
            // The door and pull-out entries above list Sink under NoContainsEquipmentTypes, while
            // the door-and-drawer entry and this one do not. How those properties combine is
            // decided by IsCorrespondingFilters.
            baseFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.BaseCabinetForSinks)
            {
                Name = FrameworkStrings.FOR_SINKS,
                EquipmentTypes = new List<IDMEquipmentTypes>() { IDMEquipmentTypes.Sink},
                IconName = "010_Base_4sink.png"
            });
            baseFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.BaseCabinetForDishwasher)
            {
                Name = FrameworkStrings.FOR_DISHWASHER,
                EquipmentTypes = new List<IDMEquipmentTypes>() { IDMEquipmentTypes.Dishwasher},
                IconName = "011_Base_4dishwasher.png"
            });
            baseFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.BaseCabinetForWashingMachine)
            {
                Name = FrameworkStrings.FOR_WASHING_MACHINE,
                EquipmentTypes = new List<IDMEquipmentTypes>() { IDMEquipmentTypes.Washing_machine},
                IconName = "012_Base_4washing machine.png"
            });
            baseFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.BaseCabinetForWasteSorterSystem)
            {
                Name = FrameworkStrings.FOR_WASTE_SORTED_SYSTEM,
                EquipmentTypes = new List<IDMEquipmentTypes>() { IDMEquipmentTypes.Waste_sorter_system },
                IconName = "013_Base_4waste sorter system.png"
            });
            baseFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.BaseCabinetForSwivelMechanism)
            {
                Name = FrameworkStrings.FOR_SWIVEL_MECHANISM,
                EquipmentTypes = new List<IDMEquipmentTypes>() { IDMEquipmentTypes.Swivel_mechanism },
                IconName = "014_4swivel mechanism.png"
            });

            baseFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.BaseCabinetForBotteles)
            {
                Name = FrameworkStrings.FOR_BOTTELES,
                EquipmentTypes = new List<IDMEquipmentTypes>() { IDMEquipmentTypes.Bottles },
                IconName = "015_Base_4bottles.png"
            });

            baseFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.BaseCabinetForTowel)
            {
                Name = FrameworkStrings.FOR_TOWEL,
                EquipmentTypes = new List<IDMEquipmentTypes>() { IDMEquipmentTypes.Towel },
                IconName = "016_Base_4towels.png"
            });
            // Filler entries set only TypeKeyClass, with no front, shape or equipment criteria.
            baseFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.BaseCabinetForFiller)
            {
                Name = FrameworkStrings.IDM_FOR_FILLER,
                TypeKeyClass = IDMTypeKeyClass.Filler,
                IconName = "base_4 filler.png"
            });
            // This entry uses the plural TypeKeyClasses list of three classes, where most entries
            // set the single TypeKeyClass. The back panel entry below takes the remaining
            // Rear_cladding class. The wall and worktop categories instead fold all four classes
            // into one panel entry.
            baseFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.BaseCabinetForSidePanel)
            {
                Name = FrameworkStrings.IDM_FOR_SIDE_PANEL,
                TypeKeyClasses = new List<IDMTypeKeyClass>() {IDMTypeKeyClass.Side_cladding, IDMTypeKeyClass.Front_facing, IDMTypeKeyClass.Decorative_facing},
                IconName = "tall_016_4filler.png"
            });
            baseFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.BaseCabinetForBackPanel)
            {
                Name = FrameworkStrings.IDM_FOR_BACK_PANEL,
                TypeKeyClasses = new List<IDMTypeKeyClass>() { IDMTypeKeyClass.Rear_cladding },
                IconName = "tall_016_4filler.png"
            });

            
            //ID=10022
            baseFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.BaseCabinetAll)
            {
                Name = FrameworkStrings.ALL,
                IconName = "017_all.png"
            });
            // Other entries are the only ones that set Other and TypeKey. TypeKey must equal the
            // key its list is stored under, because FilterObjects looks up the sibling filters by
            // it. Here BaseCabinet matches the Add just below.
            baseFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.BaseCabinetOther)
            {
                Name = FrameworkStrings.MATERIAL_TEMPLATE_GROUP_OTHER,
                IconName = "other.png",
                Other = true,
                TypeKey = IDMTypeKeys.BaseCabinet
            });

            // The order of this list is the order GetObjectFilters returns, the positions GetIndex
            // reports, and the order that GetCombinationObjectFilter's pick depends on.
            allCombinationFilters.Add(IDMTypeKeys.BaseCabinet, baseFilters);

            //------WALL-------
            List<IDMCombinationObjectFilter> wallFilters = new List<IDMCombinationObjectFilter>();


            //ID=2001
            wallFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.TallCabinetWithDoor)
            {
                Name = FrameworkStrings.WITH_DOOR,
                FrontAppearance = IDMFrontAppearanceTypes.Door,
                IconName = "tall_007_with doors.png"
            });

            //ID=2002
            wallFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.TallCabinetWithDoorAndDrawer)
            {
                Name = FrameworkStrings.WITH_DOOR_AND_DRAWER,
                FrontAppearance = IDMFrontAppearanceTypes.Door_drawer,
                IconName = "tall_009_with doors and drawer.png"
            });

            // Apart from the open shelf entry, the front-style entries in this list set neither
            // TypeKeyClass nor carcase shape exclusions. Only FrontAppearance narrows them, unlike
            // their base-cabinet counterparts.
            wallFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.TallCabinetWithPullout)
            {
                Name = FrameworkStrings.WITH_PULLOUT,
                FrontAppearance = IDMFrontAppearanceTypes.Pull_out_drawer,
                IconName = "tall_008_pull-out.png"
            });

            //ID=2004
            wallFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.TallCabinetWithDoorAndPullout)
            {
                Name = FrameworkStrings.WITH_DOOR_AND_PULLOUT,
                FrontAppearance = IDMFrontAppearanceTypes.Pull_out_door,
                IconName = "tall_010_drawer and pull-out.png"
            });


            //ID=2005
            wallFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.TallCabinetWithDoorAndPulloutAndDoor)
            {
                Name = FrameworkStrings.WITH_DOOR_AND_PULLOUT_AND_DOOR,
                FrontAppearance = IDMFrontAppearanceTypes.Pull_out_drawer_door,
                IconName = "tall_011_drawer and pull-out and door.png"
            });

            //ID=2006
            wallFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.TallCabinetWithDoorAndPulloutAndFlap)
            {
                Name = FrameworkStrings.WITH_DOOR_AND_PULLOUT_AND_FLAP,
                FrontAppearance = IDMFrontAppearanceTypes.Pull_out_drawer_flap,
                IconName = "tall_012_drawer and pull-out and flap.png"
            });

            //ID=2007
            wallFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.TallCabinetOpenShelfCabinet)
            {
                Name = FrameworkStrings.OPEN_SHELF_CABINET,
                TypeKeyClass = IDMTypeKeyClass.Shelf,
                FrontAppearance = IDMFrontAppearanceTypes.Without_front,
                IconName = "tall_013_open shelf cabinet.png"
            });

            // This oven entry lists only Oven, whereas the base and electrical oven entries also
            // list Double_oven and Oven__Warming.
            wallFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.TallCabinetForOvens)
            {
                Name = FrameworkStrings.FOR_OVENS,
                EquipmentTypes = new List<IDMEquipmentTypes>() { IDMEquipmentTypes.Oven},
                IconName = "tall_005_ovens.png"
            });

            wallFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.TallCabinetForMicrowawe)
            {
                Name = FrameworkStrings.FOR_MICROWAWE,
                EquipmentTypes = new List<IDMEquipmentTypes>() { IDMEquipmentTypes.Microwave},
                IconName = "tall_006_microwave.png"
            });

            // This combined entry lists two types, and the oven and microwave entries above list
            // each one alone. If an object satisfies several of them, GetCombinationObjectFilter
            // decides between them by position in this list.
            wallFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.TallCabinetForOvensMicrowaweOven)
            {
                Name = FrameworkStrings.FOR_OVENS_MICROWAVE_OVEN,
                EquipmentTypes = new List<IDMEquipmentTypes>() { IDMEquipmentTypes.Oven, IDMEquipmentTypes.Microwave},
                IconName = "tall_004_ovens and microwave.png"
            });


            wallFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.TallCabinetForDishwasher)
            {
                Name = FrameworkStrings.FOR_DISHWASHER,
                EquipmentTypes = new List<IDMEquipmentTypes>() { IDMEquipmentTypes.Dishwasher},
                IconName = "011_Base_4dishwasher.png"
            });

            wallFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.TallCabinetForFridge)
            {
                Name = FrameworkStrings.FOR_FRIDGE,
                EquipmentTypes = new List<IDMEquipmentTypes>() { IDMEquipmentTypes.Fridge},
                IconName = "tall_002_fridge.png"
            });
            wallFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.TallCabinetForFreezer)
            {
                Name = FrameworkStrings.FOR_FREEZER,
                EquipmentTypes = new List<IDMEquipmentTypes>() { IDMEquipmentTypes.Freezer},
                IconName = "tall_003_fridge.png"
            });
            wallFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.TallCabinetForFridgeFreezer)
            {
                Name = FrameworkStrings.FOR_FRIDGE_FREEZER,
                EquipmentTypes = new List<IDMEquipmentTypes>() { IDMEquipmentTypes.Fridge__freezer_combination},
                IconName = "tall_001_fridge.png"
            });
            wallFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.TallCabinetForLarder)
            {
                Name = FrameworkStrings.FOR_LARDER,
                EquipmentTypes = new List<IDMEquipmentTypes>() { IDMEquipmentTypes.Larder},
                IconName = "tall_014_4larder.png"
            });
            wallFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.TallCabinetForDetergentsBroom)
            {
                Name =FrameworkStrings.FOR_DETERGENTS_BROOM,
                EquipmentTypes = new List<IDMEquipmentTypes>() { IDMEquipmentTypes.Detergents__broom},
                IconName = "tall_015_4detergent brooms.png"
            });

            wallFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.TallCabinetForFiller)
            {
                Name = FrameworkStrings.IDM_FOR_FILLER,
                TypeKeyClass = IDMTypeKeyClass.Filler,
                IconName = "tall_016_4filler.png"
            });
            wallFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.TallCabinetForSidePanel)
            {
                Name = FrameworkStrings.IDM_FOR_SIDE_PANEL,
                TypeKeyClasses = new List<IDMTypeKeyClass>() { IDMTypeKeyClass.Side_cladding, IDMTypeKeyClass.Front_facing, IDMTypeKeyClass.Decorative_facing},
                IconName = "tall_016_4filler.png"
            });
            wallFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.TallCabinetForBackPanel)
            {
                Name = FrameworkStrings.IDM_FOR_BACK_PANEL,
                TypeKeyClasses = new List<IDMTypeKeyClass>() { IDMTypeKeyClass.Rear_cladding},
                IconName = "tall_016_4filler.png"
            });

            // All entries set only Name and IconName. What they accept is whatever
            // IsCorrespondingFilters does when no criteria are set.
            wallFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.TallCabinetAll)
            {
                Name = FrameworkStrings.ALL,
                IconName = "tall_all.png"
            });
            // The TypeKey is TallCabinet, matching the key used when this list is registered
            // below.
            wallFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.TallCabinetOther)
            {
                Name = FrameworkStrings.MATERIAL_TEMPLATE_GROUP_OTHER,
                IconName = "other.png",
                Other = true,
                TypeKey = IDMTypeKeys.TallCabinet
            });
            // The list built in wallFilters is registered under TallCabinet, which matches the
            // TypeKey of its Other entry. The tallFilters list that follows goes under
            // WallCabinet. Callers see the keys, not the variable names.
            allCombinationFilters.Add(IDMTypeKeys.TallCabinet, wallFilters);

            //------TALL----------
            List<IDMCombinationObjectFilter> tallFilters = new List<IDMCombinationObjectFilter>();


            //ID=3001
            tallFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.WallCabinetWithDoor)
            {
                Name = FrameworkStrings.WITH_DOOR,
                FrontAppearance = IDMFrontAppearanceTypes.Door,
                TypeKeyClass = IDMTypeKeyClass.Normal,
                NoContainsCarcaseShapeIDs = new List<uint>() { 18, 20, 27 },
                IconName = "001_doors.png"
            });
            //ID=3002
            tallFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.WallCabinetWithFlapDoor)
            {
                Name = FrameworkStrings.WITH_FLAP_DOORS,
                FrontAppearance = IDMFrontAppearanceTypes.Lid_Flap,
                TypeKeyClass = IDMTypeKeyClass.Normal,
                NoContainsEquipmentTypes = new List<IDMEquipmentTypes>() {IDMEquipmentTypes.Extractor_hood, IDMEquipmentTypes.Downdraft_cooktop_extractor_fan},
                NoContainsCarcaseShapeIDs = new List<uint>() { 18, 20, 27 },
                IconName = "002_flap doors.png"
            });
            //ID=3003
            tallFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.WallCabinetWithFoldingDoors)
            {
                Name = FrameworkStrings.WITH_FOLDING_DOORS,
                FrontAppearance = IDMFrontAppearanceTypes.FoldingDoor,
                TypeKeyClass = IDMTypeKeyClass.Normal,
                NoContainsEquipmentTypes = new List<IDMEquipmentTypes>() {IDMEquipmentTypes.Extractor_hood, IDMEquipmentTypes.Downdraft_cooktop_extractor_fan},
                 NoContainsCarcaseShapeIDs = new List<uint>() { 18, 20, 27 },
                IconName = "003_folding doors.png"
            });
            // Unlike the door, flap and folding entries before it, this glass door entry excludes
            // no carcase shape IDs. Nothing here keeps out the shape IDs that the corner entry
            // requires.
            tallFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.WallCabinetWithGlassDoors)
            {
                Name = FrameworkStrings.WITH_GLASS_DOORS,
                FrontAppearance = IDMFrontAppearanceTypes.GlassDoor,
                TypeKeyClass = IDMTypeKeyClass.Normal, 
                IconName = "004_glass doors.png"
            });

            tallFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.WallCabinetOpenShelfCabinet)
            {
                Name = FrameworkStrings.OPEN_SHELF_CABINET,
                FrontAppearance = IDMFrontAppearanceTypes.Without_front,
                TypeKeyClass = IDMTypeKeyClass.Shelf,
                IconName = "005_open shelf.png"
            });

            // Corner entries require CarcaseBasicShapeIDs 18, 20 and 27, the same IDs that the
            // door, flap and folding entries in this list exclude through
            // NoContainsCarcaseShapeIDs.
            tallFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.WallCabinetCornerCabinet)
            {
                Name = FrameworkStrings.CORNER_CABINET,
                CarcaseBasicShapeIDs = new List<uint>() { 18, 20, 27 },
                TypeKeyClass = IDMTypeKeyClass.Normal,
                IconName = "006_wall corner cabinet.png"
            });

            // The flap and folding door entries above exclude both extractor equipment types. This
            // entry lists only Extractor_hood, while the electrical extractor entry lists both.
            tallFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.WallCabinetForExtractorHood)
            {
                Name = FrameworkStrings.FOR_EXTRACTOR_HOOD,
                EquipmentTypes = new List<IDMEquipmentTypes>() { IDMEquipmentTypes.Extractor_hood},
                IconName = "007_extractor.png"
            });

            tallFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.WallCabinetForMicrowawe)
            {
                Name = FrameworkStrings.FOR_MICROWAWE,
                EquipmentTypes = new List<IDMEquipmentTypes>() { IDMEquipmentTypes.Microwave },
                IconName = "008_microwave.png"
            });

            tallFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.WallCabinetForSpice)
            {
                Name = FrameworkStrings.FOR_SPICE,
                EquipmentTypes = new List<IDMEquipmentTypes>() { IDMEquipmentTypes.Spice },
                IconName = "009_spice.png"
            });

            tallFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.WallCabinetForFiller)
            {
                Name = FrameworkStrings.IDM_FOR_FILLER,
                TypeKeyClass = IDMTypeKeyClass.Filler,
                IconName = "010_filler.png"
            });
            // One panel entry covers all four cladding and facing classes here, whereas the base
            // and tall lists split rear cladding into its own entry.
            tallFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.WallCabinetForPanel)
            {
                Name = FrameworkStrings.IDM_FOR_PANEL,
                TypeKeyClasses = new List<IDMTypeKeyClass>() { IDMTypeKeyClass.Side_cladding, IDMTypeKeyClass.Front_facing, IDMTypeKeyClass.Decorative_facing, IDMTypeKeyClass.Rear_cladding },
                IconName = "tall_016_4filler.png"
            });
            tallFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.WallCabinetAll)
            {
                Name = FrameworkStrings.ALL,
                IconName = "011_wall_all.png"
            });

            // The TypeKey is WallCabinet, matching the key under which this list is added just
            // below.
            tallFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.WallCabinetOther)
            {
                Name = FrameworkStrings.MATERIAL_TEMPLATE_GROUP_OTHER,
                IconName = "other.png",
                Other = true,
                TypeKey = IDMTypeKeys.WallCabinet
            });

            // The tallFilters list is registered under WallCabinet, in line with the WallCabinet
            // filter types and the TypeKey of its Other entry.
            allCombinationFilters.Add(IDMTypeKeys.WallCabinet, tallFilters);

            //-------HOUSING--------

            List<IDMCombinationObjectFilter> housingFilters = new List<IDMCombinationObjectFilter>();

            //ID=6001
            housingFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.HighboardForFridgeFreezer)
            {
                Name = FrameworkStrings.FOR_FRIDGE_FREEZER,
                EquipmentTypes = new List<IDMEquipmentTypes>() { IDMEquipmentTypes.Fridge__freezer_combination },
                IconName = "Tall_05_Housing units for built-in appliances.png"
            });
            housingFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.HighboardForFridge)
            {
                Name = FrameworkStrings.FOR_FRIDGE,
                EquipmentTypes = new List<IDMEquipmentTypes>() { IDMEquipmentTypes.Fridge },
                IconName = "Tall_05_Housing units for built-in appliances.png"
            });
            housingFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.HighboardForFreezer)
            {
                Name = FrameworkStrings.FOR_FREEZER,
                EquipmentTypes = new List<IDMEquipmentTypes>() { IDMEquipmentTypes.Freezer },
                IconName = "Tall_05_Housing units for built-in appliances.png"
            });
            // This entry lists both Oven and Microwave, and single oven and microwave entries
            // follow it. If an object satisfies all three, this entry comes first among the
            // matches, which GetCombinationObjectFilter returns when there are three or more.
            housingFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.HighboardForOvensMicrowaweOven)
            {
                Name = FrameworkStrings.FOR_OVENS_MICROWAVE_OVEN,
                EquipmentTypes = new List<IDMEquipmentTypes>() { IDMEquipmentTypes.Oven, IDMEquipmentTypes.Microwave },
                IconName = "Tall_04_Housing units for built-in oven.png"
            });
            housingFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.HighboardForOvens)
            {
                Name = FrameworkStrings.FOR_OVENS,
                EquipmentTypes = new List<IDMEquipmentTypes>() { IDMEquipmentTypes.Oven },
                IconName = "Tall_04_Housing units for built-in oven.png"
            });
            housingFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.HighboardForMicrowawe)
            {
                Name = FrameworkStrings.FOR_MICROWAWE,
                EquipmentTypes = new List<IDMEquipmentTypes>() { IDMEquipmentTypes.Microwave },
                IconName = "Tall_04_Housing units for built-in oven.png"
            });
            housingFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.HighboardForDishwasher)
            {
                Name = FrameworkStrings.FOR_DISHWASHER,
                EquipmentTypes = new List<IDMEquipmentTypes>() { IDMEquipmentTypes.Dishwasher },
                IconName = "011_Base_4dishwasher.png"
            });
            // As in the tall list, the highboard front entries set no TypeKeyClass or shape
            // exclusions. Only FrontAppearance narrows them.
            housingFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.HighboardWithDoor)
            {
                Name = FrameworkStrings.WITH_DOOR,
                FrontAppearance = IDMFrontAppearanceTypes.Door,
                IconName = "Tall_01_With doors.png"
            });
            housingFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.HighboardWithPullout)
            {
                Name = FrameworkStrings.WITH_PULLOUT,
                FrontAppearance = IDMFrontAppearanceTypes.Pull_out_drawer,
                IconName = "Tall_02_With doors and pull-out drawers.png"
            });
            housingFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.HighboardWithDoorAndDrawer)
            {
                Name = FrameworkStrings.WITH_DOOR_AND_DRAWER,
                FrontAppearance = IDMFrontAppearanceTypes.Door_drawer,
                IconName = "Tall_02_With doors and pull-out drawers.png"
            });
            housingFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.HighboardWithDoorAndPullout)
            {
                Name = FrameworkStrings.WITH_DOOR_AND_PULLOUT,
                FrontAppearance = IDMFrontAppearanceTypes.Pull_out_door,
                IconName = "Tall_02_With doors and pull-out drawers.png"
            });
            housingFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.HighboardWithDoorAndPulloutAndDoor)
            {
                Name = FrameworkStrings.WITH_DOOR_AND_PULLOUT_AND_DOOR,
                FrontAppearance = IDMFrontAppearanceTypes.Pull_out_drawer_door,
                IconName = "Tall_02_With doors and pull-out drawers.png"
            });
            housingFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.HighboardWithDoorAndPulloutAndFlap)
            {
                Name = FrameworkStrings.WITH_DOOR_AND_PULLOUT_AND_FLAP,
                FrontAppearance = IDMFrontAppearanceTypes.Pull_out_drawer_flap,
                IconName = "Tall_02_With doors and pull-out drawers.png"
            });
            housingFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.HighboardOpenShelfCabinet)
            {
                Name = FrameworkStrings.OPEN_SHELF_CABINET,
                FrontAppearance = IDMFrontAppearanceTypes.Without_front,
                TypeKeyClass = IDMTypeKeyClass.Shelf,
                IconName = "Tall_03_Open shelf cabinets.png"
            });
            housingFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.HighboardForLarder)
            {
                Name = FrameworkStrings.FOR_LARDER,
                EquipmentTypes = new List<IDMEquipmentTypes>() { IDMEquipmentTypes.Larder },
                IconName = "Tall_01_With doors.png"
            });
            housingFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.HighboardForDetergentsBroom)
            {
                Name = FrameworkStrings.FOR_DETERGENTS_BROOM,
                EquipmentTypes = new List<IDMEquipmentTypes>() { IDMEquipmentTypes.Detergents__broom },
                IconName = "Tall_01_With doors.png"
            });
            housingFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.HighboardAll)
            {
                Name = FrameworkStrings.ALL,
                IconName = "017_all.png"
            });
            // The TypeKey is Highboard, matching the registration just below, so FilterObjects
            // compares against this list's siblings.
            housingFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.HighboardOther)
            {
                Name = FrameworkStrings.MATERIAL_TEMPLATE_GROUP_OTHER,
                IconName = "other.png",
                Other = true,
                TypeKey = IDMTypeKeys.Highboard
            });
            allCombinationFilters.Add(IDMTypeKeys.Highboard, housingFilters);

            //-------APPLIANCE--------

            List<IDMCombinationObjectFilter> applianceFilters = new List<IDMCombinationObjectFilter>();

            //ID=4001
            applianceFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.WorktopTopCabinetWithDoor)
            {
                Name = FrameworkStrings.WITH_DOOR,
                FrontAppearance = IDMFrontAppearanceTypes.Door,
                IconName = "doors.png"
            });
            //ID=4002
            applianceFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.WorktopTopCabinetWithGlassDoor)
            {
                Name = FrameworkStrings.WITH_GLASS_DOORS,
                FrontAppearance = IDMFrontAppearanceTypes.GlassDoor,
                IconName = "glass doors.png"
            });
            //ID=4003
            applianceFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.WorktopTopCabinetWithDoorAndDrawer)
            {
                Name = FrameworkStrings.WITH_DOOR_AND_DRAWER,
                FrontAppearance = IDMFrontAppearanceTypes.Door_drawer,
                IconName = "doors and drawer2.png"
            });
            //ID=4004
            applianceFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.WorktopTopCabinetWithDoorAndPoolout)
            {
                Name = FrameworkStrings.WITH_DOOR_AND_PULLOUT,
                FrontAppearance = IDMFrontAppearanceTypes.Pull_out_door,
                IconName = "doors and drawer_dell.png"
            });
            //ID=4005
            applianceFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.WorktopTopCabinetWithRollershutterFront)
            {
                Name = FrameworkStrings.WITH_ROLLERSHUTTER_FRONT,
                FrontAppearance = IDMFrontAppearanceTypes.RollershutterFront,
                TypeKeyClass = IDMTypeKeyClass.Normal,
                IconName = "rollershutter 01.png"
            });
            //ID=4006
            applianceFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.WorktopTopCabinetOpenShelfCabinet)
            {
                Name = FrameworkStrings.OPEN_SHELF_CABINET,
                FrontAppearance = IDMFrontAppearanceTypes.Without_front,
                TypeKeyClass = IDMTypeKeyClass.Shelf,
                IconName = "open shelf_dell.png"
            });
            //ID=4007
            applianceFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.WorktopTopCabinetForFiller)
            {
                Name = FrameworkStrings.IDM_FOR_FILLER,
                TypeKeyClass = IDMTypeKeyClass.Filler,
                IconName = "base_4 filler.png"
            });
            //ID=4008
            applianceFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.WorktopTopCabinetForPanel)
            {
                Name = FrameworkStrings.IDM_FOR_PANEL,
                TypeKeyClasses = new List<IDMTypeKeyClass>() { IDMTypeKeyClass.Side_cladding, IDMTypeKeyClass.Front_facing, IDMTypeKeyClass.Decorative_facing, IDMTypeKeyClass.Rear_cladding },
                IconName = "tall_016_4filler.png"
            });

            //ID=4009
            applianceFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.WorktopTopCabinetAll)
            {
                Name = FrameworkStrings.ALL,
                IconName = "all.png"
            });

            // The TypeKey must stay WorktopTopCabinet to match the key at the Add below, or
            // FilterObjects would test Other against a different category.
            applianceFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.WorktopTopCabinetOther)
            {
                Name = FrameworkStrings.MATERIAL_TEMPLATE_GROUP_OTHER,
                IconName = "other.png",
                Other = true,
                TypeKey = IDMTypeKeys.WorktopTopCabinet
            });
            // The applianceFilters list is stored under WorktopTopCabinet, in line with the
            // WorktopTopCabinet filter types it holds.
            allCombinationFilters.Add(IDMTypeKeys.WorktopTopCabinet, applianceFilters);

            //------ ELECTRICAL APPLIANCE -----

            List<IDMCombinationObjectFilter> electricalApplianceFilters = new List<IDMCombinationObjectFilter>();


            //ID=9001
            electricalApplianceFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.FrontElementForDishwasher)
            {
                Name = FrameworkStrings.FOR_DISHWASHER,
                EquipmentTypes = new List<IDMEquipmentTypes>() { IDMEquipmentTypes.Dishwasher},
                IconName = "001_dishwasher.png"
            });

            //ID=9002
            electricalApplianceFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.FrontElementForFridge)
            {
                Name = FrameworkStrings.FOR_FRIDGE,
                EquipmentTypes = new List<IDMEquipmentTypes>() { IDMEquipmentTypes.Fridge},
                IconName = "002_fridge.png"
            });

            //ID=9003
            electricalApplianceFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.FrontElementForDoors)
            {
                Name = FrameworkStrings.FOR_DOORS,
                FrontAppearance = IDMFrontAppearanceTypes.Door,
                IconName = "003_doors.png"
            });


            //ID=9004
            electricalApplianceFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.FrontElementForGlassDoors)
            {
                Name = FrameworkStrings.FOR_GLASS_DOORS,
                FrontAppearance = IDMFrontAppearanceTypes.GlassDoor,
                IconName = "004_1_glass doors.png"
            });


            //ID=9005
            electricalApplianceFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.FrontElementForDrawer)
            {
                Name = FrameworkStrings.FOR_DRAWER,
                FrontAppearance = IDMFrontAppearanceTypes.Drawer,
                IconName = "005_drawer.png"
            });


            //ID=9006
            electricalApplianceFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.FrontElementForPullout)
            {
                Name = FrameworkStrings.FOR_PULLOUT,
                FrontAppearance = IDMFrontAppearanceTypes.Pull_out_drawer,
                IconName = "006_pull_out.png"
            });

            //ID=9007
            electricalApplianceFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.FrontElementAll)
            {
                Name = FrameworkStrings.ALL,
                IconName = "007_front_all.png"
            });

            // The TypeKey is FrontElement, matching the key under which this list is added next.
            electricalApplianceFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.FrontElementOther)
            {
                Name = FrameworkStrings.MATERIAL_TEMPLATE_GROUP_OTHER,
                IconName = "other.png",
                Other = true,
                TypeKey = IDMTypeKeys.FrontElement
            });
            // The electricalApplianceFilters list is stored under FrontElement, in line with its
            // FrontElement filter types.
            allCombinationFilters.Add(IDMTypeKeys.FrontElement, electricalApplianceFilters);

            // ------ ELECTRICAL -----
            List<IDMCombinationObjectFilter> electricalFilters = GetElectricalApplianceFilters(true);
            // ElectricalAppliance takes the list from GetElectricalApplianceFilters with All and
            // Other included. Its entries therefore match what that public method returns, but as
            // separate instances.
            allCombinationFilters.Add(IDMTypeKeys.ElectricalAppliance, electricalFilters);
        }

        /// <summary>
        /// Finds the category holding a filter with the same IDMFilterType. It compares type
        /// values, not instances, so a filter created elsewhere, for example by
        /// GetElectricalApplianceFilters, still resolves. The first hit in dictionary enumeration
        /// order wins, and Undefyned comes back when no list contains the type. Example: an
        /// ElectricalApplianceHob filter is found in the ElectricalAppliance list and yields that
        /// key. The argument must not be null, because its IDMFilterType is read directly.
        /// </summary>
        public static IDMTypeKeys GetBaseTypeKey(IDMCombinationObjectFilter filter) {
            if (allCombinationFilters == null)
                ClearFilter();
            foreach (KeyValuePair<IDMTypeKeys, List<IDMCombinationObjectFilter>> keyValue in allCombinationFilters) {
                foreach (IDMCombinationObjectFilter objectFilter in keyValue.Value) {
                    if (objectFilter.IDMFilterType == filter.IDMFilterType)
                        return keyValue.Key;
                }
            }
            return IDMTypeKeys.Undefyned;
        }

        /// <summary>
        /// Builds a new list on each call, so the caller owns it and the catalogue is unaffected by
        /// changes to it. The nine appliance entries are always present. A true argument appends
        /// All and then Other, giving eleven entries, which is the form stored under
        /// ElectricalAppliance.
        /// </summary>
        public static List<IDMCombinationObjectFilter> GetElectricalApplianceFilters(Boolean addAllOther) {
            List<IDMCombinationObjectFilter> electricalFilters = new List<IDMCombinationObjectFilter>();
            electricalFilters.Add(
                new IDMCombinationObjectFilter(IDMFilterTypes.ElectricalApplianceOven) { Name = FrameworkStrings.OVEN, 
                   EquipmentTypes = new List<IDMEquipmentTypes>() { IDMEquipmentTypes.Oven, IDMEquipmentTypes.Double_oven, IDMEquipmentTypes.Oven__Warming }, 
                   IconName = "oven.png" });
            electricalFilters.Add(
                new IDMCombinationObjectFilter(IDMFilterTypes.ElectricalApplianceHob) { Name = FrameworkStrings.HOB, 
                    EquipmentTypes = new List<IDMEquipmentTypes>() { IDMEquipmentTypes.Hob, IDMEquipmentTypes.Ceramic_hob },
                    IconName = "hob.png" });
            electricalFilters.Add(
                new IDMCombinationObjectFilter(IDMFilterTypes.ElectricalApplianceExtractorHood) { Name = FrameworkStrings.FOR_EXTRACTOR_HOOD, 
                    EquipmentTypes = new List<IDMEquipmentTypes>() { IDMEquipmentTypes.Downdraft_cooktop_extractor_fan, IDMEquipmentTypes.Extractor_hood }, 
                    IconName = "extractor_hood.png" });

            electricalFilters.Add(
                new IDMCombinationObjectFilter(IDMFilterTypes.ElectricalApplianceMicrowawe)
                {
                    Name = FrameworkStrings.MICROWAVE,
                    EquipmentTypes = new List<IDMEquipmentTypes>() { IDMEquipmentTypes.Microwave },
                    IconName = "Microwave.png"
                });

            electricalFilters.Add(
                new IDMCombinationObjectFilter(IDMFilterTypes.ElectricalApplianceDishwasher)
                {
                    Name = FrameworkStrings.DISHWASHER,
                    EquipmentTypes = new List<IDMEquipmentTypes>() { IDMEquipmentTypes.Dishwasher},
                    IconName = "dishwasher.png"
                });

            electricalFilters.Add(
                new IDMCombinationObjectFilter(IDMFilterTypes.ElectricalApplianceFridge)
                {
                    Name = FrameworkStrings.FRIDGE,
                    EquipmentTypes = new List<IDMEquipmentTypes>() { IDMEquipmentTypes.Fridge},
                    IconName = "Fridge.png"
                });

            electricalFilters.Add(
                new IDMCombinationObjectFilter(IDMFilterTypes.ElectricalApplianceFreezer)
                {
                    Name = FrameworkStrings.FREEZER,
                    EquipmentTypes = new List<IDMEquipmentTypes>() { IDMEquipmentTypes.Freezer},
                    IconName = "freezer.png"
                });

            electricalFilters.Add(
                new IDMCombinationObjectFilter(IDMFilterTypes.ElectricalApplianceFridgeFreezerCombination)
                {
                    Name = FrameworkStrings.FRIDGE_FREEZER_COMBINATION,
                    EquipmentTypes = new List<IDMEquipmentTypes>() { IDMEquipmentTypes.Fridge__freezer_combination },
                    IconName = "Fridge_Freezer.png"
                });

            electricalFilters.Add(
                new IDMCombinationObjectFilter(IDMFilterTypes.ElectricalApplianceOvenMicrowaweCombination)
                {
                    Name = FrameworkStrings.OVEN_MICROWAVE_COMBINATION,
                    EquipmentTypes = new List<IDMEquipmentTypes>() { IDMEquipmentTypes.Oven_Microwave_combination},
                    IconName = "oven-microwave.png"
                });
            // Other's TypeKey is ElectricalAppliance, so FilterObjects with this entry compares
            // against the catalogue's ElectricalAppliance list, not against the list this call
            // returns.
            if (addAllOther) {
                electricalFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.ElectricalApplianceAll) { Name = FrameworkStrings.ALL, IconName = "All cabinets.png" });

                //Other
                electricalFilters.Add(new IDMCombinationObjectFilter(IDMFilterTypes.ElectricalApplianceOther)
                {
                    Name = FrameworkStrings.MATERIAL_TEMPLATE_GROUP_OTHER,
                    IconName = "other.png",
                    Other = true,
                    TypeKey = IDMTypeKeys.ElectricalAppliance
                });
            }
            return electricalFilters;
        }
        /// <summary>
        /// Returns the position of the filter within whichever category list contains it, not a
        /// global index, or -1 when no list does. Contains and IndexOf rely on the filter type's
        /// equality, so unlike GetBaseTypeKey, a separate instance with the same IDMFilterType is
        /// found only if that type's equality says so. Example: the base door entry is first in the
        /// BaseCabinet list and yields 0.
        /// </summary>
        public static int GetIndex(IDMCombinationObjectFilter idmCombinationX)
        {
            // Builds the master set on first use, like the other accessors.
            if (allCombinationFilters == null)
                ClearFilter();
            foreach (KeyValuePair<IDMTypeKeys, List<IDMCombinationObjectFilter>> keyValue in allCombinationFilters)
            {
                // The first category whose list contains the filter decides the result. Later
                // lists are not searched.
                if (keyValue.Value.Contains(idmCombinationX))
                {
                    return keyValue.Value.IndexOf(idmCombinationX);
                }
            }
            return -1;
        }

        /// <summary>
        /// Per-brand cache that maps brand ID to category to the subset of master filters that
        /// match at least one of that brand's objects. It holds references to the master filter
        /// instances, and only ClearFilters empties it.
        /// </summary>
        static Dictionary<String, Dictionary<IDMTypeKeys, List<IDMCombinationObjectFilter>>> CollectFilters = new Dictionary<string, Dictionary<IDMTypeKeys, List<IDMCombinationObjectFilter>>>();

        /// <summary>
        /// Fills the cache for one brand once, and later calls for the same ID do nothing. For each
        /// category and each master filter in order, the brand's objects whose BaseType equals the
        /// category are tested until one satisfies IsCorrespondingFilters, and the filter is kept
        /// if any does. Kept filters stay in master order, and every category gets a list, possibly
        /// empty. The work grows with filters times objects for the brand.
        /// </summary>
        private static void CollectObjectFilters(String brandID)
        {
            if (allCombinationFilters == null)
                ClearFilter();
            if (!CollectFilters.ContainsKey(brandID))
            {
                Dictionary<IDMTypeKeys, List<IDMCombinationObjectFilter>> CollectFiltersForBrandDictionary = new Dictionary<IDMTypeKeys, List<IDMCombinationObjectFilter>>();
                // The brand entry is registered before the objects are loaded. The loop below
                // fills this same dictionary through CollectFilters[brandID].
                CollectFilters.Add(brandID, CollectFiltersForBrandDictionary);

                // One call loads all of the brand's objects, and the result is reused for every
                // category and filter.
                List<IDMObject> idmObjectsList = IDMDbManager.Instance.GetManufacturerDBManager(brandID).GetAllIDMObjects();
                foreach (KeyValuePair<IDMTypeKeys, List<IDMCombinationObjectFilter>> keyValue in allCombinationFilters)
                {
                    IDMTypeKeys parentCategoryName = keyValue.Key;
                    List<IDMCombinationObjectFilter> idmCombinationObjectFilters = keyValue.Value;
                    // Every master category gets a list even when nothing matches.
                    // GetObjectFilters then finds the key and returns an empty list rather than
                    // null.
                    CollectFiltersForBrandDictionary.Add(parentCategoryName, new List<IDMCombinationObjectFilter>());
                    foreach (IDMCombinationObjectFilter idmCombinationX in idmCombinationObjectFilters)
                    {
                        bool add = false;
                        foreach (IDMObject idmObject in idmObjectsList)
                        {
                            // Only objects of this category count. For example, a BaseCabinet
                            // object can never keep a Highboard filter in the brand's lists.
                            if (idmObject.BaseType == parentCategoryName)
                            {
                                if (idmCombinationX.IsCorrespondingFilters(idmObject))
                                {
                                    add = true;
                                    // One matching object is enough, so the scan of the remaining
                                    // objects stops here.
                                    break;
                                }
                            }
                        }

                        if (add)
                        {
                            CollectFilters[brandID][parentCategoryName].Add(idmCombinationX);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// In developers mode the brand is ignored and the full master list for the key comes back,
        /// including filters that no object of the brand matches. Otherwise the brand cache is
        /// built if needed, and the stored list itself is returned rather than a copy, so changes
        /// by the caller alter the cache. Null means the key is not one of the seven catalogue
        /// categories.
        /// </summary>
        public static List<IDMCombinationObjectFilter> GetObjectFilters(String brandID, IDMTypeKeys typeKey)
        {
            if (Get.PritezaSettings.CurrentUserSettings.DevelopersMode)
                return GetObjectFilters(typeKey);
            CollectObjectFilters(brandID);
            if( CollectFilters[brandID].ContainsKey(typeKey))
                return CollectFilters[brandID][typeKey];
            return null;
        }
        /// <summary>
        /// Returns the master list for the key, building the catalogue first if needed. The
        /// returned list is the stored one, so changes by the caller persist until the next
        /// rebuild. A key outside the seven categories, such as Undefyned, gives null.
        /// </summary>
        public static List<IDMCombinationObjectFilter> GetObjectFilters(IDMTypeKeys typeKey)
        {
            if (allCombinationFilters == null) ClearFilter();
            if( allCombinationFilters.ContainsKey(typeKey))
                return allCombinationFilters[typeKey];
            return null;
        }

        /// <summary>
        /// Drops both the master catalogue and all per-brand caches. The next accessor rebuilds the
        /// master set, and each brand is collected again on demand. CollectFilters is invalidated
        /// nowhere else in this class.
        /// </summary>
        public static void ClearFilters()
        {
            allCombinationFilters = null;
            CollectFilters?.Clear();
        }

        /// <summary>
        /// Returns, in input order, the items the filter accepts; a null filter or an empty input
        /// yields an empty list. For an ordinary filter, an item is kept when
        /// IsCorrespondingFilters accepts its IDMObject. For an Other filter the test is inverted
        /// against its siblings: an item is kept only when no non-Other, non-empty filter in the
        /// master list for the filter's TypeKey accepts it.
        /// </summary>
        public static List<ISanitary> FilterObjects(List<ISanitary> idmObjects, IDMCombinationObjectFilter iDMObjectFilter)
        {
            List<ISanitary> filteredObjects = new List<ISanitary>();
            if (iDMObjectFilter == null)
                return filteredObjects;
            foreach (ISanitary iDMObject in idmObjects)
            {
                // The cast gives null for any ISanitary that is not IDMObjectData, and both paths
                // below read IDMObject from it. Callers therefore pass only IDMObjectData items.
                IDMObjectData idmObjdata = iDMObject is IDMObjectData ? (IDMObjectData)iDMObject : null;

                if (iDMObjectFilter.Other)
                {
                    //Other
                    if (allCombinationFilters == null)
                        ClearFilter();
                    bool added = false;
                    // Siblings come from the master catalogue, not from a brand's collected
                    // subset. Example: with a base Other filter, an item accepted by the sink
                    // entry is left out, while one that no sibling accepts is kept.
                    foreach (IDMCombinationObjectFilter filter in allCombinationFilters[iDMObjectFilter.TypeKey])
                    {
                        // Filters that report IsEmpty are not consulted, because an entry that
                        // accepted every item would otherwise leave Other with nothing. The Other
                        // entry itself is skipped too.
                        if(filter.IsEmpty() || filter.Other) continue;
                        if (filter.IsCorrespondingFilters(idmObjdata.IDMObject))
                        {
                            added = true;
                            break;
                        }
                    }
                    if (!added)
                        filteredObjects.Add(iDMObject);
                    // Skips the ordinary test below, which would otherwise apply the Other
                    // filter's own criteria to the item.
                    continue;
                }
                if (iDMObjectFilter.IsCorrespondingFilters(idmObjdata.IDMObject))
                {
                    filteredObjects.Add(iDMObject);
                }
            }

            return filteredObjects;
        }

        /// <summary>
        /// Picks one master filter for an object from its BaseType category. All matching filters
        /// are collected in list order; with two or fewer matches the last is returned, and with
        /// three or more the first. Examples: matches at positions 0 and 20 return position 20, and
        /// matches at 0, 5 and 20 return position 0. No matches, or a BaseType outside the
        /// catalogue for which GetObjectFilters gives null, return null. Reordering entries in the
        /// builder therefore changes which filter is chosen.
        /// </summary>
        public static IDMCombinationObjectFilter GetCombinationObjectFilter(IDMObject iDMObject)
        {
            List<IDMCombinationObjectFilter> listfilters = GetObjectFilters(iDMObject.BaseType);
            List<IDMCombinationObjectFilter> mayBe = new List<IDMCombinationObjectFilter>();
            if (listfilters != null)
            {
                foreach (IDMCombinationObjectFilter filter in listfilters)
                {
                    if (filter.IsCorrespondingFilters(iDMObject))
                    {
                        mayBe.Add(filter);
                    }
                }
            }
            // With one match that match is returned, and with zero matches LastOrDefault yields
            // null.
            if(mayBe.Count <= 2)
                return mayBe.LastOrDefault();
            return mayBe.FirstOrDefault();
        }
    }
}
