/*
 * Sanitary object kinds in which many names alias others; Toilet, ToiletBowl and WC all equal
 * zero.
 */
namespace Priteza.Datamodel.Architect.GroupObjects
{
    public enum SaniObjectType
    {
        WC,
        BathTub,
        Shower,
        Bidet,
        WashBasin,
        Radiator,
        Basin = 6,
        /// <summary>
        /// Aliases compare equal, and ToString on a shared value may return any of its names.
        /// </summary>
        Bath = BathTub,
        BidetWc = Bidet,
        Cabinet = 9,
        HotWaterRadiator = Radiator,
        Interior = 11,
        Lavabo = WashBasin,
        None = 13,
        ShowerDrain = Shower,
        ShowerMixerBath = 15,
        Tap = 16,
        Toilet = WC,
        ToiletBowl = WC,
        Towelradiator = Radiator,
        Tub = BathTub,
        Washing = 21,
    }
}
