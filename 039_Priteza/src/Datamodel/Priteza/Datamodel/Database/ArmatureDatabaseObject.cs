/*
 * Adapts one ISanitary armature object to ISanitaryDatabaseObject. Order number, brand, series,
 * name, description and thumbnail are all read from the wrapped object on each access, and
 * DatabaseType is fixed to Armature. The Series wrapper is created once by the constructor, so it
 * does not follow later changes to the object's series. SetName does not change the name, and the
 * tooltip is always empty.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class ArmatureDatabaseObject : ISanitaryDatabaseObject
    {
        public ArmatureDatabaseObject(global::Priteza.Datamodel.Architect.SanitaryObjects.ISanitary sanitaryObject)
        {
            SanitaryObject = sanitaryObject;
            
            // Without a series on the object, Series remains null and callers must check for it.
            // When a series exists, the wrapper also creates an ArmatureDatabaseBrand from its
            // database.
            if(sanitaryObject.Series != null)
                Series = new ArmatureDatabaseSeries(sanitaryObject.Series);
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
                return DatabaseTypes.Armature;
            }
        }

        public IDatabaseSeries Series { get; }

        public string GetToolTipText()
        {
            return string.Empty;
        }
    }
}
