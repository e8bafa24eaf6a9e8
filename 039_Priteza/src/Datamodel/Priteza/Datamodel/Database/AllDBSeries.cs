/*
 * A series entry holding only a database type and a display name, both fixed at construction, with
 * no series object or brand behind it.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class AllDBSeries : IDatabaseSeries
    {
        public AllDBSeries(DatabaseTypes databaseType, string name)
        {
            DatabaseType = databaseType;
            Name = name;
        }

        #region IDBCommonProperties

        public DatabaseTypes DatabaseType { get; private set; }
        public string ID { get; private set; }
        public string Name { get; private set; }

        #endregion IDBCommonProperties
    }
}
