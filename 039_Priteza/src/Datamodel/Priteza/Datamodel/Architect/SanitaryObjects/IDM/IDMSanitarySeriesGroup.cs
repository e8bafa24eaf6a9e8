/*
 * Adapts an IDMSeries as an ISanitarySeriesGroup. Name, DescriptionExtended and ToString use the
 * series name, Description uses the series description, and SeriesGroupID is the series ID as a
 * string.
 */
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.IDM;

namespace Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM
{
    public class IDMSanitarySeriesGroup : ISanitarySeriesGroup
    {
        private ISanitaryDatabase m_database = null;
        /// <summary>
        /// The database info must be passed explicitly; it is wrapped once here and reused by
        /// Database.
        /// </summary>
        public IDMSanitarySeriesGroup(IDMSeries seriesGroup, IDMDatabaseInfo database)
        {
            Series = seriesGroup;
            m_database = new IDMSanitaryDatabase(database);
        }

        public IDMSeries Series { get; private set; }

        public ISanitaryDatabase Database
        {
            get
            {
                return m_database;
            }
        }

        public string Name
        {
            get { return Series.Name; }
        }

        public string SeriesGroupID
        {
            get { return Series.SeriesID.ToString(); }
        }

        public string Description
        {
            get { return Series.Description; }
        }
        
        public string DescriptionExtended
        {
            get { return Series.Name; }
        }

        public bool IsEqualTo(ISanitarySeriesGroup seriesGroup)
        {
            var tmp = seriesGroup as IDMSanitarySeriesGroup;
            // Groups are equal when both are IDMSanitarySeriesGroup and their string IDs match;
            // null or another type gives false.
            return (tmp != null && this.SeriesGroupID == tmp.SeriesGroupID);
        }
        public override string ToString()
        {
            return this.DescriptionExtended;
        }
    }
}
