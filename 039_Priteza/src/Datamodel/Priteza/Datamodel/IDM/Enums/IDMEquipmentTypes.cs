/*
 * Equipment codes from the IDM commercial data. The first block has explicit codes with gaps,
 * since no member has 15, 38 to 40, 44 or 45. Seven members after Drawer number themselves
 * implicitly. From 62 on, each member is explicit: either a new code one past the previous slot,
 * or a name set to an earlier member, which shares that code.
 */
using System.Linq;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM.Enums
{
    /// <summary>
    /// Value from commercial data: "Equipment"
    /// </summary>
    public enum IDMEquipmentTypes
    {
        Unknown = 0,

        /// <summary>
        /// 01 is plain decimal 1, because C# has no octal literals and leading zeros change
        /// nothing.
        /// </summary>
        Universal_cutter = 01,

        Bread = 02,

        Rotating_shelf = 3,

        Bottles = 4,

        Glass = 5,

        Towel = 6,

        Interior_drawer__pull_out = 7,

        Detergents__broom = 8,

        Waste_sorter_system = 9,

        Swivel_mechanism = 10,

        Extractable_table = 11,

        Larder = 12,

        Linen = 13,

        Spice = 14,

        /// <summary>
        /// Dryer is 16 and no member has 15, so casting 15 gives a value that Enum.IsDefined
        /// rejects.
        /// </summary>
        Dryer = 16,

        Cooker = 17,

        Oven = 18,

        Hob = 19,

        Ceramic_hob = 20,

        Extractor_hood = 21,

        Extractor = 22,

        Extractor_Element = 23,

        Microwave = 24,

        Dishwasher = 25,

        Freezer = 26,

        Fridge = 27,

        Washing_machine = 28,

        Control_Panel = 29,

        Double_oven = 30,

        Sink = 31,

        Steam_cooker = 32,

        Warming_zone = 33,

        Grill = 34,

        Fryer_Fryer = 35,

        Chopping_board = 36,

        Coffee_maschine = 37,

        Fridge__freezer_combination = 41,

        Oven_Microwave_combination = 42,

        Oven__Warming = 43,

        Low_pressure = 46,

        High_pressure = 47,

        TV = 48,

        Water_dispenser = 49,

        Dish_warmer = 50,

        Downdraft_cooktop_extractor_fan = 51,

        Ice_cube_cutter = 52,

        Beer_cooler = 53,
        
        Drawer = 54,

        /// <summary>
        /// Implicit values continue from Drawer = 54: DOOR_SINGLE_3D 55, TrainingWheels 56,
        /// SchienenAbstreifer 57, FRONT_1 58, BaseFiller 59, BaseEndPanel 60 and Appliance 61,
        /// which meets the explicit 62 below without a clash.
        /// </summary>
        DOOR_SINGLE_3D,

        TrainingWheels,

        SchienenAbstreifer,

        FRONT_1,

        BaseFiller,

        BaseEndPanel,

        Appliance,
        /// <summary>
        /// From here each new code is one past the previous slot, and an alias still takes a slot:
        /// CoffeeDevice is 37, so 69 is unused and Coupling is 70.
        /// </summary>
        AutoAnalyticalSlidingGlassDoors = 62,
        be_oboustranny_tech_kanal = 63,
        be_podmotohova_zastrcka = 64,
        be_podnozkovy_lem = 65,
        be_vysuvna_tga_nebo_tridilka_uchyt_pro_tridilku = 66,
        be_zrcadlo = 67,
        Boiler = 68,
        CoffeeDevice = Coffee_maschine,
        Coupling = 70,
        cs = 71,
        DishwasherSingleSink = 72,
        Drain = 73,
        EDGE = 74,
        EqDeepFreezer = Freezer,
        EqDishwasher = Dishwasher,
        EqHob = Hob,
        EqHob1 = 78,
        EqHob2 = 79,
        EqHood = Extractor_hood,
        EqHood2 = 81,
        EqMicrowave = Microwave,
        EqOven = Oven,
        EqOven1 = 84,
        EqOven2 = 85,
        EqRefrigerator = Fridge,
        EqRefrigerator1 = 87,
        EqSteamOven = 88,
        /// <summary>
        /// EqUnknown is 0 like Unknown, so both match an unset value, and Enum.ToString on 0 may
        /// return either name.
        /// </summary>
        EqUnknown = Unknown,
        ExtractorUnitChimney = 90,
        ExtractorUnitIntegrated = 91,
        FridgeFreezer = Fridge__freezer_combination,
        FridgeSmallFreezerOpaque = 93,
        FridgeSmallFreezerTransparent = 94,
        FrontElementBottom = 95,
        FrontElementBottomDoor = 96,
        FrontElementBottomDrawer = 97,
        FrontElementTop = 98,
        HingeLimiter = 99,
        Hob_Corp = 100,
        HobAppliance = Hob,
        HOBCONNECTOR = 102,
        Hood_Container_Corp = 103,
        Hood_Container_Wall = 104,
        HoodCash = 105,
        IDM_REGALE = 106,
        Inductor = 107,
        KitchenConnectorSink = 108,
        LAVATORY = 109,
        LeftAndRightRadiusSockets = 110,
        MicrowaveDevice = Microwave,
        MicrowaveUnderSink = 112,
        Mirror = 113,
        MirrorSpecial = 114,
        MIXER = 115,
        MIXER_WITH_2_OUTLETS = 116,
        MIXER_WITH_DIVERTER = 117,
        MIXER_WITH_DIVERTER_4_INCHES = 118,
        MIXER_WITH_DIVERTER_HORIZONTAL = 119,
        MIXER_WITH_DIVERTER_PLUS = 120,
        MIXER_WITH_DIVERTER_SPOUTED = 121,
        MIXER_WITH_DIVERTER_WALL_MOUNTED = 122,
        OBTANOR_DATABASE = 123,
        Oven_Corp = 124,
        Oven_Steam = 125,
        OvenUnderSink = 126,
        peIntegratedSink = 127,
        peWashingMachineUnit = 128,
        Plinth = 129,
        Plinthtwo = 130,
        Refrigerator = Fridge,
        SHOWER_WITH_DIVERTER_HORIZONTAL_WITHOUT_MIXER = 132,
        SHOWER_WITH_DIVERTER_WITHOUT_MIXER = 133,
        SinkAppliance = Sink,
        Tap = 135,
        TE_BATHTUB = 136,
        TE_CABINET = 137,
        TE_CUSTOM_EQUIPMENT = 138,
        TE_NONE = 139,
        TE_SHOWER = 140,
        TE_SHOWER_CUBICLE = 141,
        TE_SINK = 142,
        TE_TOILET = 143,
        TE_TOILET_AND_SIDEWALL = 144,
        TE_URINAL = 145,
        TE_WASHBASIN = 146,
        TE_WHIRLBATH = 147,
        THERMOSTAT_WITH_DIVERTER_HORIZONTAL = 148,
        TUB = 149,
        /// <summary>
        /// TYPE_DRYER shares 16 with Dryer, so no member has 150.
        /// </summary>
        TYPE_DRYER = Dryer,
        TYPE_LAMP = 151,
        TYPE_PLUMBING = 152,
        WardrobeOvenContainer = 153,
        WardrobeTankContainer = 154,
    }
}
