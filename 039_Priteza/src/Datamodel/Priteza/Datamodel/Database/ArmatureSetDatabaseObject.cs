/*
 * Wraps an ArmatureSet as an ArmatureSets entry. The set's name doubles as ID, order number,
 * description and thumbnail file name, and renaming is forwarded to the set. The series is either
 * passed in or found on the first contained object that has one, and the favourite flag controls
 * the tooltip.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sanitary.Sets;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class ArmatureSetDatabaseObject : IDatabaseObject
    {
        public ArmatureSetDatabaseObject(ArmatureSet armatureSet) : this(armatureSet, null)
        {
        }

        public ArmatureSetDatabaseObject(ArmatureSet armatureSet, ArmatureSetDatabaseSeries series, bool isFavorite = false)
        {
            m_isFavorite = isFavorite;
            ArmatureSet = armatureSet;

            if (series != null)
                Series = series;
            else
            {
                // When no series is passed in, the set's objects are checked in order and the
                // first with a non-null Series is used. Null entries are skipped through ?., and
                // if none has a series, Series remains null.
                foreach (ISanitary obj in armatureSet.GetAllObjects())
                {
                    if (obj?.Series != null)
                    {
                        Series = new ArmatureSetDatabaseSeries(obj.Series);
                        break;
                    }
                }
            }
        }

        #region IDatabaseObject - methods

        public ArmatureSet ArmatureSet { get; }

        #endregion IDatabaseObject

        #region IDatabaseObject

        public string ID { get { return ArmatureSet.Name; } }
        public string OrderNumber { get { return ArmatureSet.Name; } }
        public string BrandName { get { return ArmatureSet.DBName; } }
        public string SeriesName { get { return ArmatureSet.SeriesName; } }
        public string Name { get { return ArmatureSet.Name; } }
        public void SetName(string name)
        {
            ArmatureSet.SetName(name);
        }
        public string Description { get { return ArmatureSet.Name; } }
        public string ThumbnailFileName { get { return ArmatureSet.Name; } }

        #endregion IDatabaseObject

        public DatabaseTypes DatabaseType
        {
            get
            {
                return DatabaseTypes.ArmatureSets;
            }
        }

        public IDatabaseSeries Series { get; }

        public string GetToolTipText()
        {
            if (!m_isFavorite)
                return string.Empty;

            // A favourite with DBName "X" and SeriesName "Y" gives "X/Y"; with an empty SeriesName
            // the result is just "X".
            string text = ArmatureSet.DBName;
            if (!string.IsNullOrEmpty(ArmatureSet.SeriesName))
                text += "/" + ArmatureSet.SeriesName;
            return text;
        }

        private bool m_isFavorite = false;
    }
}
