/*
 * Adapts an IDMSeries to the ISanitarySeries interface. Its database is wrapped once in an
 * IDMSanitaryDatabase in the constructor, taken either from the given info or from the series' own
 * DatabaseInfo. Name, Description, DescriptionExtended, FolderName and ToString all yield the
 * series name, and SeriesID is the numeric series ID as a string. SeriesGroup is null and
 * GetProductGroups is empty.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.IDM;

namespace Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM
{
    public class IDMSanitarySeries : ISanitarySeries
    {
        private ISanitaryDatabase m_database = null;
        
        /// <summary>
        /// The explicit database info is used instead of series.DatabaseInfo.
        /// </summary>
        public IDMSanitarySeries(IDMSeries series, IDMDatabaseInfo database)
        {
            IdmSeries = series;
            m_database = new IDMSanitaryDatabase(database);
        }

        public IDMSanitarySeries(IDMSeries series)
        {
            IdmSeries = series;
            m_database = new IDMSanitaryDatabase(series.DatabaseInfo);
        }
        public IDMSeries IdmSeries { get; private set; }

        public ISanitaryDatabase Database
        {
            get
            {
                return m_database;
            }
        }

        public string Name
        {
            get { return IdmSeries.Name; }
        }

        public string SeriesID
        {
            get { return IdmSeries.SeriesID.ToString(); }
        }

        public string Description
        {
            get { return IdmSeries.Name; }
        }

        public string DescriptionExtended
        {
            get { return IdmSeries.Name; }
        }

        public bool IsEqualTo(ISanitarySeries series)
        {
            var tmp = series as IDMSanitarySeries;
            // Only another IDMSanitarySeries with the same SeriesID is equal; any other
            // implementation, or null, gives false.
            return (tmp != null && tmp.IdmSeries.SeriesID == IdmSeries.SeriesID);
        }

        public string FolderName
        {
            get { return IdmSeries.Name; }
        }

        public ISanitarySeriesGroup SeriesGroup
        {
            get { return null; }
        }

        public ISanitaryProductLine ParentProductLine
        {
            get { throw new NotImplementedException(); }
        }

        public List<ISanitaryProductType> GetProductGroups()
        {
            // A new empty list is returned on each call, so callers may modify it.
            return  new List<ISanitaryProductType>();
        }

        public override string ToString()
        {
            return this.DescriptionExtended;
        }

    }
}
