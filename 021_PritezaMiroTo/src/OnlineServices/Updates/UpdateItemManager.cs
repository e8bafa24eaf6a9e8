/*
 * Keeps a process-wide list of updates fetched from the update service and compares it with the
 * locally installed tile, sanitary, material, software and help versions. From that it tells which
 * updates are new, which are already covered and which are not installed at all. Every fetch goes
 * through GetLatestAvailableUpdateItems, either on the calling thread or on a new task. The query
 * methods start a background fetch and return null while the list is still unloaded, so callers
 * must be ready for null on first use. Installed tile, sanitary and material versions stay cached
 * in static fields until the matching Clear method drops them. UpdateCommonFunctionality builds on
 * these queries to match databases to server updates, choose between full and partial tile
 * packets, and open browsers or pages for an update.
 */
using Priteza.CommonInternet.TransferData;
using static Priteza.Framework.Get;
using Priteza.Framework.Settings;
using Priteza.Framework.UI;
using Priteza.InternetUpdate;
using Priteza.MiroTo.OnlineServices.Updates.Schedule;
using Priteza.Web.Services;
using Priteza.Web.Services.Helper;
using Priteza.Web.Services.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Datamodel.Architect.SanitaryObjects;
using WPFControls.UpdatesManager;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using Priteza.Framework.Diagnostics;
using Priteza.Framework;
using Priteza.Framework.DB;

namespace Priteza.MiroTo.OnlineServices.Updates
{
    /// <summary>
    /// All state here is static and is shared by the background fetch tasks and by callers on other
    /// threads.
    /// </summary>
    public static class UpdateItemManager
    {
        #region public Properties
        /// <summary>
        /// Null until the first fetch that doesn't throw. A fetch that throws keeps the previous
        /// list. A null answer from the service sets it back to null, and the query methods read
        /// null as "not loaded yet".
        /// </summary>
        public static List<UpdateItemInfo> LatestAvailableUpdatesFromServer { get; private set; }
        #endregion

        #region public Events
        /// <summary>
        /// Raised with a null sender after every fetch that didn't throw, even when the service
        /// returned null. Handlers run on the fetching thread, which is a pool task for the
        /// background entry points.
        /// </summary>
        public static event EventHandler ReceivedUpdateItemInfos;
        #endregion

        #region public Method
        /// <summary>
        /// Starts the fetch on a new task and returns at once without waiting, so the list may
        /// still be null right after this call. With reloadUpdates false the fetch does nothing
        /// when a list is already held.
        /// </summary>
        public static void GetLatestAvailableUpdateItemsInfoIfNeed(bool reloadUpdates = false)
        {
            // When the network update server setting is on, this entry point starts no fetch at
            // all.
            if (Get.PritezaSettings.EnableUseNetworkUpdateServer)
            {
                return;
            }
            CancellationTokenSource tokenSource = new CancellationTokenSource();
            Task task = new Task(() => { UpdateItemManager.GetLatestAvailableUpdateItems(reloadUpdates); }, tokenSource.Token);
            task.Start();
        }

        /// <summary>
        /// Runs the fetch on the caller's own thread and blocks until it ends. It always reloads,
        /// whatever list is already held.
        /// </summary>
        public static void GetLatestAvailableUpdateItemsInMainThread()
        {
            GetLatestAvailableUpdateItems(true);
        }

        /// <summary>
        /// True only while a service call is in flight. A fetch that starts meanwhile returns at
        /// once instead of waiting for the first one.
        /// </summary>
        private static bool inProgress;
        private static void GetLatestAvailableUpdateItems(bool reloadUpdates = false)
        {
            // A reload asked for during a running fetch is dropped; the caller gets whatever that
            // fetch produces.
            if (inProgress)
            {
                return;
            }
            // Declared outside both try blocks so the outer finally can dispose it, whether the
            // connection, the customer lookup or the query failed.
            IDisposableUpdateServiceClient gpsServiceProxy = null;
            try
            {

                // Example: a list is already held and reloadUpdates is false. Nothing is fetched,
                // no event is raised and the connection error is left unchanged.
                if (LatestAvailableUpdatesFromServer == null || reloadUpdates)
                {
                    try
                    {
                        // Set inside the inner try so the inner finally clears it even when a call
                        // throws. The exception then travels on to the outer catch.
                        inProgress = true;
                        gpsServiceProxy = ProxyServicesAccessHelper.ConnectToUpdateServiceClient();
                        CustomerInformation customerInformation = Priteza360Helper.GetCustomerInfo(true);
                        // Assigned directly, so a null answer also discards the list held before.
                        LatestAvailableUpdatesFromServer = gpsServiceProxy.GetLatestUpdates(customerInformation);
                        if (LatestAvailableUpdatesFromServer != null)
                        {
                            // The periodic update check starts only once a list has arrived, and
                            // only if it isn't running yet. It runs on its own task so this fetch
                            // doesn't wait for it.
                            if (!SchedulerCheckUpdates.Instance.IsRunned)
                            {
                                Task task = new Task(() => { SchedulerCheckUpdates.Instance.Start(); });
                                task.Start();
                            }
                        }
                        // A null here clears the stored connection error after a fetch that
                        // succeeded.
                        NetworkHelper.SetConnectionException(null);

                        if (ReceivedUpdateItemInfos != null)
                        {
                            ReceivedUpdateItemInfos.Invoke(null, new EventArgs());
                        }
                    }
                    finally
                    {
                        inProgress = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Nothing is rethrown. Callers of the synchronous entry points learn about a
                // failure only through the stored connection error and the report.
                NetworkHelper.SetConnectionException(ex);
                ErrorManager.Report("MiroTo::GetLastestUpdateVersion", ex);
            }
            finally
            {
                if (gpsServiceProxy != null)
                {
                    gpsServiceProxy.Dispose();
                }
                gpsServiceProxy = null;
            }
        }

        /// <summary>
        /// Same effect as GetLatestAvailableUpdateItemsInMainThread: a synchronous fetch that
        /// always reloads. It still returns without fetching while another fetch is in flight.
        /// </summary>
        public static void ReloadUpdateItemsFromServer()
        {
            GetLatestAvailableUpdateItems(true);
        }

        /// <summary>
        /// Unlike GetLatestAvailableUpdateItemsInfoIfNeed, this always reloads and doesn't check
        /// the network update server setting.
        /// </summary>
        public static void ReloadUpdateItemsFromServerInSeparateThread()
        {
            CancellationTokenSource tokenSource = new CancellationTokenSource();
            Task task = new Task(() => { ReloadUpdateItemsFromServer(); }, tokenSource.Token);
            task.Start();
        }

        /// <summary>
        /// The tile versions here come straight from VersionManager, not through the cached field.
        /// While the server list is unloaded, GetNewUpdates gives null, which becomes an empty name
        /// list.
        /// </summary>
        public static List<string> GetNewTileUpdateNames()
        {
            return (GetNewUpdates(VersionManager.GetVersionInfoOfTileBrands(false)) ?? new List<UpdateItemInfo>()).Select(a => a.Name).ToList();
        }

        /// <summary>
        /// Reads the sanitary versions from VersionManager directly, not through the cached field.
        /// An unloaded server list gives an empty name list.
        /// </summary>
        public static List<string> GetNewSanitaryUpdateNames()
        {
            return (GetNewUpdates(VersionManager.GetVersionInfoOfSanitaryDatabases()) ?? new List<UpdateItemInfo>()).Select(a => a.Name).ToList();
        }

        /// <summary>
        /// Uses the cached installed versions of the type. Returns null while the server list is
        /// unloaded.
        /// </summary>
        public static List<UpdateItemInfo> GetNewUpdates(VersionType dataType)
        {
            List<VersionInfo> InstalledUpdates = GetInstalledVersionInfoByType(dataType);
            return GetNewUpdates(InstalledUpdates);
        }

        /// <summary>
        /// Builds the list the updates manager page would show for a kind of database. It then
        /// returns the UpdateItemInfo objects behind that list, each stamped with its page status.
        /// By default all databases are listed and no search text is applied.
        /// </summary>
        public static List<UpdateItemInfo> GetUpdateItems(DatabaseTypes databaseType, int dbFilterStatusTypeID = (int)DatabaseFilterStatusTypes.AllDatabases, string searchText = "")
        {
            // The sort order is fixed to ascending update ID, whatever the caller wants.
            WPFControls.UpdatesManager.UpdateItemSortModes sortType = UpdateItemSortModes.SortByUpdateIdAscending;
            WPFControls.UpdatesManager.TabPageTypes pageType = WPFControls.UpdatesManager.TabPageTypes.PT_TILES_UPDATE;
            // The integer is cast straight to the filter enum, so it has to be one of that enum's
            // values.
            WPFControls.UpdatesManager.DatabaseFilterStatusTypes filterStatusTypeID = (WPFControls.UpdatesManager.DatabaseFilterStatusTypes)dbFilterStatusTypeID;
            switch (databaseType)
            {
                case DatabaseTypes.DT_TILES:
                    pageType = WPFControls.UpdatesManager.TabPageTypes.PT_TILES_UPDATE;
                    break;
                case DatabaseTypes.DT_SANITARY:
                    pageType = WPFControls.UpdatesManager.TabPageTypes.PT_SANITARY_UPDATE;
                    break;
                case DatabaseTypes.DT_MATERIALS:
                    pageType = WPFControls.UpdatesManager.TabPageTypes.PT_MATERIALS_UPDATE;
                    break;
                // Any other database type falls back to the tiles page.
                default:
                    pageType = WPFControls.UpdatesManager.TabPageTypes.PT_TILES_UPDATE;
                    break;
            }


            ObservableCollection<UpdateInfoListItem> updates = UpdateInfoListItemHelper.GetUpdateItems(pageType, filterStatusTypeID, searchText, sortType);
            List<UpdateItemInfo> list = new List<UpdateItemInfo>();
            foreach (UpdateInfoListItem item in updates)
            {
                // Page items whose source isn't an UpdateItemInfo are left out of the result.
                UpdateItemInfo updateItemInfo = item.SourceType as UpdateItemInfo;
                if (updateItemInfo != null)
                {
                    // ClientStatus receives the status enum's name as text.
                    updateItemInfo.ClientStatus = item.StatusType.ToString();
                    list.Add(updateItemInfo);
                }
            }

            return list;
        }




        /// <summary>
        /// Linear search of the held list that returns the first item with the ID. It returns null
        /// while the list is unloaded and, unlike most queries here, starts no fetch.
        /// </summary>
        public static UpdateItemInfo GetUpdateItemInfo(decimal updateID)
        {
            if (LatestAvailableUpdatesFromServer == null)
            {
                return null;
            }
            foreach (UpdateItemInfo item in LatestAvailableUpdatesFromServer)
            {
                if (item.ID == updateID)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// True only when the item is among the new updates of its own type. An unloaded server
        /// list gives false, and GetNewUpdates starts a background fetch.
        /// </summary>
        public static bool HasNewUpdate(UpdateItemInfo updateItemInfo)
        {
            List<VersionInfo> InstalledUpdates = GetInstalledVersionInfoByType(updateItemInfo.Type);
            List<UpdateItemInfo> NewUpdates = GetNewUpdates(InstalledUpdates);
            if (NewUpdates == null)
            {
                return false;
            }
            foreach (UpdateItemInfo item in NewUpdates)
            {
                if (item.ID == updateItemInfo.ID)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Turns each cached installed version into an UpdateItemInfo, with BrandID taken from the
        /// installed ID. Fields that only the server fills, such as ID, stay at their defaults.
        /// This needs no server list.
        /// </summary>
        public static List<UpdateItemInfo> GetInstalledDatabasesInfo(VersionType dataType)
        {

            List<VersionInfo> InstalledUpdates = GetInstalledVersionInfoByType(dataType);
            var items = InstalledUpdates.Select(a => new UpdateItemInfo() { BrandID = a.ID, Type = a.Type, Name = a.Name, Version = a.Version, TranslatedName = a.TranslatedName }).ToList();
            return items;
        }

        /// <summary>
        /// Server items of the type that an installed database already covers, meaning their
        /// version is not above the installed one. Returns null and starts a background fetch while
        /// the list is unloaded.
        /// </summary>
        public static List<UpdateItemInfo> GetItemsCorrespondingToInstalledDB(VersionType dataType)
        {
            if (LatestAvailableUpdatesFromServer == null)
            {
                GetLatestAvailableUpdateItemsInfoIfNeed();
                return null;
            }

            List<VersionInfo> InstalledUpdates = GetInstalledVersionInfoByType(dataType);
            List<UpdateItemInfo> itemsCorrespondInstalledDB = new List<UpdateItemInfo>();

            foreach (UpdateItemInfo updateItem in LatestAvailableUpdatesFromServer)
            {
                if (updateItem.Type == dataType)
                {
                    foreach (VersionInfo installedUpdate in InstalledUpdates)
                    {
                        // Brand IDs are compared case-insensitively by upper-casing both sides.
                        if (installedUpdate.Type == updateItem.Type
                            && (installedUpdate.ID.ToUpperInvariant() == updateItem.BrandID.ToUpperInvariant()))
                        {
                            // Example: server 2.1 against installed 2.1 or 2.2 is kept here.
                            // Server 2.3 counts as new and belongs to GetNewUpdates.
                            if (updateItem.Version <= installedUpdate.Version)
                            {
                                itemsCorrespondInstalledDB.Add(updateItem);
                                // Writes into the shared server object, so every later reader of
                                // LatestAvailableUpdatesFromServer sees the filled-in name.
                                if (string.IsNullOrEmpty(updateItem.TranslatedName))
                                {
                                    updateItem.TranslatedName = installedUpdate.TranslatedName;
                                }
                            }
                        }
                    }
                }
            }

            return itemsCorrespondInstalledDB;
        }

        /// <summary>
        /// For each installed entry, the first server item of the same type and brand decides. The
        /// break ends the search whether that item is newer or not. Example: installed 1.0, and the
        /// server list holds the brand at 1.0 and then at 1.2; nothing is added.
        /// </summary>
        private static List<UpdateItemInfo> GetNewUpdates(List<VersionInfo> InstalledUpdates)
        {
            // Null here means "not loaded yet". An empty list means nothing is new.
            if (LatestAvailableUpdatesFromServer == null)
            {
                GetLatestAvailableUpdateItemsInfoIfNeed();
                return null;
            }

            List<UpdateItemInfo> NewUpdates = new List<UpdateItemInfo>();

            foreach (VersionInfo installedUpdate in InstalledUpdates)
            {
                foreach (UpdateItemInfo updateItem in LatestAvailableUpdatesFromServer)
                {
                    if (installedUpdate.Type == updateItem.Type
                        && (installedUpdate.ID.ToUpperInvariant() == updateItem.BrandID.ToUpperInvariant()))
                    {
                        // Only a strictly higher version counts as new; an equal version counts as
                        // installed.
                        if (updateItem.Version > installedUpdate.Version)
                        {
                            NewUpdates.Add(updateItem);
                            if( string.IsNullOrEmpty(updateItem.TranslatedName))
                            {
                                updateItem.TranslatedName = installedUpdate.TranslatedName;
                            }
                        }

                        break;
                    }
                }
            }

            return NewUpdates;
        }


        /// <summary>
        /// Finds the server entry that matches the running software's own name and version exactly,
        /// not a newer one. When there is none, it builds an item from the local version info.
        /// </summary>
        public static UpdateItemInfo GetInstalledAppUpdateInfo()
        {
            VersionInfo installedUpdate = VersionManager.GetPritezaVersionInfo();
            // This may start a background fetch but doesn't wait for it, so on first use the
            // fallback item below is returned.
            if (LatestAvailableUpdatesFromServer == null)
            {
                GetLatestAvailableUpdateItemsInfoIfNeed();
            }

            UpdateItemInfo appUpdateInfo = null;
            if (LatestAvailableUpdatesFromServer != null)
            {
                // There is no break, so the last matching entry wins.
                foreach (UpdateItemInfo updateItem in LatestAvailableUpdatesFromServer)
                {
                    if (updateItem.Type == VersionType.DT_Software
                        && updateItem.Name == installedUpdate.Name
                        && updateItem.Version == installedUpdate.Version)
                    {
                        appUpdateInfo = updateItem;
                    }
                }
            }

            if (appUpdateInfo == null)
            {
                appUpdateInfo = new UpdateItemInfo();
                appUpdateInfo.Name = installedUpdate.Name;
                appUpdateInfo.BrandID = installedUpdate.Name;
                appUpdateInfo.Version = installedUpdate.Version;
                appUpdateInfo.Type = VersionType.DT_Software;
                appUpdateInfo.TranslatedName = installedUpdate.TranslatedName;

                // The version's Major becomes the year and its Minor the month, with the day set
                // to 1. Values outside the ranges DateTime accepts make its constructor throw.
                appUpdateInfo.Date = new DateTime((int)installedUpdate.Version.Major, (int)installedUpdate.Version.Minor, 1);

            }

            return appUpdateInfo;
        }



        /// <summary>
        /// Server items of the type whose brand isn't installed at all, whatever their version.
        /// Each one is flagged NotInstalled. In the updates manager's read-only mode the result is
        /// empty. Otherwise an unloaded list gives null and starts a background fetch.
        /// </summary>
        public static List<UpdateItemInfo> GetNotInstalledUpdates(VersionType dataType)
        {
            if (CustomerEnvironmentHelper.ShowUpdatesManagerReadOnlyMode())
            {
                return new List<UpdateItemInfo>();
            }

            if (LatestAvailableUpdatesFromServer == null)
            {
                GetLatestAvailableUpdateItemsInfoIfNeed();
                return null;
            }

            List<VersionInfo> InstalledUpdates = new List<VersionInfo>();
            InstalledUpdates = GetInstalledVersionInfoByType(dataType);

            List<UpdateItemInfo> NewUpdates = new List<UpdateItemInfo>();

            foreach (UpdateItemInfo updateItem in LatestAvailableUpdatesFromServer)
            {
                if (updateItem.Type == dataType)
                {
                    bool itemIsInstalled = false;
                    foreach (VersionInfo installedUpdate in InstalledUpdates)
                    {
                        if (installedUpdate.Type == updateItem.Type
                            && (installedUpdate.ID.ToUpperInvariant() == updateItem.BrandID.ToUpperInvariant()))
                        {
                            itemIsInstalled = true;
                            break;
                        }
                    }
                    if (!itemIsInstalled)
                    {
                        // The flag is set on the shared server object. It stays set until a reload
                        // replaces the list.
                        updateItem.NotInstalled = true;
                        NewUpdates.Add(updateItem);
                    }
                }
            }

            return NewUpdates;
        }

        /// <summary>
        /// The brand ID is matched ignoring case. Null means either the list isn't loaded or no
        /// uninstalled sanitary update has that brand.
        /// </summary>
        public static UpdateItemInfo GetNotInstalledSaniItem(string id)
        {
            var items = GetNotInstalledUpdates(VersionType.DT_Sanitary);
            if (items == null)
            {
                return null;
            }
            foreach (var item in items)
            {
                if (string.Equals(id, item.BrandID, StringComparison.OrdinalIgnoreCase))
                    return item;
            }
            return null;
        }
        #endregion


        /// <summary>
        /// Each of these caches is filled on the first request for its type and emptied by its
        /// Clear method. Software and help versions are never cached.
        /// </summary>
        private static List<VersionInfo> InstalledVersionInfoOfTileBrands;
        private static List<VersionInfo> InstalledVersionInfoOfSanitaryDatabases;
        private static List<VersionInfo> InstalledVersionInfoOfMaterialDatabases;
        /// <summary>
        /// A type not handled below gets a new empty list.
        /// </summary>
        static List<VersionInfo> GetInstalledVersionInfoByType(VersionType dataType)
        {
            List<VersionInfo> InstalledUpdates = new List<VersionInfo>();
            if (dataType == VersionType.DT_TileBrand)
            {
                if (InstalledVersionInfoOfTileBrands == null)
                {
                    InstalledVersionInfoOfTileBrands = VersionManager.GetVersionInfoOfTileBrands();
                }
                return InstalledVersionInfoOfTileBrands;
            }
            else if (dataType == VersionType.DT_Sanitary)
            {
                if (InstalledVersionInfoOfSanitaryDatabases == null)
                {
                    InstalledVersionInfoOfSanitaryDatabases = VersionManager.GetVersionInfoOfSanitaryDatabases();
                }
                return InstalledVersionInfoOfSanitaryDatabases;
            }
            else if (dataType == VersionType.DT_Material)
            {
                if (InstalledVersionInfoOfMaterialDatabases == null)
                {
                    InstalledVersionInfoOfMaterialDatabases = VersionManager.GetVersionInfoOfMaterialDatabases();
                }
                return InstalledVersionInfoOfMaterialDatabases;
            }
            else if (dataType == VersionType.DT_Software)
            {
                List<VersionInfo> versions = new List<VersionInfo>();
                versions.Add(VersionManager.GetPritezaVersionInfo());
                return versions;
            }
            else if (dataType == VersionType.DT_Help)
            {
                List<VersionInfo> versions = new List<VersionInfo>();
                VersionInfo version = VersionManager.GetHelpVersion();
                // Help counts as installed only when its version compares above a
                // default-constructed Version; otherwise the list stays empty.
                if( version.Version > new CommonInternet.TransferData.Version())
                {
                    versions.Add(version);
                }
                return versions;
            }

            return InstalledUpdates;
        }

        /// <summary>
        /// Local view of the installed copy of the update's brand, searched in that type's
        /// installed list with the case ignored. Null when the brand isn't installed.
        /// </summary>
        public static UpdateItemInfo GetClientUpdateItemInfo(UpdateItemInfo updateItem)
        {
            UpdateItemInfo clientUpdateItem = null;
            List<VersionInfo> InstalledUpdates = GetInstalledVersionInfoByType(updateItem.Type);
            foreach (VersionInfo installedUpdate in InstalledUpdates)
            {
                if (installedUpdate.ID.ToUpperInvariant() == updateItem.BrandID.ToUpperInvariant())
                {
                    clientUpdateItem = new UpdateItemInfo();
                    clientUpdateItem.BrandID = installedUpdate.ID;
                    clientUpdateItem.Type = installedUpdate.Type;
                    clientUpdateItem.Name = installedUpdate.Name;
                    clientUpdateItem.TranslatedName = installedUpdate.TranslatedName;
                    clientUpdateItem.Version = installedUpdate.Version;
                    break;
                }
            }
            return clientUpdateItem;
        }

        /// <summary>
        /// Returns false only when the update needs a newer running version and the user turns down
        /// the offered older update. If the server's record for the installed copy fits the running
        /// version, the user is asked Yes or No. Every other path returns true, including errors,
        /// which are shown to the user.
        /// </summary>
        public static bool CheckRequiredPritezaVersion(UpdateItemInfo updateItem)
        {
            if (updateItem != null)
            {
                if (updateItem.RequiredPritezaVersion > VersionManager.GetPritezaVersionInfo().Version)
                {
                    try
                    {
                        UpdateItemInfo clientUpdate = GetClientUpdateItemInfo(updateItem);
                        // When the brand isn't installed, the server item itself is sent to the
                        // service.
                        if (clientUpdate == null)
                        {
                            clientUpdate = updateItem;
                        }
                        string errorMessage = string.Empty;
                        UpdateItemInfo olderUpdate = GetFullInformationOfUpdateItemInfo(clientUpdate, out errorMessage);
                        // The question is asked only when the server's answer fits the running
                        // version; otherwise the method goes on without asking.
                        if (olderUpdate != null && olderUpdate.RequiredPritezaVersion <= VersionManager.GetPritezaVersionInfo().Version)
                        {
                            System.Windows.Forms.DialogResult result = PritezaMessageBox.Show(
                                string.Format(FrameworkStrings.THIS_UPDATE_REQUIRES_PRITEZA_VERSION_TO_BE_INSTALLED, updateItem.RequiredPritezaVersion) + " " +
                                string.Format(FrameworkStrings.DO_YOU_WANT_TO_DOWNLOAD_THE_OLDER_UPDATE, olderUpdate.Version),
                                PritezaMessageBoxTypes.YesNo, false, null);
                            if (result != System.Windows.Forms.DialogResult.Yes)
                            {
                                return false;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The error is shown, and the method still returns true.
                        PritezaMessageBox.Show(NetworkHelper.GetErrorMessage(ex));
                    }
                }
            }

            return true;
        }

        static UpdateItemManager()
        {
        }

        /// <summary>
        /// Also clears the tile database manager's cached objects, so both are rebuilt on their
        /// next use.
        /// </summary>
        public static void ClearTileCashedVersionInfo()
        {
            InstalledVersionInfoOfTileBrands = null;
            CommonDatabaseManager.Instance.DBManagers[DatabaseTypes.DT_TILES].ClearCachedObjects();
        }

        public static void ClearSanyCashedVersionInfo()
        {
            InstalledVersionInfoOfSanitaryDatabases = null;
            CommonDatabaseManager.Instance.DBManagers[DatabaseTypes.DT_SANITARY].ClearCachedObjects();
        }
        /// <summary>
        /// Only the version cache is dropped here. Unlike the tile and sanitary variants, no
        /// database manager cache is cleared.
        /// </summary>
        public static void ClearMaterialCashedVersionInfo()
        {
            InstalledVersionInfoOfMaterialDatabases = null;
        }
        #region Get full information of updates
        /// <summary>
        /// Asks the service for the server's full record of an update, and explains the outcome in
        /// errorMessage. A null result means the update isn't accessible for this registration, or
        /// the call failed. A non-null result can still carry a message. Example: local 3.0 and
        /// server 3.0 give "up to date", server 2.9 gives "newer than server", and server 3.1
        /// leaves the message empty.
        /// </summary>
        public static UpdateItemInfo GetFullInformationOfUpdateItemInfo(UpdateItemInfo updateItemInfo, out string errorMessage, bool getbyUpdateID = false)
        {
            errorMessage = string.Empty;
            UpdateItemInfo fullUpdateItemInfo = null;
            IDisposableUpdateServiceClient proxyUpdateService = null;
            try
            {
                proxyUpdateService = ProxyServicesAccessHelper.ConnectToUpdateServiceClient();
                CustomerInformation customerInformation = Priteza360Helper.GetCustomerInfo(false);
                // The flag chooses the service call that looks the update up by its ID.
                if (getbyUpdateID)
                {
                    fullUpdateItemInfo = proxyUpdateService.GetFullInformationOfUpdateByID(updateItemInfo, customerInformation);
                }
                else
                {
                    fullUpdateItemInfo = proxyUpdateService.GetFullInformationOfUpdate(updateItemInfo, customerInformation);
                }
                if (fullUpdateItemInfo == null)
                {
                    errorMessage = ControlsStrings.ACCORDING_TO_YOUR_REGISTRATION_INFO_THIS_DATABASE_IS_NOT_ACCESSIBLE;
                    errorMessage += "\n" + ControlsStrings.FOR_FURTHER_INFORMATION_PLEASE_CONTACT_PRITEZA_HOTLINE;
                }
                else if (fullUpdateItemInfo.Version == updateItemInfo.Version)
                {
                    errorMessage = ControlsStrings.DATABASE_IS_UP_TO_DATE;
                }
                else if (fullUpdateItemInfo.Version <= updateItemInfo.Version)
                {
                    errorMessage = ControlsStrings.YOUR_VERSION_OF_DATABASE_IS_NEWER_THAN_ON_SERVER;
                }
            }
            catch (Exception ex)
            {
                // The result stays null. The connection error is stored along with a network
                // check.
                errorMessage = NetworkHelper.GetErrorMessage(ex);
                NetworkHelper.SetConnectionExceptionWithCheckNetwork(ex);
            }
            finally
            {
                if (proxyUpdateService != null)
                {
                    proxyUpdateService.Dispose();
                }
                proxyUpdateService = null;
            }
            return fullUpdateItemInfo;
        }
        /// <summary>
        /// Only BeginDownload and FinishDownload lead to a service call in DownloadStatusReport;
        /// ErrorDownload sends nothing.
        /// </summary>
        public enum DownloadReportTypes
        {
            BeginDownload = 10,
            FinishDownload = 20,
            ErrorDownload = 30,
        }
        /// <summary>
        /// Best-effort report. Every exception is swallowed, so a failed report never interrupts
        /// the download that called it.
        /// </summary>
        public static void DownloadStatusReport(UpdateItemInfo updateItemInfo, DownloadReportTypes reportType)
        {
            IDisposableUpdateServiceClient proxyUpdateService = null;
            try
            {
                proxyUpdateService = ProxyServicesAccessHelper.ConnectToUpdateServiceClient();
                CustomerInformation customerInformation = Priteza360Helper.GetCustomerInfo(false);
                if (reportType == DownloadReportTypes.BeginDownload)
                {
                    proxyUpdateService.ReportStartDownloadUpdate(customerInformation, updateItemInfo);
                }
                else if (reportType == DownloadReportTypes.FinishDownload)
                {
                    proxyUpdateService.ReportFinishDownloadUpdate(customerInformation, updateItemInfo);
                }
            }
            catch
            {
            }
            finally
            {
                if (proxyUpdateService != null)
                {
                    proxyUpdateService.Dispose();
                }
                proxyUpdateService = null;
            }

        }

        /// <summary>
        /// Passes straight through to VersionManager.
        /// </summary>
        public static Priteza.CommonInternet.TransferData.VersionInfo GetVersionInfoOfDrametroDB(ISanitaryDatabase sanitary)
        {
            return Priteza.InternetUpdate.VersionManager.GetVersionInfoOfDrametroDB(sanitary);

        }

        #endregion


    }

    /// <summary>
    /// What the updates manager, the task manager, the welcome screen and the module's operations
    /// share: finding the server's update for an installed database, telling whether it is up to
    /// date, choosing full or partial tile packets, and opening the pages an update names.
    /// </summary>
    public static class UpdateCommonFunctionality
    {
        /// <summary>
        /// Each overload returns null for a null argument. Otherwise it looks up the newest server
        /// update for the object's installed version.
        /// </summary>
        public static UpdateItemInfo GetUpdateItemInfo(ISanitaryDatabase database)
        {
            return database == null ? null : GetUpdateItemInfo(VersionManager.GetVersionInfoOfSanitaryDatabase(database));
        }

        public static UpdateItemInfo GetUpdateItemInfo(Priteza.Datamodel.Tiles.Brand brand)
        {
            return brand == null ? null : GetUpdateItemInfo(VersionManager.GetVersionInfoOfTileBrand(brand));
        }

        public static UpdateItemInfo GetUpdateItemInfo(Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary.MaterialBrand brand)
        {
            return brand == null ? null : GetUpdateItemInfo(VersionManager.GetVersionInfoOfMaterialDatabase(brand));
        }

        /// <summary>
        /// Looks up the update ID directly, which gives the first item with that ID rather than the
        /// newest of its brand.
        /// </summary>
        public static UpdateItemInfo GetUpdateItemInfo(UpdateItem item)
        {
            return item == null ? null : UpdateItemManager.GetUpdateItemInfo(item.ID);
        }

        /// <summary>
        /// The newest server update of the installed database's type and brand; null when the
        /// server list is not loaded or has none.
        /// </summary>
        private static UpdateItemInfo GetUpdateItemInfo(VersionInfo installed)
        {
            // Returns null here without starting a fetch.
            if (installed == null || installed.ID == null || UpdateItemManager.LatestAvailableUpdatesFromServer == null)
            {
                return null;
            }
            UpdateItemInfo result = null;
            foreach (UpdateItemInfo item in UpdateItemManager.LatestAvailableUpdatesFromServer)
            {
                // Example: the server holds the brand at 1.0, 1.3 and 1.1; 1.3 is returned.
                if (item.Type == installed.Type && string.Equals(item.BrandID, installed.ID, StringComparison.OrdinalIgnoreCase)
                    && (result == null || item.Version > result.Version))
                {
                    result = item;
                }
            }
            return result;
        }

        /// <summary>
        /// Up to date: an installed database of the update's type and brand has its version or a
        /// newer one.
        /// </summary>
        public static bool IsUpToDate(UpdateItemInfo info)
        {
            VersionInfo installed = GetInstalledVersionInfo(info);
            // Example: installed 2.0 and update 2.0 give true; update 2.1 gives false; a brand
            // that isn't installed gives false.
            return installed != null && info.Version != null && installed.Version >= info.Version;
        }

        private static VersionInfo GetInstalledVersionInfo(UpdateItemInfo info)
        {
            if (info == null || info.BrandID == null)
            {
                return null;
            }
            // Reads the cached installed versions of the update's type and takes the first brand
            // match, with the case ignored.
            foreach (UpdateItemInfo installed in UpdateItemManager.GetInstalledDatabasesInfo(info.Type))
            {
                if (string.Equals(installed.BrandID, info.BrandID, StringComparison.OrdinalIgnoreCase))
                {
                    return new VersionInfo(installed.Name, installed.Version, installed.Type, installed.BrandID);
                }
            }
            return null;
        }

        /// <summary>
        /// The server's full information of each update; an update the server list doesn't hold
        /// keeps what the item itself says.
        /// </summary>
        public static List<UpdateItemInfo> ConvertToUpdateItemInfo(List<UpdateItem> items)
        {
            List<UpdateItemInfo> result = new List<UpdateItemInfo>();
            if (items == null)
            {
                return result;
            }
            foreach (UpdateItem item in items)
            {
                // A server item that is found is returned as it is, including any fields set on it
                // elsewhere.
                UpdateItemInfo info = UpdateItemManager.GetUpdateItemInfo(item.ID);
                if (info == null)
                {
                    // Built from the item's own data. NotInstalled is true when no installed
                    // database of that type has the brand.
                    info = new UpdateItemInfo()
                    {
                        ID = item.ID,
                        Name = item.Name,
                        BrandID = item.BrandID,
                        Version = item.Version,
                        Type = item.Type,
                        Size = item.Size,
                        URL = item.URL,
                        UpdateDate = item.UpdateDate,
                        Credentials = item.Credentials,
                        NotInstalled = GetInstalledVersionInfo(new UpdateItemInfo() { BrandID = item.BrandID, Type = item.Type }) == null
                    };
                }
                result.Add(info);
            }
            return result;
        }

        /// <summary>
        /// The loaded sanitary database of the update's brand, or null.
        /// </summary>
        public static ISanitaryDatabase GetSanitaryDatabase(UpdateItemInfo updateItem)
        {
            // A null item and an empty brand ID both give null.
            if (string.IsNullOrEmpty(updateItem?.BrandID))
            {
                return null;
            }
            return Priteza.Framework.Sanitary.SanitaryDatabaseManager.Instance.GetDatabase(updateItem.BrandID);
        }

        /// <summary>
        /// The loaded material database of the update's brand, or null.
        /// </summary>
        public static Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary.MaterialBrand GetMaterialDatabase(UpdateItemInfo updateItem)
        {
            if (string.IsNullOrEmpty(updateItem?.BrandID))
            {
                return null;
            }
            // The first loaded material database whose brand ID matches with the case ignored, or
            // null when there is none.
            return Priteza.Framework.DB.MaterialLibrary.MaterialLibraryDBManager.Instance.GetsDatabases()
                .FirstOrDefault(db => string.Equals(db.BrandID, updateItem.BrandID, StringComparison.OrdinalIgnoreCase));
        }

        public static string GetCultureName(string language)
        {
            return Priteza.Framework.ForceInstall.ProgramForceInstaller.GetCultureName(language);
        }

        public static string GetHomePagePath(UpdateItemInfo updateItem)
        {
            // A null item or a missing home page gives an empty string, so the home page helpers
            // need no null checks of their own.
            return updateItem?.HomePage ?? string.Empty;
        }

        public static bool HasHomePage(UpdateItemInfo updateItem)
        {
            return !string.IsNullOrEmpty(GetHomePagePath(updateItem));
        }

        public static void ShowHomePage(UpdateItemInfo updateItem)
        {
            OpenUrl(GetHomePagePath(updateItem));
        }

        /// <summary>
        /// A restricted update the user may not download: its manufacturer's page tells how to get it.
        /// </summary>
        public static void ShowRestrictedManufacturerUrlInBrowser(UpdateItemInfo updateItem)
        {
            // Falls back to the home page when there is no restricted URL, and does nothing when
            // both are empty.
            OpenUrl(string.IsNullOrEmpty(updateItem?.RestrictedURL) ? GetHomePagePath(updateItem) : updateItem.RestrictedURL);
        }

        /// <summary>
        /// Empty URLs are ignored. A failure to launch is reported, not thrown, so the UI caller
        /// carries on.
        /// </summary>
        private static void OpenUrl(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return;
            }
            try
            {
                System.Diagnostics.Process.Start(url);
            }
            catch (Exception ex)
            {
                ErrorManager.Report("UpdateCommonFunctionality::OpenUrl", ex);
            }
        }

        public static long GetFreeSpaceOfPathInBytes(string path)
        {
            // A relative path is resolved against the current directory before its root drive is
            // taken.
            string root = System.IO.Path.GetPathRoot(System.IO.Path.GetFullPath(path));
            return new System.IO.DriveInfo(root).AvailableFreeSpace;
        }

        /// <summary>
        /// A tile database's additional file is its tile maps packet, downloaded after the database.
        /// </summary>
        public static bool IsAdditionanFileHasTileMaps(UpdateItemInfo updateItem)
        {
            // True only for a tile database update that has an additional file URL.
            return updateItem != null && updateItem.Type == VersionType.TileDB && !string.IsNullOrEmpty(updateItem.AdditionalFileURL);
        }

        /// <summary>
        /// A tile database that isn't installed, or whose update has no partial packet or prefers
        /// the full one, is downloaded whole.
        /// </summary>
        public static bool NeedDowloadFullTileUpdate(UpdateItemInfo updateItem)
        {
            if (updateItem == null || updateItem.Type != VersionType.TileDB)
            {
                return false;
            }
            // Example: an installed database whose update has a partial packet and doesn't prefer
            // the full one gives false, so the partial packet is used. The same database not
            // installed gives true.
            return GetInstalledVersionInfo(updateItem) == null || !updateItem.HasPartialUpdate || updateItem.PreferFullOverPartial;
        }

        /// <summary>
        /// A partial tile packet applies on the installed database when that has the version the
        /// packet requires, or a newer one.
        /// </summary>
        public static bool CanDownloadTilePartialUpdate(UpdateItemInfo updateItem)
        {
            if (updateItem == null || updateItem.Type != VersionType.TileDB || !updateItem.HasPartialUpdate)
            {
                return false;
            }
            VersionInfo installed = GetInstalledVersionInfo(updateItem);
            // A null RequiredVersion lets any installed version qualify. Example: the packet
            // requires 4.0; installed 4.2 gives true, installed 3.9 gives false.
            return installed != null && (updateItem.RequiredVersion == null || installed.Version >= updateItem.RequiredVersion);
        }

        /// <summary>
        /// Each of the three visibility checks is true only while the basket browser is visible and
        /// has a brand of that kind selected.
        /// </summary>
        public static bool IsVisibleSaniBrowser()
        {
            return IsBrowserShowing(DatabaseTypes.Sanitary);
        }

        public static bool IsVisibleTileBrowser()
        {
            return IsBrowserShowing(DatabaseTypes.Tile);
        }

        public static bool IsVisibleMaterialBrowser()
        {
            return IsBrowserShowing(DatabaseTypes.Material);
        }

        /// <summary>
        /// BrandID of the update that carries a data migration; it is downloaded into a temporary
        /// folder instead of the update tasks folder.
        /// </summary>
        public static string MigrationProductName = "Migration";

        /// <summary>
        /// Unloads an installed database and forgets its cached version, so it shows as not
        /// installed.
        /// </summary>
        public static void UninstallDatabase(UpdateItemInfo updateItem)
        {
            // Clears the sanitary or material version cache after unloading. For other types,
            // tiles included, no cache is cleared here.
            UpdateTaskManager.UnloadDatabase(updateItem);
            if (updateItem.Type == VersionType.SaniDB)
                UpdateItemManager.ClearSanyCashedVersionInfo();
            else if (updateItem.Type == VersionType.MaterialDB)
                UpdateItemManager.ClearMaterialCashedVersionInfo();
        }

        /// <summary>
        /// The sanitary browser (ElneNo) fills its list again from the loaded databases.
        /// </summary>
        public static void RemoveSaniDBFromBrowser(ISanitaryDatabase database)
        {
            // The operation runs only when it is registered, and it gets no arguments.
            if (OperationManager.Exist("ISanitary ElneNo::FillSaniBrowserDatabases()"))
                OperationManager.Execute("ISanitary ElneNo::FillSaniBrowserDatabases()", new object[0]);
        }

        /// <summary>
        /// The basket browser leaves the database when it shows it, taking the one of the work mode.
        /// </summary>
        public static void RemoveSaniDBFromBasketBrowserIfNeed(ISanitaryDatabase database)
        {
            Priteza.MiroTo.BasketBrowser.BasketBrowserControl browser = SystemDialogController.Instance.BasketBrowserControl;
            // The brand ID is compared with ==, so here the case matters.
            if (browser.SelectedDatabaseBrand != null && browser.SelectedDatabaseBrand.ID == database.BrandID)
                browser.SetCorrespondingDatabaseToWorkMode(true);
        }

        private static bool IsBrowserShowing(DatabaseTypes databaseType)
        {
            Priteza.MiroTo.BasketBrowser.BasketBrowserControl browser = SystemDialogController.Instance.BasketBrowserControl;
            return browser.Visible && browser.SelectedDatabaseBrand != null && browser.SelectedDatabaseBrand.DatabaseType == databaseType;
        }

        /// <summary>
        /// The portal asks to install an update by its ID: its download starts at once and the
        /// updates manager shows it.
        /// </summary>
        public static void InstallUpdateItem(string downloadID, System.Windows.Forms.Form owner)
        {
            // Parsed with the invariant culture and NumberStyles.Number, so "1,234" gives 1234.
            // Text that isn't a number is ignored.
            decimal id;
            if (!decimal.TryParse(downloadID, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out id))
            {
                return;
            }
            // The fetch runs in the background while the lookup happens at once. If the list isn't
            // loaded yet, the lookup gives null and the method returns.
            UpdateItemManager.GetLatestAvailableUpdateItemsInfoIfNeed();
            UpdateItemInfo info = UpdateItemManager.GetUpdateItemInfo(id);
            if (info == null)
            {
                return;
            }
            UpdateTaskManager.Instance.StartDownloadImmediately(info);
            // An open updates manager is brought forward. Otherwise it opens as a modal dialog on
            // owner and blocks until it closes.
            if (SystemDialogController.Instance.UpdatesManagerForm.Visible)
            {
                SystemDialogController.Instance.UpdatesManagerForm.ShowForm();
            }
            else
            {
                SystemDialogController.Instance.UpdatesManagerForm.ShowDialog(owner);
            }
        }

        /// <summary>
        /// Opens the database browser on the update's kind of database.
        /// </summary>
        public static void ShowCorrespondingBrowserForUpdateItem(System.Windows.Forms.Form owner, UpdateItemInfo updateItem)
        {
            if (updateItem == null)
            {
                return;
            }
            DatabaseTypes databaseType;
            // Sanitary and DrametroDB updates both open the sanitary browser. Any other type
            // leaves the browser untouched.
            switch (updateItem.Type)
            {
                case VersionType.Tile:
                    databaseType = DatabaseTypes.Tile;
                    break;
                case VersionType.Sani:
                case VersionType.DrametroDB:
                    databaseType = DatabaseTypes.Sanitary;
                    break;
                case VersionType.Material:
                    databaseType = DatabaseTypes.Material;
                    break;
                default:
                    return;
            }
            // The side browser is shown first, and then its database type is switched.
            ModuleImpl.MainForm.SidePanel.ShowOpenedSideBrowser();
            SystemDialogController.Instance.BasketBrowserControl.DatabaseTypesChanged(databaseType, true);
        }
    }
}
