/*
 * Holds an environment entry as plain values. It has an ID, a name that also fills the description
 * and order number, and an image ID stored as the thumbnail file name.
 */
using System;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class EnvironmentDatabaseObject : IDatabaseObject
    {
        public EnvironmentDatabaseObject(string id, string name, string imageID = "")
        {
            ID = id;
            Name = name;
            Description = name;
            OrderNumber = name;
            // If no imageID is given, ThumbnailFileName is the empty string rather than null.
            ThumbnailFileName = imageID;
        }

        public string ID { get; }
        public string OrderNumber { get; private set; }
        public string BrandName { get; }
        public string SeriesName { get; }
        public string Name { get; private set; }
        /// <summary>
        /// Renaming changes name, description and order number together, while ID and thumbnail
        /// keep their constructor values.
        /// </summary>
        public void SetName(string name)
        {
            Name = name;
            Description = name;
            OrderNumber = name;
        }
        public string Description { get; private set; }
        public string ThumbnailFileName { get; }

        public DatabaseTypes DatabaseType
        {
            get
            {
                return DatabaseTypes.Environment;
            }
        }

        public IDatabaseSeries Series { get; }

        public string GetToolTipText()
        {
            return string.Empty;
        }
    }
}
