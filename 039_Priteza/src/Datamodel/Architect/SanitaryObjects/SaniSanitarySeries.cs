/*
 * Exposes a SaniSeries through the ISanitarySeries interface. It reads the name, ID, description
 * and folder from the series, creates a SaniDatabase for the series' DBInfo once at construction,
 * and leaves product line and product groups empty.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Sani;

namespace Priteza.Datamodel.Architect.SanitaryObjects
{
    public class SaniSanitarySeries : ISanitarySeries
    {
        private ISanitaryDatabase m_database;
        public SaniSanitarySeries(SaniSeries series)
        {
            Series = series;
            // Created once here, so Database returns the same instance on every read.
            m_database = new SaniDatabase(series.DBInfo);
        }

        public SaniSeries Series { get; private set; }

        public ISanitaryDatabase Database
        {
            get { return m_database; }
        }

        public string Name
        {
            get { return Series.Name; }
        }

        public string SeriesID
        {
            get { return Series.SeriesID.ToString(); }
        }

        public string Description
        {
            get { return Series.Description; }
        }

        public string DescriptionExtended
        {
            // The extended description is just the series name, which ToString also shows.
            get { return Series.Name; }
        }

        public bool IsEqualTo(ISanitarySeries series)
        {
            SaniSanitarySeries otherSeries = series as SaniSanitarySeries;
            // Two series are equal when both are Sani series with the same SeriesID; other
            // implementations never match.
            return otherSeries != null && otherSeries.Series.SeriesID == this.Series.SeriesID;
        }

        public string FolderName
        {
            get { return Series.FolderName;  }
        }

        public ISanitarySeriesGroup SeriesGroup
        {
            get
            {
                // Null when the series has no group; otherwise a new wrapper is returned on each
                // read.
                if (Series.SeriesGroup == null) return null;

                return new SaniSanitarySeriesGroup(Series.SeriesGroup);
            }
        }

        public ISanitaryProductLine ParentProductLine
        {
            get
            {
                // This series type has no parent product line, and GetProductGroups returns a new
                // empty list each time.
                return null;
            }
        }

        public List<ISanitaryProductType> GetProductGroups()
        {
            return new List<ISanitaryProductType>();
        }

        public override string ToString()
        {
            return this.DescriptionExtended;
        }
    }
}
