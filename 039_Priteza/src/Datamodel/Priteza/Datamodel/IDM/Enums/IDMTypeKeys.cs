/*
 * Type keys from the IDM commercial data that classify catalogue elements, from cabinets and
 * worktops to appliances, sanitary kinds and accessories. The first block counts implicitly from
 * Undefyned = 0 up to SolitaireFurniture = 8 and then takes explicit IDM codes from FrontElement =
 * 9. A run of implicit names follows 99. From 115 on, every name is explicit: either a new key one
 * past the previous slot, or a second name for an earlier key.
 */
using System;
using System.Linq;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM.Enums
{
    /// <summary>
    /// Value from commercial data: "Type key list"
    /// 
    /// http://www.idmsolutions.com/typeen.asp?pagemenuid=3221 
    /// </summary>
    public enum IDMTypeKeys
    {
        /// <summary>
        /// Индекс не определен
        /// </summary>
        Undefyned,

        /// <summary>
        /// Базовый шкаф
        /// </summary>
        BaseCabinet,

        /// <summary>
        /// Высокий шкаф
        /// </summary>
        TallCabinet,

        /// <summary>
        /// Навесной шкаф
        /// </summary>
        WallCabinet,

        /// <summary>
        /// Верхний шкаф столешницы
        /// </summary>
        WorktopTopCabinet,

        /// <summary>
        /// Корпусные элементы ниш
        /// </summary>
        RecessElements,

        /// <summary>
        /// Напольный цокольный шкаф
        /// </summary>
        Highboard,

        /// <summary>
        /// Рекордный шкаф
        /// </summary>
        RecessCabinet,

        /// <summary>
        /// Соло-мебели
        /// </summary>
        SolitaireFurniture,

        /// <summary>
        /// Фронтальные элементы
        /// </summary>
        FrontElement = 9,

        /// <summary>
        /// Модульные элементы
        /// </summary>
        ModuleElement = 10,

        /// <summary>
        /// Карнизный профиль
        /// </summary>
        CorniceProfile = 11,

        /// <summary>
        /// Светомаскировочный фартук.
        /// </summary>
        LightPelmet = 12,

        /// <summary>
        /// Заполнитель на потолке
        /// </summary>
        CeilingFiller = 13,

        /// <summary>
        /// Цоколь рольставней
        /// </summary>
        PlinthBlind = 14,

        /// <summary>
        /// Цокольная доска
        /// </summary>
        PlinthBoard = 15,

        /// <summary>
        /// Столешница
        /// </summary>
        Worktop = 17,

        /// <summary>
        /// Столешницы загнутый профиль
        /// </summary>
        WorktopUpstandProfile = 18,

        /// <summary>
        /// Верхняя полка
        /// </summary>
        CoverShelf = 19,

        /// <summary>
        /// Галерея полок / перекрытие
        /// </summary>
        GalleryShelf_Canopy = 20,

        /// <summary>
        /// Галерея полок/ надстройки
        /// </summary>
        GalleryShelf_Over_shelf = 21,

        /// <summary>
        /// Встроенная полка
        /// </summary>
        ConstructionShelf = 22,

        /// <summary>
        /// Дымоход/ вытяжка
        /// </summary>
        Chimney = 24,

        /// <summary>
        /// Электроприбор
        /// </summary>
        ElectricalAppliance = 26,

        /// <summary>
        /// Газовый прибор
        /// </summary>
        GasAppliance = 27,

        /// <summary>
        /// Мелкобытовая техника
        /// </summary>
        SmallAppliance = 28,

        /// <summary>
        /// Сантехника 
        /// </summary>
        Sink = 29,

        /// <summary>
        /// Комплектующие
        /// </summary>
        Fitting = 30,

        /// <summary>
        /// Освещение
        /// </summary>
        Lighting = 35,

        /// <summary>
        /// Общие предметы
        /// </summary>
        GeneralAccesories = 37,

        /// <summary>
        /// Разное
        /// </summary>
        Miscellaneous = 38,

        /// <summary>
        /// Компоненты блоков
        /// </summary>
        Block = 41,

        /// <summary>
        /// Дополнительное оборудование
        /// </summary>
        AdditionalEquipment = 42,

        /// <summary>
        /// Очистка стоимости
        /// </summary>
        ValueClearing = 43,

        /// <summary>
        /// Сборы по переработке
        /// </summary>
        RecyclingFees = 95,

        /// <summary>
        /// Информация в виде подписей
        /// </summary>
        InformationAsSubtext = 98,

        /// <summary>
        /// Общая текстовая информация для сайта заказа
        /// </summary>
        GeneralTextInformation_Order = 99,

        /// <summary>
        /// This member is implicit after GeneralTextInformation_Order = 99, so COLUMN is 100 and
        /// the next two are 101 and 102.
        /// </summary>
        COLUMN,

        ADDITIONAL_PART_FOR_BASE_PIECES,

        ADDITIONAL_PART_FOR_WALL_PIECES,

        // Kinds of sanitary objects that the wall views sort after the other objects.
        EngineeringObject,

        /// <summary>
        /// Counting on from EngineeringObject at 103, Bath is 104, and each following name adds one
        /// up to FACE_PANEL at 114.
        /// </summary>
        Bath,

        Furniture,

        Basin,

        Shower,

        Opening,

        WorkingTable,

        WallPanel,

        OVENS,

        BASE_CORNER,

        WORK_BLOCK,

        FACE_PANEL,
        /// <summary>
        /// The explicit 115 is one past FACE_PANEL = 114, so the implicit run and the explicit list
        /// meet without sharing a value.
        /// </summary>
        _100_KITCHEN_BASE = 115,
        /// <summary>
        /// Accessories and Accessory reuse GeneralAccesories = 37. The slots 116 and 117 stay
        /// unused, and APPBD is 118.
        /// </summary>
        Accessories = GeneralAccesories,
        Accessory = GeneralAccesories,
        APPBD = 118,
        APPLIANCE = 119,
        ARKPD = 120,
        Armature = 121,
        ARTICULATION = 122,
        BACKONLY = 123,
        BakerySlidingGlassDoors = 124,
        /// <summary>
        /// Seven names here equal BaseCabinet (1): BASE, Base, BASE_KITCHEN_CABINET, BaseCabinets,
        /// Cabinet, CABINET_BASE and KeyBaseCabinet. Enum.ToString on 1 may return any of them or
        /// BaseCabinet, so compare values rather than names.
        /// </summary>
        BASE = BaseCabinet,
        /// <summary>
        /// BASE and Base differ only in case but share one value, so a case-insensitive parse of
        /// either gives BaseCabinet.
        /// </summary>
        Base = BaseCabinet,
        BASE_KITCHEN_CABINET = BaseCabinet,
        BaseCabinets = BaseCabinet,
        BaseInterior = 129,
        bech = 130,
        BlindPlinth = PlinthBlind,
        BottomCornerCabinet = 132,
        Bridge = 133,
        BuildInOven = 134,
        CAB = 135,
        Cabinet = BaseCabinet,
        CABINET_BASE = BaseCabinet,
        /// <summary>
        /// CABINET_FRAME is 138, because Cabinet and CABINET_BASE before it point at BaseCabinet
        /// and leave 136 and 137 unused.
        /// </summary>
        CABINET_FRAME = 138,
        /// <summary>
        /// TallCabinet (2) is also named CABINET_TALL, CabinetTall, KeyColumnCabinet and Tall.
        /// </summary>
        CABINET_TALL = TallCabinet,
        /// <summary>
        /// WallCabinet (3) has eight more names: CABINET_TOP, CabinetWall, KeyWallCabinet, Top,
        /// UpperCabinet, WALL, Wall and WallCabinets.
        /// </summary>
        CABINET_TOP = WallCabinet,
        CabinetHood = 141,
        CabinetSink = 142,
        CabinetTall = TallCabinet,
        CabinetWall = WallCabinet,
        CABONLY = 145,
        CARCASE = 146,
        Ceiling = 147,
        Chandelier = 148,
        CONSTRUCTION_HINGE_LIMITER = 149,
        Cooking = 150,
        Cooktop = 151,
        CORNER_CAB = 152,
        CornerShelf = 153,
        Cornice = CorniceProfile,
        Counter = WorktopTopCabinet,
        cs = 156,
        ctPantryCabinet = 157,
        ctPullOut = 158,
        ctWorktopLowerCabinet = 159,
        dish_wash_unit = 160,
        Door = 161,
        Drawer = 162,
        DrawerBaseCabinet = 163,
        drawerUnit = 164,
        DREBD = 165,
        ElectricalEquipment = ElectricalAppliance,
        EndSideWallCabinet = 167,
        EQP_STRGTGT_WALL = 168,
        EquipmentElectricalAppliance = ElectricalAppliance,
        EquipmentFreeStandingSink = Sink,
        EquipmentPlinth = 171,
        EquipmentPlinthBlind = PlinthBlind,
        EquipmentPlinthGap = 173,
        EquipmentSanitaryFitting = Fitting,
        EquipmentWorktop = Worktop,
        FAUCET = 176,
        Filler = 177,
        Floor = 178,
        Fridge = 179,
        FRONT = FrontElement,
        Front = FrontElement,
        GeneratorPartsLayerTable = 182,
        HA = 183,
        hc_built_in_box = 184,
        hc_corner = 185,
        HingeLeft = 186,
        HomeAppliances = 187,
        HS = 188,
        ICEBOX = 189,
        IDM = 190,
        IDM_CEILING_FILLER = CeilingFiller,
        IDM_CUSTOM = 192,
        IDM_DRAWER = 193,
        IDM_FRONT_PLATE = 194,
        IDM_FURNITURE = 195,
        IDM_HOB = 196,
        IDM_PLINTH = 197,
        IDM_PLUMBING = 198,
        IDM_TOP = 199,
        IHBD = 200,
        InInstallationWall = 201,
        InstallationWall = 202,
        /// <summary>
        /// Invalid, None and Unknown are all Undefyned (0), so each tests equal to
        /// default(IDMTypeKeys).
        /// </summary>
        Invalid = Undefyned,
        IRCBD = 204,
        IWT = 205,
        KeyArmatureShelf = 206,
        KeyBaseCabinet = BaseCabinet,
        KeyColumnCabinet = TallCabinet,
        KeyEquipment = 209,
        KeySinkCabinet = 210,
        KeyWallCabinet = WallCabinet,
        Kitchen = 212,
        KitchenCeilingfiller = CeilingFiller,
        KitchenCeilingfillerCarcase = 214,
        KitchenCeilingfillerUnit = 215,
        KitchenUnit = 216,
        KitchenWorktop = Worktop,
        LavaBoccaL = 218,
        LavaBoccaS = 219,
        LeftCornerCabinet = 220,
        Lower = 221,
        Mirror = 222,
        MirrorCabinet = 223,
        NichePanel = 224,
        None = Undefyned,
        ObjectsTypes = 226,
        ORCBD = 227,
        organizerTrim = 228,
        otAppliances = 229,
        otBathtub = 230,
        otCornerTube = 231,
        otDishwasher = 232,
        otElectricHob = 233,
        otElectricTower = 234,
        otHandWashBasin = 235,
        otIntegratedSink = 236,
        otMicrowave = 237,
        otOpenShower = 238,
        otOven = 239,
        otOwenMicrowaveCombo = 240,
        otTub = 241,
        otVentilator = 242,
        otVentilatorHood = 243,
        OvenCabinet = 244,
        PantryCabinet = 245,
        PLIND = 246,
        /// <summary>
        /// Plinth and Plinths are PlinthBoard (15), while BlindPlinth and EquipmentPlinthBlind are
        /// PlinthBlind (14).
        /// </summary>
        Plinth = PlinthBoard,
        PlinthFoot = 248,
        Plinths = PlinthBoard,
        plinthSide = 250,
        Port = 251,
        PortLight = 252,
        PropertiesKind = 253,
        Racelette = 254,
        RECESS_ELEMENT = RecessElements,
        rimlessDrawerUnit = 256,
        SanitaryObject = 257,
        SE = 258,
        /// <summary>
        /// Shelf (259) and shelf (260) are separate keys that differ only in case. A case-sensitive
        /// Enum.Parse tells them apart, but a case-insensitive one cannot.
        /// </summary>
        Shelf = 259,
        shelf = 260,
        Sideboard = 261,
        SidePanel = 262,
        SideShelf = 263,
        Sink2 = 264,
        SinkBottom = 265,
        SinkCabinet = 266,
        SinkHole = 267,
        SpecialColumns = 268,
        Supports = 269,
        Tall = TallCabinet,
        TallApplianceCabinet = 271,
        Tap = 272,
        TapWalllMount = 273,
        TK_CABINET = 274,
        TK_INDIVIDUAL_CONTAINER = 275,
        TK_PANEL = 276,
        TK_VARIANT = 277,
        Top = WallCabinet,
        TopBoxCabinet = 279,
        TopCabinet = 280,
        TrespaBracket = 281,
        TrimShelf = 282,
        Unknown = Undefyned,
        unt_bottom_cupboard = 284,
        unt_bottom_oven = 285,
        unt_drawers = 286,
        UpperCabinet = WallCabinet,
        UpperDL = 288,
        UpperPL = 289,
        WALL = WallCabinet,
        Wall = WallCabinet,
        WallCabinets = WallCabinet,
        WallInterior = 293,
        WallShelf = 294,
        wallUnitShort = 295,
        Wardrobe = 296,
        WasherMachineBlock = 297,
        /// <summary>
        /// Unlike shelf, worktop is a lower-case alias of Worktop (17), as are KitchenWorktop and
        /// EquipmentWorktop, so every spelling gives one value.
        /// </summary>
        worktop = Worktop,
        worktop_hole_accessory = 299,
        WorkTopAngle = 300,
        WorktopHoleAccessory = 301,
        WorktopObject = 302,
        WorktopRecessElement = 303,
        /// <summary>
        /// 304 is the largest value, and values rise with declaration order only across the members
        /// that are not aliases.
        /// </summary>
        WorktopsAndPlinths = 304,
    }
}
