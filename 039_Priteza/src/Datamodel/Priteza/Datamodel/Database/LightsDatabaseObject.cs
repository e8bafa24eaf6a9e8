/*
 * Adapts an ISanitary light object to ISanitaryDatabaseObject by reading every label from the
 * wrapped object on each access. The series wrapper is built once in the constructor and kept in
 * m_series.
 */
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class LightsDatabaseObject : ISanitaryDatabaseObject
    {
        #region Private fields
        /// <summary>
        /// Built once from the wrapped object's series; stays null when the object has none.
        /// </summary>
        private IDatabaseSeries m_series;
        #endregion

        public LightsDatabaseObject(ISanitary sanitaryObject)
        {
            SanitaryObject = sanitaryObject;
            // The series is checked only here, so a series attached to the object after
            // construction is not picked up by Series.
            if (sanitaryObject.Series != null)
            {
                m_series = new LightsDatabaseSeries(sanitaryObject.Series);
            }
        }


        #region Public properties
        public ISanitary SanitaryObject { get; private set; }
        #endregion

        #region IDatabaseObject
        public string ID => SanitaryObject.ObjectID;

        public string OrderNumber => SanitaryObject.OrderNumber;

        public string BrandName => SanitaryObject.BrandName;

        public string SeriesName => SanitaryObject.SeriesName;

        public string Name => SanitaryObject.Name;
        /// <summary>
        /// Does nothing; the name always comes from the wrapped object.
        /// </summary>
        public void SetName(string name)
        {
        }

        public string Description => SanitaryObject.Description;

        public string ThumbnailFileName => SanitaryObject.ThumbnailFileName;

        /// <summary>
        /// Fixed to Lights, which tells these objects apart from SanitaryDatabaseObject wrappers
        /// around the same ISanitary type.
        /// </summary>
        public DatabaseTypes DatabaseType => DatabaseTypes.Lights;

        public IDatabaseSeries Series => m_series;
        public string GetToolTipText() => string.Empty;
        #endregion
    }
}
