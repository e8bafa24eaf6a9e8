/*
 * Presents an ISanitarySeries as an IDatabaseSeries of the Sanitary type, with a
 * SanitaryDatabaseBrand made once from the series' database. A favourite series shows its brand
 * name in front of its display name.
 */
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class SanitaryDatabaseSeries : IDatabaseSeries
    {
        private IDatabaseBrand m_brand;
        public SanitaryDatabaseSeries(ISanitarySeries series, bool isFavorite = false)
        {
            Series = series;
            // Reads Series.Database at construction, so the series passed in must not be null.
            m_brand = new SanitaryDatabaseBrand(Series.Database);
            IsFavorite = isFavorite;
        }

        #region Public propeties
        public ISanitarySeries Series { get; private set; }
        #endregion

        #region IDatabaseSeries
        public string Name
        {
            get
            {
                // The description is preferred and the name is used only when the description is
                // empty. For example, description "" with name "S1" and favourite brand "B" gives
                // "B / S1", and without the favourite flag it gives "S1".
                string series = string.IsNullOrEmpty(Series.Description) ? Series.Name : Series.Description;
                return IsFavorite ? Series.Database.BrandName + " / " + series : series;
            }
        }
        public string ID => Series.SeriesID;
        public IDatabaseBrand Brand => m_brand;
        public DatabaseTypes DatabaseType => DatabaseTypes.Sanitary;
        public bool IsFavorite { get; private set; }
        #endregion
    }
}
