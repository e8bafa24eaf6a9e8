/*
 * Describes a mural entry with a fixed ID and thumbnail and a renamable name. Name, description
 * and order number all start as the given name and are kept equal by SetName.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class MuralDatabaseObject : IDatabaseObject
    {
        public MuralDatabaseObject(string id, string name, string imageID, bool enabledToolAutostart = true)
        {
            ID = id;
            Name = name;
            Description = name;
            OrderNumber = name;
            ThumbnailFileName = imageID;
            // Defaults to true when the caller does not pass the flag.
            EnabledToolAutostart = enabledToolAutostart;
        }

        #region IDatabaseObjects
        public string ID { get; }

        public string OrderNumber { get; private set; }

        /// <summary>
        /// BrandName and SeriesName have no setter or initializer, so they always read null.
        /// </summary>
        public string BrandName { get; }

        public string SeriesName { get; }

        public string Name { get; private set; }
        /// <summary>
        /// Keeps Name, Description and OrderNumber in sync; ID is not changed by a rename.
        /// </summary>
        public void SetName(string name)
        {
            Name = name;
            Description = name;
            OrderNumber = name;
        }

        public string Description { get; private set; }

        public string ThumbnailFileName { get; }

        public DatabaseTypes DatabaseType => DatabaseTypes.Murals;

        public IDatabaseSeries Series => null;

        public bool EnabledToolAutostart { get; private set; }

        public string GetToolTipText() => string.Empty;
        #endregion
    }
}
