using System.Linq;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM.Enums
{
    /// <summary>
    /// Value from commercial data: "Equipment"
    /// </summary>
    public enum IDMEquipmentTypes
    {
        /// <summary>
        /// Unknown is 0; values skip 15, 38 to 40, 44 and 45, so numbers must not be taken as
        /// positions.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// The leading zeros in 01 and 02 are only spelling; these are plain decimals 1 and 2.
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

        /// <summary>
        /// The jump from 37 to 41 is intended; the codes are fixed numbers.
        /// </summary>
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
        
        /// <summary>
        /// Drawer is 54, the highest value here.
        /// </summary>
        Drawer = 54,
    }
}
