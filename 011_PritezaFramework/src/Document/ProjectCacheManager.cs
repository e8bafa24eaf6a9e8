/*
 * Keeps an in-memory index of project files (.vpr) under the configured projects folder, so
 * browsing dialogs can list project paths and a short customer summary without opening each
 * project. The index is saved with BinaryFormatter to a data file in the configuration folder.
 * Initialize creates a new instance whose constructor runs three steps in turn on background
 * threads: load the saved index, rescan the folder, then save. The rescan starts a
 * FileSystemWatcher whose create, rename and delete handlers patch the index and save it at once.
 * All state is static: the index, the scan start time that separates fresh entries from stale
 * ones, and the cancellation sources for the full scan and for a single-folder rescan.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Threading.Tasks;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Priteza.Datamodel.Document;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Util.FileUtils;

namespace Priteza.Framework.Document
{
    /// <summary>
    /// Представляет менеджер кэша проектов. Позволяет подготавливать кэш проектов, что ускоряет работу с диалогами листания проектов.
    /// Имеет ряд событий, которые отображают состояние подготовленного кэша проекта, его обновление.
    /// Менеджер оповещает о завершении подготовки кэша проектов.
    /// </summary>
    public class ProjectCacheManager
    {
        /// <summary>
        /// Расширение файлов проекта 
        /// </summary>
        private static string PROJECTFEXT = ".vpr";
        /// <summary>
        /// Поиск файлов проекта 
        /// </summary>
        private static string PROJECTFPATTERN = "*.vpr";
        /// <summary>
        /// Флаг подготовки кэша проекта
        /// </summary>
        public static bool IsProjectsCachePripering { get; private set; }
        /// <summary>
        /// Возвращает или устанавливает свойство синглтона
        /// </summary>
        public static ProjectCacheManager Instance { get; set; }
        /// <summary>
        /// Событие начала подготовки кэша проекта
        /// </summary>
        public static event Action CacheLoadingStarted = delegate { };
        /// <summary>
        /// Событие окончания подготовки кэша проекта
        /// </summary>
        public static event EventHandler CacheLoadingFinished;
        /// <summary>
        /// Событие добавления проекта в кэш
        /// </summary>
        public static event EventHandler AddedProjectsBlockToCacheOnLoad;

        /// <summary>
        /// Marks that this instance has attached its handler to the UI system-closed event.
        /// </summary>
        private bool isSystemClosedEventSetted;
        /// <summary>
        /// Токен для отмены подготовки кэша проекта
        /// </summary>
        private static CancellationTokenSource cancellationToken;
        /// <summary>
        /// Время начала текущей подготовки кэша проекта
        /// </summary>
        private static DateTime cacheLoadingStarted;
        /// <summary>
        /// Наблюдатель за каталогом проектов
        /// </summary>
        private static FileSystemWatcher monitorWatcher;
        /// <summary>
        /// Возвращает или устанавливает данные кэша проектов
        /// </summary>
        private static ProjectIndexCacheData ProjectsIndexCacheData { get; set; } = new ProjectIndexCacheData();
        /// <summary>
        /// Сериализация и десериализация кэша во время кэширования
        /// </summary>
        private static object lock_object = new object();

        /// <summary>
        /// Конструктор класса. Подготавливает кэш проектов. Запускает слежение за каталогом проектов.
        /// </summary>
        private ProjectCacheManager()
        {
            // When the configuration turns the manager off, the instance gets no close handler, no
            // scan and no watcher, so the index stays as it was.
            if(!Get.Framework.InitConfiguration.ProjectCacheManager_Init)
            {
                return;
            }
            if (!isSystemClosedEventSetted)
            {
                isSystemClosedEventSetted = true;
                Get.Framework.UIManager.SystemClosedEvent += UIManager_SystemClosedEvent;
            }
            // Kept in a static field so that Initialize and the close handler can cancel this run
            // from outside.
            cancellationToken = new CancellationTokenSource();
            CancellationToken token = cancellationToken.Token;
            // The three steps run in order on pool threads: load the saved cache, rescan the
            // folder, then save. Each continuation runs even if the previous step threw, and the
            // last two capture this instance's token, so a later Initialize that cancels it
            // cancels these steps too.
            Task.Factory.StartNew(DeserializeFromFile).ContinueWith(t => ProjectCacheManager.FillAllProjectFilenames(token)).ContinueWith(t => ProjectCacheManager.SerializeToFile(token));
        }

        /// <summary>
        /// On close, an unfinished scan is cancelled and the partial index is saved, so the entries
        /// and folder scan times gathered so far are there at the next load.
        /// </summary>
        private void UIManager_SystemClosedEvent()
        {
            if (IsProjectsCachePripering)
            {
                cancellationToken?.Cancel();
                SerializeToFile();
            }
        }

        /// <summary>
        /// Подготовить кэш проекта.
        /// </summary>
        public static void Initialize()
        {
            // Stops the previous instance's scan and detaches its watcher before the new instance
            // starts another scan and watcher.
            cancellationToken?.Cancel();
            StopMonitorDirectory();
            // The constructor only queues the work, so Instance is assigned before the load, scan
            // and save have finished.
            ProjectCacheManager.Instance = new ProjectCacheManager();
        }
        /// <summary>
        /// Подготовить кэш
        /// </summary>
        /// <param name="cancellationToken">Токен отмены операции кэширования проекта</param>
        private static void FillAllProjectFilenames(System.Threading.CancellationToken cancellationToken)
        {
            // A scan cancelled before it starts does nothing, so it starts no second watcher.
            if (cancellationToken.IsCancellationRequested)
                return;
            // The close handler reads this flag to decide whether a scan needs cancelling and
            // saving; the finally block clears it even after an exception.
            IsProjectsCachePripering = true;
            try
            {
                // This event starts with an empty delegate, so it can be raised without a null
                // check.
                CacheLoadingStarted();
                // When the projects folder setting differs from the folder the saved index was
                // built for, the loaded index is dropped and a new one is bound to the current
                // folder, so no entries from another folder survive.
                if (ProjectsIndexCacheData.ProjectsPath != Get.PritezaSettings.ProjectsPath)
                {
                    ProjectsIndexCacheData = new ProjectIndexCacheData();
                    ProjectsIndexCacheData.ProjectsPath = Get.PritezaSettings.ProjectsPath;
                }
                // A loaded index can lack the folder scan-time map; it is created here because the
                // lookups below and ForceCasheDirectory write to it.
                if(ProjectsIndexCacheData.ScanedDirectory == null)
                {
                    ProjectsIndexCacheData.ScanedDirectory = new ConcurrentDictionary<string, DateTime>();
                }
                DirectoryInfo projectsDirectoryInfo = new DirectoryInfo(Get.PritezaSettings.ProjectsPath);
                DirectoryInfo[] directories = projectsDirectoryInfo.GetDirectories();
                List<DirectoryInfo> directoriesNotContained = new List<DirectoryInfo>();
                Dictionary<DirectoryInfo, DateTime> directoriesContained = new Dictionary<DirectoryInfo, DateTime>();
                // Splits the top-level folders into never-scanned ones and ones with a recorded
                // scan time. Example: A was scanned at 10:00, B at 09:00 and C never, so C goes to
                // the first loop and B then A to the second.
                foreach (var directory in directories)
                {
                    if (ProjectsIndexCacheData.ScanedDirectory.ContainsKey(directory.FullName)) //re-scan time for directory contained
                    {
                            directoriesContained.Add(directory, ProjectsIndexCacheData.ScanedDirectory[directory.FullName]);
                    }
                    else
                    {
                        directoriesNotContained.Add(directory);
                    }
                }
                // Orders known folders by their last scan time, oldest first, so the folders
                // scanned longest ago are handed to the loop first.
                var sortedDictionary = directoriesContained.OrderBy(x => x.Value).ToDictionary(x => x.Key, x => x.Value);
                var directoriesSorted = sortedDictionary.Keys.ToList();
                // Every entry that ForceCasheDirectory or a watcher handler touches from now on
                // gets a later UpdateDate. Entries still older than this mark at the end are
                // dropped. IsProjectCashed uses the same mark.
                cacheLoadingStarted = DateTime.Now;

                // The watcher starts before the folders are walked, so changes made during the
                // walk also reach the index through its handlers.
                StartMonitorDirectory();
                // At most four folders are scanned at once, fewer on machines with fewer
                // processors; for example, two processors give two.
                ParallelOptions po = new ParallelOptions()
                {
                    MaxDegreeOfParallelism = Math.Min(4, Environment.ProcessorCount)
                };
               
                // New folders go first. The cancellation check only skips folders not yet begun; a
                // folder already running stops at its own per-file check.
                Parallel.ForEach(directoriesNotContained, po, directory =>
                {
                    if (cancellationToken.IsCancellationRequested)
                    {
                        return;
                    }
                    ForceCasheDirectory(directory, cancellationToken);

                });
                // Saves once the new folders are in, so their entries persist before the longer
                // rescan of known folders begins.
                if (directoriesNotContained.Count > 0)
                {
                    SerializeToFile();
                }

                Parallel.ForEach(directoriesSorted, po, directory =>
                {
                    if (cancellationToken.IsCancellationRequested)
                    {
                        return;
                    }
                    ForceCasheDirectory(directory, cancellationToken);

                } );
                // Any entry not refreshed since cacheLoadingStarted counts as a project that was
                // not found in this scan.
                List<string> keysToDelete = new List<string>();
                foreach (var pair in ProjectsIndexCacheData.ProjectCacheData )
                {
                    if(pair.Value.UpdateDate < cacheLoadingStarted)
                    {
                        keysToDelete.Add(pair.Key);
                    }
                }
                foreach (var key in keysToDelete)
                {
                    // This placeholder is replaced through the out parameter of TryRemove.
                    ProjectCacheData data = new ProjectCacheData("", "", DateTime.Now);
                    ProjectsIndexCacheData.ProjectCacheData.TryRemove(key,out data);
                }

                // Saving before the customer summaries are reloaded means the removals persist
                // even if the scan is cancelled during that reload.
                SerializeToFile();
                if (cancellationToken.IsCancellationRequested)
                {
                    return;
                }
                // Takes a snapshot of entries whose file write time changed since they were
                // recorded, so the loop is not affected by watcher handlers changing the
                // dictionary.
                var customerInfoInvalidate = new List<ProjectCacheData>(ProjectsIndexCacheData.ProjectCacheData.Values).Where(_ => _.InvalidateProjectCustomerInfo).ToList();
                foreach (ProjectCacheData projectCacheData in customerInfoInvalidate)
                {
                    if (cancellationToken.IsCancellationRequested)
                    {
                        break;
                    }
                    // Reads customer data from the project file; a failed read leaves an empty
                    // summary.
                    projectCacheData.ProjectCustomerInfo = LoadCustomerInfoPreview(projectCacheData.ProjectPath);
                    projectCacheData.InvalidateProjectCustomerInfo = false;
                }
                SerializeToFile();
                if (cancellationToken.IsCancellationRequested)
                {
                    return;
                }
                // Raised only when the scan reached the end without cancellation or exception.
                CacheLoadingFinished?.Invoke(null, new EventArgs());

            }
            catch (Exception ex)
            {
                // The exception is logged and reported but not rethrown, so the constructor's
                // continuation still goes on to the save step.
                Console.WriteLine(ex);
                ErrorManager.Report("ProjectCacheManager:FillAllProjectFilenames", ex);
            }
            finally
            {
                IsProjectsCachePripering = false;
            }
        }

        /// <summary>
        /// Raised after each public single-folder rescan request, including repeated and stopped
        /// ones.
        /// </summary>
        public static event EventHandler ForceCasheDirectoryFinished;
        /// <summary>
        /// Cancels the running single-folder rescan, which stops at its next file check, then
        /// raises the finished event at once.
        /// </summary>
        public static void StopForceCasheDirectory()
        {
            forceCacheCancellationToken?.Cancel();
            ForceCasheDirectoryFinished?.Invoke(null,new EventArgs());
        }

        /// <summary>
        /// Separate from the full scan's source, so stopping a single-folder rescan leaves the full
        /// scan running.
        /// </summary>
        private static CancellationTokenSource forceCacheCancellationToken;
        private static string forceCacheDirectory;
        /// <summary>
        /// Обновить кэш в выбранной директории
        /// </summary>
        /// <param name="directoryPath">Путь директории, в которой обновляется кэш</param>
       public static void ForceCasheDirectory(string directoryPath)
        {
            // Asking again for the last requested folder does no rescan and only raises the
            // finished event; this holds until a different path is requested.
            if(forceCacheDirectory == directoryPath)
            {
                ForceCasheDirectoryFinished?.Invoke(null, new EventArgs());
                return;
            }
            forceCacheDirectory = directoryPath;
            // Stops a rescan of another folder that may still be running on another thread; this
            // rescan then runs on the caller's thread.
            forceCacheCancellationToken?.Cancel();
            forceCacheCancellationToken = new CancellationTokenSource();
            // Passing false suppresses the per-folder block event; listeners get the
            // every-100-files events and then ForceCasheDirectoryFinished.
            ForceCasheDirectory(new DirectoryInfo(directoryPath), forceCacheCancellationToken.Token, false);
            ForceCasheDirectoryFinished?.Invoke(null, new EventArgs());

        }
        /// <summary>
        /// Выполняет проверку на закэшированность проекта.
        /// </summary>
        /// <param name="directoryPath">Расположение проекта</param>
        /// <returns>Закэширован ли проект</returns>
        public static bool IsProjectCashed(string directoryPath)
        {
            // Returns true when an entry refreshed in the current scan has a normalized key that
            // occurs within the normalized query. Example: key C:\P\A\A.vpr matches a query for
            // that file or a longer path, but not the folder C:\P\A.
            string normalizedDirectoryPath = NormalizePath(directoryPath);

            if (ProjectsIndexCacheData.ProjectCacheData != null)
            {
                foreach (var pair in ProjectsIndexCacheData.ProjectCacheData)
                {
                    // Entries loaded from the file but not yet seen by the current scan have older
                    // dates and count as not cached.
                    if (pair.Value.UpdateDate > cacheLoadingStarted && normalizedDirectoryPath.Contains(NormalizePath(pair.Key)))
                        return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Нормализация пути
        /// </summary>
        /// <param name="path">Путь для нормализации</param>
        /// <returns>Нормализованный путь</returns>
        static public string NormalizePath(string path)
        {
            // Uri accepts both file URIs and absolute paths; a relative path makes the Uri
            // constructor throw. The path is resolved, trailing separators are cut and the result
            // is upper-cased, so c:\Projects\A\ becomes C:\PROJECTS\A.
            return Path.GetFullPath(new Uri(path).LocalPath)
                       .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
                       .ToUpperInvariant();
        }
        /// <summary>
        /// Кэшировать директорию
        /// </summary>
        /// <param name="dir">Директория для кэширования</param>
        /// <param name="cancellationToken">Токен отмены операции кэширования</param>
        /// <param name="saveOnlyScaned"> Сохранить только просканированную директорию</param>
        private static void ForceCasheDirectory(DirectoryInfo dir, System.Threading.CancellationToken cancellationToken, bool saveOnlyScaned = true)
        {

            // Counts files since the last block event.
            int cnt = 0;
            foreach (var file in GetAllFilesToCashe(dir))
            {
                if(cancellationToken.IsCancellationRequested)
                {
                    return;
                }
                // A known project gets a new UpdateDate and is flagged for a summary reload when
                // its file's write time changed. An unknown one is added with an empty summary.
                var cacheDataValue = ProjectsIndexCacheData.GetProjectCacheData(file.FullName);
                if (cacheDataValue == null)
                {
                    cacheDataValue = new ProjectCacheData(file, string.Empty, DateTime.Now);
                    // If another thread adds the same key first, TryAdd returns false and that
                    // entry is kept.
                    if (!ProjectsIndexCacheData.ProjectCacheData.ContainsKey(file.FullName)) 
                    {
                        ProjectsIndexCacheData.ProjectCacheData.TryAdd(file.FullName, cacheDataValue);
                    }
                }
                else
                {
                    cacheDataValue.UpdateDate = DateTime.Now;
                    cacheDataValue.InvalidateProjectCustomerInfo = cacheDataValue.ProjectFileLastWriteTime != file.LastWriteTime;
                }
                cnt++;
                // Every 100th file raises the block event on a pool thread, so handlers do not
                // hold up the walk. Example: 250 files raise it after the 100th and the 200th; the
                // last 50 are reported by the per-folder event when saveOnlyScaned is true.
                if (cnt >= 100)
                {
                    cnt = 0;
                    if (AddedProjectsBlockToCacheOnLoad != null)
                    {
                        Task.Run(() => AddedProjectsBlockToCacheOnLoad(null, new EventArgs()));
                    }
                }
            }

            // The finish time orders this folder in the next full scan; a cancelled walk returns
            // earlier, so its folder keeps its old time or stays unrecorded.
            if (!ProjectsIndexCacheData.ScanedDirectory.ContainsKey(dir.FullName))
            {
                ProjectsIndexCacheData.ScanedDirectory.TryAdd(dir.FullName, DateTime.Now);
            }
            else
            {
                ProjectsIndexCacheData.ScanedDirectory[dir.FullName] = DateTime.Now;
            }
            if (saveOnlyScaned)
            {
                AddedProjectsBlockToCacheOnLoad?.Invoke(null, new EventArgs());
            }

        }
        /// <summary>
        /// Получить все файлы для кэширования
        /// </summary>
        /// <param name="dir"> Директория в которой ищем файлы для кэширования</param>
        /// <returns>Все файлы в директории кэширования</returns>
        private static IEnumerable<FileInfo> GetAllFilesToCashe(DirectoryInfo dir)
        {
            // Walks lazily and depth first. It yields at most one project file per folder, the
            // first in the array that GetFiles returns, then recurses into every subfolder. A
            // folder that cannot be read counts as empty instead of ending the walk.
            FileInfo[] files = new FileInfo[0];
            try
            {
                files = dir.GetFiles(PROJECTFPATTERN);
            }
            catch { }
            if (files.Length > 0)
                yield return files[0];
            DirectoryInfo[] subDirs = new DirectoryInfo[0];
            try
            {
                subDirs = dir.GetDirectories();
            } catch { }
           
            foreach (var subDir in subDirs)
            {
                foreach (var file in GetAllFilesToCashe(subDir))
                {
                    yield return file;
                }
            }
        }
        /// <summary>
        /// Загружает инфомацию о заказчике проекта и формирует его превью
        /// </summary>
        /// <param name="projectFilePath">Путь к файлу проекта</param>
        /// <returns>Информация о заказчике проекта</returns>
        private static string LoadCustomerInfoPreview(string projectFilePath)
        {
            // Any failure while reading yields an empty string, so an unreadable project just has
            // no summary.
            string projectCustomerInfo = string.Empty;
            try
            {
                CustomerInfo customerInfo = Serializer.LoadCustomerInfo(projectFilePath);
                if (customerInfo != null)
                {
                    projectCustomerInfo = CustomerInfo2String(customerInfo);
                }
            }
            catch
            {
            }
            return projectCustomerInfo;
        }
        /// <summary>
        /// Выполняет формирование информации о заказчике проекта в одной строке
        /// </summary>
        /// <param name="customerInfo">Информация о заказчике</param>
        /// <returns>Информации о заказчике в одну строку без пробелов</returns>
        private static string CustomerInfo2String(CustomerInfo customerInfo)
        {
            if (customerInfo == null)
                return string.Empty;
            // Joins nine fields with '|' in a fixed order: first name, last name, country, state,
            // city, street, postal code, phone and comment. With all fields empty the result is
            // eight bars, "||||||||". A null PostalAddress throws, and the caller turns that into
            // an empty summary.
            string postalAddress = customerInfo.PostalAddress.Country + "|" + customerInfo.PostalAddress.State + "|" +
                customerInfo.PostalAddress.City + "|" + customerInfo.PostalAddress.StreetAddress + "|" + customerInfo.PostalAddress.ZipPostalCode;
            return customerInfo.FirstName + "|" + customerInfo.LastName + "|" + postalAddress + "|" + customerInfo.PhoneNumber + "|" + customerInfo.Comment;
        }
        /// <summary>
        /// Запускает слежение за каталогом проектов.
        /// </summary>
        private static void StartMonitorDirectory()
        {
            // Replaces the static watcher; StopMonitorDirectory detaches the one it finds in this
            // field.
            monitorWatcher = new FileSystemWatcher();
            /* Watch for changes in LastAccess and LastWrite times, and
               the renaming of files or directories. */
            monitorWatcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName
               | NotifyFilters.Attributes | NotifyFilters.Size | NotifyFilters.LastWrite | NotifyFilters.LastAccess
               | NotifyFilters.CreationTime | NotifyFilters.Security;

            // Watches the whole tree, but only create, rename and delete are handled; an edit to
            // an existing project is picked up by the write-time check of a later scan.
            monitorWatcher.IncludeSubdirectories = true;
            monitorWatcher.Path = Get.PritezaSettings.ProjectsPath;

            // Add event handlers.
            monitorWatcher.Created += new FileSystemEventHandler(OnChanged);
            monitorWatcher.Renamed += new RenamedEventHandler(OnRenamed);
            monitorWatcher.Deleted += new FileSystemEventHandler(OnDeleted);
            // Begin watching.
            monitorWatcher.EnableRaisingEvents = true;
        }
        /// <summary>
        /// Останавливает слежение за каталогом проектов.
        /// </summary>
        public static void StopMonitorDirectory()
        {
            // Does nothing when no watcher has been started.
            if (monitorWatcher == null)
                return;
            monitorWatcher.EnableRaisingEvents = false;
            // Removing a newly built delegate works because delegates compare equal by target and
            // method.
            monitorWatcher.Created -= new FileSystemEventHandler(OnChanged);
            monitorWatcher.Renamed -= new RenamedEventHandler(OnRenamed);
            monitorWatcher.Deleted -= new FileSystemEventHandler(OnDeleted);
            monitorWatcher = null;
        }
        /// <summary>
        /// Отслеживает событие изменения файла в дирректории.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">Передать параметры события</param>
        private static void OnChanged(object sender, FileSystemEventArgs e)
        {
            FileInfo fileInfo = new FileInfo(e.FullPath);

            // Any path containing "_Temp360" anywhere is ignored.
            if (fileInfo.FullName.Contains("_Temp360"))
            {
                return;
            }

            // Extensions are compared case-sensitively. A created folder whose name has no dot has
            // an empty extension and is skipped here.
            if (string.Equals(fileInfo.Extension, ".temp") || string.Equals(fileInfo.Extension, ".tmp") || string.IsNullOrEmpty(fileInfo.Extension))
            {
                return;
            }
            AddProjectToCache(e.FullPath);
        }
        /// <summary>
        /// Отслеживает событие переименования файла в дирректории
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">Передать параметры события</param>
        private static void OnRenamed(object sender, RenamedEventArgs e)
        {
            // Slashes are fixed first because cache keys are matched as exact strings.
            RenameProjectInCache(IOUtils.FixPathSlashes(e.OldFullPath), IOUtils.FixPathSlashes(e.FullPath));
        }
        /// <summary>
        /// Отслеживает событие удаления файла в дирректории. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">Передать параметры события</param>
        private static void OnDeleted(object sender, FileSystemEventArgs e)
        {
                // RemoveProjectFromCache acts only on .vpr paths, so deleting a whole folder
                // leaves its projects in the index until the next full scan drops them.
                RemoveProjectFromCache(e.FullPath);
    }
        #region -- Кэш проекта
        /// <summary>
        /// Получает пути всех проектов и их информацию о заказчике. 
        /// </summary>
        /// <param name="subdirectory"></param>
        /// <returns>Пути всех проектов и их информацию о заказчике в формате списка пар.</returns>
        public static Dictionary<string, string> GetProjectFiles(string subdirectory)
        {
            // Matching is a case-sensitive substring test on the project path. Example: "C:\P\A"
            // also matches "C:\P\AB\x.vpr". A snapshot of the values is iterated.
            Dictionary<string, string> projects = new Dictionary<string, string>();
            if (ProjectsIndexCacheData.ProjectCacheData == null)
                return projects;
            foreach (ProjectCacheData projectCacheData in new List<ProjectCacheData>(ProjectsIndexCacheData.ProjectCacheData.Values))
            {
                if (projectCacheData.ProjectPath.Contains(subdirectory))
                    projects.Add(projectCacheData.ProjectPath, projectCacheData.ProjectCustomerInfo);
            }
            return projects;
        }
        /// <summary>
        /// Получает информацию о проектах. 
        /// </summary>
        /// <returns>Информацию о заказчике проекта (столбец) и пути к его расположению (строка) в формате пары строк</returns>
        public static Dictionary<string, string> GetProjectsInfo()
        {
            // Builds a map from project path to customer summary over the live dictionary;
            // enumerating a ConcurrentDictionary does not throw while handlers change it.
            if (ProjectsIndexCacheData.ProjectCacheData == null)
                return new Dictionary<string, string>();
            Dictionary<string, string> projects = new Dictionary<string, string>();
            foreach (KeyValuePair<string, ProjectCacheData> projectCacheDataPair in ProjectsIndexCacheData.ProjectCacheData)
                projects.Add(projectCacheDataPair.Value.ProjectPath, projectCacheDataPair.Value.ProjectCustomerInfo);
            return projects;
        }
        /// <summary>
        /// Добавляет проект в кэш проекта.
        /// Если fullPath - имя файла проекта, то добавляет его в кэш вместе с информацией о заказчике.
        /// Если fullPath - директория, то добавляет в кэш все найденные в ней проекты.
        /// </summary>
        /// <param name="fullPath">Полный путь проекта</param>
        public static bool AddProjectToCache(string fullPath)
        {
            try
            {
                // The trailing slash is cut so that a folder path and its FileInfo name agree.
                fullPath = IOUtils.CutTrailingSlash(fullPath);
                FileInfo newFileInfo = new FileInfo(fullPath);
                if (ProjectsIndexCacheData.ProjectCacheData == null)
                {
                    ProjectsIndexCacheData.ProjectCacheData = new ConcurrentDictionary<string, ProjectCacheData>();
                }
                // Only a .vpr file (case-sensitive) that no entry already points to is handled
                // here. A file that is already indexed falls through and returns false, because it
                // is not a folder.
                if (string.Equals(newFileInfo.Extension, PROJECTFEXT) && ProjectsIndexCacheData.ProjectCacheData.All(x => x.Value.ProjectPath != newFileInfo.FullName))
                {
                    // Unlike the full scan, the customer summary is read at once here.
                    string projectCustomerInfo = LoadCustomerInfoPreview(newFileInfo.FullName);
                    var cacheDataNewFileInfo = ProjectsIndexCacheData.GetProjectCacheData(newFileInfo.FullName);
                    if (cacheDataNewFileInfo == null)
                    {
                        cacheDataNewFileInfo = new ProjectCacheData(newFileInfo, projectCustomerInfo, DateTime.Now);
                        if (!ProjectsIndexCacheData.ProjectCacheData.ContainsKey(cacheDataNewFileInfo.ProjectPath))
                        {
                            ProjectsIndexCacheData.ProjectCacheData.TryAdd(cacheDataNewFileInfo.ProjectPath, cacheDataNewFileInfo);
                        }
                    }
                    else
                    {
                        cacheDataNewFileInfo.UpdateDate = DateTime.Now;
                        cacheDataNewFileInfo.ProjectCustomerInfo = projectCustomerInfo;
                        cacheDataNewFileInfo.ProjectFileLastWriteTime = newFileInfo.LastWriteTime;
                        cacheDataNewFileInfo.InvalidateProjectCustomerInfo = false;
                    }
                    // Each successful add saves the whole index.
                    SerializeToFile();
                    return true;
                }

                // Any path containing "Untitled" is refused before the folder search.
                if (fullPath.EndsWith("Untitled") || fullPath.Contains("Untitled"))
                    return false;
                if (Directory.Exists(fullPath))
                {
                    // A created or moved-in folder is searched at every depth for all .vpr files,
                    // not one per folder as in the full scan. The result is true whenever at least
                    // one exists, even if all were already indexed.
                    FileInfo[] allProjects = new DirectoryInfo(fullPath).GetFiles(PROJECTFPATTERN, SearchOption.AllDirectories); //Поиск по директории всех проектов
                    if (allProjects.Length > 0)
                    {
                        foreach (FileInfo fileInfo in allProjects)
                        {
                            if (ProjectsIndexCacheData.ProjectCacheData.All(x => x.Value.ProjectPath != fileInfo.FullName))
                            {
                                string projectCustomerInfo = LoadCustomerInfoPreview(fileInfo.FullName);
                                var cacheDataNewFileInfo = ProjectsIndexCacheData.GetProjectCacheData(fileInfo.FullName);
                                if (cacheDataNewFileInfo == null)
                                {
                                    cacheDataNewFileInfo = new ProjectCacheData(fileInfo, projectCustomerInfo, DateTime.Now);
                                    if (!ProjectsIndexCacheData.ProjectCacheData.ContainsKey(cacheDataNewFileInfo.ProjectPath))
                                    {
                                        ProjectsIndexCacheData.ProjectCacheData.TryAdd(cacheDataNewFileInfo.ProjectPath, cacheDataNewFileInfo);
                                    }
                                }
                                else
                                {
                                    cacheDataNewFileInfo.UpdateDate = DateTime.Now;
                                    cacheDataNewFileInfo.ProjectCustomerInfo = projectCustomerInfo;
                                    cacheDataNewFileInfo.InvalidateProjectCustomerInfo = false;
                                    cacheDataNewFileInfo.ProjectFileLastWriteTime = fileInfo.LastWriteTime; 
                                }
                            }
                        }
                        SerializeToFile();
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are reported and the add reports failure instead of throwing.
                ErrorManager.Report("ProjectCacheManager:AddProjectToCache", e);
                return false;
            }
            return false;
        }
        /// <summary>
        /// Обновляет информацию о проекте в кэше, если проект был переименован.
        /// </summary>
        /// <param name="oldFullPath">Старый полный путь проекта</param>
        /// <param name="newFullPath">Новый полный путь проекта</param>
        public static bool RenameProjectInCache(string oldFullPath, string newFullPath)
        {
            try
            {
                if (ProjectsIndexCacheData.ProjectCacheData == null)
                {
                    ProjectsIndexCacheData.ProjectCacheData = new ConcurrentDictionary<string, ProjectCacheData>();
                }
                if (Directory.Exists(newFullPath))
                {
                    // The existing comment below gives the path rule. Example: C:\P\Old renamed to
                    // C:\P\New maps C:\P\Old\Old.vpr to C:\P\New\New.vpr. The entry moves only if
                    // the old key was indexed, and it gets a freshly read summary.
                    DirectoryInfo oldDirectoryInfo = new DirectoryInfo(oldFullPath);
                    DirectoryInfo newDirectoryInfo = new DirectoryInfo(newFullPath);
                    //Полные пути файлов проектов формируются добавлением дополнительного пути к имени директории и расширения файла.
                    oldFullPath = Path.Combine(IOUtils.CutTrailingSlash(oldFullPath), oldDirectoryInfo.Name + PROJECTFEXT);
                    newFullPath = Path.Combine(IOUtils.CutTrailingSlash(newFullPath), newDirectoryInfo.Name + PROJECTFEXT);

                    FileInfo oldProjectFileInfo = new FileInfo(oldFullPath);
                    if (string.Equals(oldProjectFileInfo.Extension, PROJECTFEXT) && ProjectsIndexCacheData.ProjectCacheData.Any(x => x.Value.ProjectPath == oldProjectFileInfo.FullName))
                    {
                        ProjectCacheData data = new ProjectCacheData("", "", DateTime.Now);
                        if(ProjectsIndexCacheData.ProjectCacheData.TryRemove(oldProjectFileInfo.FullName, out data))
                        {
                            ProjectsIndexCacheData.ProjectCacheData.TryAdd(newFullPath, new ProjectCacheData(newFullPath, LoadCustomerInfoPreview(newFullPath), DateTime.Now));
                            SerializeToFile();
                            return true;
                        }
                    }
                }
                // Handles a renamed .vpr file: the old key is dropped if present and the new one
                // is added or refreshed. After a folder rename that did not move an entry, this
                // tests the rebuilt project-file path. A file renamed to another extension fails
                // here, so its old entry is kept.
                if (File.Exists(newFullPath) && newFullPath.EndsWith(PROJECTFEXT))
                {
                    ProjectsIndexCacheData.ProjectCacheData.TryRemove(oldFullPath, out _);
                    var projectCacheData = ProjectsIndexCacheData.GetProjectCacheData(newFullPath);
                    if (projectCacheData == null)
                    {
                        projectCacheData = new ProjectCacheData(newFullPath, LoadCustomerInfoPreview(newFullPath), DateTime.Now);
                        ProjectsIndexCacheData.ProjectCacheData.TryAdd(newFullPath, projectCacheData);
                    }
                    else
                    {
                        projectCacheData.UpdateDate = DateTime.Now;
                        projectCacheData.ProjectCustomerInfo = LoadCustomerInfoPreview(newFullPath);
                    }
                    SerializeToFile();
                    return true;
                }
            }
            catch
            {
            }
            // Every exception in this method is swallowed, and false is returned.
            return false;
        }
        /// <summary>
        /// Удаляет проект из кэша проекта.
        /// </summary>
        /// <param name="fullPath">Полный путь к проекту</param>
        public static bool RemoveProjectFromCache(string fullPath)
        {
            try
            {
                fullPath = IOUtils.CutTrailingSlash(fullPath);
                FileInfo fileInfo = new FileInfo(fullPath);
                // Saves and returns true only when the key was actually present.
                if (string.Equals(fileInfo.Extension, PROJECTFEXT))
                {
                    ProjectCacheData data = new ProjectCacheData("", "", DateTime.Now);
                    if (ProjectsIndexCacheData.ProjectCacheData.TryRemove(fileInfo.FullName, out data))
                    {
                        SerializeToFile();

                        return true;
                    }
                }
            }
            catch { }
            return false;
        }
        /// <summary>
        /// Сериализация кэша.
        /// </summary>
        /// <param name="cancellationToken">Токен отмены операции</param>
        public static void SerializeToFile(CancellationToken cancellationToken)
        {
            // The constructor uses this overload as its last step, so a run cancelled by
            // Initialize or by closing does not write the file.
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }
            SerializeToFile();
        }
        /// <summary>
        /// Запись кэша в файл.
        /// </summary>
        public static void SerializeToFile()
        {
            // The same file that DeserializeFromFile reads; FileMode.Create truncates it before
            // writing.
            string tempDataPath = Path.Combine(Get.PritezaSettings.PritezaConfigurationPath, "ProjectsIndexCacheData.dat");
            FileStream fileStream = null;
            // The lock keeps saves from parallel folder scans, watcher handlers and the close
            // handler from writing the file at the same time. Updates to the index itself are not
            // held back.
            lock (lock_object)
            {
                try
                {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                fileStream = new FileStream(tempDataPath, FileMode.Create);
                binaryFormatter.Serialize(fileStream, ProjectsIndexCacheData);
            }
            catch (Exception ex)
            {
                // Failures are reported, not thrown, so callers continue with the in-memory index.
                ErrorManager.Report("ProjectManagerCache:SerializeToFile", "Cannot Serialize To File", ex, "", true);
            }
            finally
            {
                if (fileStream != null)
                    fileStream.Close();
            }
            }
        }
        /// <summary>
        /// Десериализация кэша. 
        /// </summary>
        public static void DeserializeFromFile()
        {
            string tempDataPath = Path.Combine(Get.PritezaSettings.PritezaConfigurationPath, "ProjectsIndexCacheData.dat");
            // Without a saved file the current index, empty on first start, is kept.
            if (!File.Exists(tempDataPath))
                return;
            FileStream fileStream = null;
            try
            {
                fileStream = new FileStream(tempDataPath, FileMode.Open, FileAccess.Read);
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                binaryFormatter.Binder = new DocumentSerializationBinder();

                // Replaces the whole index object; the folder scan-time map may still be null,
                // which FillAllProjectFilenames handles. If reading fails, the previous index
                // stays in place.
                ProjectsIndexCacheData = (ProjectIndexCacheData)binaryFormatter.Deserialize(fileStream);
                if (ProjectsIndexCacheData.ProjectCacheData == null)
                {
                    ProjectsIndexCacheData.ProjectCacheData = new ConcurrentDictionary<string, ProjectCacheData>();
                }
            }
            catch (Exception exc)
            {
                ErrorManager.Report("ProjectManagerCache:DeserializeToFile", exc);
            }
            finally
            {
                if (fileStream != null)
                    fileStream.Close();
            }
        }
        #endregion


    }
}
