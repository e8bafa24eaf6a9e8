/*
 * Builds two fixed, in-memory catalogues of placeable object types for this partial manager: one
 * for electrical installations and one for heating. Each method follows the same pattern. It
 * creates the parent category over a read-only view of a still-empty subcategory list. It then
 * adds each subcategory with a back-reference to that category, and finally fills each
 * subcategory's own object-type list with a back-reference to the subcategory. Nothing is cached
 * here, so each call returns a new, independent category graph.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.ExternalManagment;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Framework.Sanitary
{
    public partial class SanitaryObjectTypeManager : ISanitaryObjectTypeManager, IExternalManager
    {
        #region Sanitary Categories
        /// <summary>
        /// Returns the electrical category with four subcategories in this order: switches (23
        /// types), sockets (8), switch-socket combinations (1) and other connections (8). Every
        /// subcategory uses SizeFormats.MidiFrame.
        /// </summary>
        private SanitaryCategory CreateElectricityCategory()
        {
            // Kept as a local mutable list so subcategories can be appended after the category
            // that wraps it has already been constructed.
            List<SanitarySubCategory> xSanitarySubCategories = new List<SanitarySubCategory>();

            // The category must exist before any subcategory, because each subcategory constructor
            // takes it as its parent. List<T>.AsReadOnly returns a wrapper over the live list
            // rather than a snapshot. The subcategories added below therefore appear through the
            // category even though the list is empty at this point.
            SanitaryCategory xElectricityCategory = new SanitaryCategory(SanitaryCategoryTypes.Electrical, FrameworkStrings.ELECTRICAL, xSanitarySubCategories.AsReadOnly());
            {
                //Subcategory - Switches
                List<SanitaryObjectType> xSwitchList = new List<SanitaryObjectType>();
                // The same two-phase trick is applied one level down. The subcategory is built
                // over a read-only view of the empty xSwitchList, which is populated only after
                // the subcategory exists to serve as each object type's parent.
                xSanitarySubCategories.Add(new SanitarySubCategory(SanitarySubCategoryTypes.Switches, FrameworkStrings.SWITCHES, xElectricityCategory, xSwitchList.AsReadOnly(), SizeFormats.MidiFrame));
                // Reads back the element just appended, which is the Switches subcategory. Every
                // switch type below is parented to it through xFan.
                SanitarySubCategory xFan = xSanitarySubCategories[xSanitarySubCategories.Count - 1];

                // Each nested enum value is cast to uint so that members of different enums
                // (SwitchGear, Socket, Boiler and so on) can be passed as the same identifier
                // parameter. The order of these Add calls is the order the types appear in through
                // the read-only view.
                xSwitchList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.SwitchGear.SinglePoleSwitch, FrameworkStrings.SINGLE_POWER_SWITCH, xFan, MountingTypes.UnderCeiling));
                xSwitchList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.SwitchGear.DoublePoleSwitch, FrameworkStrings.DOUBLE_POWER_SWITCH, xFan, MountingTypes.UnderCeiling));
                xSwitchList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.SwitchGear.MultiplePoleSwitch, FrameworkStrings.MULTIPLE_POWER_SWITCH, xFan, MountingTypes.UnderCeiling));
                xSwitchList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.SwitchGear.ThreePolleSwitch, FrameworkStrings.TRIPLE_POWER_SWITCH, xFan, MountingTypes.UnderCeiling));
                xSwitchList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.SwitchGear.FourPolleSwitch, FrameworkStrings.FOUR_POLES_POWER_SWITCH, xFan, MountingTypes.UnderCeiling));
                xSwitchList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.SwitchGear.SerieSwitch, FrameworkStrings.SERIAL_SWITCH, xFan, MountingTypes.CeilingLamp));
                xSwitchList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.SwitchGear.ToggleSwitch, FrameworkStrings.TOGGLE_SWITCH, xFan, MountingTypes.JunctionBox));
                xSwitchList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.SwitchGear.CrossSwitch, FrameworkStrings.CROSS_SWITCH, xFan, MountingTypes.Outdoor));
                xSwitchList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.SwitchGear.SeriesToggeleSwitch, FrameworkStrings.SERIAL_TOGGLE_SWITCH, xFan, MountingTypes.JunctionBox));
                xSwitchList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.SwitchGear.DoubleTogglePoleSwitch, FrameworkStrings.TOGGLE_TWO_POLES_SWITCH, xFan, MountingTypes.JunctionBox));
                xSwitchList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.SwitchGear.DoubleToggleSwitch, FrameworkStrings.DOUBLE_TOGGLE_SWITCH, xFan, MountingTypes.JunctionBox));
                xSwitchList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.SwitchGear.PullSwitch, FrameworkStrings.PULL_SWITCH, xFan, MountingTypes.JunctionBox));
                xSwitchList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.SwitchGear.DimmerSwitch, FrameworkStrings.DIMMER_SWITCH, xFan, MountingTypes.UnderCeiling));
                xSwitchList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.SwitchGear.RelayPulseSwitch, FrameworkStrings.PULSE_SWITCH, xFan, MountingTypes.Outdoor));
                xSwitchList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.SwitchGear.UpdownSwitch, FrameworkStrings.UP_DOWN_SWITCH, xFan, MountingTypes.UnderCeiling));
                xSwitchList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.SwitchGear.FivePolesSwitch, FrameworkStrings.FIVE_POLES_SWITCH, xFan, MountingTypes.JunctionBox));
                xSwitchList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.SwitchGear.SixPolesSwitch, FrameworkStrings.SIX_POLES_SWITCH, xFan, MountingTypes.JunctionBox));
                xSwitchList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.SwitchGear.PushButtonSwitch, FrameworkStrings.PUSHBUTTON_SWITCH, xFan, MountingTypes.Outdoor));//PushButton				
                xSwitchList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.SwitchGear.Sensor, FrameworkStrings.SENSOR_SWITCH, xFan, MountingTypes.Outdoor));
                xSwitchList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.SwitchGear.WaterproofTwilightSwitch, FrameworkStrings.WATERPROOF_TWILIGHT_SWITCH, xFan, MountingTypes.Outdoor));
                xSwitchList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.SwitchGear.ClockTimerSwitch, FrameworkStrings.CLOCK_TIMER_SWITCH, xFan, MountingTypes.UnderCeiling));
                xSwitchList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.SwitchGear.WifiSensorSwitch, FrameworkStrings.MOVEMENT_SENSOR_SWITCH, xFan, MountingTypes.UnderCeiling));

                // Appended after the blank line but still part of the Switches subcategory, since
                // it uses xSwitchList and xFan like the entries above it.
                xSwitchList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.SwitchGear.VentilatorUnderceiling, FrameworkStrings.MECHANICAL_VENTILATION_SWITCH, xFan, MountingTypes.UnderCeiling));
            }

            {
                //Subcategory - Sockets
                List<SanitaryObjectType> xSocketList = new List<SanitaryObjectType>();
                // Second subcategory of the electrical category. Because the previous one is
                // already in the list, Count - 1 on the next line now resolves to index 1, which
                // is this Sockets entry.
                xSanitarySubCategories.Add(new SanitarySubCategory(SanitarySubCategoryTypes.Sockets, FrameworkStrings.SOCKETS, xElectricityCategory, xSocketList.AsReadOnly(), SizeFormats.MidiFrame));
                // Each brace block declares its own list and subcategory locals, so the blocks can
                // reuse the same pattern without name clashes. The lookup must happen right after
                // the Add, before anything else is appended.
                SanitarySubCategory xSocket = xSanitarySubCategories[xSanitarySubCategories.Count - 1];

                xSocketList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.Socket.SinglePoleSocket, FrameworkStrings.SINGLE_POWER_SOCKET, xSocket, MountingTypes.UnderCeiling));
                xSocketList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.Socket.DoublePoleSocket, FrameworkStrings.DOUBLE_POWER_SOCKET, xSocket, MountingTypes.UnderCeiling));
                xSocketList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.Socket.MultiplePoleSocket, FrameworkStrings.MULTIPLE_POWER_SOCKET, xSocket, MountingTypes.UnderCeiling));
                xSocketList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.Socket.DataSocket, FrameworkStrings.DATA_SOCKET, xSocket, MountingTypes.UnderCeiling));
                xSocketList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.Socket.ThreePoleSocket, FrameworkStrings.TRIPLE_POWER_SOCKET, xSocket, MountingTypes.UnderCeiling));
                xSocketList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.Socket.FourPoleSocket, FrameworkStrings.QUADRUPLE_POWER_SOCKET, xSocket, MountingTypes.UnderCeiling));
                xSocketList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.Socket.RadiatorSocket, FrameworkStrings.SOCKET_FOR_ELECTRICAL_RADIATOR, xSocket, MountingTypes.UnderCeiling));
                xSocketList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.Socket.DoublePoleVerticalSocket , FrameworkStrings.DOUBLE_POWER_SOCKET_VERTICAL, xSocket, MountingTypes.UnderCeiling));
            }
            {
                //Subcategory - Switch+Socket Combinations
                List<SanitaryObjectType> xSwitchPlusSocketList = new List<SanitaryObjectType>();
                // This subcategory holds a single object type, but it still needs its own list and
                // read-only wrapper so that it looks the same as the others to whatever reads the
                // category.
                xSanitarySubCategories.Add(new SanitarySubCategory(SanitarySubCategoryTypes.SwitchSocketCombinations, FrameworkStrings.SWITCH_SOCKET_COMBINATIONS, xElectricityCategory, xSwitchPlusSocketList.AsReadOnly(), SizeFormats.MidiFrame));
                SanitarySubCategory xSwitchPlusSocket = xSanitarySubCategories[xSanitarySubCategories.Count - 1];

                xSwitchPlusSocketList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.SwitchSocketCombination.ComboSwitchSocket, FrameworkStrings.COMBO_SOCKET_SWITCH, xSwitchPlusSocket, MountingTypes.UnderCeiling));
            }

            {
                // Subcategory - Both
                List<SanitaryObjectType> xBothList = new List<SanitaryObjectType>();
                // Despite the block comment, this subcategory is registered as
                // SanitarySubCategoryTypes.OtherConnections with the OTHER_CONNECTIONS label. The
                // types it holds come from the Miscellaneus enum.
                xSanitarySubCategories.Add(new SanitarySubCategory(SanitarySubCategoryTypes.OtherConnections, FrameworkStrings.OTHER_CONNECTIONS, xElectricityCategory, xBothList.AsReadOnly(), SizeFormats.MidiFrame));
                SanitarySubCategory xBoth = xSanitarySubCategories[xSanitarySubCategories.Count - 1];

                // These entries mix several mounting types (JunctionBox, Ceiling, UnderCeiling,
                // Outdoor). The mounting type is set per object type, not inherited from the
                // subcategory.
                xBothList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.Miscellaneus.DeviceGroundConnection, FrameworkStrings.GROUND_CONNECTION, xBoth, MountingTypes.JunctionBox)); //Malla
                xBothList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.Miscellaneus.CeilingLightConnection, FrameworkStrings.CEILING_LIGHT_CONNECTION, xBoth, MountingTypes.Ceiling)); //Llum sostre
                xBothList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.Miscellaneus.VentilatorConnection, FrameworkStrings.MECHANICAL_VENTILATION_CONNECTION, xBoth, MountingTypes.Ceiling));

                xBothList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.Miscellaneus.WallLightConnection, FrameworkStrings.WALL_LIGHT_CONNECTION, xBoth, MountingTypes.UnderCeiling)); //Llum paret
                xBothList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.Miscellaneus.ElectricalPipe, FrameworkStrings.EMPTY_ELECTRICITY_PIPE, xBoth, MountingTypes.Outdoor)); //Electricity pipe
                xBothList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.Miscellaneus.ConnectionPointWired, FrameworkStrings.CONNECTION_POINT_WIRED, xBoth, MountingTypes.Outdoor)); //Connexió a trossos filats     
                xBothList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.Miscellaneus.CentralConduitBox, FrameworkStrings.CENTRAL_CONDUIT_BOX, xBoth, MountingTypes.Outdoor)); //Caixa central
                xBothList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.Miscellaneus.AttachmentPoint, FrameworkStrings.ATTACHMENT_POINT, xBoth, MountingTypes.Outdoor)); //Pt Atach
            }
            // By this point the read-only collection held by the category reflects all four
            // subcategories and their filled lists. No further mutation happens after the return,
            // because the backing lists are only referenced by locals.
            return xElectricityCategory;
        }

        /// <summary>
        /// Returns the heating category with four subcategories in this order: boiler (2 types),
        /// radiator (4), water heater (1) and floor heating (2). It uses the same
        /// construct-parent-then-fill sequence as the electrical method.
        /// </summary>
        private SanitaryCategory CreateHeatingCategory()
        {
            List<SanitarySubCategory> xSanitarySubCategories = new List<SanitarySubCategory>();

            // As with the electrical category, the read-only view is taken before any subcategory
            // exists. The four subcategories added below become visible through it as they are
            // appended.
            SanitaryCategory xHeatingCategory = new SanitaryCategory(SanitaryCategoryTypes.Heating, FrameworkStrings.HEATING, xSanitarySubCategories.AsReadOnly());
            {
                List<SanitaryObjectType> xBoilerList = new List<SanitaryObjectType>();
                // Index Count - 1 is 0 here, because this is the first subcategory added to the
                // heating list.
                xSanitarySubCategories.Add(new SanitarySubCategory(SanitarySubCategoryTypes.Boiler, FrameworkStrings.BOILER, xHeatingCategory, xBoilerList.AsReadOnly(), SizeFormats.MidiFrame));
                SanitarySubCategory xBoiler = xSanitarySubCategories[xSanitarySubCategories.Count - 1];

                // Boiler types carry different mounting types: Floor for the first and
                // UnderCeiling for the second, each fixed per entry.
                xBoilerList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.Boiler.DefaultWarmWaterDevices, FrameworkStrings.WARM_WATTER_DEVICES, xBoiler, MountingTypes.Floor));
                xBoilerList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.Boiler.BoillerForShowerBaths, FrameworkStrings.BOILER_FOR_SHOWER_BATHS, xBoiler, MountingTypes.UnderCeiling));
            }

            {
                List<SanitaryObjectType> xRadiatorList = new List<SanitaryObjectType>();
                xSanitarySubCategories.Add(new SanitarySubCategory(SanitarySubCategoryTypes.Radiator, FrameworkStrings.RADIATOR, xHeatingCategory, xRadiatorList.AsReadOnly(), SizeFormats.MidiFrame));
                SanitarySubCategory xRadiator = xSanitarySubCategories[xSanitarySubCategories.Count - 1];

                xRadiatorList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.Radiator.DefaultRadiator, FrameworkStrings.RADIATOR_DEFAULT, xRadiator, MountingTypes.Floor));
                xRadiatorList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.Radiator.CompactRadiator, FrameworkStrings.COMPACT_RADIATOR, xRadiator, MountingTypes.JunctionBox));
                // Radiator entries are added in the order default, compact, valve, bathroom.
                // Anything that relies on position in the read-only view sees them in that order.
                xRadiatorList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.Radiator.RadiatorValve, FrameworkStrings.RADIATOR_VALVE, xRadiator, MountingTypes.JunctionCeiling));
                xRadiatorList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.Radiator.BathroomRadiator, FrameworkStrings.BATHROOM_RADIATOR, xRadiator, MountingTypes.UnderCeiling));
            }
            {
                List<SanitaryObjectType> xWaterHeaterList = new List<SanitaryObjectType>();
                // The subcategory type is SanitarySubCategoryTypes.BathHeating while its label is
                // FrameworkStrings.WATER_HEATER. Both the subcategory and its single object type
                // below use the same WATER_HEATER string.
                xSanitarySubCategories.Add(new SanitarySubCategory(SanitarySubCategoryTypes.BathHeating, FrameworkStrings.WATER_HEATER, xHeatingCategory, xWaterHeaterList.AsReadOnly(), SizeFormats.MidiFrame));
                SanitarySubCategory xWaterHeater = xSanitarySubCategories[xSanitarySubCategories.Count - 1];

                // The only entry in this subcategory, so the read-only view exposed by
                // xWaterHeater has exactly one element.
                xWaterHeaterList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.WaterHeater.DefaultWaterHeater, FrameworkStrings.WATER_HEATER, xWaterHeater, MountingTypes.UnderCeiling));
            }
            {
                List<SanitaryObjectType> xFloorHeaterList = new List<SanitaryObjectType>();
                xSanitarySubCategories.Add(new SanitarySubCategory(SanitarySubCategoryTypes.FloorHeating, FrameworkStrings.FLOOR_HEATER, xHeatingCategory, xFloorHeaterList.AsReadOnly(), SizeFormats.MidiFrame));
                SanitarySubCategory xFloorHeater = xSanitarySubCategories[xSanitarySubCategories.Count - 1];

                // The floor-heating subcategory pairs the heater itself with a separate thermostat
                // type (UnderCeiling). Both are distinct entries parented to xFloorHeater.
                xFloorHeaterList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.FloorHeater.DefaultFloorHeater, FrameworkStrings.UNDERFLOOR_HEATING, xFloorHeater, MountingTypes.CeilingLamp));
                xFloorHeaterList.Add(new SanitaryObjectType((uint)SanitaryObjectTypes.FloorHeater.DefaultFloorHeaterThermostat, FrameworkStrings.THERMOSTAT, xFloorHeater, MountingTypes.UnderCeiling));
            }

            // The returned category owns the only long-lived reference to the subcategory list,
            // through its read-only wrapper. Callers can read the hierarchy but cannot add to it
            // through that view.
            return xHeatingCategory;
        }
        #endregion

    }
}
