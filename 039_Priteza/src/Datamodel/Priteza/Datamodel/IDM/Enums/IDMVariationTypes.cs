/*
 * Assigns fixed integer codes to variation kinds, grouped by hundreds: 1–2 at the top, 100s for
 * front members, 150–171 for glass, roller shutter and container, 200s for carcase, 300s for
 * handle, 400s for plinth, 500s for open shelf and related parts, 600s for worktop and related
 * parts, 700–756 for drawer and shape members, 800s for appliances and sinks, 900s for general and
 * numbered pairs, 998–999, and 1000 upward for further names. Some members reuse another member's
 * value as aliases instead of taking their own. No member has value 0, so
 * default(IDMVariationTypes) has no name.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.IDM.Enums
{
    public enum IDMVariationTypes
    {
        /// <summary>
        /// Programm_Style and SerialNumber are the only members below 100.
        /// </summary>
        Programm_Style = 1,
        SerialNumber = 2,

        /// <summary>
        /// The front block runs 100–106. The two contrast blocks that follow repeat its first six
        /// members at +10 and +20, so Front_Colour2 (102) becomes Front_colour_2_contrast_colour_1
        /// at 112. Front_group (106) has no contrast counterpart.
        /// </summary>
        Front_finish = 100,
        Front_Colour1 = 101,
        Front_Colour2 = 102,
        Front_Colour3 = 103,
        Front_edge_color = 104,
        Front_combination = 105,
        Front_group = 106,

        // contrast 1
        Front_finish_contrast_colour_1 = 110,
        Front_colour_1_contrast_colour_1 = 111,
        Front_colour_2_contrast_colour_1 = 112,
        Front_colour_3_contrast_colour_1 = 113,
        Edge_colour_front_contrast_colour_1 = 114,
        Front_combination_contrast_colour_1 = 115,

        // contrast 2
        Front_finish_contrast_colour_2 = 120,
        /// <summary>
        /// Contrast 2 is the front block plus 20, for example Front_combination 105 becomes
        /// Front_combination_contrast_colour_2 at 125.
        /// </summary>
        Front_colour_1_contrast_colour_2 = 121,
        Front_colour_2_contrast_colour_2 = 122,
        Front_colour_3_contrast_colour_2 = 123,
        Edge_colour_front_contrast_colour_2 = 124,
        Front_combination_contrast_colour_2 = 125,

        /// <summary>
        /// Values 150–155 are consecutive; the next block starts at 160, so 156–159 have no member.
        /// </summary>
        Glass_finish = 150,
        Glass_colour = 151,
        Mullion_type = 152,
        Mullion_colour = 153,
        Finish_of_framed_glass_doors = 154,
        Colour_of_framed_glass_doors = 155,

        /// <summary>
        /// Type_ and Colour_ pairs here and in much of the 500 and 600 ranges put the type on an
        /// even value and its colour on the next odd one, for example Type_container 170 and
        /// Colour_container 171.
        /// </summary>
        Type_roller_shutter = 160,
        Colour_roller_shutter = 161,

        Type_container = 170,
        Colour_container = 171,

        /// <summary>
        /// The carcase block runs 200–209 with no gaps.
        /// </summary>
        Carcase_finish = 200,
        Carcase_combination = 201,
        Carcase_colour_outside = 202,
        Carcase_colour_inside = 203,
        Edge_carcase = 204,
        Edge_colour_carcase = 205,
        Visible_sides_finish = 206,
        Visible_sides_colour = 207,
        Carcase_colour_inside_for_glass_door = 208,
        Carcase_finish_inside_for_glass_door = 209,

        Type_handle = 300,
        Handle_colour_1 = 301,
        Handle_colour_2 = 302,
        Handle_combination = 303,
        Handle_positions = 304,

        /// <summary>
        /// Plinth_finish, Plinth_colour and Plinth_height (400–402) also have names in the 1000
        /// range: PlinthType_400, PlinthColor and PlinthHeight_402 carry the same values.
        /// </summary>
        Plinth_finish = 400,
        Plinth_colour = 401,
        Plinth_height = 402,
        /// <summary>
        /// These sit at 410–411, so 403–409 have no member.
        /// </summary>
        Type_plinth_bottom = 410,
        Colour_plinth_bottom = 411,

        /// <summary>
        /// The 500 range starts with the open shelf pair, runs Type_/Colour_ pairs from 502 to 527,
        /// then jumps to 550–551 and 560–565; 518–519 and 528–549 have no member.
        /// </summary>
        Open_shelf_finish = 500,
        Open_shelf_colour = 501,
        Type_cornice = 502,
        Colour_cornice = 503,
        Type_light_pelment = 504,
        Colour_light_pelmet = 505,
        /// <summary>
        /// Type_ceiling_filler and Colour_ceiling_filler share their values 506 and 507 with
        /// CeilingFillerType, Ceilling_FillerType and CeilingFiller_507 further down.
        /// </summary>
        Type_ceiling_filler = 506,
        Colour_ceiling_filler = 507,
        Type_filler = 508,
        Colour_bottopm_ledge = 509,
        Type_gallery_shelf = 510,
        Colour_gallery_shelf = 511,
        Type_gallery_shelf_edge = 512,
        Colour_gallery_shelf_edge = 513,
        Type_board = 514,
        Colour_board = 515,
        Type_board_edge = 516,
        Colour_board_edge = 517,
        Type_side_panels_bars = 520,
        Colour_side_panels_bars = 521,
        Type_bar_panel_edge = 522,
        Colour_bar_panel_edge = 523,
        Type_bottom_shelf = 524,
        Colour_bottom_shelf = 525,
        Type_bottom_shelf_edge = 526,
        Colour_bottom_shelf_edge = 527,
        Type_recess = 550,
        Colour_recess = 551,
        Type_recess_accessories = 560,
        Colour_recess_accessories = 561,
        Type_pilaster = 562,
        Colour_pilaster = 563,
        Type_pilaster_edge = 564,
        Colour_pilaster_edge = 565,

        /// <summary>
        /// The worktop block is consecutive from 600 to 607, then continues at 620–627 and 650–651.
        /// </summary>
        Worktop_finish = 600,
        Worktop_colour = 601,
        Worktop_edge_finish = 602,
        Worktop_edge_color = 603,
        Type_countertop = 604,
        Colour_countertop = 605,
        Type_countertop_edge = 606,
        Colour_countertop_edge = 607,
        Type_cover_shelf = 620,
        Colour_cover_shelf = 621,
        Type_cover_shelf_edge = 622,
        /// <summary>
        /// Colour_cover_shelf_2 takes 623, the odd slot next to Type_cover_shelf_edge at 622.
        /// </summary>
        Colour_cover_shelf_2 = 623,
        Type_attachment_table = 624,
        Colour_attachment_table = 625,
        Type_attachment_table_edge = 626,
        Colour_attachment_table_edge = 627,
        Type_worktop_upstand = 650,
        Colour_worktop_upstand = 651,

        Drawer_shape = 700,
        Colour_drawer = 701,
        Type_pull_out = 702,
        Colour_pull_out = 703,

        /// <summary>
        /// The shape block runs 750–756; Worktop_shape is also reachable as WorktopType_750.
        /// </summary>
        Worktop_shape = 750,
        Shape_cornice = 751,
        Shape_light_pelmet = 752,
        Shape_plinth = 753,
        Shape_worktop_upstand = 754,
        Shape_cover_shelf = 755,
        Shape_countertop = 756,

        Type_electrical_appliance = 800,
        Colour_electrical_appliance = 801,
        Colour_electr_appliances_accessories = 802,
        /// <summary>
        /// Type_mixer_taps (854) comes after its colour (853), the reverse of the even/odd order in
        /// the pairs above.
        /// </summary>
        Type_sink = 850,
        Colour_sink = 851,
        Colour_sink_accessories = 852,
        Colour_mixer_taps = 853,
        Type_mixer_taps = 854,

        // no specific block
        Type_general_accessories = 900,
        Colour_general_accessories = 901,
        /// <summary>
        /// Five numbered pairs fill 930–939: number k takes 930 + 2(k − 1), and the same name with
        /// a trailing underscore takes the next value, so k = 4 gives 936 and 937.
        /// </summary>
        additional_graphical_relevant_information_about_type_1 = 930,
        additional_graphical_relevant_information_about_type_1_ = 931,
        additional_graphical_relevant_information_about_type_2 = 932,
        additional_graphical_relevant_information_about_type_2_ = 933,
        additional_graphical_relevant_information_about_type_3 = 934,
        additional_graphical_relevant_information_about_type_3_ = 935,
        additional_graphical_relevant_information_about_type_4 = 936,
        additional_graphical_relevant_information_about_type_4_ = 937,
        additional_graphical_relevant_information_about_type_5 = 938,
        additional_graphical_relevant_information_about_type_5_ = 939,

        /// <summary>
        /// Twenty miscellaneous pairs: Type_miscellaneous_n is 950 + 2(n − 1) and its colour adds
        /// 1, so n = 13 gives 974 and 975 and n = 20 gives 988 and 989.
        /// </summary>
        Type_miscellaneous_1 = 950,
        Colour_miscellaneous_1 = 951,
        Type_miscellaneous_2 = 952,
        Colour_miscellaneous_2 = 953,
        Type_miscellaneous_3 = 954,
        Colour_miscellaneous_3 = 955,
        Type_miscellaneous_4 = 956,
        Colour_miscellaneous_4 = 957,
        Type_miscellaneous_5 = 958,
        Colour_miscellaneous_5 = 959,
        Type_miscellaneous_6 = 960,
        Colour_miscellaneous_6 = 961,
        Type_miscellaneous_7 = 962,
        Colour_miscellaneous_7 = 963,
        Type_miscellaneous_8 = 964,
        Colour_miscellaneous_8 = 965,
        Type_miscellaneous_9 = 966,
        Colour_miscellaneous_9 = 967,
        Type_miscellaneous_10 = 968,
        Colour_miscellaneous_10 = 969,
        Type_miscellaneous_11 = 970,
        Colour_miscellaneous_11 = 971,
        Type_miscellaneous_12 = 972,
        Colour_miscellaneous_12 = 973,
        Type_miscellaneous_13 = 974,
        Colour_miscellaneous_13 = 975,
        Type_miscellaneous_14 = 976,
        Colour_miscellaneous_14 = 977,
        Type_miscellaneous_15 = 978,
        Colour_miscellaneous_15 = 979,
        Type_miscellaneous_16 = 980,
        Colour_miscellaneous_16 = 981,
        Type_miscellaneous_17 = 982,
        Colour_miscellaneous_17 = 983,
        Type_miscellaneous_18 = 984,
        Colour_miscellaneous_18 = 985,
        Type_miscellaneous_19 = 986,
        Colour_miscellaneous_19 = 987,
        Type_miscellaneous_20 = 988,
        Colour_miscellaneous_20 = 989,

        /// <summary>
        /// 998 and 999 close the lower ranges; 990–997 have no member.
        /// </summary>
        Customer_specific_motifs = 998,
        Fixed_material_assignment = 999,
        /// <summary>
        /// From 1000 upward, each member with its own value is one more than the member declared
        /// before it, counting an alias as if it had taken a value. So 1008–1010, 1040, 1084–1085,
        /// 1090 and 1123 belong to no member, and ColourFrontRockPanel holds the highest value,
        /// 1126.
        /// </summary>
        ACCESSORIES_CONNECTOR = 1000,
        BacksplashMaterial = 1001,
        BaseCabinetMounting = 1002,
        BaseCabinetShape = 1003,
        BOTTOM_FRONT = 1004,
        BOTTOM_FRONT_BOTTOM_PART = 1005,
        /// <summary>
        /// BottomFrontElement_551 has its own value 1006; unlike the aliases with a numeric suffix
        /// below, it does not equal 551 (Colour_recess).
        /// </summary>
        BottomFrontElement_551 = 1006,
        BoxHeight = 1007,
        /// <summary>
        /// Because these reuse 507 and 506, a switch cannot list one of them and the member it
        /// aliases as separate case labels. ToString on 506 may return any of its three names.
        /// </summary>
        CeilingFiller_507 = Colour_ceiling_filler,
        CeilingFillerType = Type_ceiling_filler,
        Ceilling_FillerType = Type_ceiling_filler,
        COLOR_ID = 1011,
        COLOR_MISC_ID = 1012,
        /// <summary>
        /// CorniceType_550 is 1013, not 550 (Type_recess).
        /// </summary>
        CorniceType_550 = 1013,
        CoronaProfile = 1014,
        CoverShelf = 1015,
        CoverShelfLightingCLStrip = 1016,
        CoverShelfLightingInclusion = 1017,
        CoverShelfLightingSide = 1018,
        CoverShelfLightingStrip = 1019,
        CuicPlinthOnSamCab = 1020,
        CuicProfSameCab = 1021,
        CupboardMaterial = 1022,
        Cupboards = 1023,
        CWHandleType = 1024,
        DecorativeLightColour = 1025,
        Dekorgruppe_ObenFiller = 1026,
        DrawerFrontType = 1027,
        DrawerType = 1028,
        E30_9 = 1029,
        EBBackMaterial = 1030,
        EBEdgeBand = 1031,
        EBEdgeBandColour = 1032,
        EBWorkingBodyMaterial = 1033,
        EDGE_TYPE = 1034,
        EndPanelProfiles = 1035,
        EndPanelToCarcase = 1036,
        ExcessShelf = 1037,
        ExternalBodyMaterial = 1038,
        ExternalBodyMaterialC = 1039,
        /// <summary>
        /// FillerType reuses Type_filler (508).
        /// </summary>
        FillerType = Type_filler,
        FramedGlassDoorType = 1041,
        Front = 1042,
        FRONT_DIVISION_VERTICAL_SEPERATION = 1043,
        FrontEdgePanelColour = 1044,
        FrontLayer = 1045,
        FrontPanelColourType = 1046,
        FrontPanelGrain = 1047,
        FrontPanelMaterial = 1048,
        FrontPanelShape = 1049,
        FrontPanelStructure = 1050,
        GBFrame = 1051,
        GBFrameColour = 1052,
        GBGlassDoorType = 1053,
        GlobalFrontPanelMaterial = 1054,
        GlobalWorktopMaterial = 1055,
        GlobalWorktopMaterialFormat = 1056,
        HA_EXHAUST = 1057,
        HANDLE_GEOMETRY_ID = 1058,
        HandleFinish = 1059,
        HandleTypeOverUC = 1060,
        HS_EXHAUST = 1061,
        ICEBOX_MaterialType = 1062,
        IDM_VARIACJA_NAKLEJKA_CIENIUJACA_OD_WEWNATRZ = 1063,
        IlluminatedFrontPelmet = 1064,
        InnerCarcaseGlass = 1065,
        InternalBodyMaterial = 1066,
        KitchenNicheEnd = 1067,
        KitchenNicheTop = 1068,
        KorpusFarbe_BeilageFuellungSichtflaechen = 1069,
        Lighting = 1070,
        LightPelmet = 1071,
        LOWER_WIDTH = 1072,
        Niche = 1073,
        NicheEdgeBand = 1074,
        NonGroupCounters = 1075,
        OP_TOP_PANEL = 1076,
        OpenShelfSlide = 1077,
        OpenShelfType = 1078,
        ORANGE_STRIP_BELOW_THE_TOP = 1079,
        OrganizerFront = 1080,
        PanelsDesign = 1081,
        PCNR_CABINET = 1082,
        PCNR_PLINTH = 1083,
        PlinthColor = Plinth_colour,
        PlinthHeight_402 = Plinth_height,
        PlinthLayer = 1086,
        PlinthPosition = 1087,
        PlinthSideColor = 1088,
        PlinthType = 1089,
        PlinthType_400 = Plinth_finish,
        /// <summary>
        /// RecessElement (1091) and RECESSELEMENT (1092) differ only in letter case but are
        /// separate values, so parsing their names must be case-sensitive to tell them apart.
        /// </summary>
        RecessElement = 1091,
        RECESSELEMENT = 1092,
        RELEASE_CODE = 1093,
        RollerColor = 1094,
        SE_APPLIANCE_COVER = 1095,
        SecondFrontEdgePanelColour = 1096,
        SecondFrontPanelMaterial = 1097,
        SecondFrontPanelShape = 1098,
        SecondFrontPanelStructure = 1099,
        SecondGlobalFrontPanelMaterial = 1100,
        Shelf = 1101,
        ShelveDefRimAluminium = 1102,
        SuspendedShelf = 1103,
        SuspendedShelfType = 1104,
        ThirdFrontEdgePanelColour = 1105,
        ThirdFrontPanelMaterial = 1106,
        ThirdFrontPanelShape = 1107,
        ThirdFrontPanelStructure = 1108,
        ThirdGlobalFrontPanelMaterial = 1109,
        TYPE_ID_1 = 1110,
        UncheckedForAboveMedium = 1111,
        UprightAndPilasters = 1112,
        UprightandPilastersMaterial = 1113,
        Verkleidung = 1114,
        WALL_PANEL_BACK = 1115,
        WALL_PANEL_FRONT = 1116,
        WALL_PANEL_INSIDE = 1117,
        Werkplatte_IndustriellOberflaechefarbe = 1118,
        WorktopDecorativeMaterialDeselect = 1119,
        WorktopEdgeMaterial = 1120,
        WorktopMaterial = 1121,
        WorktopType = 1122,
        /// <summary>
        /// WorktopType (1122) and WorktopType_750 are different values; the latter aliases
        /// Worktop_shape at 750.
        /// </summary>
        WorktopType_750 = Worktop_shape,
        WorktopUpstand = 1124,
        WorktopUpstandMaterial = 1125,
        ColourFrontRockPanel = 1126,
    }
}
