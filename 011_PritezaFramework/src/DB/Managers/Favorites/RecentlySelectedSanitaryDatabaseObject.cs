/*
 * Adapts a recently selected sanitary item to the sanitary database-object interface, so it can be
 * listed alongside database results. Its identity and text properties read straight through to the
 * wrapped item. Its database type is fixed to Sanitary, and it never reports a series.
 */
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Database;

namespace Priteza.Framework.DB.Managers.Favorites
{
    public class RecentlySelectedSanitaryDatabaseObject : ISanitaryDatabaseObject
    {
        public RecentlySelectedSanitaryDatabaseObject(RecentlySelectedSanitaryObject item)
        {
            RecentlySelectedSanitaryObject = item;
        }

        public RecentlySelectedSanitaryObject RecentlySelectedSanitaryObject { get; private set; }

        /// <summary>
        /// Not set by the constructor, so it stays null until someone assigns it; none of the
        /// interface properties read it.
        /// </summary>
        public ISanitary SanitaryObject { get; set; }

        #region IDatabaseObject Members

        public string ID
        {
            get { return RecentlySelectedSanitaryObject.ObjectID; }
        }

        public string OrderNumber
        {
            get { return RecentlySelectedSanitaryObject.OrderNumber; }
        }

        public string BrandName
        {
            get { return RecentlySelectedSanitaryObject.BrandName; }
        }

        public string SeriesName
        {
            get { return RecentlySelectedSanitaryObject.SeriesName; }
        }

        public string Name
        {
            get { return RecentlySelectedSanitaryObject.Name; }
        }

        public string Description
        {
            get { return RecentlySelectedSanitaryObject.Decription; }
        }

        public string ThumbnailFileName
        {
            get { return RecentlySelectedSanitaryObject.ThumbnailFileName; }
        }

        public DatabaseTypes DatabaseType
        {
            get
            {
                return DatabaseTypes.Sanitary;
            }
        }

        /// <summary>
        /// Always null, so callers that walk from an object to its series get nothing for recent
        /// items.
        /// </summary>
        public IDatabaseSeries Series
        {
            get { return null; }
        }

        #endregion
        
        /// <summary>
        /// Yields "BrandA/Series1" when a series name is present and just "BrandA" when it is null
        /// or empty.
        /// </summary>
        public string GetToolTipText()
        {
            if(string.IsNullOrEmpty(SeriesName))
            {
                return BrandName;
            }
            return BrandName + "/" + SeriesName;
        }
        public void SetName(string name) { }
    }
}
