/*
 * Builds a WinForms folder tree of the projects area and lists project records found in a folder.
 * The tree methods share two static fields: the node collection stored by GetFileSystemNodes, and
 * CurrentNode, the node that new children are added under. A folder that holds its own .vpr named
 * after it is a project and is left out of the tree. Children load one level at a time: a folder
 * with unread subfolders gets a "..." placeholder, which ProcessDirectory(TreeNode) replaces
 * later. Folder details are read in parallel, but nodes are added afterwards on the calling
 * thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Linq;
using System.Collections.Concurrent;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Settings;
using Priteza.Framework.Util.FileUtils;
using Priteza.Datamodel;

namespace Priteza.Framework.Document
{

    public class ProjectFolderProcessor
    {
        #region Variables

        /// <summary>
        /// Set by GetFileSystemNodes and reused by GetFileSystemNodesOfNetworkProjects, so the
        /// latter works only after the former has run.
        /// </summary>
        private static TreeNodeCollection tree;

        /// <summary>
        /// Folder names are matched case-insensitively: a top-level Deleted folder gets its own
        /// icon and text, and _Temp360 is never listed.
        /// </summary>
        public const string DELETED_PROJECT_FOLDER_NAME = "Deleted";
        public const string TEMPORARY_PROJECTS_FOLDER_NAME = "Temporary";
        public const string TEMP360_PROJECTS_FOLDER_NAME = "_Temp360";
        public const string DOWNLOADED_ONLINE_PROJECTS_FOLDER_NAME = "Downloaded online projects";

        #endregion

        #region Public methods

        /// <summary>
        /// Filled by GetProjectFolderInfo. SubFoldes is set only when subfolders were requested and
        /// HasSubFoldes only when they were not, so a record carries one or the other.
        /// </summary>
        public class ProjectFolderInfo
        {
            public string FolderName { get; set; }
            public string TargetDirectory { get; set; }
            public string FullPath { get; set; }
            public bool IsReadonly { get; set; }
            public bool IsDeleted { get; set; }
            public bool HasSubFoldes { get; set; }
            public List<string> SubFoldes { get; set; }
        }

        /// <summary>
        /// Return list of folders 
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static TreeNodeCollection GetFileSystemNodes(TreeNodeCollection tree, string path)
        {
            // Stored for later calls; the root node goes into the caller's collection and becomes
            // the insertion point for the first scan.
            ProjectFolderProcessor.tree = tree;

            TreeNode parentNode = new TreeNode(FrameworkStrings.ROOT, 0, 0);
            parentNode.Tag = Path.GetFullPath(path);
            parentNode.ImageIndex = 1;
            ProjectFolderProcessor.tree.Add(parentNode);
            CurrentNode = parentNode;

            // A missing projects folder is created and then scanned; if an IOException is thrown,
            // it is reported and only the root node remains.
            if (Directory.Exists(path))
            {
                // When path is exactly the settings' ProjectsPath string, no node is made for it
                // and its subfolders go straight under the root node.
                ProcessDirectory(path);
            }
            else
            {
                Console.WriteLine("{0} is not a valid file or directory.", path);
                try
                {
                    Directory.CreateDirectory(path);
                    ProcessDirectory(path);
                }
                catch (System.IO.IOException exc)
                {
                    ErrorManager.Report("ProjectFolderProcessor::GetFileSystemNodes()", exc.Message, true, true);
                }
            }
            return ProjectFolderProcessor.tree;
        }

        /// <summary>
        /// Adds a second top-level node beside the root in the collection stored by
        /// GetFileSystemNodes, and fills it the same way. Unlike that method, an error while
        /// creating a missing folder is not caught here.
        /// </summary>
        public static TreeNode GetFileSystemNodesOfNetworkProjects(TreeNodeCollection tree, string path)
        {
            var networkProjectsNode = new TreeNode(FrameworkStrings.NETWORK_PROJECTS, 0, 0);
            networkProjectsNode.Tag = Path.GetFullPath(path);
            networkProjectsNode.ImageIndex = 5;
            networkProjectsNode.SelectedImageIndex = 6;

            ProjectFolderProcessor.tree.Add(networkProjectsNode);
            CurrentNode = networkProjectsNode;

            if (Directory.Exists(path))
            {
                ProcessDirectory(path);
            }
            else
            {
                Console.WriteLine("{0} is not a valid file or directory.", path);

                Directory.CreateDirectory(path);

                ProcessDirectory(path);
            }
            return networkProjectsNode;
        }

        /// <summary>
        /// ProcessDirectory(ProjectFolderInfo) restores this to its earlier value before returning;
        /// ProcessDirectory(TreeNode) leaves it at the node it expanded.
        /// </summary>
        private static TreeNode CurrentNode { get; set; }

        /// <summary>
        /// A single child with a null Tag is the "..." placeholder, meaning the node's subfolders
        /// have not been read yet; folder nodes made here always carry their path in Tag.
        /// </summary>
        public static bool NeedProccessNode(TreeNode node)
        {
           if (node.Nodes != null && node.Nodes.Count == 1 && node.Nodes[0].Tag == null)
           {
               return true;
           }

           return false;
        }

        /// <summary>
        /// Expands a node on demand: the placeholder is removed and one level of children is added,
        /// each with its own placeholder if it has subfolders. A node with no placeholder is left
        /// untouched.
        /// </summary>
        public static void ProcessDirectory(TreeNode node)
        {
            if (NeedProccessNode(node))
            {
                CurrentNode = node;
                CurrentNode.Nodes.Clear();

                var subfolders = GetSubFolders(node.Tag as string);
                
                var projectFoldersInfo = new ConcurrentBag<ProjectFolderInfo>();

                var options = new ParallelOptions
                {
                    MaxDegreeOfParallelism = Math.Min(4, Environment.ProcessorCount)
                };
                // Workers only read folder details; the TreeNodes are created afterwards on the
                // calling thread, since WinForms controls must not be touched from other threads.
                Parallel.ForEach(subfolders, options, subfolder => 
                {
                    ProjectFolderInfo projectFolderInfo = GetProjectFolderInfo(subfolder, false);
                    projectFoldersInfo.Add(projectFolderInfo);
                });

                // ConcurrentBag keeps no order, so the results are sorted by folder name to give a
                // fixed display order.
                List<ProjectFolderInfo> sortedProjectFolderInfos = projectFoldersInfo.ToList();
                sortedProjectFolderInfos.Sort((a, b) => a.FolderName.CompareTo(b.FolderName));

                foreach (ProjectFolderInfo projectFolderInfo in sortedProjectFolderInfos)
                {
                    ProcessDirectory(projectFolderInfo, false);
                }
            }
        }

        /// <summary>
        /// Strips the projects root from a full path after both have had their slashes normalised.
        /// Example: root "C:\P" and folder "C:\P\A\B" give "\A\B"; a folder outside the root comes
        /// back as its full path, and null or empty input gives "".
        /// </summary>
        public static string GetRelativeProjectFolder(string projectFolder)
        {
            if (string.IsNullOrEmpty(projectFolder))
                return "";

            projectFolder = Path.GetFullPath(IOUtils.FixPathSlashes(projectFolder));

            var projectRootFolder = Path.GetFullPath(IOUtils.FixPathSlashes(Get.PritezaSettings.ProjectsPath));

            return projectFolder.Replace(projectRootFolder, "");
        }

        /// <summary>
        /// Reads the folder with its full subfolder list, which the two-argument overload needs
        /// when processSubDirectory is true.
        /// </summary>
        public static void ProcessDirectory(string targetDirectory, bool processSubDirectory = true)
        {
            var projectFolderInfo = GetProjectFolderInfo(targetDirectory);

            ProcessDirectory(projectFolderInfo, processSubDirectory);
        }

        /// <summary>
        /// Adds a node for the folder under CurrentNode, then either adds all its subfolders one
        /// level deep or adds only a placeholder. SubFoldes must be set when processSubDirectory is
        /// true, meaning the info came from GetProjectFolderInfo with processSubFolders true.
        /// </summary>
        internal static void ProcessDirectory(ProjectFolderInfo projectFolderInfo, bool processSubDirectory = true)
        {
            TreeNode parentNode = CurrentNode;

            TreeNode newNode = null;

            string folderNodeText = Path.GetFileName(projectFolderInfo.TargetDirectory);

            newNode = new TreeNode(folderNodeText, 0, 0);

            // The projects and network-projects roots get no node of their own; their children go
            // straight under the current node. The comparison is on exact path strings.
            if (projectFolderInfo.TargetDirectory != Framework.Instance.PritezaSettings.ProjectsPath && projectFolderInfo.TargetDirectory != Framework.Instance.PritezaSettings.NetworkProjectsPath)
            {
                newNode.Tag = IOUtils.FixPathSlashes(projectFolderInfo.FullPath);
                newNode.ImageIndex = 1;
                CurrentNode.Nodes.Add(newNode);
                CurrentNode = newNode;

                // Parent.Parent is null only when the new node sits directly under a top-level
                // node, so only a Deleted folder directly under the root or network node is
                // relabelled and given image 2.
                if (folderNodeText.ToLowerInvariant() == DELETED_PROJECT_FOLDER_NAME.ToLowerInvariant() && CurrentNode.Parent.Parent == null)
                {
                    newNode.ImageIndex = 2;
                    newNode.SelectedImageIndex = 2;
                    newNode.Text = FrameworkStrings.DELETED;
                }
                else if (projectFolderInfo.IsReadonly)
                {
                    newNode.ImageIndex = 4;
                    newNode.SelectedImageIndex = 4;
                }
                else
                {
                    newNode.ImageIndex = 1;
                }
            }

            var subfolders = projectFolderInfo.SubFoldes;

            // With processSubDirectory false the record came from GetProjectFolderInfo(...,
            // false), so SubFoldes is null and only HasSubFoldes is read.
            if (processSubDirectory)
            {
                var projectFoldersInfo = new ConcurrentBag<ProjectFolderInfo>();

                var options = new ParallelOptions
                {
                    MaxDegreeOfParallelism = Math.Min(4, Environment.ProcessorCount)
                };

                // Each subfolder is read without its own subfolder list and then added with
                // processSubDirectory false, so the tree grows one level per call.
                Parallel.ForEach(subfolders, options, subfolder =>
                {
                    ProjectFolderInfo subfolderInfo = GetProjectFolderInfo(subfolder, false);
                    projectFoldersInfo.Add(subfolderInfo);
                });

                List<ProjectFolderInfo> sortedProjectFolderInfos = projectFoldersInfo.ToList();
                sortedProjectFolderInfos.Sort((a, b) => a.FolderName.CompareTo(b.FolderName));

                foreach (ProjectFolderInfo info in sortedProjectFolderInfos)
                {
                    ProcessDirectory(info, false);
                }

            }
            else if (projectFolderInfo.HasSubFoldes)
            {
                // The placeholder's Tag stays null, which is what NeedProccessNode looks for when
                // the node is expanded later.
                newNode = new TreeNode("...", 0, 0);
                CurrentNode.Nodes.Add(newNode);
            }

            // newNode may now be the placeholder, in which case the placeholder gets the read-only
            // image; otherwise the image is set again on the folder node.
            if (projectFolderInfo.IsReadonly)
            {
                newNode.ImageIndex = 4;
                newNode.SelectedImageIndex = 4;
            }

            // Restores the insertion point, so sibling folders processed after this one go under
            // the same parent.
            if (parentNode != null)
                CurrentNode = parentNode;
        }

        /// <summary>
        /// With processSubFolders true the filtered subfolder list is read; otherwise only whether
        /// one exists, which stops at the first qualifying folder.
        /// </summary>
        public static ProjectFolderInfo GetProjectFolderInfo(string targetDirectory, bool processSubFolders = true)
        {
            var targetFolder = new ProjectFolderInfo();

            targetFolder.FolderName = Path.GetFileName(targetDirectory);
            targetFolder.TargetDirectory = targetDirectory;
            targetFolder.FullPath = Path.GetFullPath(targetDirectory);

            // Deleted is flagged at any depth by a case-insensitive name match, but never for the
            // two root folders.
            if (targetDirectory != Framework.Instance.PritezaSettings.ProjectsPath && 
                targetDirectory != Framework.Instance.PritezaSettings.NetworkProjectsPath &&
                targetFolder.FolderName.ToLowerInvariant() == DELETED_PROJECT_FOLDER_NAME.ToLowerInvariant())
            {
                targetFolder.IsDeleted = true;
            }

            if (processSubFolders)
            {
                var subfolders = GetSubFolders(targetDirectory);
                targetFolder.SubFoldes = subfolders;
            }
            else
            {
                targetFolder.HasSubFoldes = HasSubFolders(targetDirectory);
            }

            if (DocumentReadOnlyManager.CheckDirectoryIsReadOnly(targetDirectory))
            {
                targetFolder.IsReadonly = true;
            }
            return targetFolder;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Lists child folders that qualify for the tree: not _Temp360, not ending in Untitled, and
        /// not a project folder. A Deleted folder is kept whatever it holds and placed after the
        /// sorted rest, e.g. [C:\P\Zed, C:\P\Alpha, C:\P\Deleted] becomes [C:\P\Alpha, C:\P\Zed,
        /// C:\P\Deleted].
        /// </summary>
        private static List<string> GetSubFolders(string directory)
        {
            List<string> directories = new List<string>();
            string deletedFolder = string.Empty;
            DirectoryInfo info = new DirectoryInfo(directory);

            foreach (DirectoryInfo d in info.GetDirectories())
            {
                string fullpath = d.FullName;
                string foldername = d.Name;

                if (foldername.ToLowerInvariant() == DELETED_PROJECT_FOLDER_NAME.ToLowerInvariant())
                {
                    deletedFolder = fullpath;
                }
                else if (foldername.ToLowerInvariant() != TEMP360_PROJECTS_FOLDER_NAME.ToLowerInvariant()
                         && !fullpath.EndsWith("Untitled") && !fullpath.EndsWith("Untitled\\") && IsValidProjectFolder(d))
                    directories.Add(fullpath);
            }

            directories.Sort();

            //Adding deleted at the last position
            if (!string.IsNullOrEmpty(deletedFolder))
            {
                directories.Add(deletedFolder);
            }

            return directories;
        }

        /// <summary>
        /// Uses the same filter as GetSubFolders, except that a Deleted folder does not count;
        /// returns at the first qualifying folder without reading the rest.
        /// </summary>
        private static bool HasSubFolders(string directory)
        {
            DirectoryInfo info = new DirectoryInfo(directory);

            foreach (DirectoryInfo d in info.GetDirectories())
            {
                string fullpath = d.FullName;
                string foldername = d.Name;
                if (foldername.ToLowerInvariant() != DELETED_PROJECT_FOLDER_NAME.ToLowerInvariant()
                    && foldername.ToLowerInvariant() != TEMP360_PROJECTS_FOLDER_NAME.ToLowerInvariant()
                    && !fullpath.EndsWith("Untitled") && !fullpath.EndsWith("Untitled\\") && IsValidProjectFolder(d))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True for a container folder rather than a project: its path must not end in Untitled and
        /// it must not hold its own project file.
        /// </summary>
        private static bool IsValidProjectFolder(DirectoryInfo info)
        {
            string path = info.FullName;
            if (path.EndsWith("Untitled") || path.EndsWith("Untitled\\"))
            {
                return false;
            }

            return !HasProjectFile(info);
            
        }

        private static bool HasProjectFile(DirectoryInfo info)
        {
            // With the cache setting on, a cached entry for "<folder>\<name>.vpr" counts as a
            // project file without a disk check. Otherwise developers mode accepts a .vpr matching
            // the folder name in any letter case, and normal mode needs that exact path to exist.
            if ((Get.PritezaSettings.CurrentUserSettings.UseCacheForProjectFolderTree) &&  ProjectCacheManager.IsProjectCashed(info.FullName + @"\" + info.Name + ".vpr"))
                return true;
            
            if (Get.PritezaSettings?.CurrentUserSettings?.DevelopersMode == true)
                return GetProjectFile(info) != null;
            return File.Exists(info.FullName + @"\" + info.Name + ".vpr");
        }

    
        /// <summary>
        /// Tries to find *.vpr file (project file) in the given folder
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        private static FileInfo GetProjectFile(DirectoryInfo info)
        {
            // A cached entry yields a FileInfo for the expected path without checking the disk.
            if ((Get.PritezaSettings.CurrentUserSettings.UseCacheForProjectFolderTree) && ProjectCacheManager.IsProjectCashed(info.FullName + @"\" + info.Name + ".vpr"))
                return new FileInfo(info.FullName + @"\" + info.Name + ".vpr");
            FileInfo[] files = info.GetFiles("*.vpr");
            if (files.Length > 0)
            {
                // Picks the .vpr whose name without extension equals the folder name, ignoring
                // case. Folder "Alpha" accepts "alpha.VPR" but not "Alpha2.vpr"; the result is
                // null when none matches.
                return
                        files.Where(f => f.Name.Replace(f.Extension, "").ToLowerInvariant() == info.Name.ToLowerInvariant())
                             .FirstOrDefault();
            }

            return null;
        }

        #endregion
        #region Network projects methods
        /// <summary>
        /// Получает маленькую инфу о проектах для списка проектов локальной или сетевой сети
        /// </summary>
        /// <param name="folder">Полный путь к папке со проектами</param>
        /// <returns></returns>
        public static List<ProjectRecord> GetFolderProjectList(string folder)
        {
            // Filled from parallel workers, so the returned list is in no particular order.
            var projects = new ConcurrentBag<ProjectRecord>();

            try
            {
                DirectoryInfo projectsFolderInfo = new DirectoryInfo(folder);
                DirectoryInfo[] projectDirectories = projectsFolderInfo.GetDirectories();

                var options = new ParallelOptions
                {
                    MaxDegreeOfParallelism = Math.Min(4, Environment.ProcessorCount)
                };

                // Only direct child folders holding their own project file are listed. Nested
                // projects are not searched here.
                // The workers read UseCacheForProjectFolderTree at once; its settings node is made at the first read,
                // so it is read here first, on this thread.
                _ = Get.PritezaSettings.CurrentUserSettings.UseCacheForProjectFolderTree;
                Parallel.ForEach(projectDirectories, options, info =>
                {
                    FileInfo projectFile = GetProjectFile(info);
                    if (projectFile != null)
                    {
                        ProjectRecord record = new ProjectRecord(projectFile);
                        record.ProjectFolder = info.FullName;
                        projects.Add(record);
                    }
                });

            }
            catch (IOException exc)
            {
                // An IOException from listing the folder is reported, and the records gathered so
                // far are returned.
                ErrorManager.Report("ProjectFolderProcessor::GetProjectFolderlist", exc.Message, true, true);
            }
            catch (AggregateException exc) when (exc.InnerExceptions.All(e => e is IOException))
            {
                // Parallel.ForEach wraps worker exceptions in an AggregateException; it is handled
                // only when every inner one is an IOException, only the first message is reported,
                // and any other exception propagates.
                ErrorManager.Report("ProjectFolderProcessor::GetProjectFolderlist", exc.InnerExceptions[0].Message, true, true);
            }

            return projects.ToList();
        }
        /// <summary>
        /// Получает маленькую инфу о всех проектах проектах локальной или сетевой сети
        /// </summary>
        /// <param name="folder">Полный путь к папке со проектами</param>
        /// <returns></returns>
        public static List<ProjectRecord> GetAllFolderProjectList(string folder)
        {
            // Unlike GetFolderProjectList, this searches every depth and builds each record from
            // the containing folder's name, with no name match against the file, so a folder with
            // two .vpr files gives two records.
            List<ProjectRecord> projects = new List<ProjectRecord>();

            try
            {
                var root = new DirectoryInfo(folder);

                foreach (var projectFile in root.GetFiles("*.vpr", SearchOption.AllDirectories))
                {
                    ProjectRecord record = new ProjectRecord(Path.GetFileName(projectFile.DirectoryName));
                    record.ProjectFolder = projectFile.DirectoryName;
                    projects.Add(record);
                }
            }
            catch (IOException exc)
            {
                // An IOException during the search is reported, and any records built before it
                // are returned.
                ErrorManager.Report("ProjectFolderProcessor::GetAllFolderProjectList", exc.Message, true, true);
            }

            return projects;
        }

        #endregion

    }
}
