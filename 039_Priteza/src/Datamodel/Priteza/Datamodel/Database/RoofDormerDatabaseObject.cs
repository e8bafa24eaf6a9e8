/*
 * Describes a roof dormer entry keyed by its RoofDormerTypes value. The name, description and
 * order number start as the given name and are kept equal by SetName.
 */
using Priteza.Datamodel.Architect.RoofDormers;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class RoofDormerDatabaseObject : IDatabaseObject
    {
        public RoofDormerDatabaseObject(RoofDormerTypes type, string name, string imageId)
        {
            // The ID is the enum member name, so each dormer type gives one fixed ID that a rename
            // does not change.
            ID = type.ToString();
            Name = name;
            Description = name;
            OrderNumber = name;
            ThumbnailFileName = imageId;
            Type = type;
        }

        #region IDatabaseObjects
        public string ID { get; }

        public string OrderNumber { get; private set; }

        /// <summary>
        /// BrandName and SeriesName are never assigned, so they read null.
        /// </summary>
        public string BrandName { get; }

        public string SeriesName { get; }

        public string Name { get; private set; }
        public void SetName(string name)
        {
            Name = name;
            Description = name;
            OrderNumber = name;
        }

        public string Description { get; private set; }

        public string ThumbnailFileName { get; }
        public DatabaseTypes DatabaseType => DatabaseTypes.RoofDormer;
        public IDatabaseSeries Series => null;
        /// <summary>
        /// Kept alongside ID so callers can use the enum value directly instead of parsing the ID
        /// string.
        /// </summary>
        public RoofDormerTypes Type { get; }
        public string GetToolTipText() => string.Empty;
        #endregion
    }
}
