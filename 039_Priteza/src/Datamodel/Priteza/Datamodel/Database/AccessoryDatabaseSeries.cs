/*
 * Wraps an ISanitarySeries as an Accessory-type series. It pairs the series with an
 * AccessoryDatabaseBrand built from the series' database, so callers can go from a series to its
 * brand.
 */
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class AccessoryDatabaseSeries : IDatabaseSeries
    {
        public AccessoryDatabaseSeries(ISanitarySeries series)
        {
            Series = series;
            Brand = new AccessoryDatabaseBrand(Series.Database);
        }

        #region IDatabaseSeries - Methods

        public ISanitarySeries Series { get; }

        #endregion IDatabaseBrand - Methods

        #region IDatabaseBrand - IDBCommonProperties

        public string Name
        {
            get
            {
                // The description is preferred as display name. With Description "X" and Name "Y"
                // the result is "X"; with a null or empty description it is "Y".
                if (!string.IsNullOrEmpty(Series.Description))
                    return Series.Description;
                return Series.Name;
            }
        }

        public string ID
        {
            get { return Series.SeriesID; }
        }

        #endregion IDBCommonProperties

        public IDatabaseBrand Brand { get; }

        public DatabaseTypes DatabaseType
        {
            get
            {
                return DatabaseTypes.Accessory;
            }
        }
    }
}
