/*
 * Builds the observable lists of update entries that the updates manager displays, and sets the
 * display state of each entry. GetUpdateItems takes source lists from UpdateItemManager according
 * to the tab and filter. It converts each UpdateItemInfo through ConvertToUpdateInfoListItem, then
 * narrows the result by search text and orders it. ConvertToUpdateInfoListItem copies names,
 * dates, descriptions and logo paths, then calls SetItemStatus to fill size, progress flags and
 * error text for the chosen status. Installed databases that have no matching server entry are
 * found by comparing type and name, and are appended as Installed. The class keeps no state of its
 * own; all data comes from UpdateItemManager, the settings and the database managers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using Priteza.CommonInternet.TransferData;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Datamodel.Tiles;
using Priteza.Framework;
using Priteza.Framework.Diagnostics.Analyser;
using static Priteza.Framework.Get;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Settings;
using Priteza.Framework.Util.FileUtils;
using Priteza.InternetUpdate;
using Priteza.Web.Services.Model;
using WPFControls.UpdatesManager;

namespace Priteza.MiroTo.OnlineServices.Updates
{
    /// <summary>
    /// Helper class for all GUI relevant purposes and different update methods, to keep the UpdateManagerWindow class clear
    /// </summary>
    public static class UpdateInfoListItemHelper
    {
        /// <summary>
        /// Get the update item by database type and filter type
        /// </summary>
        /// <param name="dbType"></param>
        /// <param name="dbFilterStatusType"></param>
        /// <param name="searchText"></param>
        /// <param name="sortMode"></param>
        /// <returns></returns>
        public static ObservableCollection<UpdateInfoListItem> GetUpdateItems(TabPageTypes dbType, DatabaseFilterStatusTypes dbFilterStatusType = DatabaseFilterStatusTypes.AllUpdates,
            string searchText = "", UpdateItemSortModes sortMode = default(UpdateItemSortModes))
        {
            // While LatestAvailableUpdatesFromServer is null, every tab gets this empty
            // collection, including the Installed tab.
            var updateItems = new ObservableCollection<UpdateInfoListItem>();
            if (UpdateItemManager.LatestAvailableUpdatesFromServer == null)
                return updateItems;

            // The Installed tab lists application and help entries and returns here directly, so
            // searchText and sortMode are never applied to it.
            if (dbType == TabPageTypes.Installed)
            {
                return GetInstalledUpdateItems(dbFilterStatusType);
            }

            // Any tab other than Tiles, Sanitary and Materials maps to VersionType.Unknown, and
            // that value is then passed to UpdateItemManager unchanged.
            var versionType = GetVersionType(dbType);
            // A filter value that none of these branches handles leaves updateItems empty, and
            // only the empty search and sort steps run.
            if (dbFilterStatusType == DatabaseFilterStatusTypes.AllUpdates)
            {
                var items = GetBrandData(versionType);
                foreach (var updateInfoListItem in items)
                {
                    updateItems.Add(updateInfoListItem);
                }
            }
            else if (dbFilterStatusType == DatabaseFilterStatusTypes.NewerVersion)
            {
                updateItems = ConvertToUpdateInfoListItems(UpdateItemManager.GetNewUpdates(versionType), UpdateInfoListItem.UpdateStatusTypes.Available);
            }
            else if (dbFilterStatusType == DatabaseFilterStatusTypes.Installable)
            {
                updateItems = ConvertToUpdateInfoListItems(UpdateItemManager.GetNotInstalledUpdates(versionType), UpdateInfoListItem.UpdateStatusTypes.Installable);
            }
            else if (dbFilterStatusType == DatabaseFilterStatusTypes.NewVersionOrInstallable)
            {
                // Entries with a newer version come first, then entries that are not yet
                // installed, each tagged with its own status.
                var newUpdateItems = UpdateItemManager.GetNewUpdates(versionType);
                foreach (var updateItem in newUpdateItems)
                {
                    updateItems.Add(ConvertToUpdateInfoListItem(updateItem, UpdateInfoListItem.UpdateStatusTypes.Available));
                }
                newUpdateItems = UpdateItemManager.GetNotInstalledUpdates(versionType);
                foreach (var updateItem in newUpdateItems)
                {
                    updateItems.Add(ConvertToUpdateInfoListItem(updateItem, UpdateInfoListItem.UpdateStatusTypes.Installable));
                }
            }
            else if (dbFilterStatusType == DatabaseFilterStatusTypes.AvailableAndInstalled)
            {
                var newUpdateItems = UpdateItemManager.GetNewUpdates(versionType);
                foreach (var updateItem in newUpdateItems)
                    updateItems.Add(ConvertToUpdateInfoListItem(updateItem, UpdateInfoListItem.UpdateStatusTypes.Available));

                // Server entries that match an installed database are listed as Installed, after
                // the Available entries.
                var installedDatabases = UpdateItemManager.GetItemsCorrespondingToInstalledDB(versionType);
                foreach (var updateItem in installedDatabases)
                    updateItems.Add(ConvertToUpdateInfoListItem(updateItem, UpdateInfoListItem.UpdateStatusTypes.Installed));

                // The exclusion list joins the new-update entries and the installed-matching
                // entries; not-installed entries are left out of it.
                var installedDbList = new List<UpdateItemInfo>(newUpdateItems);
                installedDbList.AddRange(installedDatabases);

                // This adds installed databases that have no type-and-name match in the exclusion
                // list, so a locally installed database unknown to the server still appears as
                // Installed.
                var allInstalled = GetListItemsByInstalledDatabase(UpdateItemManager.GetInstalledDatabasesInfo(versionType), installedDbList);
                foreach (var updateItem in allInstalled)
                {
                    updateItems.Add(ConvertToUpdateInfoListItem(updateItem, UpdateInfoListItem.UpdateStatusTypes.Installed));
                }
            }

            if (!string.IsNullOrEmpty(searchText))
            {
                // The search text is trimmed and lowercased once. An item is kept when its display
                // name or its BrandGroup contains the text. For example, "  Sky " becomes "sky"
                // and keeps an item named "Blue Sky".
                string searchLower = searchText.Trim().ToLowerInvariant();
                ObservableCollection<UpdateInfoListItem> filtered = new ObservableCollection<UpdateInfoListItem>();
                foreach (var item in updateItems)
                {
                    bool nameMatch = item.Name != null && item.Name.ToLowerInvariant().Contains(searchLower);
                    bool brandGroupMatch = false;
                    // BrandGroup is only available when the item was built from an UpdateItemInfo;
                    // other source types can match only by name.
                    if (item.SourceType is UpdateItemInfo)
                    {
                        UpdateItemInfo info = item.SourceType as UpdateItemInfo;
                        if (info != null && info.BrandGroup != null)
                        {
                            if (info.BrandGroup.ToLowerInvariant().Contains(searchLower))
                            {
                                brandGroupMatch = true;
                            }
                        }
                    }

                    if (nameMatch || brandGroupMatch)
                    {
                        filtered.Add(item);
                    }
                }
                updateItems = filtered;
            }

            if (!string.IsNullOrEmpty(searchText))
            {
                // With search text, relevance ordering replaces sortMode. An item matched only
                // through its BrandGroup has no index in its name, so it goes after every name
                // match. List.Sort is not stable, so items of equal rank may change places.
                List<UpdateInfoListItem> sortedByRelevance = updateItems.ToList();
                sortedByRelevance.Sort(new SearchResultComparer(searchText));
                updateItems = new ObservableCollection<UpdateInfoListItem>(sortedByRelevance);
            }
            else if (sortMode == UpdateItemSortModes.Name)
            {
                // This is an ascending sort with the default string comparer, which follows the
                // current culture.
                updateItems = new ObservableCollection<UpdateInfoListItem>(updateItems.OrderBy(x => x.Name));
            }
            else if (sortMode == UpdateItemSortModes.CreationTime)
            {
                updateItems = new ObservableCollection<UpdateInfoListItem>(updateItems.OrderByDescending(x => x.UpdateDate));
            }
            else
            {
                // Any other sort mode falls back to newest-first by UpdateDate, the same order as
                // CreationTime.
                updateItems = new ObservableCollection<UpdateInfoListItem>(updateItems.OrderByDescending(x => x.UpdateDate));
            }

            return updateItems;
        }

        /// <summary>
        /// Get the update item for app updates
        /// </summary>
        /// <returns></returns>
        public static UpdateInfoListItem GetInstalledAppUpdateInfoItem()
        {
            // Returns null when UpdateItemManager knows no installed application, so callers must
            // check for null.
            var updateItemInfo = UpdateItemManager.GetInstalledAppUpdateInfo();
            if (updateItemInfo == null)
                return null;

            var infoListItem = ConvertToUpdateInfoListItem(updateItemInfo, UpdateInfoListItem.UpdateStatusTypes.Installed);
            // HideButton is set before UpdateVisibuilityActionButtom is called, so that call sees
            // the hidden state.
            infoListItem.HideButton = true;
            infoListItem.UpdateVisibuilityActionButtom();
            return infoListItem;
        }

        /// <summary>
        /// Map the selected database type of the screen to the needed version type
        /// </summary>
        /// <param name="dbType"></param>
        /// <returns></returns>
        public static VersionType GetVersionType(TabPageTypes dbType)
        {
            // Each check assigns independently; a tab that matches none of them, such as
            // Installed, stays Unknown.
            VersionType versionType = VersionType.Unknown;
            if (dbType == TabPageTypes.Tiles)
                versionType = VersionType.Tiles;
            if (dbType == TabPageTypes.Sanitary)
                versionType = VersionType.Sanitary;
            if (dbType == TabPageTypes.Materials)
                versionType = VersionType.Materials;
            return versionType;
        }

        private static ObservableCollection<UpdateInfoListItem> GetInstalledUpdateItems(DatabaseFilterStatusTypes filterType = DatabaseFilterStatusTypes.AllUpdates)
        {
            var updateItems = new ObservableCollection<UpdateInfoListItem>();
            // 0. filter Application
            List<UpdateItemInfo> newUpdateItems = UpdateItemManager.GetNewUpdates(VersionType.Application);
            foreach (var updateItem in newUpdateItems)
            {
                if (updateItem.BrandID.ToLower() != ProductVersionInfo.ProductName.ToLower())
                    continue;
                updateItems.Add(ConvertToUpdateInfoListItem(updateItem, UpdateInfoListItem.UpdateStatusTypes.Available));
            }
            // With AllUpdates, installed application entries are appended. The exclusion list
            // passed here is the whole application update list, not only the entries that matched
            // the product name.
            if (filterType == DatabaseFilterStatusTypes.AllUpdates)
                updateItems = GetListItemsByInstalledDatabase(VersionType.Application, updateItems, newUpdateItems);
            // 1. filter help
            newUpdateItems = UpdateItemManager.GetNewUpdates(VersionType.Help);
            // Help entries are kept when their lowercased BrandID contains the lowercased
            // CurrentLanguage of the user settings. This applies to both the newer-version and the
            // not-installed help lists.
            var languageHelpID = Get.PritezaSettings.CurrentUserSettings.CurrentLanguage.ToLower();
            foreach (var updateItem in newUpdateItems)
            {
                if (updateItem.BrandID.ToLower().Contains(languageHelpID))
                    updateItems.Add(ConvertToUpdateInfoListItem(updateItem, UpdateInfoListItem.UpdateStatusTypes.Available));
            }

            var notInstalledUpdateItems = UpdateItemManager.GetNotInstalledUpdates(VersionType.Help);
            foreach (var updateItem in notInstalledUpdateItems)
            {
                if (updateItem.BrandID.ToLower().Contains(languageHelpID))
                    updateItems.Add(ConvertToUpdateInfoListItem(updateItem, UpdateInfoListItem.UpdateStatusTypes.Installable));
            }
            // Installed help entries are added only for AllUpdates; other filters show just the
            // Available and Installable help items.
            if (filterType == DatabaseFilterStatusTypes.AllUpdates)
                updateItems = GetListItemsByInstalledDatabase(VersionType.Help, updateItems, newUpdateItems);
            return updateItems;
        }

        private static List<UpdateInfoListItem> GetBrandData(VersionType versionType)
        {
            var list = new List<UpdateInfoListItem>();
            // Items are appended in this order: Available, Installable, Installed, then installed
            // databases that have no server counterpart.
            var newUpdateItems = UpdateItemManager.GetNewUpdates(versionType);
            foreach (var updateItem in newUpdateItems)
            {
                list.Add(ConvertToUpdateInfoListItem(updateItem, UpdateInfoListItem.UpdateStatusTypes.Available));
            }

            var notInstalledUpdateItems = UpdateItemManager.GetNotInstalledUpdates(versionType);
            foreach (var updateItem in notInstalledUpdateItems)
            {
                // A not-installed entry whose conversion throws is left out of the list. Only this
                // loop guards against conversion errors.
                try
                {
                    list.Add(ConvertToUpdateInfoListItem(updateItem, UpdateInfoListItem.UpdateStatusTypes.Installable));
                }
                catch (Exception e)
                {
                }
            }
            var installedDatabases = UpdateItemManager.GetItemsCorrespondingToInstalledDB(versionType);
            foreach (var updateItem in installedDatabases)
            {
                list.Add(ConvertToUpdateInfoListItem(updateItem, UpdateInfoListItem.UpdateStatusTypes.Installed));
            }

            // Not-installed entries are left out of the exclusion list, as in GetUpdateItems.
            var installedDbList = new List<UpdateItemInfo>(newUpdateItems);
            installedDbList.AddRange(installedDatabases);
            var allInstalled = GetListItemsByInstalledDatabase(UpdateItemManager.GetInstalledDatabasesInfo(versionType), installedDbList);
            foreach (var updateItem in allInstalled)
            {
                list.Add(ConvertToUpdateInfoListItem(updateItem, UpdateInfoListItem.UpdateStatusTypes.Installed));
            }
            return list;
        }
        /// <summary>
        /// This overload appends to the collection it is given and returns that same instance, so
        /// callers that reassign the result still hold one collection.
        /// </summary>
        private static ObservableCollection<UpdateInfoListItem> GetListItemsByInstalledDatabase(VersionType versionType, ObservableCollection<UpdateInfoListItem> updateItems, List<UpdateItemInfo> newUpdateItems)
        {
            // Server entries that match installed databases are added as Installed first.
            var installedDatabases = UpdateItemManager.GetItemsCorrespondingToInstalledDB(versionType);
            foreach (var updateItem in installedDatabases)
            {
                updateItems.Add(ConvertToUpdateInfoListItem(updateItem, UpdateInfoListItem.UpdateStatusTypes.Installed));
            }

            var installedDbList = new List<UpdateItemInfo>(newUpdateItems);
            installedDbList.AddRange(installedDatabases);
            // Despite its name, notInstalled holds installed databases that are missing from the
            // server lists. They are still added with the Installed status.
            var notInstalled = GetListItemsByInstalledDatabase(UpdateItemManager.GetInstalledDatabasesInfo(versionType), installedDbList);
            foreach (var updateItem in notInstalled)
            {
                updateItems.Add(ConvertToUpdateInfoListItem(updateItem, UpdateInfoListItem.UpdateStatusTypes.Installed));
            }
            return updateItems;
        }

        /// <summary>
        /// Method comparing both lists and returning only the installed databases that are not contained in the available update items (comparing with the IDs does not work, since the ID can be changed)
        /// </summary>
        /// <param name="installedDatabases"></param>
        /// <param name="availableUpdateItems"></param>
        /// <returns></returns>
        private static List<UpdateItemInfo> GetListItemsByInstalledDatabase(List<UpdateItemInfo> installedDatabases, List<UpdateItemInfo> availableUpdateItems)
        {
            // Returns the installed entries whose Type and case-insensitive Name pair appears
            // nowhere in availableUpdateItems. For example, an installed Tiles entry "Blue Sky" is
            // dropped when the available list has Tiles "BLUE SKY", but it is kept when the only
            // match is a Sanitary "Blue Sky". Duplicate installed entries are each kept.
            var notInstalledDatabases = new List<UpdateItemInfo>();
            foreach (var item in installedDatabases)
            {
                var availableContains = false;
                foreach (var updateItem in availableUpdateItems)
                {
                    // Every installed entry is scanned against the whole available list, stopping
                    // at the first match, so the cost grows with the product of both list sizes.
                    if (item.Type == updateItem.Type && item.Name.ToLowerInvariant() == updateItem.Name.ToLowerInvariant())
                    {
                        availableContains = true;
                        break;
                    }
                }

                if (!availableContains)
                {
                    notInstalledDatabases.Add(item);
                }
            }

            return notInstalledDatabases;
        }

        public static ObservableCollection<UpdateInfoListItem> ConvertToUpdateInfoListItems(List<UpdateItemInfo> updateItemInfos, UpdateInfoListItem.UpdateStatusTypes statusType)
        {
            // A null input gives an empty collection rather than null, so callers can bind or
            // iterate the result directly.
            if (updateItemInfos == null)
                return new ObservableCollection<UpdateInfoListItem>();
            var updateItems = new ObservableCollection<UpdateInfoListItem>();
            foreach (var item in updateItemInfos)
            {
                var updateInfoListItem = ConvertToUpdateInfoListItem(item, statusType);
                updateItems.Add(updateInfoListItem);
            }
            return updateItems;
        }


        /// <summary>
        /// Convert to a generic update list item UpdateInfoListItem, used to display the items per GUI with data binding and a custom WPF control
        /// </summary>
        /// <param name="updateItemInfo"></param>
        /// <param name="statusType"></param>
        /// <returns></returns>
        public static UpdateInfoListItem ConvertToUpdateInfoListItem(UpdateItemInfo updateItemInfo, UpdateInfoListItem.UpdateStatusTypes statusType)
        {
            var updateInfoListItem = new UpdateInfoListItem();
            // The original UpdateItemInfo stays attached as SourceType. SetItemStatus and the
            // search filter read size, required version and BrandGroup back from it.
            updateInfoListItem.SourceType = updateItemInfo;
            updateInfoListItem.ID = updateItemInfo.ID;
            updateInfoListItem.Name = updateItemInfo.Name;
            // A non-empty TranslatedName replaces the raw name for display; application entries
            // get their name rebuilt further down.
            if (!string.IsNullOrEmpty(updateItemInfo.TranslatedName))
            {
                updateInfoListItem.Name = updateItemInfo.TranslatedName;
            }
            // Type holds a localized display label, not the enum value; IsApplicationUpdate keeps
            // the check on the enum.
            updateInfoListItem.Type = ConvertDatabaseTypeToName(updateItemInfo.Type);
            updateInfoListItem.IsApplicationUpdate = updateItemInfo.Type == VersionType.Application;
            // Any exception in this block is swallowed, including an invalid year, month or day
            // built from the version. The dates then keep whatever was set before, and the
            // read-only check below is skipped.
            try
            {
                // An explicit UpdateDate wins. Otherwise Date is used, or a date rebuilt from the
                // version numbers.
                if (updateItemInfo.UpdateDate != null)
                {
                    updateInfoListItem.UpdateDate = updateItemInfo.UpdateDate.Value;
                    updateInfoListItem.Date = GetConvertedUpdateDate(updateItemInfo.UpdateDate.Value);
                }
                else
                {

                    var dt = updateItemInfo.Date;
                    // For database entries with a non-zero Build, Major, Minor and Build are read
                    // as year, month and day. Application and help entries, and any entry with
                    // Build 0, keep Date.
                    if (updateItemInfo.Type != VersionType.Application && updateItemInfo.Type != VersionType.Help && updateItemInfo.Version.Build != 0)
                    {
                        //Correct wron times for databases, build version is the day and minor the month(e.g. if the day is higher than 12),thus the creation hour could lead to a different day, 
                        //when a hour difference to GMT is assumed
                        dt = new DateTime(updateItemInfo.Version.Major, updateItemInfo.Version.Minor, updateItemInfo.Version.Build);
                    }
                    updateInfoListItem.UpdateDate = dt;
                    updateInfoListItem.Date = GetConvertedUpdateDate(dt);
                }

                // In read-only mode only the shown date text is blanked; UpdateDate stays set, so
                // date sorting still works.
                if (CustomerEnvironmentHelper.ShowUpdatesManagerReadOnlyMode())
                    updateInfoListItem.Date = string.Empty;
            }
            catch (Exception e)
            {
            }
            // StatusType is set here and set again inside SetItemStatus below.
            updateInfoListItem.StatusType = statusType;

            // An item is shown as restricted only when it is flagged restricted and downloading is
            // not allowed; a restricted item that can still be downloaded is shown as
            // unrestricted.
            if (updateItemInfo.IsRestricted && !updateItemInfo.CanDownload)
            {
                updateInfoListItem.IsRestricted = true;
            }
            else
            {
                updateInfoListItem.IsRestricted = false;
            }
            updateInfoListItem.NotInstalled = updateItemInfo.NotInstalled;

            // Auto-update shows only when it is enabled globally in the settings and
            // AutoUpdateItemManager accepts this item.
            updateInfoListItem.AutoUpdate = Get.PritezaSettings.EnableAutoUpdate && AutoUpdateItemManager.IsAutoUpdateItem(updateItemInfo);

            if (updateItemInfo.Type == VersionType.Application)
            {
                updateInfoListItem.Description = updateItemInfo.ReleaseNotes;
            }
            else
            {
                updateInfoListItem.Description = updateItemInfo.ChangedCollections;
            }
            // This call comes after SourceType is set, because SetItemStatus reads the size and
            // the required version from it.
            SetItemStatus(updateInfoListItem, statusType);
            updateInfoListItem.ImageFilePath = GetDatabaseUrlLogoFilePath(updateItemInfo);
            updateInfoListItem.ImageLocalFilePath = GetDatabaseLocalFilePath(updateItemInfo);
            if (updateItemInfo.Type == VersionType.Application)
            {
                string versionString;
                if (Get.PritezaSettings.CurrentUserSettings.DevelopersMode)
                {
                    versionString = updateItemInfo.Version.ToString();
                }
                else
                {
                    // Outside developer mode, only three version parts are shown.
                    versionString = updateItemInfo.Version.Major + "." + updateItemInfo.Version.Minor + "." + updateItemInfo.Version.Build;
                }

                // The application name is rebuilt from the untranslated Name, two spaces and the
                // version string, so TranslatedName is never shown for applications.
                updateInfoListItem.Name = updateItemInfo.Name + "  " + versionString;
                updateInfoListItem.ThumbnailHeight = "auto";
            }

            updateInfoListItem.LocalServer = updateItemInfo.HasLocalSever;
            updateInfoListItem.SharedElmentIDs = updateItemInfo.SharedElmentIDs;
            return updateInfoListItem;
        }

        /// <summary>
        /// Method for converting the given date in a displayable format
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static string GetConvertedUpdateDate(DateTime dt)
        {
            // The "dd MMM" format uses the current culture. The year is appended only for years
            // before the current one, so a date in a future year shows no year.
            var date = dt.ToString("dd MMM");
            if (dt.Year < DateTime.Now.Year)
            {
                date += string.Format(" {0}", dt.Year);
            }
            return date;
        }

        public static void SetItemStatus(UpdateInfoListItem infoListItem, UpdateInfoListItem.UpdateStatusTypes statusType, bool notInstalled)
        {
            // The flag is written into the source UpdateItemInfo as well, so a later
            // ConvertToUpdateInfoListItem of the same info copies the same NotInstalled value.
            var updateItemInfo = infoListItem.SourceType as UpdateItemInfo;
            if (updateItemInfo != null)
            {
                updateItemInfo.NotInstalled = notInstalled;
            }

            infoListItem.NotInstalled = notInstalled;
            SetItemStatus(infoListItem, statusType);
        }

        /// <summary>
        /// Method setting the status of the item accoding to the action or update statuses for the update-icon display
        /// </summary>
        /// <param name="infoListItem"></param>
        /// <param name="statusType"></param>
        public static void SetItemStatus(UpdateInfoListItem infoListItem, UpdateInfoListItem.UpdateStatusTypes statusType)
        {
            // These flags are cleared on every status change, so a progress bar, cancel icon or
            // error from a previous state does not linger. UpdateStatus and Size are not cleared
            // here and keep earlier values when a branch does not set them.
            infoListItem.ShowProgressBar = false;
            infoListItem.ShowUpdateImage = false;
            infoListItem.MarqueeProgressBarStyle = false;
            infoListItem.ShowCancelIcon = false;
            infoListItem.ErrorMessage = string.Empty;
            infoListItem.StatusType = statusType;
            var updateItemInfo = infoListItem.SourceType as UpdateItemInfo;
            var sizeInfo = string.Empty;
            if (updateItemInfo != null)
            {
                // Size is treated as bytes and shown in whole megabytes; when that rounds to 0,
                // kilobytes are shown instead. For example, 512000 gives about 0.49 MB, which
                // rounds to 0, so the text is "500 KB.".
                decimal size = Math.Round(updateItemInfo.Size / (1024 * 1024));

                sizeInfo = string.Format("{0} MB.", size);
                if (size == 0)
                {
                    // Small sizes fall through to kilobytes; a size below about half a kilobyte
                    // can still show "0 KB.".
                    size = size = Math.Round(updateItemInfo.Size / (1024));
                    sizeInfo = string.Format("{0} KB.", size);
                }
            }
            // Installed, in-progress, canceled and uninstalled states leave Size as it was.
            if (statusType == UpdateInfoListItem.UpdateStatusTypes.Installed)
            {
            }
            else if (statusType == UpdateInfoListItem.UpdateStatusTypes.Available)
            {
                // When the item needs a newer program than the one running, UpdateStatus names the
                // required version instead of the update state.
                if (updateItemInfo != null && updateItemInfo.RequiredPritezaVersion > VersionManager.GetPritezaVersionInfo().Version)
                {
                    infoListItem.UpdateStatus = "PriteZa " + updateItemInfo.RequiredPritezaVersion + " " + FrameworkStrings.REQUIRED;
                }
                infoListItem.Size = sizeInfo;
            }
            else if (statusType == UpdateInfoListItem.UpdateStatusTypes.Installable)
            {
                if (updateItemInfo != null && updateItemInfo.RequiredPritezaVersion > VersionManager.GetPritezaVersionInfo().Version)
                {
                    infoListItem.UpdateStatus = "PriteZa " + updateItemInfo.RequiredPritezaVersion + " " + FrameworkStrings.REQUIRED;
                }
                infoListItem.Size = sizeInfo;
            }
            else if (statusType == UpdateInfoListItem.UpdateStatusTypes.RequestInProgress)
            {
                infoListItem.Size = sizeInfo;
            }
            else if (statusType == UpdateInfoListItem.UpdateStatusTypes.ExtractionInProgress)
            {
                infoListItem.Size = sizeInfo;
            }
            else if (statusType == UpdateInfoListItem.UpdateStatusTypes.RequestSucceeded)
            {
                infoListItem.Size = sizeInfo;
            }
            else if (statusType == UpdateInfoListItem.UpdateStatusTypes.ExtractionSucceeded)
            {
                infoListItem.Size = sizeInfo;
            }
            else if (statusType == UpdateInfoListItem.UpdateStatusTypes.InstallationInProgress || statusType == UpdateInfoListItem.UpdateStatusTypes.UninstallationInProgress)
            {
            }
            else if (statusType == UpdateInfoListItem.UpdateStatusTypes.InstallationSucceeded)
            {
                // The analytics entry is labelled with the display type and name, for example
                // "Tiles Blue Sky" with an English tiles label.
                UserInteractionAnalyzer.Instance.RecordInstallDatabase(infoListItem.Type + " " + infoListItem.Name);
            }
            else if (statusType == UpdateInfoListItem.UpdateStatusTypes.Canceled || statusType == UpdateInfoListItem.UpdateStatusTypes.UninstallationSucceeded)
            {
            }
            else if (statusType == UpdateInfoListItem.UpdateStatusTypes.InstallationFailed)
            {
                // A failed installation is first blamed on the version requirement. Only when that
                // requirement is met is the task's error message looked up by item ID.
                if (updateItemInfo != null && updateItemInfo.RequiredPritezaVersion > VersionManager.GetPritezaVersionInfo().Version)
                {
                    infoListItem.UpdateStatus = "PriteZa " + updateItemInfo.RequiredPritezaVersion + " " + FrameworkStrings.REQUIRED;
                }
                else
                    infoListItem.ErrorMessage = UpdateTaskManager.Instance.GetErrorMessage(infoListItem.ID);
            }
            else if (statusType == UpdateInfoListItem.UpdateStatusTypes.RequestFailed)
            {
                // Request and extraction failures show the error message that UpdateTaskManager
                // stored for this item ID.
                infoListItem.ErrorMessage = UpdateTaskManager.Instance.GetErrorMessage(infoListItem.ID);
            }
            else if (statusType == UpdateInfoListItem.UpdateStatusTypes.ExtractionFailed)
            {
                infoListItem.ErrorMessage = UpdateTaskManager.Instance.GetErrorMessage(infoListItem.ID);
            }
            else
            {
                // Any status not named above shows the size text.
                infoListItem.Size = sizeInfo;
            }


        }
        /// <summary>
        /// Methods creates the"Not installed"-String (if the databse in installable state), or the "New version"-String, 
        /// if there is an installed database of the type
        /// </summary>
        /// <param name="infoListItem"></param>
        /// <returns></returns>
        private static string GetNotInstalledString(UpdateInfoListItem infoListItem)
        {
            // An item with NotInstalled false has an installed version, so the new-update label is
            // used instead of the not-installed label.
            if (!infoListItem.NotInstalled)
                return FrameworkStrings.HAS_NEW_UPDATE;
            return FrameworkStrings.NOT_INSTALLED;
        }

        /// <summary>
        /// Method getting the url of a logo for the given database, od returning an empty string value
        /// </summary>
        /// <param name="updateItemInfo"></param>
        /// <returns></returns>
        public static string GetDatabaseUrlLogoFilePath(UpdateItemInfo updateItemInfo)
        {
            const string urlTiles = "https://update.example/logos/tiles/";
            const string urlSanitary = "https://update.example/logos/sani/";
            const string urlMaterial = "https://update.example/logos/materials/";
            const string urlPritezaPremiumCover = "https://update.example/logos/PritezaBoxCover/";
            var imageFilePath = string.Empty;
            // Each database type has its own remote folder and file naming; the name is passed
            // through IOUtils.RemoveProhibitedCharsToSpecialSymbol before the folder is prepended.
            if (updateItemInfo.Type == VersionType.Tiles)
            {
                // Tile logos use the wide image. For example, "Blue Sky" becomes
                // "Blue_Sky_wide.jpg" before the IOUtils step.
                var fileName = updateItemInfo.Name.Replace(" ", "_") + "_wide.jpg";
                fileName = IOUtils.RemoveProhibitedCharsToSpecialSymbol(fileName);
                imageFilePath = urlTiles + fileName;
            }
            else if (updateItemInfo.Type == VersionType.Sanitary)
            {
                // Sanitary logos use the brand name followed by ".jpg".
                var fileName = updateItemInfo.Name.Replace(" ", " ") + ".jpg";
                fileName = IOUtils.RemoveProhibitedCharsToSpecialSymbol(fileName);
                imageFilePath = urlSanitary + fileName;
            }
            else if (updateItemInfo.Type == VersionType.Materials)
            {
                var fileName = updateItemInfo.Name.Replace(" ", "_") + ".jpg";
                fileName = IOUtils.RemoveProhibitedCharsToSpecialSymbol(fileName);
                imageFilePath = urlMaterial + fileName;
            }
            else if (updateItemInfo.Type == VersionType.Application)
            {
                // The application cover file is chosen by major version, and any product whose
                // name contains "beta" gets the beta cover instead.
                var fileName = "Priteza_premium_" + updateItemInfo.Version.Major + ".png";
                if (ProductVersionInfo.ProductName.ToLower().Contains("beta"))
                {
                    fileName = "Priteza_Beta.png";
                }
                fileName = IOUtils.RemoveProhibitedCharsToSpecialSymbol(fileName);
                imageFilePath = urlPritezaPremiumCover + fileName;
            }
            else if (updateItemInfo.Type == VersionType.Help)
            {
                // The help entry shares the application cover folder and uses one fixed file name.
                var fileName = "Priteza_help.png";
                fileName = IOUtils.RemoveProhibitedCharsToSpecialSymbol(fileName);
                imageFilePath = urlPritezaPremiumCover + fileName;
            }

            // Other types, such as Unknown, get an empty string.
            return imageFilePath;
        }

        private static string GetDatabaseLocalFilePath(UpdateItemInfo updateItemInfo)
        {
            var localImagePath = string.Empty;
            // Tile and sanitary logos are looked up by name in the loaded databases; an empty
            // string is returned when nothing matches.
            if (updateItemInfo.Type == VersionType.Tiles)
            {
                string correspondingTileImage = UpdateLogoGetter(updateItemInfo);
                localImagePath = correspondingTileImage;
            }
            else if (updateItemInfo.Type == VersionType.Sanitary)
            {
                string correspondingSanitaryImage = SanitaryLogoGetter(updateItemInfo);
                localImagePath = correspondingSanitaryImage;
            }
            else if (updateItemInfo.Type == VersionType.Materials)
            {
                var fileName = Path.Combine(Get.PritezaSettings.MaterialLibraryPath, updateItemInfo.BrandID, updateItemInfo.BrandID + ".jpg");
                localImagePath = "file:///" + fileName;
            }
            return localImagePath;
        }
        private static string GetDateTypeString(DateTime updateDate)
        {
            // Groups a date into labels relative to the current local time. Only dates in the
            // current calendar year get a label finer than OLDER.
            var currentDate = DateTime.Now;
            if (updateDate.Year == currentDate.Year)
            {
                // Today and yesterday compare only month and day; the year check above has already
                // matched the year, and a yesterday that falls in the previous year is caught
                // there.
                if (updateDate.Month == currentDate.Month && updateDate.Day == currentDate.Day)
                {
                    return Priteza.MiroTo.ControlsStrings.TODAY;
                }

                var yesterday = currentDate.AddDays(-1);
                if (updateDate.Month == yesterday.Month && updateDate.Day == yesterday.Day)
                {
                    return Priteza.MiroTo.ControlsStrings.YESTERDAY;
                }

                var lastWeek = currentDate.AddDays(-7);
                // This compares full timestamps against exactly seven days ago. A later date in
                // the same year that is not today also lands here.
                if (updateDate >= lastWeek)
                {
                    return Priteza.MiroTo.ControlsStrings.LAST_WEEK;
                }

                var last30Days = currentDate.AddDays(-30);
                // Within 30 days, the label depends on whether the month is still the current one.
                if (updateDate >= last30Days)
                {
                    if (currentDate.Month == updateDate.Month)
                    {
                        return Priteza.MiroTo.ControlsStrings.EARLIER_THIS_MONTH;
                    }

                    return Priteza.MiroTo.ControlsStrings.LAST_MONTH;
                }

                return Priteza.MiroTo.ControlsStrings.OLDER;
            }
            // Every date from another year is OLDER, even one only a day before New Year.
            return Priteza.MiroTo.ControlsStrings.OLDER;
        }
        private static string UpdateLogoGetter(UpdateItemInfo updateItemInfo)
        {
            // Returns the first brand whose ShortName equals the update name, ignoring case. The
            // path is TileImagesPath, then the brand folder, then the folder name with
            // "_wide.jpg".
            foreach (DictionaryEntry item in TileDBManager.Brands)
            {
                // Every dictionary value is dereferenced as a Brand, so the loop expects only
                // Brand values in TileDBManager.Brands.
                var brand = item.Value as Brand;
                if (brand.ShortName.ToLowerInvariant() == updateItemInfo.Name.ToLowerInvariant())
                {
                    var path = "";
                    var logoName = Path.Combine(Get.PritezaSettings.TileImagesPath, brand.FolderName) + @"\" + brand.FolderName + "_wide.jpg";
                    path = logoName;
                    return path;
                }
            }
            return string.Empty;
        }

        private static string SanitaryLogoGetter(UpdateItemInfo updateItemInfo)
        {
            // Returns the logo of the first sanitary database whose NativeBrandName equals the
            // update name, ignoring case.
            foreach (ISanitaryDatabase database in SanitaryDatabaseManager.Instance.GetAllUniqueDatabases(false))
            {
                if (database.NativeBrandName.ToLowerInvariant() == updateItemInfo.Name.ToLowerInvariant())
                {
                    return database.GetLogoFileName();
                }
            }
            return string.Empty;
        }

        internal static string ConvertDatabaseTypeToName(VersionType type)
        {
            // These are localized labels for display and for the analytics record. The help label
            // comes from ControlsStrings and the other labels from FrameworkStrings; unmapped
            // types give an empty string.
            switch (type)
            {
                case VersionType.Tiles:
                    return FrameworkStrings.TILES;
                case VersionType.Sanitary:
                    return FrameworkStrings.SANITARY;
                case VersionType.Materials:
                    return FrameworkStrings.MATERIALS;
                case VersionType.Application:
                    return FrameworkStrings.APPLICATION;
                case VersionType.Help:
                    return Priteza.MiroTo.ControlsStrings.HELP;
                default:
                    return string.Empty;
            }
        }
        private static DatabaseTypes ConvertToMaterialDatabaseType(VersionType type)
        {
            // Only the three database kinds have a DatabaseTypes counterpart; application, help
            // and unknown map to Unknown.
            switch (type)
            {
                case VersionType.Tiles:
                    return DatabaseTypes.Tile;
                case VersionType.Sanitary:
                    return DatabaseTypes.Sanitary;
                case VersionType.Materials:
                    return DatabaseTypes.Material;
                default:
                    return DatabaseTypes.Unknown;
            }
        }
        /// <summary>
        /// Internal updateItemInfo IComparer class for the filters
        /// </summary>
        class SearchResultComparer : Comparer<UpdateInfoListItem>
        {
            /// <summary>
            /// The search text is stored lowercased once, so each comparison only has to lowercase
            /// the two names.
            /// </summary>
            private string SearchText
            {
                get;
                set;
            }
            public SearchResultComparer(string searchText)
            {
                SearchText = searchText.ToLowerInvariant();
            }
            /// <summary>
            /// Ranks items by where the search text first occurs in the name: an earlier position
            /// sorts first, and no occurrence sorts last. For "sky", "Sky Blue" (0) comes before
            /// "Blue Sky" (5), which comes before "Stone" (−1).
            /// </summary>
            public override int Compare(UpdateInfoListItem p1, UpdateInfoListItem p2)
            {
                var index1 = p1.Name.ToLowerInvariant().IndexOf(SearchText);
                var index2 = p2.Name.ToLowerInvariant().IndexOf(SearchText);
                // Equal positions, including both names lacking the text, count as a tie.
                if (index1 == index2)
                    return 0;
                if (index1 == -1)
                    return 1;
                else if (index2 == -1)
                    return -1;
                else if (index1 > index2)
                    return 1;
                else if (index1 < index2)
                    return -1;

                return 0;
            }
        }

    }
}
