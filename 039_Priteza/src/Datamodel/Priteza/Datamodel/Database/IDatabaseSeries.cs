namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    /// <summary>
    /// A series of a catalogue database, as shown in the database filters.
    /// </summary>
    public interface IDatabaseSeries : IDBCommonProperties
    {
    }

    /// <summary>
    /// A brand of a catalogue database, as shown in the database filters.
    /// </summary>
    public interface IDatabaseBrand : IDBCommonProperties
    {
    }
}
