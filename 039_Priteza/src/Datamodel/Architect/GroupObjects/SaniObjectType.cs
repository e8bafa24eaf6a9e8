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
        Radiator
    }
}
