using Priteza.Framework.Document;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;


namespace Priteza.MiroTo.ProjectBrowser
{
    /// <summary>
    /// Finds saved projects by name or tag and orders the results by how close their folder is to
    /// the current folder.
    /// </summary>
    public static class ProjectSearchProcessor
    {
        /// <summary>
        /// Searches Projectrecord in collection which contain specified text in filename and, if not found in filename, in project tags
        /// </summary>
        /// <param name="searchText">Text to found</param>
        /// <param name="allAvailableProjectFiles">Dictionary of project files in app folder</param>
        /// <returns></returns>
        public static List<ProjectRecord> SearchProjects(string searchText, Dictionary<string, string> allAvailableProjectFiles)
        {
            // A null searchText throws here. Text that is empty after trimming matches every
            // project, because Contains("") is true.
            searchText = searchText.Trim().ToLowerInvariant();
            List<ProjectRecord> findList = new List<ProjectRecord>();
            //make a copy of project names
            Dictionary<string, string> available = new Dictionary<string, string>(allAvailableProjectFiles);
            //go throgh all project tags and search text, if found add project
            foreach (var item in available)
            {
                //there may be empty project name, eg. if project tag is for other type of program, skip them
                if (!String.IsNullOrEmpty(item.Key))
                {
                    // Keys are full paths, but only the file name without extension is searched,
                    // so folder names never match.
                    var projectFilenameLowerCase = Path.GetFileNameWithoutExtension(item.Key)?.ToLowerInvariant();
                    // Values are '|'-separated tags. A match is a case-insensitive substring of
                    // the name or of any tag.
                    string[] allTags = item.Value.Split('|');

                    if (!projectFilenameLowerCase.Contains(searchText) && !allTags.Any(t => t.ToLowerInvariant().Contains(searchText)))
                    {
                        continue;
                    }

                    // ProjectFolder is the directory of the key, which SortFoundProjects uses for
                    // distance.
                    ProjectRecord newRecord = new ProjectRecord(Path.GetFileNameWithoutExtension(item.Key))
                    {
                        ProjectFolder = Path.GetDirectoryName(item.Key)
                    };
                    findList.Add(newRecord);
                }
            }
            return findList;
        }

        /// <summary>
        /// Sorts all available project files. Sort order:
        /// 1. Project files from current directory - alphabetically and if name start with given text
        /// 2. Project files from current directory - alphabetically
        /// 3. Project files from child directories - alphabetically and if name start with given text
        /// 4. Project files from child directories - alphabetically
        /// </summary>
        /// <param name="projectList"></param>
        /// <param name="currentFolder"></param>
        /// <param name="searchText"></param>
        /// <returns></returns>
        public static List<ProjectRecord> SortFoundProjects(this List<ProjectRecord> projectList, string currentFolder, string searchText = "")
        {
            //current folder + name not beginning with search text
            List<ProjectRecord> currentFolderDic = new List<ProjectRecord>();
            //current folder + name beginning with search text
            List<ProjectRecord> currentFolderDicNameStart = new List<ProjectRecord>();
            //child folder + name not beginning with search text
            List<ProjectRecord> childFolderDic = new List<ProjectRecord>();
            //child folder + name beginning search text
            List<ProjectRecord> childFolderDicNameStart = new List<ProjectRecord>();
            //Collect files from current folder and subfolder
            Dictionary<string, string> projectFiles = ProjectCacheManager.GetProjectFiles(currentFolder);
            //we will sort items by distance from current director, for this we need store current folder path
            currentFolderOrigin = currentFolder;

            // A record counts as current-folder when its ProjectFileName is a key in the cache for
            // currentFolder. An empty searchText puts every record in the buckets whose names do
            // not start with the text.
            foreach (var item in projectList)
            {
                if (projectFiles.ContainsKey(item.ProjectFileName))
                {
                    if (string.IsNullOrEmpty(searchText) || !item.Name.ToUpper().StartsWith(searchText.ToUpper()))
                    {
                        currentFolderDic.Add(item);
                    }
                    else
                    {
                        currentFolderDicNameStart.Add(item);
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(searchText) || !item.Name.ToUpper().StartsWith(searchText.ToUpper()))
                    {
                        childFolderDic.Add(item);
                    }
                    else
                    {
                        childFolderDicNameStart.Add(item);
                    }
                }
            }
            // GetDistanceComparison reads currentFolderOrigin, so that field must be assigned
            // before these sorts. The child-folder groups sort by name only.
            currentFolderDicNameStart.Sort(GetDistanceComparison);
            currentFolderDic.Sort(GetDistanceComparison);
            childFolderDicNameStart.Sort((p1, p2) => string.Compare(p1.Name, p2.Name));
            childFolderDic.Sort((p1, p2) => string.Compare(p1.Name, p2.Name));
            List<ProjectRecord> result = new List<ProjectRecord>();
            // The append order defines the final ranking: name-start items before the others, and
            // current-folder items before child-folder items.
            result.AddRange(currentFolderDicNameStart);
            result.AddRange(currentFolderDic);
            result.AddRange(childFolderDicNameStart);
            result.AddRange(childFolderDic);
            return result;
        }

        /// <summary>
        /// Assigned by SortFoundProjects just before sorting and read only by
        /// GetDistanceComparison. It is shared by all calls, so overlapping sorts with different
        /// folders would read each other's value.
        /// </summary>
        static string currentFolderOrigin = "";
        /// <summary>
        /// Determines how deeply the folder of current project is placed in the folder hierarchy, compared with current folder of app
        /// If project is from subfolder of current folder, this project should be placed higher in this list
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns>0 if the projects is in the same folder. -1 if a project is placed closer to thecurrent folder. 1 if the project is placed father</returns>
        private static int GetDistanceComparison(ProjectRecord a, ProjectRecord b)
        {
            //если они из одной папки - сравниваем по имени
            string directoryPathA = a.ProjectFolder.Replace(a.Name, "");
            // Every occurrence of the project's name is removed from its folder path, not only a
            // trailing one. Example: "House" in C:\P\House gives C:\P\. Equal results compare by
            // name.
            string directoryPathB = b.ProjectFolder.Replace(b.Name, "");
            if (directoryPathA == directoryPathB)
            {
                return string.Compare(a.Name, b.Name);
            }
            // The path is made relative to currentFolderOrigin and split into segments, and fewer
            // segments sorts first. Example: with origin C:\P, C:\P\A\B gives ["A","B"] (2). C:\P
            // itself gives [""] (1), the same depth as a direct subfolder.
            string tokenizedPathA = a.ProjectFolder.Replace(currentFolderOrigin, "");
            tokenizedPathA = tokenizedPathA.TrimStart(new char[] { '\\' });

            string[] arrayA = tokenizedPathA.Split(new char[] { '\\' });
            string tokenizedPathB = b.ProjectFolder.Replace(currentFolderOrigin, "");
            tokenizedPathB = tokenizedPathB.TrimStart(new char[] { '\\' });
            string[] arrayB = tokenizedPathB.Split(new char[] { '\\' });

            //если они одинаковой длины - сравниваем имена файлов
            if (arrayA.Length == arrayB.Length)
            {
                // At equal depth the last folder segment is compared, not the project name.
                return arrayA[arrayA.Length - 1].CompareTo(arrayB[arrayB.Length - 1]);
            }

            //если длина массима - длина пути, то первый файл находится выше
            return arrayA.Length.CompareTo(arrayB.Length);
        }
    }
}
