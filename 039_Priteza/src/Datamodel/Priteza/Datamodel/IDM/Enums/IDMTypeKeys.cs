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
    }
}
