namespace Priteza.Datamodel.Architect.GroupObjects
{
    /// <summary>
    /// Kinds of sanitary object; members are numbered by declaration order, so inserting one shifts
    /// the values after it.
    /// </summary>
    public enum SaniObjectType
    {
        WC,
        BathTub,
        Shower,
        Bidet,
        WashBasin,
        Radiator,
        Basin = 6,
        Bath = 7,
        BidetWc = 8,
        Cabinet = 9,
        HotWaterRadiator = 10,
        Interior = 11,
        Lavabo = 12,
        None = 13,
        ShowerDrain = 14,
        ShowerMixerBath = 15,
        Tap = 16,
        Toilet = 17,
        ToiletBowl = 18,
        Towelradiator = 19,
        Tub = 20,
        Washing = 21,
    }
}
