/*
 * Wraps an ISanitarySeries as a Kitchen-category series and pairs it with a KitchenDatabaseBrand,
 * built once from the series' database, which Brand then returns.
 */
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class KitchenDatabaseSeries : IDatabaseSeries
    {
        IDatabaseBrand m_brand;

        public KitchenDatabaseSeries(ISanitarySeries series)
        {
            Series = series;

            // Series has to be assigned before this line, because the brand is built from
            // Series.Database.
            m_brand = new KitchenDatabaseBrand(Series.Database);
        }

        #region IDatabaseSeries - Methods

        public ISanitarySeries Series { get; private set; }

        #endregion IDatabaseBrand - Methods

        #region IDatabaseBrand - IDBCommonProperties

        public string Name
        {
            get
            {
                // The description is preferred as display name: Description "X" with Name "Y"
                // gives "X", and a null or empty description falls back to "Y".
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

        public IDatabaseBrand Brand
        {
            get
            {
                return m_brand;
            }
        }

        public DatabaseTypes DatabaseType
        {
            get
            {
                return DatabaseTypes.Kitchen;
            }
        }
    }
}
