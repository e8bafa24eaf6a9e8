/*
 * Adapts an ISanitary object to ISanitaryDatabaseObject by reading its labels from the wrapped
 * object on each access. The series wrapper is built in the constructor but can be replaced
 * through the Series setter. DatabaseType is virtual so derived wrappers can report another type.
 */
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class SanitaryDatabaseObject : ISanitaryDatabaseObject
    {
        #region Private fields
        /// <summary>
        /// Starts as a SanitaryDatabaseSeries built from the object's series, or null; the Series
        /// setter can replace it.
        /// </summary>
        private IDatabaseSeries m_series;
        #endregion

        public SanitaryDatabaseObject(ISanitary sanitaryObject)
        {
            SanitaryObject = sanitaryObject;
            // Only a series present at construction is wrapped; the object itself must not be
            // null.
            if (sanitaryObject.Series != null)
            {
                m_series = new SanitaryDatabaseSeries(sanitaryObject.Series);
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
        /// Virtual so a subclass can report a different database type for the same wrapping.
        /// </summary>
        public virtual DatabaseTypes DatabaseType => DatabaseTypes.Sanitary;

        public IDatabaseSeries Series
        {
            get => m_series;
            set => m_series = value;
        }

        public string GetToolTipText() => string.Empty;
        #endregion
    }
}
