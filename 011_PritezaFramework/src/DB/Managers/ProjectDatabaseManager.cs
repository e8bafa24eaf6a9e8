/*
 * Presents saved projects as a browsable database: a brand id selects either the recent-projects
 * list or a folder under the projects path. GetBrand builds the brand and fills in its folder
 * path. GetDatabaseObjects reads that path, and GetProjectDatabaseObjects turns each ProjectRecord
 * into a display object. Series lookups return nothing. A separate static helper scans the
 * subfolders of any path for .vpr project files, without using a brand.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework.Document;

namespace Priteza.Framework.DB.Managers
{
    public class ProjectDatabaseManager : BaseDBManager
    {
        /// <summary>
        /// Brand id that GetBrand maps to the projects path itself, shown with the localized root
        /// name.
        /// </summary>
        public static string RootId = "id_root";
        /// <summary>
        /// Also used as the FolderPath of the recent brand; GetProjectDatabaseObjects checks for it
        /// there to read the recent list instead of a folder.
        /// </summary>
        public static string RecentProjectsBrandId = "id_recent";
        public ProjectDatabaseManager()
        {
            DatabaseInfo = new DatabaseInfo(DatabaseTypes.Project, FrameworkStrings.PROJECTS, false, true);
        }

        protected override void ChangeLanguage()
        {
            DatabaseInfo.SetName(FrameworkStrings.PROJECTS);
        }

        public static string GetRootName()
        {
            return FrameworkStrings.ROOT;
        }

        public static string GetRecentProjectsBrandName()
        {
            return FrameworkStrings.RECENT_PROJECTS;
        }

        /// <summary>
        /// Only the recent-projects brand is listed; the root and folder brands are reached only
        /// through GetBrand.
        /// </summary>
        public override List<IDatabaseBrand> GetBrands()
        {
            List<IDatabaseBrand> brands = new List<IDatabaseBrand>();
            brands.Add(new ProjectDatabaseBrand(RecentProjectsBrandId, GetRecentProjectsBrandName(), RecentProjectsBrandId));
            return brands;
        }

        public override IDatabaseBrand GetBrand(string brandId)
        {
            if (brandId == RecentProjectsBrandId)
                return new ProjectDatabaseBrand(brandId, GetRecentProjectsBrandName(), brandId);
            string mainProjectFolder = Get.PritezaSettings.ProjectsPath;
            if (brandId == RootId)
                return new ProjectDatabaseBrand(RootId, GetRootName(), mainProjectFolder);

            // Any other id is taken as a subfolder name and shown as is; for example, ProjectsPath
            // D:\Projects with id "Client A" gives folder D:\Projects\Client A.
            return new ProjectDatabaseBrand(brandId, brandId, Path.Combine(mainProjectFolder, brandId));
        }

        public override List<IDatabaseSeries> GetSeries(IDatabaseBrand dbBrand)
        {
            return new List<IDatabaseSeries>();
        }

        public override IDatabaseSeries GetSeries(IDatabaseBrand dbBrand, string seriesID)
        {
            return null;
        }

        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseBrand dbBrand)
        {
            var projectBrand = dbBrand as ProjectDatabaseBrand;
            // Brands of another type give null rather than an empty list, so callers must check
            // for null.
            if (projectBrand == null)
                return null;
            return GetProjectDatabaseObjects(projectBrand.FolderPath);
        }


        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseSeries databaseSeries)
        {
            return new List<IDatabaseObject>();
        }

        public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseFilters databaseFilters)
        {
            return null;
        }

        private List<IDatabaseObject> GetProjectDatabaseObjects(string folderPath)
        {
            List<IDatabaseObject> projects = new List<IDatabaseObject>();
            List<ProjectRecord> projectRecords;
            // A path is compared with a brand id here because only the recent brand carries that
            // id as its FolderPath.
            if (folderPath == RecentProjectsBrandId)
                projectRecords = Get.DocumentManager.RecentProjects.GetRecords();
            else
                projectRecords = ProjectFolderProcessor.GetFolderProjectList(folderPath);

            foreach (var rec in projectRecords)
            {
                projects.Add(new ProjectDatabaseObject(rec.GetNameForDisplay(), rec.ProjectFileName, rec.ThumbnailFilename));
            }
            return projects;
        }

        public static List<IDatabaseObject> GetProjectsInSubfolders(string folderPath)
        {
            List<IDatabaseObject> projects = new List<IDatabaseObject>();
            // A null or empty path gives an empty list, not an exception.
            if (string.IsNullOrEmpty(folderPath)) return projects;
            // Trailing backslashes are removed before the directory is opened, so "D:\Projects\"
            // and "D:\Projects" scan the same folder.
            folderPath = folderPath.TrimEnd('\\');
            DirectoryInfo directory = new DirectoryInfo(folderPath);
            DirectoryInfo[] directoryList = directory.GetDirectories();
            foreach (DirectoryInfo directoryInfo in directoryList)
            {
                // Only subfolders with no .vpr file directly inside are searched, and then
                // recursively. Each .vpr file found adds one entry, built from the name of the
                // folder that holds it; for example, A\B\house.vpr yields a record for B.
                if (directoryInfo.GetFiles("*.vpr").Length == 0)
                {
                    FileInfo[] files = directoryInfo.GetFiles("*.vpr", System.IO.SearchOption.AllDirectories);
                    foreach (FileInfo fileInfo in files)
                    {
                        var projectRecord = new ProjectRecord(Path.GetFileName(fileInfo.DirectoryName)){ProjectFolder = fileInfo.DirectoryName};
                        projects.Add(new ProjectDatabaseObject(projectRecord.Name, projectRecord.ProjectFileName, projectRecord.ThumbnailFilename));
                    }
                }
            }

            return projects;
        }
    }
}
