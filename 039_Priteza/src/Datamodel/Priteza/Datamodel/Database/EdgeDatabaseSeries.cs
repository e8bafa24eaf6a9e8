/*
 * Wraps an ESeries as an Edges-category series, converting its numeric series ID to text and
 * reading its name on each access.
 */
using Priteza.Datamodel.Architect.Edges;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class EdgeDatabaseSeries : IDatabaseSeries
    {
        public EdgeDatabaseSeries(ESeries series)
        {
            Series = series;
        }

        /// <summary>
        /// The setter is private, so the wrapped series is fixed after construction, unlike the
        /// public settable Brand on EdgeDatabaseBrand.
        /// </summary>
        public ESeries Series { get; private set; }

        #region IDatabaseObject - Methods

        public DatabaseTypes DatabaseType
        {
            get
            {
                return DatabaseTypes.Edges;
            }
        }

        #endregion IDatabaseObject

        #region IDatabaseSeries  - members

        public string ID
        {
            get { return Series.SeriesID.ToString(); }
        }

        public string Name
        {
            get { return Series.Name; }
        }

        #endregion IDatabaseSeries
    }
}
