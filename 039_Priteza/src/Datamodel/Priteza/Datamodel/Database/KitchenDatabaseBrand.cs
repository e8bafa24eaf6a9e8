namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    using global::Priteza.Datamodel.Architect.SanitaryObjects;

    /// <summary>
    /// Kitchen database brand
    /// </summary>
    public class KitchenDatabaseBrand: IDatabaseBrand, IDBCommonProperties
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="database">Database</param>
        public KitchenDatabaseBrand(ISanitaryDatabase database)
        {
            // Database may be null; Name and ID then return null instead of throwing.
            this.Database = database;
        }

        /// <summary>
        /// Database
        /// </summary>
        public ISanitaryDatabase Database { get; private set; }

        /// <summary>
        /// Database type
        /// </summary>
        public DatabaseTypes DatabaseType => DatabaseTypes.Kitchen;

        /// <summary>
        /// Name
        /// </summary>
        public string Name => this.Database?.BrandName;

        /// <summary>
        /// ID
        /// </summary>
        public string ID => this.Database?.BrandID;
    }
}
