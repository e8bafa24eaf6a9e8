/*
 * Describes a quick room entry with an ID and thumbnail. Its name, description and order number
 * start equal and are kept equal by SetName. Whether it is a template project is derived from the
 * ID's file extension.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class QuickRoomDatabaseObject : IDatabaseObject
    {
        public QuickRoomDatabaseObject(string id, string name, string imageID)
        {
            ID = id;
            Name = name;
            Description = name;
            OrderNumber = name;
            ThumbnailFileName = imageID;
        }

        public DatabaseTypes DatabaseType => DatabaseTypes.QuickRooms;

        #region IDatabaseObjects
        public string ID { get; private set; }

        public string OrderNumber { get; private set; }

        /// <summary>
        /// BrandName and SeriesName are not assigned in this class, so they read null.
        /// </summary>
        public string BrandName { get; private set; }

        public string SeriesName { get; private set; }

        public string Name { get; private set; }
        public void SetName(string name)
        {
            Name = name;
            Description = name;
            OrderNumber = name;
        }

        public string Description { get; private set; }

        public string ThumbnailFileName { get; private set; }

        public IDatabaseSeries Series => null;
        /// <summary>
        /// A case-sensitive suffix test on ID, e.g. "room.vpr" gives true and "room.VPR" gives
        /// false; a null ID would throw here.
        /// </summary>
        public bool IsTemplateProject => this.ID.EndsWith(".vpr");
        public string GetToolTipText() => string.Empty;
        #endregion
    }
}
