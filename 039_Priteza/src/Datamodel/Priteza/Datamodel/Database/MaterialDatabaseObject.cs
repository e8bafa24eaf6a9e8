/*
 * Wraps a MaterialObject as an IDatabaseObject, reading ID, order number, brand, series name, name
 * and thumbnail from it on each access. Labels cannot be changed through this wrapper.
 */
using Priteza.Datamodel.Sanitary;
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class MaterialDatabaseObject : IDatabaseObject
    {
        public MaterialDatabaseObject(MaterialObject materialObject)
        {
            MaterialObject = materialObject;
        }

        #region Public properties
        public MaterialObject MaterialObject { get; private set; }
        #endregion

        #region IDatabaseObjects
        /// <summary>
        /// ObjectID is converted to a string to meet the string-based ID of IDatabaseObject.
        /// </summary>
        public string ID => MaterialObject.ObjectID.ToString();

        public string OrderNumber => MaterialObject.OrderNumber;

        /// <summary>
        /// Reads Brand without a null check, so every wrapped material must have a brand.
        /// </summary>
        public string BrandName => MaterialObject.Brand.Name;

        /// <summary>
        /// A material without a series yields an empty string rather than null.
        /// </summary>
        public string SeriesName => MaterialObject.Series == null ? string.Empty : MaterialObject.Series.Name;

        public string Name => MaterialObject.Name;
        public void SetName(string name)
        {
            // MatrialObject no name.
        }

        /// <summary>
        /// The description is the material name, so both show the same text.
        /// </summary>
        public string Description => MaterialObject.Name;

        public string ThumbnailFileName => MaterialObject.ThumbnailFileName;

        public DatabaseTypes DatabaseType => DatabaseTypes.Materials;

        public IDatabaseSeries Series { get; private set; }


        public string GetToolTipText() => string.Empty;
        #endregion
    }
}
