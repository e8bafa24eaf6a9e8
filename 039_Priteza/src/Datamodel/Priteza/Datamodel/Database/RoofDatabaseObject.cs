/*
 * Describes a roof entry with a fixed ID and thumbnail. Its name, description and order number
 * start as the given name and are kept equal by SetName.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class RoofDatabaseObject : IDatabaseObject
    {
        public RoofDatabaseObject(string id, string name, string imageId)
        {
            ID = id;
            Name = name;
            Description = name;
            OrderNumber = name;
            ThumbnailFileName = imageId;
        }

        #region IDatabaseObjects
        public string ID { get; }

        public string OrderNumber { get; private set; }

        /// <summary>
        /// BrandName and SeriesName are getter-only and never assigned, so they read null.
        /// </summary>
        public string BrandName { get; }

        public string SeriesName { get; }

        public string Name { get; private set; }
        /// <summary>
        /// A rename updates the three labels together but leaves ID unchanged.
        /// </summary>
        public void SetName(string name)
        {
            Name = name;
            Description = name;
            OrderNumber = name;
        }

        public string Description { get; private set; }

        public string ThumbnailFileName { get; }

        public DatabaseTypes DatabaseType => DatabaseTypes.Roof;
        public IDatabaseSeries Series => null;
        public string GetToolTipText() => string.Empty;
        #endregion
    }
}
