/*
 * Adapts one ISanitary accessory object to ISanitaryDatabaseObject. Order number, brand, series,
 * name, description and thumbnail are read from the wrapped object on each access, and
 * DatabaseType is fixed to Accessory. The Series wrapper is built once in the constructor, so a
 * series attached to the object later is not picked up. SetName leaves the name unchanged, and the
 * tooltip is always empty.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class AccessoryDatabaseObject : ISanitaryDatabaseObject
    {
        public AccessoryDatabaseObject(global::Priteza.Datamodel.Architect.SanitaryObjects.ISanitary sanitaryObject)
        {
            SanitaryObject = sanitaryObject;
            
            // Series stays null when the object has no series, so callers must handle a null
            // Series. The wrapper in turn builds an AccessoryDatabaseBrand from that series'
            // database.
            if(sanitaryObject.Series != null)
                Series = new AccessoryDatabaseSeries(sanitaryObject.Series);
        }

        #region ISanitaryDatabaseObject - Methods

        public global::Priteza.Datamodel.Architect.SanitaryObjects.ISanitary SanitaryObject { get; }

        #endregion ISanitaryDatabaseObject - Methods

        #region IDatabaseObject - IDBCommonProperties

        public string ID
        {
            get { return SanitaryObject.ObjectID; }
        }

        #endregion IDBCommonProperties

        #region IDatabaseObject - Methods

        public string OrderNumber
        {
            get { return SanitaryObject.OrderNumber; }
        }

        public string BrandName
        {
            get { return SanitaryObject.BrandName; }
        }

        public string SeriesName
        {
            get { return SanitaryObject.SeriesName; }
        }

        public string Name
        {
            get { return SanitaryObject.Name; }
        }

        public void SetName(string name)
        {
        }

        public string Description
        {
            get { return SanitaryObject.Description; }
        }

        public string ThumbnailFileName
        {
            get { return SanitaryObject.ThumbnailFileName; }
        }
        #endregion IDatabaseObject

        public DatabaseTypes DatabaseType
        {
            get
            {
                return DatabaseTypes.Accessory;
            }
        }

        public IDatabaseSeries Series { get; }

        public string GetToolTipText()
        {
            return string.Empty;
        }
    }
}
