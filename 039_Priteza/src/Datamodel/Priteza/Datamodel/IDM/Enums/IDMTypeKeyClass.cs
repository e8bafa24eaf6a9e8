using System.Linq;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM.Enums
{
    /// <summary>
    /// Value from commercial data: "Types of elements"
    /// 
    /// http://www.idmsolutions.com/typeen.asp?pagemenuid=3221 
    /// </summary>
    public enum IDMTypeKeyClass
    {
        /// <summary>
        /// Индекс не определен
        /// </summary>
        Unknown = 0,

        /// <summary>
        ///     Корпуса
        /// </summary>
        Normal = 01,

        /// <summary>
        ///     Полка
        /// </summary>
        Shelf = 02,

        /// <summary>
        ///     Frame
        /// </summary>
        Frame = 03,

        /// <summary>
        ///     Обшивка
        /// </summary>
        Side_cladding = 04,

        /// <summary>
        ///     Задняя обшивка
        /// </summary>
        Rear_cladding = 05,

        /// <summary>
        ///     Фасад
        /// </summary>
        Front_facing = 06,

        /// <summary>
        ///     Декоративный фасад
        /// </summary>
        Decorative_facing = 07,

        /// <summary>
        ///     Фигурные щеки
        /// </summary>
        Shaped_cheek = 08,

        /// <summary>
        ///     Разделитель комнат
        /// </summary>
        Room_divider = 09,

        /// <summary>
        ///     Substructure
        /// </summary>
        Substructure = 10,

        /// <summary>
        ///     Колпачок
        /// </summary>
        Cap = 11,

        /// <summary>
        ///     Заливка (filler board)
        /// </summary>
        Filler = 14,

        /// <summary>
        ///     Перегородка
        /// </summary>
        Baffle = 15,

        /// <summary>
        ///     Conversion
        /// </summary>
        Umbau = 16,

        /// <summary>
        ///     Корпус модуля
        /// </summary>
        Module_housing = 17,

        /// <summary>
        ///     Полка вставной
        /// </summary>
        Shelf_Einlegeboden = 19,

        /// <summary>
        ///     Барная стойка
        /// </summary>
        Bar_top = 21,

        /// <summary>
        ///     Фиксированная таблица
        /// </summary>
        Fixed_table = 22,

        /// <summary>
        ///     Пилончик
        /// </summary>
        Pilaster = 26,

        /// <summary>
        ///     Цокольные панели
        /// </summary>
        Stollen = 27,

        /// <summary>
        ///     Panel
        /// </summary>
        Panel = 28,

        /// <summary>
        ///     таблица Показ
        /// </summary>
        Board_table = 29,

        /// <summary>
        ///     поручень
        /// </summary>
        Rail = 30,

        /// <summary>
        ///     Einhebelmischer
        /// </summary>
        Einhebelmischer = 32,

        /// <summary>
        ///     Zweigriffarmatur
        /// </summary>
        Zweigriffarmatur = 33,

        /// <summary>
        ///     Armaturен
        /// </summary>
        Armaturen = 34,

        /// <summary>
        ///     Umluft
        /// </summary>
        Umluft = 36,

        /// <summary>
        ///     Absorption
        /// </summary>
        Abluft = 37,

        /// <summary>
        ///     Принадлежности
        /// </summary>
        Accessory = 40,

        SINKS,

        UNDERSINK_CABINETS,

        MODEL_RANGE_BASE,

        MODEL_RANGE_TOP,
        WALL,
        AssemblyElement = 46,
        Base = 47,
        BaseCabinet = 48,
        BaseCorner = 49,
        BaseStandUnit = 50,
        Basic = 51,
        BAUKASTEN_INFO_NORMAL = 52,
        Carcase = 53,
        cItop1 = 54,
        Complements = 55,
        Countertop = 56,
        cs = 57,
        DrawerBoxBody = 58,
        DrawerInsert = 59,
        Extension = 60,
        FRONT_GROUP_BOTTOM = 61,
        FRONT_GROUP_MAIN = 62,
        FRONT_ONLY = 63,
        HorizontalCabinet = 64,
        InfoStation = 65,
        InnerDrawer = 66,
        Oven = 67,
        SideDrawer = 68,
        SIDEPANEL = 69,
        SPECIAL = 70,
        STANDARD = Normal,
        Standard = Normal,
        TechnicalBlock = 73,
        Termotape = 74,
        Trim = 75,
        TtkFurnishedRadiator = 76,
        TYP = 77,
        TYPE_KEY_FILLER = Filler,
        TYPE_KEY_JOINERTYPE = 79,
        TYPE_KEY_JOINERTYPEL = 80,
        UN_CTR_GROUP_1 = 81,
        UN_WALL_PANEL = 82,
        VerticalBase = 83,
        VerticalCabinet = 84,
        WakeShape = 85,
        WallCabinet = 86,
        WallStandUnit = 87,
        Wardrobe = 88,
        WindowDoorCabinet = 89,
    }
}
