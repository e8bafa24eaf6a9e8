/*
 * Filter codes grouped by element kind. Each explicit value is a group code followed by the item
 * number written out in full, so a group's values are not contiguous and do not rise in
 * declaration order. The group codes 1, 2, 3, 4, 6, 9 and 26 equal the IDMTypeKeys values of
 * BaseCabinet, TallCabinet, WallCabinet, WorktopTopCabinet, Highboard, FrontElement and
 * ElectricalAppliance. The last three members take implicit values.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.IDM.Enums
{
    public enum IDMFilterTypes
    {
        /// <summary>
        /// Zero is the value of an unset field.
        /// </summary>
        Undefyned = 0,

        #region BaseCabinet

        BaseCabinetWithDoor = 1001,

        BaseCabinetWithPoolout = 1002,

        BaseCabinetWithDoorAndDrawer = 1003,

        BaseCabinetWithDoorAndPoolout = 1004,

        BaseCabinetWithGlassDoor = 1005,

        BaseCabinetOpenShelfCabinet = 1006,

        BaseCabinetCornerCabinet = 1007,

        BaseCabinetForHobsAndOvens = 1008,

        BaseCabinetForOvens = 1009,

        /// <summary>
        /// This is the tenth base item: group 1 followed by 10 gives 10010, not 1010, so it is
        /// larger than TallCabinetWithDoor at 2001. By the same rule BaseCabinetOther is 10023.
        /// </summary>
        BaseCabinetForHobs = 10010,

        BaseCabinetForMicrowawe = 10011,

        BaseCabinetForSinks = 10012,

        BaseCabinetForDishwasher = 10013,

        BaseCabinetForWashingMachine = 10014,

        BaseCabinetForWasteSorterSystem = 10015,

        BaseCabinetForSwivelMechanism = 10016,

        BaseCabinetForBotteles = 10017,

        BaseCabinetForTowel = 10018,

        BaseCabinetForFiller = 10019,

        BaseCabinetForSidePanel = 10020,

        BaseCabinetForBackPanel = 10021,

        BaseCabinetAll = 10022,

        BaseCabinetOther = 10023,

        #endregion

        #region TallCabinet

        /// <summary>
        /// Tall cabinets use group 2, giving 2001 to 2009 and then 20010 to 20021.
        /// </summary>
        TallCabinetWithDoor = 2001,

        TallCabinetWithDoorAndDrawer = 2002,

        TallCabinetWithPullout = 2003,

        TallCabinetWithDoorAndPullout = 2004,

        TallCabinetWithDoorAndPulloutAndDoor = 2005,

        TallCabinetWithDoorAndPulloutAndFlap = 2006,

        TallCabinetOpenShelfCabinet = 2007,

        TallCabinetForOvens = 2008,

        TallCabinetForMicrowawe = 2009,

        TallCabinetForOvensMicrowaweOven = 20010,

        TallCabinetForDishwasher = 20011,

        TallCabinetForFridge = 20012,

        TallCabinetForFreezer = 20013,

        TallCabinetForFridgeFreezer = 20014,

        TallCabinetForLarder = 20015,

        TallCabinetForDetergentsBroom = 20016,

        TallCabinetForFiller = 20017,

        TallCabinetForSidePanel = 20018,

        TallCabinetForBackPanel = 20019,

        TallCabinetAll = 20020,

        TallCabinetOther = 20021,

        #endregion

        #region WallCabinet

        WallCabinetWithDoor = 3001,

        WallCabinetWithFlapDoor = 3002,

        WallCabinetWithFoldingDoors = 3003,

        WallCabinetWithGlassDoors = 3004,

        WallCabinetOpenShelfCabinet = 3005,

        WallCabinetCornerCabinet = 3006,

        WallCabinetForExtractorHood = 3007,

        WallCabinetForMicrowawe = 3008,

        WallCabinetForSpice = 3009,

        WallCabinetForFiller = 30010,

        WallCabinetForPanel = 30011,

        WallCabinetAll = 30012,

        WallCabinetOther = 30013,
        #endregion

        #region WorktopTopCabinet

        WorktopTopCabinetWithDoor = 4001,

        WorktopTopCabinetWithGlassDoor = 4002,

        WorktopTopCabinetWithDoorAndDrawer = 4003,

        WorktopTopCabinetWithDoorAndPoolout = 4004,

        WorktopTopCabinetWithRollershutterFront = 4005,

        WorktopTopCabinetOpenShelfCabinet = 4006,

        WorktopTopCabinetForFiller = 4007,

        WorktopTopCabinetForPanel = 4008,

        WorktopTopCabinetAll = 4009,

        WorktopTopCabinetOther = 40010,

        #endregion

        #region Highboard

        /// <summary>
        /// Highboard uses group 6 and FrontElement uses group 9; groups 5, 7 and 8 have no filters
        /// here.
        /// </summary>
        HighboardForFridgeFreezer = 6001,

        HighboardForFridge = 6002,

        HighboardForFreezer = 6003,

        HighboardForOvensMicrowaweOven = 6004,

        HighboardForOvens = 6005,

        HighboardForMicrowawe = 6006,

        HighboardForDishwasher = 6007,

        HighboardWithDoor = 6008,

        HighboardWithPullout = 6009,

        HighboardWithDoorAndDrawer = 60010,

        HighboardWithDoorAndPullout = 60011,

        HighboardWithDoorAndPulloutAndDoor = 60012,

        HighboardWithDoorAndPulloutAndFlap = 60013,

        HighboardOpenShelfCabinet = 60014,

        HighboardForLarder = 60015,

        HighboardForDetergentsBroom = 60016,

        HighboardAll = 60017,

        HighboardOther = 60018,

        #endregion

        #region FrontElement

        FrontElementForDishwasher = 9001,

        FrontElementForFridge = 9002,

        FrontElementForDoors = 9003,

        FrontElementForGlassDoors = 9004,

        FrontElementForDrawer = 9005,

        FrontElementForPullout = 9006,

        FrontElementAll = 9007,

        FrontElementOther = 9008,

        #endregion

        #region ElectricalAppliance

        /// <summary>
        /// ElectricalAppliance uses the two-digit group 26, so its items run 2601 to 2609, then
        /// 26010 and 26011.
        /// </summary>
        ElectricalApplianceOven = 2601,

        ElectricalApplianceHob = 2602,

        ElectricalApplianceExtractorHood = 2603,

        ElectricalApplianceMicrowawe = 2604,

        ElectricalApplianceDishwasher = 2605,

        ElectricalApplianceFridge = 2606,

        ElectricalApplianceFreezer = 2607,

        ElectricalApplianceFridgeFreezerCombination = 2608,

        ElectricalApplianceOvenMicrowaweCombination = 2609,

        ElectricalApplianceAll = 26010,

        ElectricalApplianceOther = 26011,

        #endregion

        /// <summary>
        /// These have no explicit value, so they follow ElectricalApplianceOther = 26011: GWFilter1
        /// is 26012, GWFilter2 26013 and FilterNoHasTypeKeyClass 26014. Adding a member just before
        /// them shifts all three.
        /// </summary>
        GWFilter1,

        GWFilter2,

        FilterNoHasTypeKeyClass,
    }
}
