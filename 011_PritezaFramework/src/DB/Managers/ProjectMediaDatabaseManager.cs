/*
 * Lists the media of the currently open project under one fixed brand. It reads pictures,
 * panoramas and videos from fixed subfolders of the project folder and sorts each group newest
 * first. It then adds size-info images obtained for the sanitary objects of every room in the
 * current document. GetBrands and GetBrand return the same default brand, series are empty, and
 * filter queries return null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework.Util;

namespace Priteza.Framework.DB.Managers
{
    public class ProjectMediaDatabaseManager : BaseDBManager
    {
        private string defaultBrandId = "project_media";
        private string defaultBrandName = "Default Media";

        public ProjectMediaDatabaseManager()
        {
            DatabaseInfo = new DatabaseInfo(DatabaseTypes.ProjectMedia, FrameworkStrings.PROJECT_MEDIA, false, false);
        }

        protected override void ChangeLanguage()
        {
            DatabaseInfo.SetName(FrameworkStrings.PROJECT_MEDIA);
        }

        public override List<IDatabaseBrand> GetBrands()
        {
            List<IDatabaseBrand> brands = new List<IDatabaseBrand>();
            ProjectMediaDatabaseBrand brand = new ProjectMediaDatabaseBrand(defaultBrandId, defaultBrandName);
            brands.Add(brand);
            return brands;
        }

        /// <summary>
        /// The id is ignored; every call returns a new instance of the same default brand.
        /// </summary>
        public override IDatabaseBrand GetBrand(string barndID)
        {
            return new ProjectMediaDatabaseBrand(defaultBrandId, defaultBrandName);
        }

        public override List<IDatabaseSeries> GetSeries(IDatabaseBrand dbBrand)
        {
            return new List<IDatabaseSeries>();
        }

        public override IDatabaseSeries GetSeries(IDatabaseBrand dbBrand, string seriesID)
        {
            return null;
        }

        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseBrand databaseBrand)
        {
            // Path.Combine throws if the current project folder is null, so a project must be open
            // before objects are requested.
            string projectfolderPath = Get.DocumentManager.CurrentProjectFolder;
            string picturesFolderPath = Path.Combine(projectfolderPath, "Pictures");
            List<FileInfo> pictures = MediaFileHelper.GetPicturesFiles(picturesFolderPath);
            // Sorting happens per group, so the result holds all pictures, then panoramas, then
            // videos, each group newest first.
            pictures.Sort(new ProjectMediaDatabaseBrandComparer());
            List<IDatabaseObject> medias = new List<IDatabaseObject>();
            foreach (FileInfo fileInfo in pictures)
            {
                // A picture serves as its own thumbnail, so the full path is passed twice.
                medias.Add(new ProjectMediaDatabaseObject(fileInfo.Name, fileInfo.FullName, fileInfo.FullName));
            }

            string panoramasFolderPath = Path.Combine(projectfolderPath, "Panoramas");
            List<FileInfo> panoramas = MediaFileHelper.GetPanoramasFiles(panoramasFolderPath);
            panoramas.Sort(new ProjectMediaDatabaseBrandComparer());
            foreach (FileInfo fileInfo in panoramas)
            {
                medias.Add(new ProjectMediaDatabaseObject(fileInfo.Name, fileInfo.FullName, fileInfo.FullName));
            }

            string videosFolderPath = Path.Combine(projectfolderPath, "Video");
            List<FileInfo> videos = MediaFileHelper.GetVideosFiles(videosFolderPath);
            videos.Sort(new ProjectMediaDatabaseBrandComparer());
            foreach (FileInfo fileInfo in videos)
            {
                // The thumbnail is looked for next to the video with a .jpg extension; for
                // example, ...\Video\clip.mp4 gives ...\Video\clip.jpg. Whether that file exists
                // is not checked here.
                string thumbnailPath = fileInfo.FullName.Replace(Path.GetExtension(fileInfo.FullName), ".jpg");
                medias.Add(new ProjectMediaDatabaseObject(fileInfo.Name, thumbnailPath, fileInfo.FullName));
            }

            // Walks every building, level and room of the current document after the file groups.
            foreach (Building building in Get.Document.LandArea.Buildings)
            {
                foreach (Level level in building.Levels)
                {
                    foreach (Room r in level.Rooms)
                    {
                        foreach (var roomObject in r.RoomObjects)
                        {
                            // Each room object adds an entry only when the operation returns a
                            // non-empty string; the as cast turns any other result into null,
                            // which is then skipped.
                            var sizeInfoImagePath = Get.OperationManager.Execute("string ElneNo::GetSizeInfoImagePath(ISanitary)", roomObject.SanitaryObject) as string;
                            if (!string.IsNullOrEmpty(sizeInfoImagePath))
                                medias.Add(new ProjectMediaDatabaseObject(roomObject.Name, sizeInfoImagePath, sizeInfoImagePath));
                        }
                    }
                }
            }

            return medias;
        }

        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseSeries databaseSeries)
        {
            return new List<IDatabaseObject>();
        }

        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseFilters databaseFilters)
        {
            return null;
        }

        private class ProjectMediaDatabaseBrandComparer : System.Collections.Generic.IComparer<FileInfo>
        {
            public int Compare(FileInfo obj1, FileInfo obj2)
            {
                if (obj1 == null || obj2 == null) return 0;
                // The arguments are swapped so later write times sort first; for example, a file
                // written at 11:00 comes before one written at 10:00. A null on either side counts
                // as equal.
                return DateTime.Compare(obj2.LastWriteTime, obj1.LastWriteTime);
            }
        }
    }
}
