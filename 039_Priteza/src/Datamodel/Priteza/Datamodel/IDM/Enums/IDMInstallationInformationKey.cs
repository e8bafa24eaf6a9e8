/*
 * Installation-option keys. Every member has an explicit number, with gaps: 6, 9, 10, 16, 20, 27,
 * 31 and 38 to 45 are unused. So casting an unlisted code gives a value that Enum.IsDefined
 * rejects.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.IDM.Enums
{
    /// <summary>
    /// SetupPackages value: 
    /// "Installation option"
    /// 
    /// </summary>
    public enum IDMInstallationInformationKey
    {
        /// <summary>
        /// 00 is plain decimal 0, the value of an unset field.
        /// </summary>
        None = 00,

        /// <summary>
        /// Cabinet not using all access options
        /// </summary>
        ForIntegratedFitting = 1,

        Installation = 2,

        SupportBase = 3,

        StandaloneAppliance = 4,

        FullyIntegrated = 5,

        IntegratedNiche = 7,

        OpenNiche = 8,

        FlushWithFront = 11,

        FlushWithElement = 12,

        FlushWithSurface = 13,

        SurfaceMounted = 14,

        Modules = 15,

        StandAlone = 17,

        FreeHanging = 18,

        WallMounted = 19,

        VisibleSide = 21,

        SidePlinth = 22,

        Moulding = 23,

        Return = 24,

        Transition = 25,

        MitreProfilingSurcharge = 26,

        WidthReduction = 28,

        DepthReduction = 29,

        HeightReduction = 30,

        Cutout = 32,

        AngledCut = 33,

        Rounding = 34,

        Connection = 35,

        Cutout2 = 36,

        Processing = 37,

        Row60cm = 46,

        Corner = 47,

        Row60cmCorner = 48,

        SpecialCabinet = 49,
        /// <summary>
        /// Codes 50 to 56 follow SpecialCabinet = 49 one apart.
        /// </summary>
        KI_COMMON_USAGE_UNDETERMINED = 50,
        KI_SEPARATE_SHOWER = 51,
        KI_WITHOUT_SHOWER_ARM = 52,
        KI_WITHOUT_SHOWER_ARM_SHOWERHEADER_NOT_DIRECTLY_MOUNTED = 53,
        KI_WITHOUT_SHOWER_ARM_SLOTER = 54,
        Sink = 55,
        SplitType = 56,
    }
}
