/*
 * Keeps a map from each .vpr project path under the projects folder to a '|'-joined string of that
 * project's customer details, and mirrors it to a binary cache file in the configuration folder.
 * Initialize cancels any earlier load, stops the directory watcher and constructs a new instance.
 * If the init configuration allows it, the constructor chains three background steps: read the
 * cache file, rescan the projects folder, then write the file again. The rescan first syncs the
 * map's keys with disk, saves, starts a FileSystemWatcher, and only then loads customer details
 * project by project. Watcher events add, rename or remove entries, and each change rewrites the
 * file. _objLock serialises map updates from the scan and watcher threads with file writes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Priteza.Datamodel.Document;
using Priteza.Framework.Diagnostics;
using static Priteza.Framework.Get;
using Priteza.Framework.Util.FileUtils;
using Serializer = Priteza.Framework.Document.Serializer;

namespace Priteza.MiroTo.ProjectBrowser
{
    /// <summary>
    /// Instances hold no data; all state is static, and Instance only records that Initialize has
    /// run.
    /// </summary>
    public class ProjectCacheManager
    {
        /// <summary>
        /// Extensions are compared with string.Equals, which is ordinal and case-sensitive, so
        /// ".VPR" does not match even though the "*.vpr" search pattern finds such files on
        /// Windows.
        /// </summary>
        private const string _strProjectExt = ".vpr";
        private const string _strProjectSearchPattern = "*.vpr";

        private const string _strTempExt = ".temp";
        private const string _strTmpExt = ".tmp";

        /// <summary>
        /// Replaced on each Initialize after the old one is cancelled, so an earlier scan stops at
        /// its next cancellation check.
        /// </summary>
        private static CancellationTokenSource _cancellationTokenSource;

        /// <summary>
        /// Starts empty and is replaced whole by DeserializeFromFile, or by the scan when the
        /// projects path has changed.
        /// </summary>
        private static ProjectIndexCacheData ProjectsIndexCacheData { get; set; } = new ProjectIndexCacheData();

        /// <summary>
        /// Holds at most one watcher; null while not monitoring.
        /// </summary>
        private static FileSystemWatcher _directoryWatcher;

        /// <summary>
        /// Both events start with an empty handler, so they can be raised without a null check.
        /// They are raised on the background scan thread, so UI handlers must switch threads
        /// themselves.
        /// </summary>
        public static event Action CacheLoadingStarted = () => { };
        public static event Action CacheLoadingFinished = () => { };

        private ProjectCacheManager()
        {
            // With the init flag off, nothing is loaded and no watcher is started, leaving the map
            // empty.
            if (!Priteza.Framework.Get.Framework.InitConfiguration.ProjectCacheManager_Init)
                return;

            _cancellationTokenSource = new CancellationTokenSource();

            var cancellationToken = _cancellationTokenSource.Token;
            // The continuations run even if the earlier step faulted or was cancelled; each step
            // checks the token itself, and the antecedent task passed as found is not used.
            Task.Factory.StartNew(DeserializeFromFile)
                .ContinueWith(found => FillAllProjectFilenames(cancellationToken))
                .ContinueWith(found => SerializeToFile(cancellationToken));
        }

        public static ProjectCacheManager Instance { get; set; }

        //removed lock causes crash, 
        //because it is start in differ thread base on
        //navigation panel item Updated and filtering event
        //if quickly do navigation and quickly switch after the thread will
        //update ProjectsIndexCacheData.MapProjectsInfo, and ProjectsIndexCacheData will be null 
        private static readonly object _objLock = new Object();
        /// <summary>
        /// Cancels before stopping the watcher and building a new instance, so the old and new
        /// background chains do not both keep working to completion.
        /// </summary>
        public static void Initialize()
        {
            _cancellationTokenSource?.Cancel();

            StopMonitorDirectory();

            Instance = new ProjectCacheManager();
        }

        /// <summary>
        /// Works in two passes: a fast key-only pass so the cache file soon lists every project,
        /// then a slow pass that loads each project's customer details.
        /// </summary>
        private static void FillAllProjectFilenames(CancellationToken cancellationToken)
        {
            try
            {
                CacheLoadingStarted();
                //done because of crash when PritezaSettings.ProjectsPath is not set to ProjectsIndexCacheData.ProjectsPath yet
                //and we add some new project when FrameManager starts
                if (ProjectsIndexCacheData.ProjectsPath != PritezaSettings.ProjectsPath)
                {
                    //reload cache data
                    ProjectsIndexCacheData = new ProjectIndexCacheData();
                    // A cache that was loaded for a different projects folder is thrown away
                    // rather than merged.
                    ProjectsIndexCacheData.ProjectsPath = PritezaSettings.ProjectsPath;
                }

                DirectoryInfo di = new DirectoryInfo(PritezaSettings.ProjectsPath);
                // The recursive search can take a while, so cancellation is checked right after
                // it.
                FileInfo[] projects = di.GetFiles(_strProjectSearchPattern, SearchOption.AllDirectories);
                if (cancellationToken.IsCancellationRequested)
                {
                    return;
                }

                // if projects count in inedexmap are zero -> fill the map with project filenames
                if (ProjectsIndexCacheData.MapProjectsInfo.Count == 0)
                {
                    foreach (FileInfo project in projects)
                    {
                        if (cancellationToken.IsCancellationRequested)
                        {
                            return;
                        }
                        ProjectsIndexCacheData.MapProjectsInfo.Add(project.FullName, string.Empty);
                    }
                }
                else
                {
                    // Entries whose project file no longer exists on disk are dropped.
                    var existingProjects = new HashSet<string>(projects.Select(p => p.FullName));
                    // Keys are copied with ToList before removal, because changing a Dictionary
                    // while enumerating its Keys throws InvalidOperationException.
                    foreach (var key in ProjectsIndexCacheData.MapProjectsInfo.Keys.Where(k => !existingProjects.Contains(k)).ToList())
                    {
                        ProjectsIndexCacheData.MapProjectsInfo.Remove(key);
                    }
                }

                // Saving here stores the synced key list before the slow customer-info pass.
                SerializeToFile(cancellationToken); //save list to file

                // watch for changes
                StartMonitorDirectory();


                // The lock is taken per project, so watcher events wait for one file's load at a
                // time rather than for the whole pass.
                foreach (FileInfo project in projects)
                {
                    if (cancellationToken.IsCancellationRequested)
                    {
                        return;
                    }
                    lock (_objLock)
                    {
                        if (ProjectsIndexCacheData.MapProjectsInfo.ContainsKey(project.FullName))
                        {
                            // Overwrites the empty or cached value with freshly read details;
                            // projects that appeared since the first pass are added instead.
                            ProjectsIndexCacheData.MapProjectsInfo[project.FullName] = GetProjectCustomerInfoFileds(project.FullName);
                        }
                        else
                        {
                            ProjectsIndexCacheData.MapProjectsInfo.Add(project.FullName, GetProjectCustomerInfoFileds(project.FullName));
                        }
                    }
                }

                if (cancellationToken.IsCancellationRequested)
                {
                    return;
                }
                // Only an uncancelled, error-free scan raises Finished, while Started has already
                // been raised; after a cancellation or an exception subscribers see no Finished.
                CacheLoadingFinished();
            }
            catch (Exception exception)
            {
                // Errors are logged and reported, not rethrown, so the task chain continues to the
                // final save.
                Console.WriteLine(exception);
                ErrorManager.Report("ProjectCacheManager:FillAllProjectFilenames", exception);
            }
        }

        /// <summary>
        /// Any failure to load customer info yields an empty string, the same value as a project
        /// with no customer info.
        /// </summary>
        private static string GetProjectCustomerInfoFileds(string fullPath)
        {
            var helper = string.Empty;

            try
            {
                var customerInfo = Serializer.LoadCustomerInfo(fullPath);
                if (customerInfo != null)
                {
                    helper = GetCustomerDataToCache(customerInfo);
                }
            }
            catch
            {
                // ignored
            }

            return helper;
        }
        /// <summary>
        /// Produces nine '|'-separated fields in this order: first name, last name, country, state,
        /// city, street, zip code, phone and comment. Null fields become empty between the
        /// separators.
        /// </summary>
        private static string GetCustomerDataToCache(CustomerInfo customerInfo)
        {
            if (customerInfo == null)
                return string.Empty;

            var postals = $"{customerInfo.PostalAddress.Country}|" +
                          $"{customerInfo.PostalAddress.State}|" +
                          $"{customerInfo.PostalAddress.City}|" +
                          $"{customerInfo.PostalAddress.StreetAddress}|" +
                          $"{customerInfo.PostalAddress.ZipPostalCode}";

            var helper = $"{customerInfo.FirstName}|" +
                         $"{customerInfo.LastName}|" +
                         $"{postals}|" +
                         $"{customerInfo.PhoneNumber}|" +
                         $"{customerInfo.Comment}";
            return helper;
        }

        /// <summary>
        /// Watches the whole projects tree. Only Created, Renamed and Deleted are handled, so edits
        /// to a project's contents do not refresh its cached details.
        /// </summary>
        private static void StartMonitorDirectory()
        {
            _directoryWatcher = new FileSystemWatcher
            {
                NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.Attributes | NotifyFilters.Size
                               | NotifyFilters.LastWrite | NotifyFilters.LastAccess | NotifyFilters.CreationTime
                               | NotifyFilters.Security,
                IncludeSubdirectories = true,
                Path = PritezaSettings.ProjectsPath
            };

            _directoryWatcher.Created += _directoryWatcher_Created;
            _directoryWatcher.Renamed += _directoryWatcher_Renamed;
            _directoryWatcher.Deleted += _directoryWatcher_Deleted;

            _directoryWatcher.EnableRaisingEvents = true;
        }

        /// <summary>
        /// Returns at once when no watcher exists, so calling it repeatedly or before any scan is
        /// harmless.
        /// </summary>
        public static void StopMonitorDirectory()
        {
            if (_directoryWatcher == null)
                return;

            _directoryWatcher.EnableRaisingEvents = false;
            _directoryWatcher.Created -= _directoryWatcher_Created;
            _directoryWatcher.Renamed -= _directoryWatcher_Renamed;
            _directoryWatcher.Deleted -= _directoryWatcher_Deleted;

            _directoryWatcher = null;
        }

        /// <summary>
        /// Skips paths containing _Temp360, .temp or .tmp files, and any entry with no extension. A
        /// newly created folder without a dot in its name is therefore never passed to
        /// AddProjectToCache from here.
        /// </summary>
        private static void _directoryWatcher_Created(object sender, FileSystemEventArgs e)
        {
            var projectFileInfo = new FileInfo(e.FullPath);

            // nie chcemy dla sciezki z _Temp360 - robi to program
            if (projectFileInfo.FullName.Contains("_Temp360"))
                return;

            // ignore .temp extension
            if(string.Equals(projectFileInfo.Extension, _strTempExt) 
                || string.Equals(projectFileInfo.Extension, _strTmpExt)
                || string.IsNullOrEmpty(projectFileInfo.Extension))
                return;

            lock (_objLock)
            {
                AddProjectToCache(e.FullPath);
            }
        }

        private static void _directoryWatcher_Renamed(object sender, RenamedEventArgs e)
        {
            lock (_objLock)
            {
                // Both paths go through FixPathSlashes before the lookup by key.
                RenameProjectInCache(IOUtils.FixPathSlashes(e.OldFullPath), IOUtils.FixPathSlashes(e.FullPath));
            }
        }

        private static void _directoryWatcher_Deleted(object sender, FileSystemEventArgs e)
        {
            lock (_objLock)
            {
                RemoveProjectFromCache(e.FullPath);
            }
        }

        /// <summary>
        /// Matches by case-sensitive substring anywhere in the key. Asking for "Proj\A" also
        /// returns paths under "Proj\AB", since both contain that text.
        /// </summary>
        public static Dictionary<string, string> GetProjectFiles(string subdirectory)
        {
            Dictionary<string, string> projectFiles = new Dictionary<string, string>();
            // The loop enumerates a copy, so later changes to the live map do not disturb it.
            Dictionary<string, string> projectInfoDic = new Dictionary<string, string>(ProjectsIndexCacheData.MapProjectsInfo);
            foreach (var entry in projectInfoDic)
            {
                if (entry.Key.Contains(subdirectory))
                {
                    projectFiles.Add(entry.Key, entry.Value);
                }
            }

            return projectFiles;
        }

        /// <summary>
        /// Returns the live dictionary, not a copy; callers see and can change cache state
        /// directly.
        /// </summary>
        public static Dictionary<string, string> GetProjectsInfo()
        {
            return ProjectsIndexCacheData.MapProjectsInfo;
        }

        /// <summary>
        /// Returns true after adding a .vpr file that is not cached yet, or after scanning an
        /// existing folder that holds at least one .vpr. Already cached files, "Untitled" paths,
        /// empty folders and any error give false.
        /// </summary>
        public static bool AddProjectToCache(string fullPath)
        {
            try
            {
                fullPath = IOUtils.CutTrailingSlash(fullPath);
                var newFileInfo = new FileInfo(fullPath);

                if (string.Equals(newFileInfo.Extension, _strProjectExt) &&
                    ProjectsIndexCacheData.MapProjectsInfo.Keys.All(s => s != newFileInfo.FullName))
                {
                    string helper = GetProjectCustomerInfoFileds(newFileInfo.FullName);
                    if (ProjectsIndexCacheData.MapProjectsInfo.ContainsKey(newFileInfo.FullName)) // zabezpieczenie przed dodaniem Key'a ktory juz istnieje
                    {
                        ProjectsIndexCacheData.MapProjectsInfo[newFileInfo.FullName] = helper;
                    }
                    else
                    {
                        ProjectsIndexCacheData.MapProjectsInfo.Add(newFileInfo.FullName, helper);
                    }

                    SerializeToFile();
                    return true;
                }

                //sprawdzenie special "Untitled(puste)" czy juz program go nie znalazl(zabezpieczenie przed multi add do hashmap)
                if (fullPath.EndsWith("Untitled") || fullPath.Contains("Untitled"))
                    return false;
                //zapewnienie ze nie wpisze za kazdym FS swojego vpr do hashmapy, i za kazdym edit custominfo nowego custom info
                if (Directory.Exists(fullPath))
                {
                    DirectoryInfo di = new DirectoryInfo(fullPath);
                    FileInfo[] filesInDir = di.GetFiles(_strProjectSearchPattern, SearchOption.AllDirectories);

                    // A folder without projects returns without rewriting the cache file.
                    if (filesInDir.Length == 0)
                        return false;
                    foreach (FileInfo project in filesInDir)
                    {
                        if (ProjectsIndexCacheData.MapProjectsInfo.Keys.All(s => s != project.FullName))
                        {
                            string helper = GetProjectCustomerInfoFileds(project.FullName);

                            if (ProjectsIndexCacheData.MapProjectsInfo.ContainsKey(project.FullName))
                            {
                                ProjectsIndexCacheData.MapProjectsInfo[project.FullName] = helper;
                            }
                            else
                            {
                                ProjectsIndexCacheData.MapProjectsInfo.Add(project.FullName, helper);
                            }
                        }
                    }
                    // Saves and returns true even when every project found was already cached.
                    SerializeToFile();
                    return true;
                }
            }
            catch (Exception ee)
            {
                ErrorManager.Report("ProjectCacheManager:AddProjectToCache", ee);
                return false;
            }
            return false;
        }

        /// <summary>
        /// For a folder rename, the project file is assumed to be named after its folder. Renaming
        /// C:\P\Old to C:\P\New moves the key C:\P\Old\Old.vpr to C:\P\New\New.vpr and reloads the
        /// details from that new path.
        /// </summary>
        public static bool RenameProjectInCache(string oldFullPath, string newFullPath)
        {
            try
            {
                // for directory only
                if (Directory.Exists(newFullPath))
                {
                    DirectoryInfo oldDirInfo = new DirectoryInfo(oldFullPath);
                    DirectoryInfo newDirInfo = new DirectoryInfo(newFullPath);

                    oldFullPath = Path.Combine(IOUtils.CutTrailingSlash(oldFullPath), oldDirInfo.Name + _strProjectExt);
                    newFullPath = Path.Combine(IOUtils.CutTrailingSlash(newFullPath), newDirInfo.Name + _strProjectExt);

                    var oldProjectFileInfo = new FileInfo(oldFullPath);

                    if (string.Equals(oldProjectFileInfo.Extension, _strProjectExt) &&
                        ProjectsIndexCacheData.MapProjectsInfo.Keys.Any(s => s == oldProjectFileInfo.FullName))
                    {
                        var tempFullPath = ProjectsIndexCacheData.MapProjectsInfo.Keys.FirstOrDefault(s => s == oldProjectFileInfo.FullName);
                        if (tempFullPath != null)
                        {
                            // first remove entry with old path
                            ProjectsIndexCacheData.MapProjectsInfo.Remove(tempFullPath);
                            //then add it with new path
                            if (!ProjectsIndexCacheData.MapProjectsInfo.ContainsKey(newFullPath))
                            {
                                ProjectsIndexCacheData.MapProjectsInfo.Add(newFullPath, GetProjectCustomerInfoFileds(newFullPath));
                            }

                            SerializeToFile();
                            return true;
                        }
                    }
                }
                // for files 
                if (File.Exists(newFullPath) && newFullPath.EndsWith(_strProjectExt))
                {
                    ProjectsIndexCacheData.MapProjectsInfo.Remove(oldFullPath);
                    if (!ProjectsIndexCacheData.MapProjectsInfo.ContainsKey(newFullPath))
                    {
                        ProjectsIndexCacheData.MapProjectsInfo.Add(newFullPath, string.Empty);
                    }
                    ProjectsIndexCacheData.MapProjectsInfo[newFullPath] = GetProjectCustomerInfoFileds(newFullPath);

                    SerializeToFile();
                    return true;
                }
            }
            catch
            {
                // ignored
            }
            // Any failure is swallowed and reported to no one; the result is simply false.
            return false;
        }

        /// <summary>
        /// Acts only on paths ending in .vpr; deleting a whole folder leaves its projects' entries
        /// in the map.
        /// </summary>
        public static bool RemoveProjectFromCache(string fullPath)
        {
            try
            {
                fullPath = IOUtils.CutTrailingSlash(fullPath);
                var projectFileInfo = new FileInfo(fullPath);

                if (string.Equals(projectFileInfo.Extension, _strProjectExt) &&
                    ProjectsIndexCacheData.MapProjectsInfo.Keys.Any(s => s == projectFileInfo.FullName))
                {
                    var tempFullPath = ProjectsIndexCacheData.MapProjectsInfo.Keys.FirstOrDefault(s => s == fullPath);
                    if (tempFullPath != null)
                    {
                        ProjectsIndexCacheData.MapProjectsInfo.Remove(tempFullPath);
                        SerializeToFile();
                        return true;
                    }
                }
            }
            catch
            {
                // ignored
            }


            return false;
        }

        /// <summary>
        /// Lets the constructor's final continuation skip saving once a newer Initialize has
        /// cancelled this chain.
        /// </summary>
        public static void SerializeToFile(CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested)
                return;

            SerializeToFile();
        }

        /// <summary>
        /// Writes the projects path (empty if null), an Int32 entry count, then key/value string
        /// pairs, all length-prefixed UTF-8. FileMode.Create replaces the old file. The map is
        /// enumerated under the lock so watcher threads cannot change it mid-write.
        /// </summary>
        public static void SerializeToFile()
        {
            String strFullPathToCacheFile = Path.Combine(PritezaSettings.PritezaConfigurationPath, "ProjectsIndexCacheData.dat");
            FileStream fileStreamToWrite = null;
            lock (_objLock)
            {
                try
                {
                    fileStreamToWrite = new FileStream(strFullPathToCacheFile, FileMode.Create);

                    using (var writer = new BinaryWriter(fileStreamToWrite, Encoding.UTF8, true))
                    {
                        writer.Write(ProjectsIndexCacheData.ProjectsPath ?? string.Empty);
                        writer.Write(ProjectsIndexCacheData.MapProjectsInfo.Count);
                        foreach (var entry in ProjectsIndexCacheData.MapProjectsInfo)
                        {
                            writer.Write(entry.Key);
                            writer.Write(entry.Value ?? string.Empty);
                        }
                    }
                }
                catch (Exception exception)
                {
                    ErrorManager.Report("ProjectManagerCache:SerializeToFile", "Cannot Serialize To File", exception, "", true);
                }
                finally
                {
                    if (fileStreamToWrite != null)
                    {
                        fileStreamToWrite.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Reads the layout SerializeToFile writes into a fresh object and swaps it in only after
        /// every entry is read. A truncated or unreadable file is reported and leaves the current
        /// map unchanged; a repeated key keeps its last value.
        /// </summary>
        public static void DeserializeFromFile()
        {
            String strFullPathToCacheFile = Path.Combine(PritezaSettings.PritezaConfigurationPath, "ProjectsIndexCacheData.dat");
            if (!File.Exists(strFullPathToCacheFile))
                return;
            FileStream fileStreamToRead = null;
            try
            {
                fileStreamToRead = new FileStream(strFullPathToCacheFile, FileMode.Open, FileAccess.Read);

                using (var reader = new BinaryReader(fileStreamToRead, Encoding.UTF8, true))
                {
                    var cacheData = new ProjectIndexCacheData();
                    cacheData.ProjectsPath = reader.ReadString();
                    int count = reader.ReadInt32();
                    for (int i = 0; i < count; i++)
                    {
                        string key = reader.ReadString();
                        cacheData.MapProjectsInfo[key] = reader.ReadString();
                    }

                    ProjectsIndexCacheData = cacheData;
                }
            }
            catch(Exception exception)
            {
                ErrorManager.Report("ProjectManagerCache:DeserializeToFile", exception);
            }
            finally
            {
                if (fileStreamToRead != null)
                    fileStreamToRead.Close();
            }
        }
    }
}
