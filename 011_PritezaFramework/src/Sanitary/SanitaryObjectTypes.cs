/*
 * Names the numeric object type ids as uint-backed enums. Electrical and heating ids are nested in
 * SanitaryObjectTypes, one enum per subcategory, and furniture ids sit in the top-level
 * SanitaryObjectTypesId. Each member's value is the id itself, so casting a stored uint to the
 * right enum gives the named member. A cast does not check membership: a number not listed still
 * converts, and Enum.IsDefined is what tells the two apart.
 */
namespace Priteza.Framework.Sanitary
{
    /// <summary>
    /// Object type ids of the electrical and heating categories, one enum per subcategory. Each id
    /// is the subcategory code plus a running number (see OutputSymbolConstructor for the
    /// electrical ids and the Drametro map for the heating ids).
    /// </summary>
    public static class SanitaryObjectTypes
    {
        /// <summary>
        /// Switch and socket ids share the 701 prefix and interleave. 701001 to 701003 are sockets,
        /// 701004 to 701006 are switches and 701008 is a socket, so the prefix alone cannot tell
        /// switch gear from a socket; the enum type decides.
        /// </summary>
        public enum SwitchGear : uint
        {
            SinglePoleSwitch = 701004,
            DoublePoleSwitch = 701005,
            MultiplePoleSwitch = 701006,
            ThreePolleSwitch = 701010,
            FourPolleSwitch = 701011,
            SerieSwitch = 701012,
            ToggleSwitch = 701013,
            CrossSwitch = 701014,
            SeriesToggeleSwitch = 701015,
            DoubleTogglePoleSwitch = 701016,
            DoubleToggleSwitch = 701017,
            PullSwitch = 701018,
            DimmerSwitch = 701019,
            RelayPulseSwitch = 701020,
            UpdownSwitch = 701021,
            FivePolesSwitch = 701022,
            SixPolesSwitch = 701023,
            PushButtonSwitch = 701024,
            Sensor = 701025,
            WaterproofTwilightSwitch = 701026,
            ClockTimerSwitch = 701027,
            WifiSensorSwitch = 701028,
            /// <summary>
            /// 701033 belongs to switch gear, although in numbering it follows the sockets 701029
            /// to 701032.
            /// </summary>
            VentilatorUnderceiling = 701033
        }

        public enum Socket : uint
        {
            SinglePoleSocket = 701001,
            DoublePoleSocket = 701002,
            MultiplePoleSocket = 701003,
            DataSocket = 701008,
            ThreePoleSocket = 701029,
            FourPoleSocket = 701030,
            RadiatorSocket = 701031,
            DoublePoleVerticalSocket = 701032
        }

        public enum SwitchSocketCombination : uint
        {
            /// <summary>
            /// The combined switch and socket has its own enum with the single id 701007, placed
            /// between the switch id 701006 and the socket id 701008.
            /// </summary>
            ComboSwitchSocket = 701007
        }

        /// <summary>
        /// Connection points and conduits use the 704 prefix, numbered 704001 to 704008 without
        /// gaps.
        /// </summary>
        public enum Miscellaneus : uint
        {
            DeviceGroundConnection = 704001,
            CeilingLightConnection = 704002,
            VentilatorConnection = 704003,
            WallLightConnection = 704004,
            ElectricalPipe = 704005,
            ConnectionPointWired = 704006,
            CentralConduitBox = 704007,
            AttachmentPoint = 704008
        }

        /// <summary>
        /// Each heating enum has its own prefix, 401 to 404, so in this group the prefix does
        /// identify the enum.
        /// </summary>
        public enum Boiler : uint
        {
            DefaultWarmWaterDevices = 401001,
            BoillerForShowerBaths = 401002
        }

        public enum Radiator : uint
        {
            DefaultRadiator = 402001,
            CompactRadiator = 402002,
            RadiatorValve = 402003,
            BathroomRadiator = 402004
        }

        public enum WaterHeater : uint
        {
            DefaultWaterHeater = 403001
        }

        public enum FloorHeater : uint
        {
            DefaultFloorHeater = 404001,
            DefaultFloorHeaterThermostat = 404002
        }
    }

    /// <summary>
    /// Object type ids of the furniture category: the subcategory code plus a running number in
    /// the order the types are listed (301003 is the mirror cabinet, 303002 the cupboard with sink).
    /// </summary>
    public enum SanitaryObjectTypesId : uint
    {
        /// <summary>
        /// 300000 is running number 0 under the 300 prefix and lies below every furniture
        /// subcategory listed here.
        /// </summary>
        UnknownFurniture = 300000,

        HighCabinet = 301001,
        UpperCabinet = 301002,
        MirrorCabinet = 301003,
        Cabinet = 301004,
        CabinetWithThreeDoors = 301005,
        WashbasinCabinetSet = 301006,

        WashSinkPlate = 302001,
        Countertop = 302002,

        SidedCupboard = 303001,
        LowereCupboardWithSink = 303002,
        CornerCupboard = 303003,
        HalfCupboard = 303004,
        Console = 303005,
        WallUnit = 303006,
        BookCase = 303007,
        Cupboard = 303008,
        LowerCupboard = 303009,
        StorageCupboard = 303010,

        /// <summary>
        /// Mirror and MirrorDefault are separate members with the ids 305001 and 305002, so a check
        /// for one does not match the other.
        /// </summary>
        Mirror = 305001,
        MirrorDefault = 305002,
        MirrorWithAngularFrame = 305003,
        MirrorWithOvalFrame = 305004,
        AngularMirror = 305005,
        OvalMirror = 305006,
        RoundMirror = 305007,
        MirrorWithLight = 305008,
        ShavingMirror = 305009,

        CrownMolding = 306001,

        Shelf = 307001,
        FloatingShelf = 307002,
        Mirrorshelf = 307003,
        CornerShelf = 307004,

        Chair = 308001,
        ArmChair = 308002,
        PoufChair = 308003,
        Bench = 308004,
        Stool = 308005,
        ShowerChair = 308006,

        RectangularTable = 309001,
        DiningTable = 309002,
        RoundTable = 309003,
        CoffeeTable = 309004,

        Swing = 310001,
        Umbrella = 310002,
        Lounge = 310003,
        TableWithChair = 310004,

        Sofa = 311001,
        CornerSofa = 311002,

        Bed = 312001
    }
}
