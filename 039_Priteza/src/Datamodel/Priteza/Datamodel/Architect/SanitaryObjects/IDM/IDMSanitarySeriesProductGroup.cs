/*
 * Presents an IDMProductGroup as an ISanitarySeries, so a product group can be handled wherever a
 * series is expected. Name, both descriptions and ToString come from the group's NameExtended.
 * SeriesID, SeriesGroupID and FolderName all use the group ID as a string. Unless database info is
 * passed in, the database comes from the info of the group's parent series.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.IDM;

namespace Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM
{
    public class IDMSanitarySeriesProductGroup : ISanitarySeries
    {
        private ISanitaryDatabase m_database = null;
        public IDMSanitarySeriesProductGroup(IDMProductGroup seriesGroup, IDMDatabaseInfo database)
        {
            ProductGroup = seriesGroup;
            m_database = new IDMSanitaryDatabase(database);
        }

        /// <summary>
        /// The database info is reached through the group's Series, so that series and its
        /// DatabaseInfo must be set.
        /// </summary>
        public IDMSanitarySeriesProductGroup(IDMProductGroup seriesGroup)
        {
            ProductGroup = seriesGroup;
            m_database = new IDMSanitaryDatabase(seriesGroup.Series.DatabaseInfo);
        }

        public IDMProductGroup ProductGroup { get; private set; }

        public ISanitaryDatabase Database
        {
            get
            {
                return m_database;
            }
        }

        public string Name
        {
            get { return ProductGroup.NameExtended; }
        }

        public string SeriesGroupID
        {
            get { return ProductGroup.ID.ToString(); }
        }

        public string Description
        {
            get { return ProductGroup.NameExtended; }
        }
        
        public string DescriptionExtended
        {
            get { return ProductGroup.NameExtended; }
        }

        public string SeriesID
        {
            get { return ProductGroup.ID.ToString(); }
        }

        public string FolderName
        {
            get { return ProductGroup.ID.ToString(); }
        }

        public ISanitarySeriesGroup SeriesGroup { get; }

        public ISanitaryProductLine ParentProductLine
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Only another IDMSanitarySeriesProductGroup with the same group ID is equal. An
        /// IDMSanitarySeries whose series ID has the same number is not equal, because the type
        /// check fails first.
        /// </summary>
        public bool IsEqualTo(ISanitarySeries seriesGroup)
        {
            var tmp = seriesGroup as IDMSanitarySeriesProductGroup;
            return (tmp != null && this.SeriesGroupID == tmp.SeriesGroupID);
        }

        public override string ToString()
        {
            return this.DescriptionExtended;
        }

        /// <summary>
        /// A new empty list is returned on each call.
        /// </summary>
        public List<ISanitaryProductType> GetProductGroups()
        {
            return new List<ISanitaryProductType>();
        }
    }
}
