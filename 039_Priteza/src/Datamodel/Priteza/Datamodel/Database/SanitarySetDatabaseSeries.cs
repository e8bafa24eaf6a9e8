/*
 * Wraps a sanitary series as a sanitary-sets series. Name and ID are read from the series. Brand
 * is built once in the constructor; a null series passes a null database to it.
 */
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
	public class SanitarySetDatabaseSeries : IDatabaseSeries, IDBCommonProperties
	{
		public SanitarySetDatabaseSeries(ISanitarySeries series)
		{
			Series = series;
			this.Brand = new SanitaryDatabaseBrand(Series?.Database);
		}

		public ISanitarySeries Series { get; }

		public string Name { get { return Series.Name; } }

		public string ID { get { return Series.SeriesID; } }

        public IDatabaseBrand Brand { get; }

		public DatabaseTypes DatabaseType { get { return DatabaseTypes.SanitarySets; } }
    }
}
