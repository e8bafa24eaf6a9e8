/*
 * Wraps an AccessorySet as an AccessorySets entry. The set's name serves as ID, order number,
 * description and thumbnail file name, and renaming is passed on to the set. The series is either
 * supplied or taken from the first contained object that has one, and a favourite flag decides
 * whether a tooltip is produced.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sanitary.Sets;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class AccessorySetDatabaseObject : IDatabaseObject
    {
        public AccessorySetDatabaseObject(AccessorySet accessorySet) : this(accessorySet, null)
        {
        }

        public AccessorySetDatabaseObject(AccessorySet accessorySet, AccessorySetDatabaseSeries series, bool isFavorite = false)
        {
            AccessorySet = accessorySet;
            m_isFavorite = isFavorite;

            if (series != null)
                Series = series;
            else
            {
                // With no series supplied, the objects are scanned in order and the first with a
                // non-null Series is used. Null entries are skipped by the ?. check, and if no
                // object has a series, Series stays null.
                foreach (ISanitary obj in accessorySet.GetAllObjects())
                {
                    if (obj?.Series != null)
                    {
                        Series = new AccessorySetDatabaseSeries(obj.Series);
                        break;
                    }
                }
            }
        }

        #region IDatabaseObject - methods
        public AccessorySet AccessorySet { get; }
        #endregion IDatabaseObject

        #region IDatabaseObject

        public string ID { get { return AccessorySet.Name; } }
        public string OrderNumber { get { return AccessorySet.Name; } }
        public string BrandName { get { return AccessorySet.DBName; } }
        public string SeriesName { get { return AccessorySet.SeriesName; } }
        public string Name { get { return AccessorySet.Name; } }
        public void SetName(string name)
        {
            AccessorySet.SetName(name);
        }
        public string Description { get { return AccessorySet.Name; } }
        public string ThumbnailFileName { get { return AccessorySet.Name; } }

        #endregion IDatabaseObject

        public DatabaseTypes DatabaseType
        {
            get
            {
                return DatabaseTypes.AccessorySets;
            }
        }

        public IDatabaseSeries Series { get; }

        public string GetToolTipText()
        {
            if (!m_isFavorite)
                return string.Empty;

            // For a favourite with DBName "X" and SeriesName "Y" this yields "X/Y", while an empty
            // SeriesName yields just "X".
            string text = AccessorySet.DBName;
            if (!string.IsNullOrEmpty(AccessorySet.SeriesName))
                text += "/" + AccessorySet.SeriesName;
            return text;
        }

        private bool m_isFavorite = false;
    }
}
