/*
 * Wraps an ISanitarySeries as an AccessorySets-type series, showing its plain Name without the
 * description fallback used by AccessoryDatabaseSeries.
 */
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class AccessorySetDatabaseSeries : IDatabaseSeries
    {
        public AccessorySetDatabaseSeries(ISanitarySeries series)
        {
            Series = series;
            // The brand is an AccessoryDatabaseBrand, so Brand.DatabaseType reports Accessory
            // while this series reports AccessorySets.
            Brand = new AccessoryDatabaseBrand(Series.Database);
        }

        #region IDatabaseSeries - Methods

        public ISanitarySeries Series { get; }

        #endregion IDatabaseBrand - Methods

        #region IDatabaseBrand - IDBCommonProperties

        public string Name { get { return Series.Name; } }
        public string ID { get { return Series.SeriesID; } }

        #endregion IDBCommonProperties

        public IDatabaseBrand Brand { get; }

        public DatabaseTypes DatabaseType
        {
            get
            {
                return DatabaseTypes.AccessorySets;
            }
        }
    }
}
