/*
 * Front cell kinds from the IDM data. The explicit part is split into numeric blocks, each closed
 * by a member whose name starts with a double underscore. The members after __Miscellaneous = 900
 * have no explicit value and count upward from it, from 901 to SILL at 978. So inserting or
 * reordering a member anywhere in that part shifts every later value.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.IDM.Enums
{
    public enum IDMFrontCellTypes
    {
        /// <summary>
        /// None = 0 is the default. Empty and NotSet further down are separate values (919 and
        /// 938), not aliases of it.
        /// </summary>
        None = 0,

        Doors = 1,

        Glass_Doors2 = 51,


        Glass_Doors3 = 54,

        Glass_Doors_Horizontal = 55,

        Glass_Doors = 99,

        /// <summary>
        /// This marker closes the door block: door kinds lie from 1 to 99, and Drawers starts at
        /// 101, one past it. Each double-underscore member closes its block the same way.
        /// </summary>
        __Doors = 100,

        Drawers = 101,

        __Drawers = 200,

        Pull_Outs = 201,

        Pull_out2 = 202,

        __Pull_Outs = 300,

        Flap_Doors = 301,

        Folding_Door = 302,

        Folding_Door2 = 303,

        LiftDoor = 304,

        Lid_flap_door = 305,

        Lid_Flap_with_glass_panel_door = 351,

        Folding_Door_With_Glass = 352,

        Folding_Door2_With_Glass = 353,

        __Flap_Doors = 400,

        Recess_With_Blind = 401,

        /// <summary>
        /// From here the blocks are 50 wide (401–450, 451–500 and so on up to 751–800), and the
        /// last block is 801–900.
        /// </summary>
        __Recess_With_Blind = 450,

        Recess_Without_Blind = 451,

        /// <summary>
        /// InsideHandleHorizontalShape and its numbered variants sit at 470 to 474, inside the
        /// 451–500 block that __Recess_Without_Blind closes.
        /// </summary>
        InsideHandleHorizontalShape = 470,

        InsideHandleHorizontalShape1 = 471,

        InsideHandleHorizontalShape2 = 472,

        InsideHandleHorizontalShape3 = 473,

        InsideHandleHorizontalShape4 = 474,

        __Recess_Without_Blind = 500,

        //Without door
        Open_Compartment__Compartment_recess = 501,

        __Open_Compartment__Compartment_recess = 550,

        Shelves = 551,
        Shelves_Custom = 552,

        __Shelves = 600,

        Fixed_Blinds = 601,

        __Fixed_Blinds = 650,

        Control_panel_blinds = 651,

        __Control_panel_blinds = 700,

        Shutters = 701,

        __Shutters = 750,

        Roller_shutter_fronts = 751,

        Roller_shutter_front_with_glass_shelves = 752,

        __Roller_shutter_fronts = 800,

        Miscellaneous = 801,
        Miscellaneous2 = 802,

        __Miscellaneous = 900,

        // Cell types that the front division layouts name; their catalogue numbers are not known.
        be_ft_zrcadlova_vypln,
        /// <summary>
        /// The first implicit member is 901, so TrimR is 902, and FRONT_DIV_TRAY ends this group at
        /// 924.
        /// </summary>
        TrimR,
        Part,
        Motor,
        INNER_DRAWER,
        be_ft_zaoblena_dvirka_dilenska_mala,
        be_ft_vlozka_plna_zaoblena_specialni_malovana,
        be_ft_nahodna_stojka_s_vyrezem,
        FridgeDoorAddOn,
        FRONT_CELL_EMPTY,
        FrontModule,
        FRONT_CELL_DUCT,
        Etalon_R,
        YELLOW,
        Pivot_Open_Haler,
        Cascade_Opened,
        PulleyGuard,
        Pivot_Spin,
        Empty,
        TrimL,
        QuantityDivider,
        LB_BROWN,
        FRONT_DIV_COMPARTMENT,
        FRONT_DIV_TRAY,

        // Burger cell types of the front division builder (FrontDivisionsBuilder.cs).
        be_ft_nahodna_stojka,
        /// <summary>
        /// be_ft_nahodna_stojka continues at 925, so this member is 926 and the group ends at 935.
        /// </summary>
        be_ft_otevrene_ARO,
        be_ft_plne_ARO,
        be_ft_svetlik,
        be_ft_svetlik_vitriny,
        be_ft_svetlik_zrcadlove_vypln,
        be_ft_zaoblena_dvirka_dilenska_horni_lista,
        be_ft_zaoblena_dvirka_fixni_mala,
        be_ft_zaoblena_dvirka_nadpolicova_malovana,
        be_ft_zaoblena_dvirka_vitrina_svetla,
        be_ft_zaoblena_dvirka_vitrina_svetla_hodnotovka_malovana,

        // Drawer cells that carry their own drawer carcase, slim or full (IDMCarcaseShapeN2).
        Drawer_CarcaseWithCarcaseSlim,
        /// <summary>
        /// The Slim variant above is 936 and this Full variant is 937.
        /// </summary>
        Drawer_CarcaseWithCarcaseFull,

        // Cell types and categories that the IDM carcase base shape (the IDMCarcaseBasicShape pieces) and the
        // front division controls (032) name; their catalogue numbers are not known.
        NotSet,
        /// <summary>
        /// NotSet is 938, and each following name adds one up to SILL at 978.
        /// </summary>
        ScapeDoor,
        DrawerGroup,
        FD_CAP_CELL,
        FD_FAR_CAP_CELL,
        F_ONLY_HANDLE_CELL,
        F_SOFT_CONTENT_CELL,
        F_CONTINUOUS_SOFT_CONTENT_CELL,
        F_TOP_HANDLE_CELL,
        FD_FAR_BOTTOM_HANDLE_CELL,
        F_UPPER_EMPTY_CELL,
        RibaltabilSenzaManiglie,
        VuotoMaterassino,
        VuotoMaterassinoVetro,
        UltraGloss,
        VanoVetroMaterassinoUlterioreDestro,
        VanoVetroMaterassinoUlterioreSinistro,
        InsertKettle,
        DishwashMid,
        Preparation_sink,
        SpingkitVertical,
        /// <summary>
        /// Shelf (959) is a different value from Shelves (551) and Shelves_Custom (552).
        /// </summary>
        Shelf,
        CellSpace,
        FixedHorizontalPartition,
        Partition,
        DivisionNonEmptyCellSpace,
        PartitionCELLSpace,
        FrontZoneEmptySpace,
        FrontZone,
        DrawerExterior,
        DrawerInterior,
        DoorQuartzDishWasher,
        FrontHtoL,
        DoorQuartsTap,
        DoorQuartsLeft,
        DoorQuartzLeftSintered,
        DoorDrawerDark,
        HalfSizeHalfShelf,
        LIFT_TRUCK_AISLE,
        // Rail and sill cells that get fastenings (IDMCarcaseBasicShapeN1).
        RAIL,
        SILL,
    }
}
