/*
 * Lists the document's viewpoints for the current room as database objects under one fixed brand.
 * Before listing, every automatic viewpoint is recreated for the current room. Empty viewpoints,
 * and automatic ones disabled for the room, are then skipped, and any viewpoint without a
 * description gets a numbered default one. Nothing is listed when there is no current room.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Datamodel.Viewpoints;

namespace Priteza.Framework.DB.Managers
{
    public class ViewpointsDatabaseManager : BaseDBManager
    {
        private string brandID = "ViewPoints";

        public ViewpointsDatabaseManager()
            :base()
        {
            DatabaseInfo = new DatabaseInfo(DatabaseTypes.Viewpoints, FrameworkStrings.VIEW_POINTS, false, false);
        }

        private string GetBrandName()
        {
             return FrameworkStrings.VIEW_POINTS;
        }

        /// <summary>
        /// Does nothing, so the brand name is read from FrameworkStrings each time GetBrandName
        /// runs.
        /// </summary>
        protected override void ChangeLanguage()
        {
        }

        public override IDatabaseBrand GetBrand(string barndID)
        {
            return new ViewpointDatabaseBrand(brandID, this.GetBrandName());
        }

        public override List<IDatabaseBrand> GetBrands()
        {
            return new List<IDatabaseBrand>() { new ViewpointDatabaseBrand(brandID, this.GetBrandName()) };
        }

        public override List<IDatabaseSeries> GetSeries(IDatabaseBrand dbBrand)
        {
            return new List<IDatabaseSeries>();
        }

        public override IDatabaseSeries GetSeries(IDatabaseBrand dbBrand, string seriesID)
        {
            return null;
        }

        /// <summary>
        /// Changes the document's automatic viewpoints in place and returns the document's own
        /// collection. It relies on Get.CurRoom, which GetDatabaseObjects checks before calling it.
        /// </summary>
        public ViewpointCollection GetViewpoints()
        {
            foreach (AutoViewpointEx viewpoint in Get.Document.Viewpoints.OfType<AutoViewpointEx>())
            {
                viewpoint.Recreate(Get.CurRoom);
            }

            return Get.Document.Viewpoints;
        }

        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseBrand databaseBrand)
        {
            List<IDatabaseObject> databaseObjects = new List<IDatabaseObject>();

            if (Get.CurRoom == null)
                return databaseObjects;

            this.GetViewpoints();

            foreach (Viewpoint viewpoint in Get.Document.Viewpoints)
            {
                // Uses the viewpoint's position in the document collection, and custom viewpoints
                // are numbered one higher. For example, a custom viewpoint at index 2 is named
                // with number 3.
                int viewpointIndex = Get.Document.Viewpoints.IndexOf(viewpoint);
                if (viewpoint is CustomViewpoint)
                    viewpointIndex++;

                // This runs before the empty and disabled checks, so viewpoints that are skipped
                // still get a default description written into the document.
                if (string.IsNullOrEmpty(viewpoint.Description))
                    viewpoint.Description = string.Format("{0} {1}", FrameworkStrings.CUSTOM_VIEW, viewpointIndex);

                if (viewpoint is EmptyViewpoint)
                    continue;

                AutoViewpointEx autoViewpoint = viewpoint as AutoViewpointEx;
                if (autoViewpoint != null && !autoViewpoint.IsEnabled(Get.CurRoom))
                    continue;

                // The viewpoint's unique ID, as a string, becomes the object ID.
                ViewpointDatabaseObject databaseObject = new ViewpointDatabaseObject(viewpoint.UniqueId.ToString(), viewpoint);
                databaseObjects.Add(databaseObject);
            }

            return databaseObjects;
        }

        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseSeries databaseSeries)
        {
            return new List<IDatabaseObject>();
        }

        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseFilters databaseFilters)
        {
            return new List<IDatabaseObject>();
        }
    }
}
