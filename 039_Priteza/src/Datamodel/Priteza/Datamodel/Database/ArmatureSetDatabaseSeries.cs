/*
 * Wraps an ISanitarySeries as an ArmatureSets-type series, using the plain Name without the
 * description fallback found in ArmatureDatabaseSeries.
 */
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class ArmatureSetDatabaseSeries : IDatabaseSeries
    {
        public ArmatureSetDatabaseSeries(ISanitarySeries series)
        {
            Series = series;
            // The brand is an ArmatureDatabaseBrand, so Brand.DatabaseType reports Armature while
            // this series reports ArmatureSets.
            Brand = new ArmatureDatabaseBrand(Series.Database);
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
                return DatabaseTypes.ArmatureSets;
            }
        }
    }
}
