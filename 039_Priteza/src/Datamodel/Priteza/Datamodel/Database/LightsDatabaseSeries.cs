/*
 * Presents an ISanitarySeries as an IDatabaseSeries of the Lights type. Its brand is a
 * LightsDatabaseBrand made once from the series' database.
 */
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class LightsDatabaseSeries : IDatabaseSeries
    {
        private IDatabaseBrand m_brand;
        public LightsDatabaseSeries(ISanitarySeries series)
        {
            Series = series;
            // Reads Series.Database here, so the series passed in must not be null; the brand
            // wrapper is fixed from then on.
            m_brand = new LightsDatabaseBrand(Series.Database);
        }

        #region Public propeties
        public ISanitarySeries Series { get; private set; }
        #endregion

        #region IDatabaseSeries
        public string Name => Series.Name;
        public string ID => Series.SeriesID;
        public IDatabaseBrand Brand => m_brand;
        public DatabaseTypes DatabaseType => DatabaseTypes.Lights;
        #endregion
    }
}
