/*
 * Front appearance codes from the IDM commercial data. The named groups up to _9_rings have
 * explicit codes with gaps; the members after them count on implicitly from 49. DOOR and DRAWER
 * are second names for existing codes, and OPEN restarts the count at 78.
 */
using System.Linq;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM.Enums
{
    /// <summary>
    /// Value from commercial data: ідентичності (графічна)
    /// 
    /// http://www.idmsolutions.com/tfaces_en.asp?p=20064;\
    /// </summary>
    public enum IDMFrontAppearanceTypes
    {
        Unknown = 0,

        Door = 1,

        Drawer = 2,

        Pull_out = 3,

        GlassDoor = 4,

        Lid_Flap = 5,

        SwitchCabinetBezel = 6,

        Blind = 7,

        SlidingDoor = 8,

        FoldingDoor = 9,

        RollershutterFront = 10,

        Door_drawer = 11,

        Pull_out_drawer = 12,

        Drawer_blind = 13,

        Pull_out_door = 14,

        Pull_out_drawer_door = 15,

        Door_flap = 16,

        Pull_out_drawer_flap = 17,

        Drawer_rollershutter_front = 18,

        /// <summary>
        /// No member has 19, because Without_front jumps to 20.
        /// </summary>
        Without_front = 20,

        #region  Hodge Podge

        _1_bowl_without_strainer_bowl = 21,

        _1_5_bowls_without_strainer_bowl = 22,

        _2_bowls_without_strainer_bowl = 23,

        _1_bowl_with_strainer_bowl = 24,

        _1_5_bowls_with_strainer_bowl = 25,

        _2_bowls_with_strainer_bowl = 26,

        _Strainer_bowl = 27,

        _1_bowl_with_rubbish_container = 28,

        _1_5_bowls_with_rubbish_container = 29,

        _2_bowls_with_rubbish_container = 30,

        _1_bowl_with_strainer_bowl_and_rubbish = 31,

        _1_5_bowls_with_strainer_bowl_and_rubbish = 32,

        Rubbish = 33,

        #endregion

        #region Water stuff

        WithSpout = 36,

        WithSpoutRepositioned_uninstalled = 37,

        WitheHoseSprayHead = 38,

        WitheHoseSprayHeadRepositioned_uninstalled = 39,

        #endregion

        #region Rings


        _1_ring = 41,

        _2_rings = 42,

        _3_rings = 43,

        _4_rings = 44,

        _5_rings = 45,

        _6_rings = 46,

        _7_rings = 47,

        _8_rings = 48,

        _9_rings = 49,
        #endregion

        /// <summary>
        /// Implicit values resume after _9_rings = 49: VeneerList is 50, and the five be_vzhled
        /// members below are 51 to 55.
        /// </summary>
        VeneerList,

        // Burger door appearances of the front division builder (FrontDivisionsBuilder.cs).
        be_vzhled_dvirek_plny_jednoduchy_zkoseny,
        be_vzhled_dvirek_jednoduchy_zkoseny,
        be_vzhled_dvirek_plny_jednoduchy_dle_vyroby_dvirek,
        be_vzhled_dvirek_specialni_malovany,
        be_vzhled_dvirek_FORMICA,

        // Appearances that the carcase shapes test (IDMCarcaseShapeN16, IDMCarcaseBasicShapeN1); numbers not known.
        TYPE_SKRZEK_LEWY,
        VIRTUALBOX,

        // Appearances that the IDM carcase base shape, material builder and N996 (011) and the
        // variation controls (032) test; numbers not known.
        FaVerticalStandard,
        /// <summary>
        /// Counting on from FaVerticalStandard at 58, this is 59, and the run ends with
        /// OVEN_COVER_BOTTOM at 75.
        /// </summary>
        FaVerticalPulled,
        LattaVerticaleTestata,
        FaSpring,
        FaVerticalPullBandle,
        FaSupFissoVetroInfSpingkit,
        FaSpingkitVertical,
        FaRibaltabile,
        FaPull,
        FaRibaltabileSenzaManiglie,
        FaApertura2AntaSp,
        LattaVerticale,
        LattaOrizzontale,
        VuotoNonMontatoManiglia,
        FolderPackage,
        IndustrialLook,
        Raumabschluss,
        OVEN_COVER_BOTTOM,
        /// <summary>
        /// DOOR and DRAWER are aliases of Door (1) and Drawer (2), not new codes, so Enum.ToString
        /// on 1 may return Door or DOOR.
        /// </summary>
        DOOR = Door,
        DRAWER = Drawer,
        /// <summary>
        /// OPEN needs its explicit 78: without it, counting would go on from DRAWER = 2 and give
        /// OPEN 3, the same value as Pull_out. Standard follows as 79, and 76 and 77 stay unused.
        /// </summary>
        OPEN = 78,
        Standard,

    }
}
