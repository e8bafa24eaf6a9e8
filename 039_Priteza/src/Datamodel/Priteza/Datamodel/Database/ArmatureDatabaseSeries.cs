/*
 * Wraps an ISanitarySeries as an Armature-type series. It pairs the series with an
 * ArmatureDatabaseBrand built from the series' database, so a series leads directly to its brand.
 */
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class ArmatureDatabaseSeries : IDatabaseSeries
    {
        public ArmatureDatabaseSeries(ISanitarySeries series)
        {
            Series = series;
            Brand = new ArmatureDatabaseBrand(Series.Database);
        }

        #region IDatabaseSeries - Methods

        public ISanitarySeries Series { get; }

        #endregion IDatabaseBrand - Methods

        public IDatabaseBrand Brand { get; }

        public DatabaseTypes DatabaseType
        {
            get
            {
                return DatabaseTypes.Armature;
            }
        }

        #region IDatabaseBrand - IDBCommonProperties

        public string ID
        {
            get { return Series.SeriesID; }
        }

        public string Name
        {
            get
            {
                // The display name favours the description: Description "X" with Name "Y" gives
                // "X", and a null or empty description falls back to "Y".
                if (!string.IsNullOrEmpty(Series.Description))
                    return Series.Description;
                return Series.Name;
            }
        }

        #endregion IDBCommonProperties
    }
}
