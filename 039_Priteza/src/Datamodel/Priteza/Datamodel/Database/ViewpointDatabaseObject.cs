/*
 * Wraps a Viewpoint as a Viewpoints-category entry. At construction it copies the custom name, the
 * description and the unique viewpoint name into Name, Description and OrderNumber, and these
 * copies are not refreshed if the viewpoint changes later.
 */
using Priteza.Datamodel.Viewpoints;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class ViewpointDatabaseObject : IDatabaseObject
    {
        public ViewpointDatabaseObject(string id, Viewpoint viewpoint)
        {
            ID = id;
            Name = viewpoint.CustomName;
            Description = viewpoint.Description;
            OrderNumber = viewpoint.GetUniqueViewpointName();
            Viewpoint = viewpoint;
        }

        #region IDatabaseObject - methods

        public Viewpoint Viewpoint { get; private set; }

        #endregion IDatabaseObject

        #region IDatabaseObject

        public string ID { get; }
        public string OrderNumber { get; private set; }
        public string BrandName { get; }
        public string SeriesName { get; }
        public string Name { get; private set; }
        /// <summary>
        /// Renaming overwrites all three copies with the same text, so the order number no longer
        /// holds the unique viewpoint name, and the Viewpoint itself is left unchanged.
        /// </summary>
        public void SetName(string name)
        {
            Name = name;
            Description = name;
            OrderNumber = name;
        }
        public string Description { get; private set; }
        public string ThumbnailFileName { get; }

        #endregion IDatabaseObject

        public DatabaseTypes DatabaseType
        {
            get
            {
                return DatabaseTypes.Viewpoints;
            }
        }

        public IDatabaseSeries Series { get; }

        public string GetToolTipText()
        {
            return string.Empty;
        }
    }
}
