/*
 * Keeps a single list of update tasks keyed by update ID and moves each one through download,
 * optional tile-map download and installation, with two background workers draining a download
 * queue and an installation queue. A download runs on a WebClient, and the worker blocks on
 * syncEvent until the completion handler, a one-minute fallback timer, or a stop or remove call
 * sets it. A finished download is either queued for installation or, for application updates,
 * registered and left for a later prompt. Installation unloads the affected database, runs an
 * external installer process, reloads the database and settles the final status from the result.
 * Every status change goes through ChangeTaskStatus, which raises ItemStatusChanged. The task list
 * is written to an XML file when the system closes and read back in the constructor, where
 * reloading can already start the workers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Tiles;
using Priteza.Framework;
using Priteza.Framework.Coding;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Document.Selectors;
using Priteza.Framework.DB;
using Priteza.Framework.DB.IDM;
using Priteza.Framework.DB.MaterialLibrary;
using Priteza.Framework.DB.Sani;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Framework.Util.FileUtils;
using Priteza.Framework.Util.ZipCompression.Zip;
using Priteza.InternetUpdate;
using Priteza.ItemProcessor;
using Priteza.MiroTo.OnlineServices.Updates.TileUpdate;
using Priteza.Web.Services.Model;
using WPFControls.UpdatesManager;
using CommonInternet = Priteza.CommonInternet;
using ErrorManager = Priteza.Framework.Diagnostics.ErrorManager;

namespace Priteza.MiroTo.OnlineServices.Updates;

public partial class UpdateTaskManager
{
    /// <summary>
    /// Created on first read of Instance; the getter has no locking, so the first access decides
    /// which thread constructs it.
    /// </summary>
    private static UpdateTaskManager instance;

    /// <summary>
    /// The source of truth for task status. Queues hold UpdateItemInfo objects, but
    /// ChangeTaskStatus and the workers look items up here by ID, so an item whose entry is gone is
    /// skipped or ignored.
    /// </summary>
    private Dictionary<decimal, UpdateTaskItem> tasks = new Dictionary<decimal, UpdateTaskItem>();
    /// <summary>
    /// Drained front to back by ProcessDownloadTasks; StartDownloadImmediately and Run push items
    /// to the front with AddFirst.
    /// </summary>
    private LinkedQueue<UpdateItemInfo> downloadQueue = new LinkedQueue<UpdateItemInfo>();
    /// <summary>
    /// Drained by ProcessInstallationTasks, which retries the head item until CanInstall allows it.
    /// </summary>
    private LinkedQueue<UpdateItemInfo> installationQueue = new LinkedQueue<UpdateItemInfo>();
    /// <summary>
    /// Run fills it with tasks that stopped during the tile-map phase; RemoveTaskItem takes items
    /// out of it.
    /// </summary>
    private LinkedQueue<UpdateItemInfo> downloadTileMapsQueue = new LinkedQueue<UpdateItemInfo>();

    /// <summary>
    /// Starts unsignalled and is reset before each async transfer, so WaitOne in DownloadUpdateItem
    /// waits for that transfer only; Stop and RemoveTaskItem set it to release a blocked worker.
    /// </summary>
    private ManualResetEvent syncEvent = new ManualResetEvent(false);

    /// <summary>
    /// Carries a 0-100 value from TileMapsDownloader, forwarded through
    /// NotifyDownloadItemProgressPercentageChanged while tile maps download.
    /// </summary>
    public delegate void DownloadProgressChangedDelegate(int persentage, UpdateItemInfo updateItem);
    public event DownloadProgressChangedDelegate DownloadItemProgressPercentageChanged;
    public event EventHandler DownloadTasksComplete;
    public event ProgressChangedEventHandler TotalUpdatesInstalled;
    public event EventHandler CountTasksChanged;
    public delegate void DownloadErrorDelegate(Exception ex);
    /// <summary>
    /// Static, so handlers attached before the singleton exists still receive it; raised with the
    /// stored exception after a failed transfer.
    /// </summary>
    public static event DownloadErrorDelegate DownloadError;
    public delegate void ItemStatusChangedDelegate(UpdateItemInfo updateItem, UpdateInfoListItem.UpdateStatusTypes status);
    /// <summary>
    /// A public delegate field rather than an event, so a caller may replace it with assignment; it
    /// runs on whichever thread changed the status, often a worker thread.
    /// </summary>
    public ItemStatusChangedDelegate ItemStatusChanged;

    public event EventHandler<UpdateItemInfo> UpdateItemInstalled;
    public event EventHandler<UpdateItemInfo> DatabasesReloaded;
    /// <summary>
    /// Forwards the raw WebClient progress arguments, with CurrentDownloadItem as the sender.
    /// </summary>
    public event DownloadProgressChangedEventHandler DownloadItemProgressChanged;

    /// <summary>
    /// The client of the transfer in progress, kept so StopDownloadCurrentUpdateItem can call
    /// CancelAsync; it is null between downloads.
    /// </summary>
    private WebClient CurrWebClient { get; set; }
    /// <summary>
    /// Written by WebClient_DownloadFileCompleted and read by DownloadUpdateItem after syncEvent is
    /// released.
    /// </summary>
    private bool DownloadWasCancelled { get; set; }
    public Exception DownloadException { get; private set; }

    /// <summary>
    /// Non-null only while DownloadUpdateItem is transferring; StartDownloadImmediately uses it to
    /// find the transfer it must interrupt.
    /// </summary>
    public UpdateItemInfo CurrentDownloadItem { get; private set; }
    public UpdateItemInfo CurrentInstallingItem { get; private set; }
    public UpdateItemInfo CurrentDownloadTileMapsItem { get; private set; }


    /// <summary>
    /// Set by StopDownloadCurrentUpdateItem and cleared at the start of each DownloadUpdateItem
    /// call.
    /// </summary>
    private bool StopDownloadCurrentItem { get; set; }
    /// <summary>
    /// When set together with StopDownloadCurrentItem, the interrupted item goes back to
    /// StatusInQueue instead of StatusDownloadingHalted.
    /// </summary>
    private bool StopDownloadCurrentItemWithStoreInQueue { get; set; }
    private bool StopDownloadCurrentTileMaps { get; set; }

    private Task CurrentDownloadTask { get; set; }
    private Task CurrentInstallationTask { get; set; }

    private Task CurrentDownloadTileMapsTask { get; set; }

    /// <summary>
    /// The cancel flags are checked once per loop pass by the workers; Start and StartInstallation
    /// clear them when they spawn a new worker.
    /// </summary>
    private bool CancelDownloadTasks { get; set; }
    private bool CancelDownloadTileMapsTasks { get; set; }
    private bool CancelInstallTasks { get; set; }

    /// <summary>
    /// Subscribing before LoadTaskFromFile matters, because loading can already enqueue items and
    /// start the workers, or prompt and exit the application.
    /// </summary>
    private UpdateTaskManager()
    {
        Get.UIManager.SystemClosedEvent += OnSystemClosedEvent;
        NetworkHelper.ConnectionRestored += OnConnectionRestored;

        LoadTaskFromFile();
    }

    /// <summary>
    /// Non-null only while RemoveTaskItems runs, so the workers can skip items that are being
    /// removed in the meantime.
    /// </summary>
    private List<UpdateItemInfo> UpdateItemInfoToRemove { get; set; }

    public static UpdateTaskManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UpdateTaskManager();
            }
            return instance;
        }
    }

    private Dictionary<decimal, UpdateTaskItem> Tasks
    {
        get { return tasks; }
    }

    private LinkedQueue<UpdateItemInfo> DownloadQueue
    {
        get { return downloadQueue; }
    }

    private LinkedQueue<UpdateItemInfo> InstallationQueue
    {
        get { return installationQueue; }
    }

    private LinkedQueue<UpdateItemInfo> DownloadTileMapsQueue
    {
        get { return downloadTileMapsQueue; }
    }

    /// <summary>
    /// Counts every task not yet StatusInstalled, including tasks that ended with errors or were
    /// halted.
    /// </summary>
    public int CountActiveTasks
    {
        get
        {
            int count = 0;
            foreach (var task in Tasks)
            {
                if (task.Value.UpdateStatusType != UpdateInfoListItem.UpdateStatusTypes.StatusInstalled)
                    count++;
            }
            return count;
        }
    }

    public int AllTasksCount
    {
        get { return Tasks.Count; }
    }

    /// <summary>
    /// Only list items whose SourceType is an UpdateItemInfo are queued; any other source is
    /// ignored without notification.
    /// </summary>
    public void AddToTask(UpdateInfoListItem updateListItem)
    {
        UpdateItemInfo updateItem = updateListItem.SourceType as UpdateItemInfo;
        if (updateItem != null)
        {
            AddToDownloadQueue(updateItem);
            NotifyCountTasksChanged();
        }
    }

    public void AddToTask(UpdateItemInfo updateItem)
    {
        AddToDownloadQueue(updateItem);
        NotifyCountTasksChanged();
    }

    public void AddToTaskUpdateItem(UpdateItemInfo updateItem)
    {
        AddToDownloadQueue(updateItem);
        NotifyCountTasksChanged();
    }

    /// <summary>
    /// Registers the task with no status change, no queueing and no events, so it only shows up in
    /// lists and counts.
    /// </summary>
    public void AddToTaskSilent(UpdateItemInfo updateItem)
    {
        if (!Tasks.ContainsKey(updateItem.ID))
        {
            var taskItem = new UpdateTaskItem(updateItem);
            Tasks.Add(updateItem.ID, taskItem);
        }
    }

    /// <summary>
    /// An item that is already tracked and already queued keeps its place: only its status and
    /// full-update flag are refreshed and the worker is restarted. An item that is tracked but not
    /// queued, such as one that failed, is queued again at the back.
    /// </summary>
    public void AddToDownloadQueue(UpdateItemInfo updateItem, bool forceDownloadFullUpdate = false)
    {
        if (Tasks.ContainsKey(updateItem.ID))
        {
            if (DownloadQueue.Contains(updateItem))
            {
                ChangeTaskStatus(updateItem, UpdateInfoListItem.UpdateStatusTypes.StatusInQueue);
                Tasks[updateItem.ID].ForceDownloadFullUpdate = forceDownloadFullUpdate;
                Start();
                NotifyTotalUpdatesInstalled();
                return;
            }
        }
        else
        {
            var taskItem = new UpdateTaskItem(updateItem);
            Tasks.Add(updateItem.ID, taskItem);
        }

        ChangeTaskStatus(updateItem, UpdateInfoListItem.UpdateStatusTypes.StatusInQueue);
        Tasks[updateItem.ID].ForceDownloadFullUpdate = forceDownloadFullUpdate;
        DownloadQueue.Enqueue(updateItem);
        Start();
        NotifyTotalUpdatesInstalled();
    }

    /// <summary>
    /// Untracked items are ignored, because installation reads the downloaded paths from the task
    /// entry.
    /// </summary>
    public void AddToInstallQueue(UpdateItemInfo updateItem)
    {
        if (!Tasks.ContainsKey(updateItem.ID))
            return;

        InstallationQueue.Enqueue(updateItem);
        ChangeTaskStatus(updateItem, UpdateInfoListItem.UpdateStatusTypes.StatusWaitingForInstallation);
        StartInstallation();
    }

    /// <summary>
    /// Accepts only application updates. The item is queued and marked
    /// StatusDownloadedSuccessfully, but the installation worker is not started here, so it waits
    /// for the next StartInstallation or Run.
    /// </summary>
    public void AddToProgramInstallQueueSilent(UpdateItemInfo updateItem, string pathToFile)
    {
        if (updateItem.Type != CommonInternet.TransferData.VersionType.PritezaApp)
            return;

        if (!Tasks.ContainsKey(updateItem.ID))
        {
            var taskItem = new UpdateTaskItem(updateItem);
            Tasks.Add(updateItem.ID, taskItem);
        }

        if (!string.IsNullOrEmpty(pathToFile))
            Tasks[updateItem.ID].DownloadedFilePath = pathToFile;

        InstallationQueue.Enqueue(updateItem);
        ChangeTaskStatus(updateItem, UpdateInfoListItem.UpdateStatusTypes.StatusDownloadedSuccessfully);
    }

    /// <summary>
    /// Moves an item to the head of the download queue and interrupts the current transfer.
    /// Example: with A downloading and [B, C] queued, asking for D gives [D, A, B, C]; A restarts
    /// after D from the beginning, because its partial file is deleted.
    /// </summary>
    public void StartDownloadImmediately(UpdateItemInfo updateItem)
    {
        if (CurrentDownloadItem != null && CurrentDownloadItem.ID == updateItem.ID) return;
        if (CurrentDownloadTileMapsItem != null && CurrentDownloadTileMapsItem.ID == updateItem.ID) return;

        // With nothing queued and nothing downloading there is nothing to interrupt, so the item
        // goes through the normal enqueue path.
        if (DownloadQueue.Count == 0 && CurrentDownloadItem == null)
        {
            AddToDownloadQueue(updateItem);
        }
        else
        {
            // Если обновление уже в очереди, то удаляем из очереди.
            if (Tasks.ContainsKey(updateItem.ID))
            {
                if(DownloadQueue.Contains(updateItem))
                    DownloadQueue.Remove(updateItem);
            }
            else
            {
                var taskItem = new UpdateTaskItem(updateItem);
                Tasks.Add(updateItem.ID, taskItem);
            }

            // Если сейчас другое обновление загружается, то нужно его вернуть в очередь.
            UpdateItemInfo saveCurrentDownloadItem = CurrentDownloadItem;
            if (saveCurrentDownloadItem != null)
                DownloadQueue.AddFirst(saveCurrentDownloadItem);
            
            DownloadQueue.AddFirst(updateItem);
            // This flag must be set before the stop call, so that DownloadUpdateItem, which checks
            // it first, requeues the interrupted item instead of marking it halted.
            StopDownloadCurrentItemWithStoreInQueue = true;
            StopDownloadCurrentUpdateItem();
            // Blocks the calling thread until the transfer ends or another caller sets syncEvent;
            // if nothing is transferring at this moment, only such an external Set releases it.
            syncEvent.WaitOne();
            
            if (saveCurrentDownloadItem != null)
            {
                ChangeTaskStatus(saveCurrentDownloadItem, UpdateInfoListItem.UpdateStatusTypes.StatusInQueue);
            }
            
            Start();
        }

        NotifyCountTasksChanged();
    }

    public void RemoveAllTasks()
    {
        List<UpdateItemInfo> removeItems = new List<UpdateItemInfo>();
        foreach (UpdateTaskItem item in Tasks.Values)
        {
            removeItems.Add(item.UpdateItemInfo);    
        }

        RemoveTaskItems(removeItems);
    }

    // We shall use this way because we receive the updateItems already coping,
    // but UpdateItemInfo didn't implement IEquatable method.
    public void RemoveTaskItems(List<UpdateItemInfo> updateItems)
    {
        // Published before anything is removed, so a worker that dequeues one of these items
        // meanwhile skips it; the finally clears it on every exit.
        UpdateItemInfoToRemove = updateItems;
        try
        {
            if (updateItems.Count == Tasks.Count)
                Stop();

            foreach (UpdateItemInfo item in updateItems)
            {
                if (GetTaskStatus(item) == UpdateInfoListItem.UpdateStatusTypes.StatusInstallationInProgress)
                    continue; // can not remove items being installed.
                RemoveTaskItem(item, false);
            }

            NotifyTotalUpdatesInstalled();
            NotifyCountTasksChanged();
        }
        finally
        {
            UpdateItemInfoToRemove = null;
        }
    }

    /// <summary>
    /// Uses List.Contains, so a match depends on how UpdateItemInfo compares for equality.
    /// </summary>
    private bool IsItemInfoForRemove(UpdateItemInfo updateItem)
    {
        var result = UpdateItemInfoToRemove != null &&
               UpdateItemInfoToRemove.Contains(updateItem);
        return result;

    }

    /// <summary>
    /// Stops a running transfer without notification and sets syncEvent so the blocked worker wakes
    /// up. The item is then taken out of all three queues, looked up by ID through GetByID, before
    /// its entry is dropped.
    /// </summary>
    public void RemoveTaskItem(UpdateItemInfo updateItem, bool notify = true)
    {
        if (!Tasks.ContainsKey(updateItem.ID))
            return;

        if (Tasks[updateItem.ID].UpdateStatusType == UpdateInfoListItem.UpdateStatusTypes.StatusDownloading)
        {
            StopDownloadCurrentUpdateItem(false);
            //Генерируем событие для того что бы вышли из ожидания события.
            syncEvent.Set();
        }

        if (DownloadQueue.Contains(updateItem))
            DownloadQueue.Remove(DownloadQueue.GetByID(updateItem));

        if (InstallationQueue.Contains(updateItem))
            InstallationQueue.Remove(InstallationQueue.GetByID(updateItem));

        // Tile maps run inside the installation, so stopping them makes that installation end with
        // StatusInstallationInterrupted.
        if (Tasks[updateItem.ID].UpdateStatusType == UpdateInfoListItem.UpdateStatusTypes.StatusDownloadingTileMaps)
            StopDownloadCurrentTileMapsItem();

        if (DownloadTileMapsQueue.Contains(updateItem))
            DownloadTileMapsQueue.Remove(DownloadTileMapsQueue.GetByID(updateItem));

        Tasks.Remove(updateItem.ID);

        if (notify)
        {
            NotifyTotalUpdatesInstalled();
            NotifyCountTasksChanged();
        }
    }
     
    /// <summary>
    /// Unknown IDs return the enum's zero value, which callers treat as "not tracked".
    /// </summary>
    public UpdateInfoListItem.UpdateStatusTypes GetTaskStatus(decimal itemID)
    {
        UpdateInfoListItem.UpdateStatusTypes type = 0;
        if (Tasks.ContainsKey(itemID))
        {
            type = Tasks[itemID].UpdateStatusType;
        }

        return type;
    }
    
    public UpdateInfoListItem.UpdateStatusTypes GetTaskStatus(UpdateItemInfo updateItem)
    {
        return GetTaskStatus(updateItem.ID);
    }

    public UpdateTaskItem GetTaskItem(UpdateItemInfo updateItemInfo)
    {
        if (!Tasks.ContainsKey(updateItemInfo.ID))
            return null;

        return Tasks[updateItemInfo.ID];
    }

    /// <summary>
    /// ID 0 always counts as absent; DownloadUpdateItem sends such items to a temporary folder
    /// instead of a per-ID folder.
    /// </summary>
    public bool IsContainsInTasks(decimal itemID)
    {
        if (itemID == 0)
            return false;

        if (Tasks.ContainsKey(itemID))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Checks only the first application-type task that GetApplicationItem finds, in dictionary
    /// order.
    /// </summary>
    public bool HasDownloadedProgramUpdate()
    {
        UpdateItemInfo appUpdateItemInfo = Instance.GetApplicationItem();
        if (appUpdateItemInfo != null && GetTaskStatus(appUpdateItemInfo.ID) == UpdateInfoListItem.UpdateStatusTypes.StatusDownloadedSuccessfully)
        {
            return true;
        }
        return false;
    }

    public string GetErrorMessage(decimal itemID)
    {
        if (Tasks.ContainsKey(itemID))
        {
            return Tasks[itemID].ErrorMessage;
        }
        return string.Empty;
    }

    /// <summary>
    /// Body of the download worker started by Start. It downloads queued items one at a time; each
    /// DownloadUpdateItem call blocks until its transfer ends. An exception marks that item as
    /// failed and the loop continues. DownloadTasksComplete is raised only when the loop was not
    /// cancelled.
    /// </summary>
    private void ProcessDownloadTasks()
    {
        if (DownloadQueue.Count == 0)
        {
            // Clearing the reference lets the next Start create a new worker.
            CurrentDownloadTask = null;
            return;
        }

        var item = DownloadQueue.Dequeue();
        while (item != null)
        {
            // Checked before each item, so a cancelled transfer goes through its own stop handling
            // before the loop ends.
            if (CancelDownloadTasks)
                break;

            if (IsItemInfoForRemove(item))
                continue;

            try
            {
                // If the entry was removed meanwhile, the indexer throws and the catch records the
                // error, which ChangeTaskStatus then ignores for the unknown ID.
                DownloadUpdateItem(item, Tasks[item.ID].ForceDownloadFullUpdate);
            }
            catch (Exception ex)
            {
                CurrentDownloadItem = null;
                ChangeTaskStatus(item, UpdateInfoListItem.UpdateStatusTypes.StatusDownloadingError, ex.Message);
            }

            if (DownloadQueue.Count > 0)
                item = DownloadQueue.Dequeue();
            else
                item = null;
        }

        if (!CancelDownloadTasks)
        {
            if(DownloadTasksComplete != null)
                DownloadTasksComplete(this, new EventArgs());
        }

        // Cleared even after a cancelled run, so Start can create a new worker later.
        CurrentDownloadTask = null;
    }

    /// <summary>
    /// Body of the installation worker started by StartInstallation. It installs queued items in
    /// order, waits in 20 ms steps while CanInstall refuses the head item, and reports total
    /// progress after each item and at the end.
    /// </summary>
    private void ProcessInstallationTasks()
    {
        if (InstallationQueue.Count == 0)
        {
            NotifyTotalUpdatesInstalled();
            CurrentInstallationTask = null;
            return;
        }

        var item = InstallationQueue.Dequeue();
        while (item != null)
        {
            if (CancelInstallTasks)
                break;

            if (IsItemInfoForRemove(item))
                continue;

            // The same item is checked again on the next pass, so a refused item holds up
            // everything behind it until the blocking window or work mode changes.
            if (!CanInstall(item))
            {
                Thread.Sleep(20);
                continue;
            }

            // Items removed from the task list after they were queued are dequeued but not
            // installed.
            if(Tasks.ContainsKey(item.ID))
                InstallUpdateItem(item, Tasks[item.ID].DownloadedFilePath, Tasks[item.ID].DownloadedAdditionalFilePath);

            if (InstallationQueue.Count > 0)
                item = InstallationQueue.Dequeue();
            else
                item = null;

            NotifyTotalUpdatesInstalled();
        }
        NotifyTotalUpdatesInstalled();
        CurrentInstallationTask = null;
    }

    public void NotifyCountTasksChanged()
    {
        if (CountTasksChanged != null)
        {
            CountTasksChanged(this, new EventArgs());
        }
    }

    /// <summary>
    /// Reports how many tasks are installed as "installed of total" and as a percentage, using
    /// integer division. Example: 5 tasks, 2 installed and 1 downloading give "2 of 5" and 100*2/5
    /// = 40. With no tasks, or with none in an active state, it reports 0 and an empty message.
    /// </summary>
    public void NotifyTotalUpdatesInstalled()
    {
        if (TotalUpdatesInstalled == null)
            return;
        
        if (Tasks.Count == 0)
        {
            TotalUpdatesInstalled(this, new ProgressChangedEventArgs(0, ""));
            return;
        }

        int installed = 0;
        int inProgressCount = 0;

        foreach (var task in Tasks)
        {
            if (task.Value.UpdateStatusType == UpdateInfoListItem.UpdateStatusTypes.StatusInstalled)
            {
                installed++;
            }
            // Only these states count as in progress; with none of them present, an all-installed
            // list also reports 0.
            if (task.Value.UpdateStatusType == UpdateInfoListItem.UpdateStatusTypes.StatusDownloading ||
                task.Value.UpdateStatusType == UpdateInfoListItem.UpdateStatusTypes.StatusInstallationInProgress ||
                task.Value.UpdateStatusType == UpdateInfoListItem.UpdateStatusTypes.StatusInQueue ||
                task.Value.UpdateStatusType == UpdateInfoListItem.UpdateStatusTypes.StatusWaitingToBeDownloaded ||
                task.Value.UpdateStatusType == UpdateInfoListItem.UpdateStatusTypes.StatusDownloadingTileMaps ||
                task.Value.UpdateStatusType == UpdateInfoListItem.UpdateStatusTypes.StatusWaitingForInstallation
                )
            {
                inProgressCount++;
            }
        }

        if (inProgressCount == 0)
        {
            TotalUpdatesInstalled(this, new ProgressChangedEventArgs(0, ""));
            return;
        }
        string message = installed + " of " + Tasks.Count;
        int progressPersentage = 0;

        if (installed != 0)
            progressPersentage = 100 * installed / Tasks.Count;

        TotalUpdatesInstalled(this, new ProgressChangedEventArgs(progressPersentage, message));
    }

    /// <summary>
    /// Decides whether an item may be installed now. For every product name except the one compared
    /// here, the main form must exist and be initialized. The item is then allowed outright when
    /// there is no main form, when MinimizeBox is true, or when the updates manager form is
    /// visible. Otherwise a database update is held back while its browser is visible or the UI
    /// runs in a work mode that uses that database.
    /// </summary>
    private bool CanInstall(UpdateItemInfo updateItem)
    {
        if (Application.ProductName != "PriteZa Server")
        {
            if (ModuleImpl.MainForm == null || !ModuleImpl.MainForm.IsInitialize())
                return false;
        }

        if (ModuleImpl.MainForm == null || ModuleImpl.MainForm.MinimizeBox)
            return true;

        if (SystemDialogController.Instance.UpdatesManagerForm.Visible)
            return true;

        // Sanitary and Drametro updates share one check; types not named in these branches are
        // always allowed.
        if (updateItem.Type == CommonInternet.TransferData.VersionType.SaniDB ||
            updateItem.Type == CommonInternet.TransferData.VersionType.DrametroDB)
        {
            if (UpdateCommonFunctionality.IsVisibleSaniBrowser())
                return false;

            if (Priteza.Framework.Get.UIManager.WorkMode == WorkModes.SaniBrowserOnly ||
                Priteza.Framework.Get.UIManager.WorkMode == WorkModes.SaniwareBrowserOnly)
                return false;
        }
        else if (updateItem.Type == CommonInternet.TransferData.VersionType.TileDB)
        {
            if (UpdateCommonFunctionality.IsVisibleTileBrowser())
                return false;

            if (Priteza.Framework.Get.UIManager.WorkMode == WorkModes.TileBrowserOnly ||
                Priteza.Framework.Get.UIManager.WorkMode == WorkModes.GroutBrowserOnly ||
                Priteza.Framework.Get.UIManager.WorkMode == WorkModes.SanitileBrowserOnly ||
                Priteza.Framework.Get.UIManager.WorkMode == WorkModes.TypologyEditor)
                return false;
        }
        else if (updateItem.Type == CommonInternet.TransferData.VersionType.MaterialDB)
        {
            if (UpdateCommonFunctionality.IsVisibleMaterialBrowser())
                return false;

            if (Priteza.Framework.Get.UIManager.WorkMode == WorkModes.MaterialBrowserOnly ||
                Priteza.Framework.Get.UIManager.WorkMode == WorkModes.MaterialDesigner)
                return false;
        }

        return true;
    }

    /// <summary>
    /// Runs one download synchronously on the calling thread. It resolves full update information,
    /// checks disk space and folder rights, picks the URL, fetches the main file and the optional
    /// additional file, and then decides the outcome from the stop flags, the stored exception and
    /// the file sizes. On success, application updates are registered and marked downloaded, and
    /// other types are queued for installation if addToInstallationQueue is set.
    /// </summary>
    public void DownloadUpdateItem(UpdateItemInfo updateItem, bool forceDownloadFullUpdate = false, bool addToInstallationQueue = true, bool getUpdateItemById = false)
    {
        ChangeTaskStatus(updateItem, UpdateInfoListItem.UpdateStatusTypes.StatusDownloading);
        // All per-transfer flags are reset here because they are shared with the completion
        // handler and with the stop calls from earlier downloads.
        DownloadWasCancelled = false;

        StopDownloadCurrentItem = false;
        StopDownloadCurrentItemWithStoreInQueue = false;
        DownloadException = null;
        CurrentDownloadItem = null;

        if (!CheckDiskSpaceForDownload(updateItem))
        {
            ChangeTaskStatus(updateItem, UpdateInfoListItem.UpdateStatusTypes.StatusDownloadingError, Priteza.MiroTo.ControlsStrings.NOT_ENOUGH_DISK_SPACE);
            return;
        }

        string errorMessage = string.Empty;

        UpdateItemInfo updateItemInfo = null;
        // при вызове вручную, для скачки обновления, нам точно известно, какое обновление нам нужно - локальное или с сайта,
        // поэтому можно получить по его id информацию о нем, по этому мы возвращаем указанное обновление.
        if (updateItem.IsLocalRegisteredUpdate)
        {
            updateItemInfo = updateItem;
        }
        else if (getUpdateItemById)
        {
            // The caller already knows which update it wants, so the information is requested by
            // update ID.
            updateItemInfo = UpdateItemManager.GetFullInformationOfUpdateItemInfo(updateItem, out errorMessage, getbyUpdateID: true);
        }
        else
        {
            var getUpdateItem = UpdateItemManager.GetClientUpdateItemInfo(updateItem);
            // обновление может начаться автоматически, в этом случае для дальнецшей работы передаем сам обновление.
            if (getUpdateItem != null)
            {
                updateItemInfo = UpdateItemManager.GetFullInformationOfUpdateItemInfo(getUpdateItem, out errorMessage);
            }
            // иначе получаем обновление с сервера, так как пользователь явно выбрал его для установки.
            else
            {
                updateItemInfo = UpdateItemManager.GetFullInformationOfUpdateItemInfo(updateItem, out errorMessage);
            }

        }

        if (updateItemInfo == null)
        {
            ChangeTaskStatus(updateItem, UpdateInfoListItem.UpdateStatusTypes.StatusDownloadingError, errorMessage);
            return;
        }
        // The resolved information can carry a different ID than the requested item. It then has
        // to pass the version check, takes over the original ID so the Tasks key stays the same,
        // and replaces the task entry with one built from the resolved information.
        if (updateItem.ID != updateItemInfo.ID)
        {
            if (updateItemInfo.RequiredPritezaVersion > VersionManager.GetPritezaVersionInfo().Version)
            {
                ChangeTaskStatus(updateItem, UpdateInfoListItem.UpdateStatusTypes.StatusDownloadingError, String.Format(FrameworkStrings.THIS_UPDATE_REQUIRES_PRITEZA_VERSION_TO_BE_INSTALLED, updateItem.RequiredPritezaVersion));
                return;
            }

            updateItemInfo.ID = updateItem.ID;
            this.Tasks[updateItem.ID] = new UpdateTaskItem(updateItemInfo);
        }

        string errorPath;
        if (!CheckPermissionsToFolderForUpdate(updateItem, out errorPath))
        {
            string errorMessageToDisplay = "";
            errorMessageToDisplay = FrameworkStrings.PERMISSION_PROBLEMS + " " + errorPath;
            ChangeTaskStatus(updateItem, UpdateInfoListItem.UpdateStatusTypes.StatusDownloadingError, errorMessageToDisplay);
            return;
        }

        // From here on updateItem is the resolved information, still keyed by the original ID.
        updateItem = updateItemInfo;

        CurrentDownloadItem = updateItem;
        WebClient webClient = new WebClient();
        webClient.Credentials = StringCoderHelper.CreateNetworkCredential(updateItem.Credentials);

        webClient.DownloadProgressChanged += WebClient_DownloadProgressChanged;
        webClient.DownloadFileCompleted += WebClient_DownloadFileCompleted;

        CurrWebClient = webClient;

        var downloadDir = Guid.NewGuid().ToString("N").Replace("-", "");
        // The default folder is InternetUpdatesPath\UpdateTasks\<Type>_<ID>; for example, a TileDB
        // item with ID 42 goes to "TileDB_42".
        string downloadPath = Path.Combine(Get.PritezaSettings.InternetUpdatesPath, "UpdateTasks",
            updateItem.Type.ToString() + "_" + updateItem.ID.ToString());

        // Items without an ID get a unique folder under the system temp path, named after Key.
        if (updateItem.ID == 0)
            downloadPath = Path.Combine(Path.GetTempPath(), "PriteZaUpdates", downloadDir, updateItem.Key);

        // Items whose BrandID matches the migration product name, compared without regard to case,
        // also go to a unique temp folder.
        if (updateItem.BrandID.ToLower() == UpdateCommonFunctionality.MigrationProductName.ToLower())
        {
            downloadPath = Path.Combine(Path.GetTempPath(), "PriteZaUpdates", downloadDir, updateItem.Type.ToString() + "_" + updateItem.ID.ToString());
            Directory.CreateDirectory(downloadPath);
        }

        string additionalFilePath = string.Empty;

        if (!Directory.Exists(downloadPath))
        {
            Directory.CreateDirectory(downloadPath);
        }

        string updateURL = updateItem.URL;
        string additionalFileURL = string.Empty;

        // For tile databases GetItemURL chooses between the full and the partial package and may
        // also set the additional file URL.
        if (updateItem.Type == CommonInternet.TransferData.VersionType.TileDB)
        {
            updateURL = GetItemURL(updateItem, forceDownloadFullUpdate, updateURL, ref additionalFileURL);
        }
        else if (!string.IsNullOrEmpty(updateItem.AdditionalFileURL))
        {
            additionalFileURL = updateItem.AdditionalFileURL;
        }

        // A copy of the file found on the configured local server replaces the remote URL; the
        // status is raised again so that listeners see the HasLocalSever flag.
        string localServerUrl = TryFindUpdateFileInLocalServer(updateItem, updateURL);

        if (!string.IsNullOrEmpty(localServerUrl))
        {
            updateURL = localServerUrl;
            updateItem.HasLocalSever = true;

            // Generate a status report saying that the download started.
            // Flag the HasLocalServer (now true) will modify what we return. 
            ChangeTaskStatus(updateItem, UpdateInfoListItem.UpdateStatusTypes.StatusDownloading);
        }

        string downloadFilePath;
        try
        {
            // The local file name is the last segment of the chosen URL, with prohibited
            // characters removed.
            string fileName = Path.GetFileName(updateURL);
            
            //Исправление ошибки при обновлении базы данных звуков.
            fileName = IOUtils.RemoveProhibitedChars(fileName);
            
            downloadFilePath = downloadPath + '\\' + fileName;
            // A file left from an earlier attempt is deleted first; if it cannot be deleted, the
            // item has already been marked failed and the method returns, with the finally block
            // disposing the client.
            if (ClearUnnecessaryFile(updateItem, downloadFilePath))
                return;

            // Reset before starting the transfer so that the wait below ends only at this
            // transfer's completion.
            syncEvent.Reset();
            webClient.DownloadFileAsync(new Uri(updateURL), downloadFilePath);
            //Формирует статусный отчет об открытии скачки
            SendDownloadStatusReport(updateItem, UpdateItemManager.DownloadReportTypes.BeginDownload);
            // Released by WebClient_DownloadFileCompleted, by DelayTask, by Stop or by
            // RemoveTaskItem.
            syncEvent.WaitOne();

            if (!StopDownloadCurrentItem)
            {
                // The additional file is skipped when the main URL is a "_Partial.exe" package,
                // the name GetItemURL builds; both sides are lowered, so the match ignores case.
                if (!string.IsNullOrEmpty(additionalFileURL) && !updateURL.ToLower().Contains("_Partial.exe".ToLower()))
                {
                    syncEvent.Reset();

                    additionalFilePath = downloadPath + '\\' + Path.GetFileName(additionalFileURL);
                    if (ClearUnnecessaryFile(updateItem, additionalFilePath))
                        return;

                    webClient.DownloadFileAsync(new Uri(additionalFileURL), additionalFilePath);
                    //Формирует статусный отчет об открытии скачки
                    SendDownloadStatusReport(updateItem, UpdateItemManager.DownloadReportTypes.BeginDownload);
                    syncEvent.WaitOne();
                }
            }
        }
        finally
        {
            // Runs on every exit from the try block, including the early returns, so handlers from
            // this client never stay attached.
            webClient.DownloadProgressChanged -= WebClient_DownloadProgressChanged;
            webClient.DownloadFileCompleted -= WebClient_DownloadFileCompleted;
            webClient.Dispose();
            CurrWebClient = null;
        }

        // Checked before StopDownloadCurrentItem because StopDownloadCurrentUpdateItem sets both
        // flags in the requeue case; in the other order the item would end as halted. Clearing the
        // file also removes its folder.
        if (StopDownloadCurrentItemWithStoreInQueue)
        {
            ChangeTaskStatus(updateItem, UpdateInfoListItem.UpdateStatusTypes.StatusInQueue);
            ClearDownloadedFile(downloadFilePath, true);
            CurrentDownloadItem = null;
            return; //Данное состояние добавления элемента в очередь в верх.
        }

        if (StopDownloadCurrentItem)
        {
            ChangeTaskStatus(updateItem, UpdateInfoListItem.UpdateStatusTypes.StatusDownloadingHalted);
            ClearDownloadedFile(downloadFilePath, true);
            CurrentDownloadItem = null;
            return;
        }
        
        // A transfer error marks the item failed with a network message, deletes the download
        // folder, sends the error report and raises the static DownloadError.
        if (DownloadException != null)
        {
            ChangeTaskStatus(updateItem, UpdateInfoListItem.UpdateStatusTypes.StatusDownloadingError, NetworkHelper.GetErrorMessage(DownloadException));
            ClearDownloadedFile(downloadFilePath, true);
            CurrentDownloadItem = null;
            //Формирует статусный отчет об ошибке в скачке
            SendDownloadStatusReport(updateItem, UpdateItemManager.DownloadReportTypes.ErrorDownload);
            DownloadError?.Invoke(DownloadException);
            return;
        }
        
        if (DownloadWasCancelled)
        {
            ChangeTaskStatus(updateItem, UpdateInfoListItem.UpdateStatusTypes.StatusDownloadingHalted);
            ClearDownloadedFile(downloadFilePath, true);
            CurrentDownloadItem = null;
            return;
        }

        // Reached only when the transfer ended without stop, error or cancel; an empty main file
        // counts as corrupted.
        FileInfo fileInfo = new FileInfo(downloadFilePath);
        
        if (fileInfo.Length == 0)
        {
            ChangeTaskStatus(updateItem, UpdateInfoListItem.UpdateStatusTypes.StatusDownloadingError, Priteza.MiroTo.ControlsStrings.FILE_IS_CORRUPTED);
            ClearDownloadedFile(downloadFilePath, true);
            CurrentDownloadItem = null;
            return;
        }

        if (!string.IsNullOrEmpty(additionalFileURL) && !updateURL.ToLower().Contains("_Partial.exe".ToLower()))
        {
            FileInfo fileInfoX = new FileInfo(additionalFilePath);
            if (fileInfoX.Length == 0)
            {
                ChangeTaskStatus(updateItem, UpdateInfoListItem.UpdateStatusTypes.StatusDownloadingError, Priteza.MiroTo.ControlsStrings.FILE_IS_CORRUPTED);
                // Deleting the main file with its parent folder also removes the additional file,
                // because both sit in downloadPath.
                ClearDownloadedFile(downloadFilePath, true);
                CurrentDownloadItem = null;
                return;
            }
        }

        //Формирует статусный отчет об успешной скачке
        SendDownloadStatusReport(updateItem, UpdateItemManager.DownloadReportTypes.FinishDownload);

        // These paths are what ProcessInstallationTasks and
        // ShowMessageBoxAboutProgramUpdateInstalled later pass to InstallUpdateItem.
        if (Tasks.ContainsKey(updateItem.ID))
            Tasks[updateItem.ID].DownloadedFilePath = downloadFilePath;

        if (Tasks.ContainsKey(updateItem.ID))
            Tasks[updateItem.ID].DownloadedAdditionalFilePath = additionalFilePath;

        // Application updates are not installed by the worker; they are registered and wait for
        // the prompt on system close or on the next start.
        if (updateItem.Type == CommonInternet.TransferData.VersionType.PritezaApp)
        {
            AutoRegisterPritezaUpdateItem(updateItem, downloadFilePath);
            ChangeTaskStatus(updateItem, UpdateInfoListItem.UpdateStatusTypes.StatusDownloadedSuccessfully);
        }
        else if (addToInstallationQueue)
        {
            AddToInstallQueue(updateItem);
        }

        CurrentDownloadItem = null;
    }

    private static string TryFindUpdateFileInLocalServer(UpdateItemInfo updateItem, string updateURL)
    {
        string localServerUrl = string.Empty;
        string localServerPath = Get.PritezaSettings.LocalUpdateDataServer;

        // no local server configured
        if (string.IsNullOrEmpty(localServerPath))
            return localServerUrl;

        // Update file should normally be in the %PritezaPath%\PritezaUpdateData\; path
        // But depending on the update type we need to look in the subfolders:
        // app\
        // tiles\
        // sani\
        // materials\
        // i.e.
        // \\hostname\localserver\tiles\tilesdb.visdb.1 etc.

        string productFoler = string.Empty;

        if (updateItem.Type == CommonInternet.TransferData.VersionType.PritezaApp)
            productFoler = "app/";

        if (updateItem.Type == CommonInternet.TransferData.VersionType.TileDB)
            productFoler = "tiles/";

        if (updateItem.Type == CommonInternet.TransferData.VersionType.SaniDB)
            productFoler = "sani/";

        if (updateItem.Type == CommonInternet.TransferData.VersionType.MaterialDB)
            productFoler = "materials/";

        // For types not listed above productFoler stays empty, IndexOf returns 0, and the check
        // that follows skips the lookup; a match at position 0 is skipped the same way.
        int folderOfProductIndex = updateURL.ToLower().IndexOf(productFoler, StringComparison.Ordinal);
        if(folderOfProductIndex > 0)
        {
            // The local server may be a direct path to files, e.g. initial backslashes, drive letters and /data/
            // Or a "web address" e.g. http://server/tiles/tilesdb.visdb.1 
            bool isLocalPath = IsLocalPath(localServerPath);
            if (isLocalPath)
            {
                // first try local directory
                string localStorageUrl = updateURL;
                localStorageUrl = localStorageUrl.Substring(folderOfProductIndex);
                localServerUrl = TryPath(updateURL, localStorageUrl);
            }
            else
            {
                // first try local directory
                string localStorageUrl = updateURL;
                localStorageUrl = localStorageUrl.Substring(folderOfProductIndex);
                // A server that is not a ready local drive is still tried as a file path first,
                // which covers network shares, and only then as an HTTP address.
                localServerUrl = TryPath(updateURL, localStorageUrl);

                // else try http://server/ComponentType/fileName, adding a trailing slash if missing.
                if (string.IsNullOrEmpty(localServerUrl))
                {
                    string trailingSlash = "/";

                    if (Get.PritezaSettings.LocalUpdateDataServer.EndsWith(trailingSlash))
                    {
                        trailingSlash = string.Empty;
                    }

                    string updateHttpUrl = Get.PritezaSettings.LocalUpdateDataServer + trailingSlash + updateURL.Substring(folderOfProductIndex);
                    // Only an address that NetworkHelper reports as existing replaces the remote
                    // URL.
                    if (NetworkHelper.UrlExists(updateHttpUrl))
                    {
                        localServerUrl = updateHttpUrl;
                    }
                }
            }
        }
        return localServerUrl;
    }

    /// <summary>
    /// Joins the server and the relative part, turns every "/" into "\" and tidies the slashes; it
    /// returns the path only if the file exists, and any exception counts as not found.
    /// </summary>
    private static string TryPath(string updateURL, string localStorageUrl)
    {
        string localFileUrl = string.Empty;
        try
        {
            string localPath = Get.PritezaSettings.LocalUpdateDataServer + "/" + localStorageUrl;
            localPath = localPath.Replace("/", @"\"); // change all possible forward slash to Windows style
            localPath = IOUtils.FixPathSlashes(localPath);
            if (File.Exists(localPath))
            {
                localFileUrl = localPath;
            }
        }
        catch
        {
            // ignored
        }
        return localFileUrl;
    }

    /// <summary>
    /// True only when the root drive of the configured path reports IsReady; a path with no
    /// directory part, or one FileInfo or DriveInfo rejects, gives false.
    /// </summary>
    private static bool IsLocalPath(string localServer)
    {
        try
        {
            FileInfo fi = new FileInfo(localServer);
            if (fi.Directory == null)
                return false;
            DriveInfo di = new DriveInfo(fi.Directory.Root.FullName);
            return di.IsReady;
        }
        catch
        {
            // ignored
        }
        return false;
    }

    /// <summary>
    /// Chooses the tile package to fetch and records on the task whether it is partial, which
    /// InstallUpdateItem reads later. The order is: forced full, full when needed and a full URL
    /// exists, the partial URL when full is needed but no full URL exists, partial when allowed,
    /// and otherwise the full URL.
    /// </summary>
    private string GetItemURL(UpdateItemInfo updateItem, bool forceDownloadFullUpdate, string updateURL, ref string additionalFileURL)
    {
        // Reset first so that a task downloaded before as partial is not treated as partial after
        // a full download.
        if (Tasks.ContainsKey(updateItem.ID))
            Tasks[updateItem.ID].IsDownloadedPartialUpdate = false;

        if (forceDownloadFullUpdate && !string.IsNullOrEmpty(updateItem.URL))
        {
            updateURL = updateItem.URL;
        }
        else if (UpdateCommonFunctionality.NeedDowloadFullTileUpdate(updateItem) && !string.IsNullOrEmpty(updateItem.URL))
        {
            updateURL = updateItem.URL;
        }
        else if (UpdateCommonFunctionality.NeedDowloadFullTileUpdate(updateItem) && string.IsNullOrEmpty(updateItem.URL))
        {
            updateURL = updateItem.URLOfPartialUpdate;

            if (Tasks.ContainsKey(updateItem.ID))
                Tasks[updateItem.ID].IsDownloadedPartialUpdate = true;
        }
        else if (UpdateCommonFunctionality.CanDownloadTilePartialUpdate(updateItem))
        {
            if (!string.IsNullOrEmpty(updateItem.URLOfPartialUpdate))
            {
                updateURL = updateItem.URLOfPartialUpdate;
            }
            else
            {
                //Ужасная реализация как и все это использование части базы.
                string extension = Path.GetExtension(updateURL);
                if (!string.IsNullOrEmpty(extension))
                {
                    updateURL = updateURL.Replace(extension, "_Partial" + extension);
                }
            }

            if (Tasks.ContainsKey(updateItem.ID))
                Tasks[updateItem.ID].IsDownloadedPartialUpdate = true;
        }
        else
        {
            updateURL = updateItem.URL;
        }

        // The additional file is used only when it does not hold tile maps; those come through
        // TileMapsDownloader during installation.
        if (!string.IsNullOrEmpty(updateItem.AdditionalFileURL) && !UpdateCommonFunctionality.IsAdditionanFileHasTileMaps(updateItem))
        {
            additionalFileURL = updateItem.AdditionalFileURL;
        }

        return updateURL;
    }

    /// <summary>
    /// Compares free space on the updates drive with the declared Size. If free space cannot be
    /// measured, the error is logged and the download proceeds.
    /// </summary>
    private bool CheckDiskSpaceForDownload(UpdateItemInfo updateItem)
    {
        try
        {
            if (UpdateCommonFunctionality.GetFreeSpaceOfPathInBytes(Get.PritezaSettings.InternetUpdatesPath) < updateItem.Size)
            {
                ChangeTaskStatus(updateItem, UpdateInfoListItem.UpdateStatusTypes.StatusDownloadingError, Priteza.MiroTo.ControlsStrings.NOT_ENOUGH_DISK_SPACE);
                return false;
            }
        }
        catch (Exception ex)
        {
            ErrorManager.Report("UpdateTaskManager::DownloadUpdateItem", "GetFreeSpaceOfPathInBytes", ex);
        }
        return true;
    }

    /// <summary>
    /// Returns true only when an existing file could not be deleted, after the item has been marked
    /// failed with that exception's message.
    /// </summary>
    private bool ClearUnnecessaryFile(UpdateItemInfo updateItem, string path)
    {
        if (File.Exists(path))
        {
            try
            {
                File.Delete(path);
            }
            catch (Exception ex)
            {
                // to avoid crash
                ChangeTaskStatus(updateItem, UpdateInfoListItem.UpdateStatusTypes.StatusDownloadingError, ex.Message);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Saves a local registration record for a downloaded application update. When the URL is empty
    /// or names a .zip, the local file path is recorded instead, so the registration points at
    /// something runnable; InstallUpdateItem calls it again with the .exe taken from the zip.
    /// </summary>
    private static void AutoRegisterPritezaUpdateItem(UpdateItemInfo updateItem, string downloadFilePath)
    {
        string updateFileName = updateItem.URL;
        if (string.IsNullOrEmpty(updateFileName) || Path.GetExtension(updateFileName).ToLowerInvariant() == ".zip")
            updateFileName = downloadFilePath;

        var serverUpdateItem = new CommonInternet.TransferData.UpdateItem(
            0, updateItem.Type, updateItem.Name,
            updateFileName, updateItem.Version, updateItem.RequiredVersion, updateItem.RequiredPritezaVersion, (long)updateItem.Size, 0);
        LocalUpdateItem localUpdateItem = new LocalUpdateItem(serverUpdateItem);
        ItemManager.SaveItem(localUpdateItem, downloadFilePath);
    }

    /// <summary>
    /// The report is sent on a background thread so the download does not wait for it and the
    /// thread cannot keep the process alive on exit.
    /// </summary>
    private static void SendDownloadStatusReport(UpdateItemInfo updateItem, UpdateItemManager.DownloadReportTypes type)
    {
        Thread reportThread = new Thread(() => UpdateItemManager.DownloadStatusReport(updateItem, type));
        reportThread.IsBackground = true;
        reportThread.Start();
    }

    /// <summary>
    /// Also cancels the DelayTask fallback. CancelAsync makes WebClient raise its completion event
    /// with Cancelled set, which releases syncEvent. Any exception here is ignored, and count
    /// listeners are told only when a client existed.
    /// </summary>
    public void StopDownloadCurrentUpdateItem(bool notify = true)
    {
        StopDownloadCurrentItem = true;
        CancelTaskInvokeEvenDownloadComplete = true;
        try
        {
            if (CurrWebClient != null)
            {
                CurrWebClient.CancelAsync();
                if (notify)
                {
                    NotifyCountTasksChanged();
                }
            }
        }
        catch
        {
            //ignored
        }
    }

    public void StopDownloadCurrentTileMapsItem()
    {
        StopDownloadCurrentTileMaps = true;

        // Blocking the tile-map download is TileMapsDownloader's job; the flag set above tells
        // DownloadAllTileMaps and DownloadAllTileMapsForTileBrand to report the run as
        // interrupted.
        TileMapsDownloader.Instance.CancelDownload();

        NotifyCountTasksChanged();
    }

    public void CancelDownloadingTasks()
    {
        CancelDownloadTasks = true;
        StopDownloadCurrentUpdateItem();
    }

    public void CancelDownloadingTileMapsTasks()
    {
        CancelDownloadTileMapsTasks = true;
        StopDownloadCurrentTileMapsItem();
    }
    /// <summary>
    /// Only sets the flag: an installer that is already running is not stopped, and the worker
    /// stops before its next item.
    /// </summary>
    public void CancelInstallingTasks()
    {
        CancelInstallTasks = true;
    }

    /// <summary>
    /// Creates a new worker only when none is alive, so repeated calls while downloading do nothing
    /// more.
    /// </summary>
    private void Start()
    {
        if (CurrentDownloadTask == null || CurrentDownloadTask.IsCompleted)
        {
            CancelDownloadTasks = false;
            CurrentDownloadTask = new Task(ProcessDownloadTasks);
            CurrentDownloadTask.Start();
        }
    }

    private void StartInstallation()
    {
        if (CurrentInstallationTask == null || CurrentInstallationTask.IsCompleted)
        {
            CancelInstallTasks = false;
            CurrentInstallationTask = new Task(ProcessInstallationTasks);
            CurrentInstallationTask.Start();
        }
    }

    /// <summary>
    /// Cancels all three kinds of work, releases a blocked download and waits, pumping UI messages,
    /// until every worker has ended. Queued or downloading tasks become halted, and tasks in the
    /// tile-map phase become interrupted; Run maps these statuses back onto the queues.
    /// </summary>
    public void Stop()
    {
        instance.CancelDownloadingTasks();
        instance.CancelInstallingTasks();
        instance.CancelDownloadingTileMapsTasks();

        // the download may be blocked, so we send a signal to pass this block.
        syncEvent.Set();

        // Wait for current tasks to stop
        while (IsRunningTasks())
        {
            Thread.Sleep(20);

            // Since this function may be called by UI we need to let it to take care of other messages.
            Application.DoEvents();
        }

        foreach (var task in Tasks)
        {
            if (task.Value.UpdateStatusType == UpdateInfoListItem.UpdateStatusTypes.StatusInQueue ||
                task.Value.UpdateStatusType == UpdateInfoListItem.UpdateStatusTypes.StatusDownloading)
            {
                ChangeTaskStatus(task.Value.UpdateItemInfo, UpdateInfoListItem.UpdateStatusTypes.StatusDownloadingHalted);
            }
            else if (task.Value.UpdateStatusType == UpdateInfoListItem.UpdateStatusTypes.StatusWaitingToBeDownloaded ||
                     task.Value.UpdateStatusType == UpdateInfoListItem.UpdateStatusTypes.StatusDownloadingTileMaps)
            {
                ChangeTaskStatus(task.Value.UpdateItemInfo, UpdateInfoListItem.UpdateStatusTypes.StatusInstallationInterrupted);
            }
        }
    }

    /// <summary>
    /// Puts halted, downloading and queued tasks at the front of the download queue, and
    /// tile-map-phase tasks at the front of the tile-map queue as waiting. Both workers are then
    /// started.
    /// </summary>
    public void Run()
    {
        foreach (var task in Tasks)
        {
            if (task.Value.UpdateStatusType == UpdateInfoListItem.UpdateStatusTypes.StatusDownloadingHalted ||
                task.Value.UpdateStatusType == UpdateInfoListItem.UpdateStatusTypes.StatusDownloading ||
                task.Value.UpdateStatusType == UpdateInfoListItem.UpdateStatusTypes.StatusInQueue)
            {
                if (!DownloadQueue.Contains(task.Value.UpdateItemInfo))
                    DownloadQueue.AddFirst(task.Value.UpdateItemInfo);
                ChangeTaskStatus(task.Value.UpdateItemInfo, UpdateInfoListItem.UpdateStatusTypes.StatusInQueue);
            }
            else if (task.Value.UpdateStatusType == UpdateInfoListItem.UpdateStatusTypes.StatusInstallationInterrupted ||
                     task.Value.UpdateStatusType == UpdateInfoListItem.UpdateStatusTypes.StatusDownloadingTileMaps ||
                     task.Value.UpdateStatusType == UpdateInfoListItem.UpdateStatusTypes.StatusWaitingToBeDownloaded)
            {
                if (!DownloadTileMapsQueue.Contains(task.Value.UpdateItemInfo))
                    DownloadTileMapsQueue.AddFirst(task.Value.UpdateItemInfo);

                ChangeTaskStatus(task.Value.UpdateItemInfo, UpdateInfoListItem.UpdateStatusTypes.StatusWaitingToBeDownloaded);
            }
        }
        instance.Start();
        instance.StartInstallation();
    }

    /// <summary>
    /// True while any of the three worker references points at a task that has not completed.
    /// </summary>
    public bool IsRunningTasks()
    {
        if (CurrentDownloadTask != null)
        {
            if (CurrentDownloadTask.IsCompleted == false)
                return true;
        }
        if (CurrentInstallationTask != null)
        {
            if (CurrentInstallationTask.IsCompleted == false)
                return true;
        }
        if (CurrentDownloadTileMapsTask != null)
        {
            if (CurrentDownloadTileMapsTask.IsCompleted == false)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Cancels the workers, saves the task list, and then offers to install the newest downloaded
    /// application update. Saving comes first, so the file holds the statuses from before any
    /// installation started here. During construction instance is still null, so this handler does
    /// nothing then.
    /// </summary>
    private void OnSystemClosedEvent()
    {
        if (instance != null)
        {
            instance.CancelDownloadingTasks();
            instance.CancelInstallingTasks();
            instance.CancelDownloadingTileMapsTasks();
            instance.SaveTaskToFile();
            ShowMessageBoxAboutProgramUpdateInstalled();
        }
    }

    /// <summary>
    /// Requeues tasks that failed in download or installation once the network is back.
    /// </summary>
    private void OnConnectionRestored(object sender, EventArgs e)
    {
        RestartTasksWithErrors();
    }

    /// <summary>
    /// Passed to the application installer as AutoStartPritezaApp when the system closes.
    /// </summary>
    public bool AutoStartProgramAfterInstallation { get; set; }

    /// <summary>
    /// When true, the close-time installation of a downloaded application update starts without
    /// asking.
    /// </summary>
    public bool RunInstallationWithoutQuestion = false;

    /// <summary>
    /// Picks the downloaded application update with the highest Version and installs it unless the
    /// user answers No.
    /// </summary>
    private void ShowMessageBoxAboutProgramUpdateInstalled()
    {
        UpdateTaskItem taskItem = null;
        foreach (var task in Tasks)
        {
            if (task.Value.UpdateStatusType == UpdateInfoListItem.UpdateStatusTypes.StatusDownloadedSuccessfully)
            {
                if (taskItem == null)
                    taskItem = task.Value;

                if (task.Value.UpdateItemInfo.Version > taskItem.UpdateItemInfo.Version)
                    taskItem = task.Value;
            }
        }

        if (taskItem != null)
        {
            if(!RunInstallationWithoutQuestion)
            {
                DialogResult dialogResult = PritezaMessageBox.Show(Priteza.MiroTo.ControlsStrings.DO_YOU_WANT_TO_INSTALL + " " + taskItem.UpdateItemInfo.Name + " " +
                                                                  taskItem.UpdateItemInfo.Version + " " + Priteza.MiroTo.ControlsStrings.NOW + "?", PritezaMessageBoxTypes.YesNo);
                if (dialogResult != DialogResult.Yes)
                    return;
            }
            
            InstallUpdateItem(taskItem.UpdateItemInfo, taskItem.DownloadedFilePath, taskItem.DownloadedAdditionalFilePath, AutoStartProgramAfterInstallation);
        }
    }

    /// <summary>
    /// Also stops a pending DelayTask. When the error has an inner exception, that one is kept, so
    /// the stored message shows the underlying cause. Setting syncEvent last lets the blocked
    /// worker read flags that are already set.
    /// </summary>
    private void WebClient_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
    {
        CancelTaskInvokeEvenDownloadComplete = true;

        DownloadWasCancelled = e.Cancelled;
        DownloadException = e.Error;

        if (e.Error != null && e.Error.InnerException != null)
        {
            DownloadException = e.Error.InnerException;
        }

        syncEvent.Set();
    }

    /// <summary>
    /// Forwards progress to listeners. When the server sends no total length, TotalBytesToReceive
    /// is negative, so once the received bytes reach the declared Size, DelayTask starts as a
    /// fallback completion in case the completion event does not arrive.
    /// </summary>
    private void WebClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
    {
        if (CurrentDownloadItem == null)
            return;

        if (e == null) 
            return;

        // send event to any interested UI for download status
        DownloadItemProgressChanged?.Invoke(CurrentDownloadItem, e);

        if (e.TotalBytesToReceive < 0 && CurrentDownloadItem != null)
        {
            if (e.BytesReceived >= CurrentDownloadItem.Size)
            {
                CancelTaskInvokeEvenDownloadComplete = false;
                TaskInvokeEvenDownloadComplete = new Task(DelayTask);
                TaskInvokeEvenDownloadComplete.Start();
            }
        }
    }

    private Task TaskInvokeEvenDownloadComplete { get; set; }

    private bool CancelTaskInvokeEvenDownloadComplete { get; set; }
    /// <summary>
    /// Polls every 100 ms. If no completion or stop cancels it within a full minute, it calls the
    /// completion handler with no error and no cancellation, which releases the waiting worker as a
    /// finished download.
    /// </summary>
    private void DelayTask()
    {
        DateTime dateTime = DateTime.Now;
        while (true)
        {
            if (CancelTaskInvokeEvenDownloadComplete)
                break;

            if ((DateTime.Now - dateTime).Minutes >= 1)
            {
                WebClient_DownloadFileCompleted(this, new AsyncCompletedEventArgs(null, false, null));
                break;
            }

            // Wait server
            Thread.Sleep(100);
        }
    }

    private void NotifyDownloadItemProgressPercentageChanged(int percentage, UpdateItemInfo updateItem)
    {
        if (DownloadItemProgressPercentageChanged != null)
        {
            DownloadItemProgressPercentageChanged.Invoke(percentage, updateItem);
        }
    }

    /// <summary>
    /// Unknown IDs are ignored. ErrorMessage is always overwritten, so a change without a message
    /// clears an earlier error text.
    /// </summary>
    private void ChangeTaskStatus(UpdateItemInfo updateItem, UpdateInfoListItem.UpdateStatusTypes status, string message = "")
    {
        decimal id = updateItem.ID;
        if (!Tasks.ContainsKey(id))
            return;
        
        Tasks[id].UpdateStatusType = status;
        Tasks[id].ErrorMessage = message;
        ItemStatusChanged?.Invoke(updateItem, status);
    }

    /// <summary>
    /// Installs one downloaded update. A partial tile package is first extracted, analysed and,
    /// unless maps load on demand, its tile maps are downloaded. A zip is unpacked to its .exe, the
    /// database is unloaded, and the matching installer is run and awaited. The finally block
    /// reloads the database and settles the status, or, when a partial tile installation ended
    /// early but a full package exists, queues the full download instead.
    /// </summary>
    public void InstallUpdateItem(UpdateItemInfo updateItem, string pathToFile, string pathToAdditionalFile, bool autoStartPritezaApp = false)
    {
        bool success = false;

        List<Tile> tilesToUpdate = new List<Tile>();

        bool isTileInstallationEnded = false;

        try
        {
            string errorPath;
            if (!CheckPermissionsToFolderForUpdate(updateItem, out errorPath))
            {
                string errorMessageToDisplay = FrameworkStrings.PERMISSION_PROBLEMS + " " + errorPath;
                ChangeTaskStatus(updateItem, UpdateInfoListItem.UpdateStatusTypes.StatusNotInstalled, errorMessageToDisplay);
                return;
            }

            CurrentInstallingItem = updateItem;

            // Indexing Tasks directly throws for an untracked item; the catch then records the
            // installation error.
            if (updateItem.Type == CommonInternet.TransferData.VersionType.TileDB && Tasks[updateItem.ID].IsDownloadedPartialUpdate)
            {
                ChangeTaskStatus(updateItem, UpdateInfoListItem.UpdateStatusTypes.StatusInstallationInProgress);
                int countNewTiles = 0;
                bool okExtractPartialUpdate = ExtractPartialUpdate(updateItem, pathToFile, out tilesToUpdate, out countNewTiles);
                if (!okExtractPartialUpdate)
                {
                    // A failed partial installation switches to the full package only if a full
                    // URL exists and nobody cancelled or stopped it; the finally block then queues
                    // the forced full download.
                    isTileInstallationEnded = !string.IsNullOrEmpty(updateItem.URL) && !CancelInstallTasks && !StopDownloadCurrentTileMaps;
                    return;
                }

                if (!ModuleProperties.Instance.DownloadTileMapsOnDemand)
                {
                    //Проверяем нужно ли докачать файлы ренедринга.
                    bool isHaveDiskSpaceForTileImages = true;
                    try
                    {
                        // Free space where tile images are stored is compared with the declared
                        // update size.
                        if (UpdateCommonFunctionality.GetFreeSpaceOfPathInBytes(Get.PritezaSettings.TileImagesPath) < updateItem.Size)
                        {
                            isHaveDiskSpaceForTileImages = false;
                            ChangeTaskStatus(updateItem, UpdateInfoListItem.UpdateStatusTypes.StatusDownloadingError,
                                Priteza.MiroTo.ControlsStrings.NOT_ENOUGH_DISK_SPACE);
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorManager.Report("UpdateTaskManager::CheckDiskSpaceForTileImages", "GetFreeSpaceOfPathInBytes", ex);
                    }

                    // The finally block still runs after this return, reloads the database and
                    // reevaluates the status with success still false.
                    if (!isHaveDiskSpaceForTileImages)
                        return;

                    bool okDownloadMaps = InstallAllTileMaps(updateItem, tilesToUpdate, countNewTiles);
                    if (!okDownloadMaps)
                    {
                        isTileInstallationEnded = !string.IsNullOrEmpty(updateItem.URL) && !CancelInstallTasks && !StopDownloadCurrentTileMaps;
                        return;
                    }
                }
            }

            ChangeTaskStatus(updateItem, UpdateInfoListItem.UpdateStatusTypes.StatusInstallationInProgress);

            string installableFile = pathToFile;
            string zipExtractFolder = string.Empty;
            if (Path.GetExtension(pathToFile).ToLower() == ".zip")
            {
                zipExtractFolder = Path.GetDirectoryName(pathToFile) + @"\" + Path.GetFileNameWithoutExtension(pathToFile);
                pathToFile = ExtractInstallableFromZipFile(pathToFile, zipExtractFolder, installableFile);
                if (updateItem.Type == CommonInternet.TransferData.VersionType.PritezaApp)
                    AutoRegisterPritezaUpdateItem(updateItem, pathToFile);
            }

            // The database is unloaded before the installer runs, and the finally block loads it
            // again.
            UnloadDatabase(updateItem);

            var process = new Process();

            if (updateItem.Type == CommonInternet.TransferData.VersionType.PritezaApp)
            {
                // The installer under the versioned folder is preferred, with the plain Installer
                // folder as fallback.
                string workingDir = Get.PritezaSettings.PritezaPath + "\\Installer\\Installer2021.1\\Installer.exe";
                if (!File.Exists(workingDir))
                {
                    workingDir = Get.PritezaSettings.PritezaPath + "\\Installer\\Installer\\Installer.exe";
                }

                string productParameters = BuildInstallationAppParameters(pathToFile, autoStartPritezaApp);
                process.StartInfo = new ProcessStartInfo(workingDir, productParameters);
            }
            else
            {
                string setupParameters = BuildSingleSetupParameters(updateItem);

                // The type of installer follows the extension of the update URL: .visdb and .vitdb
                // packages go to the matching install module with the file path and BrandID; any
                // other file is itself run as the installer with the /S switches.
                if (Path.GetExtension(updateItem.URL)?.ToLower() == ".visdb")
                {
                    string workingDir = Path.Combine(Get.PritezaSettings.PritezaPath, "Modules", "InstallSaniDatabase.exe");
                    setupParameters += " \"" + "/SETUP_FILE_PATH=" + pathToFile + "\"";
                    setupParameters += "  \"" + "/DB_ID=" + updateItem.BrandID + "\"";
                    process.StartInfo = new ProcessStartInfo(workingDir, setupParameters);
                }
                else if (Path.GetExtension(updateItem.URL)?.ToLower() == ".vitdb")
                {
                    string workingDir = Path.Combine(Get.PritezaSettings.PritezaPath, "Modules", "InstallTileDatabase.exe");
                    setupParameters += " \"" + "/SETUP_FILE_PATH=" + pathToFile + "\"";
                    setupParameters += "  \"" + "/DB_ID=" + updateItem.BrandID + "\"";
                    process.StartInfo = new ProcessStartInfo(workingDir, setupParameters);
                }
                else
                    process.StartInfo = new ProcessStartInfo(pathToFile, setupParameters);
            }

            process.Start();
            // The application installer is not awaited; the finally block still runs for the item.
            if (updateItem.Type == CommonInternet.TransferData.VersionType.PritezaApp)
            {
                return;
            }

            // Waits up to the configured timeout plus 300 ms and kills the process if it is still
            // running. The exit code is not read; whether the update took effect is judged later
            // by IsUpToDate.
            process.WaitForExit(ModuleProperties.Instance.TimeoutForIntallUpdate);
            Thread.Sleep(300);
            if (!process.HasExited)
                process.Kill();

            UpdateItemInstalled?.Invoke(this, updateItem);

            // Each call also deletes the file's parent folder, so the download folder and the
            // unpacked zip folder go away.
            ClearDownloadedFile(pathToFile);
            ClearDownloadedFile(pathToAdditionalFile);
            ClearDownloadedFile(installableFile);

            ClearDownloadedFolder(zipExtractFolder);

            success = true;
        }
        catch (Exception ex)
        {
            // Any exception marks the item StatusInstallationError, which the final status logic
            // below leaves in place.
            success = false;
            ChangeTaskStatus(updateItem, UpdateInfoListItem.UpdateStatusTypes.StatusInstallationError, ex.Message);
        }
        finally
        {
            // This path skips reloading the database and goes straight to a forced full download
            // of the same item.
            if (isTileInstallationEnded)
            {
                CurrentInstallingItem = null;
                AddToDownloadQueue(updateItem, true);
            }
            else
            {
                try
                {
                    LoadDatabase(updateItem);

                    // With on-demand maps, the tiles found in the partial package are marked so
                    // their maps are fetched later.
                    if (updateItem.Type == CommonInternet.TransferData.VersionType.TileDB && Tasks[updateItem.ID].IsDownloadedPartialUpdate && ModuleProperties.Instance.DownloadTileMapsOnDemand && tilesToUpdate.Count > 0)
                    {
                        Get.TileDBManager.SetUpdateTileMapsNeeded(tilesToUpdate);
                    }

                    DatabasesReloaded?.Invoke(this, updateItem);
                }
                catch (Exception ex)
                {
                    // A failed reload turns the item into StatusNotInstalled with the exception
                    // message, whatever the installer did.
                    ChangeTaskStatus(updateItem, UpdateInfoListItem.UpdateStatusTypes.StatusNotInstalled, ex.Message);
                    success = false;
                }

                // Error and interrupted statuses set earlier are kept. Otherwise a success that
                // IsUpToDate confirms gives StatusInstalled, a success it does not confirm gives
                // StatusNotInstalled with a type-specific message, and a failure gives
                // StatusNotInstalled with an unknown error.
                CurrentInstallingItem = null;
                var downloadStatus = GetTaskStatus(updateItem);
                if (downloadStatus != UpdateInfoListItem.UpdateStatusTypes.StatusInstallationInterrupted &&
                    downloadStatus != UpdateInfoListItem.UpdateStatusTypes.StatusInstallationError &&
                    downloadStatus != UpdateInfoListItem.UpdateStatusTypes.StatusNotInstalled)
                {
                    if (success && UpdateCommonFunctionality.IsUpToDate(updateItem))
                    {
                        updateItem.NotInstalled = false;
                        ChangeTaskStatus(updateItem, UpdateInfoListItem.UpdateStatusTypes.StatusInstalled);
                    }
                    else if (success)
                    {
                        if (updateItem.Type == CommonInternet.TransferData.VersionType.AddonDB)
                        {
                            ChangeTaskStatus(updateItem, UpdateInfoListItem.UpdateStatusTypes.StatusNotInstalled, FrameworkStrings.ERROR_INSTALLATION);
                        }
                        else
                        {
                            ChangeTaskStatus(updateItem, UpdateInfoListItem.UpdateStatusTypes.StatusNotInstalled, Priteza.MiroTo.ControlsStrings.DATABASE_IS_NOT_UPDATED);
                        }
                    }
                    else
                    {
                        ChangeTaskStatus(updateItem, UpdateInfoListItem.UpdateStatusTypes.StatusNotInstalled, FrameworkStrings.UNKNOWN_ERROR);
                    }
                }

                // invalidates/remove empty objectsets
                if(downloadStatus == UpdateInfoListItem.UpdateStatusTypes.StatusInstalled &&
                    updateItem.Type == CommonInternet.TransferData.VersionType.SaniDB)
                {
                    ObjectsetsManager.Instance.FilterEmptySets(updateItem.BrandID);
                }
            }
        }
    }

    /// <summary>
    /// Checks write access to the folder this update will write into and returns that folder in
    /// fullPath for the error message. A tile BrandID that is not a uint, an unknown tile brand,
    /// and any other update type all pass.
    /// </summary>
    private bool CheckPermissionsToFolderForUpdate(UpdateItemInfo updateItem, out string fullPath)
    {
        fullPath = string.Empty;
        if (updateItem.Type == CommonInternet.TransferData.VersionType.TileDB)
        {
            uint tileBrandId = 0;
            if (uint.TryParse(updateItem.BrandID, out tileBrandId))
            {
                Brand selectBrand = Get.TileDBManager.GetBrandByID(tileBrandId);
                if (selectBrand == null)
                    return true;

                string brandFolderPath = Path.Combine(Get.PritezaSettings.TileImagesPath, selectBrand.FolderName);

                fullPath = brandFolderPath;
                //Проверка прав на директорию
                if (!FilePermissionHelper.CheckWriteAccessToDirectory(brandFolderPath))
                    return false;

                if (!FilePermissionHelper.CheckWriteAccessToFileInDirectory(brandFolderPath))
                    return false;
            }
        }
        else if (updateItem.Type == CommonInternet.TransferData.VersionType.SaniDB)
        {
            string updatePath = Path.Combine(Get.PritezaSettings.DrametroDatabaseRootPath, "Drametro", updateItem.BrandID);

            fullPath = updatePath;
            //Проверка прав на директорию
            if (!FilePermissionHelper.CheckWriteAccessToDirectory(updatePath))
                return false;

            if (!FilePermissionHelper.CheckWriteAccessToFileInDirectory(updatePath))
                return false;
        }
        else if (updateItem.Type == CommonInternet.TransferData.VersionType.MaterialDB)
        {
            string updatePath = Path.Combine(Get.PritezaSettings.MaterialLibraryPath, updateItem.BrandID);

            fullPath = updatePath;
            //Проверка прав на директорию
            if (!FilePermissionHelper.CheckWriteAccessToDirectory(updatePath))
                return false;

            if (!FilePermissionHelper.CheckWriteAccessToFileInDirectory(updatePath))
                return false;
        }

        return true;
    }

    /// <summary>
    /// Unpacks the whole archive and picks the installer among all .exe files, searching every
    /// subfolder. One .exe is used directly; with several, the one named like the archive wins,
    /// e.g. "upd.zip" holding "setup.exe" and "upd.exe" gives "upd.exe", and otherwise the first is
    /// taken. An archive without any .exe makes files[0] throw, which InstallUpdateItem records as
    /// an installation error.
    /// </summary>
    private static string ExtractInstallableFromZipFile(string zipFilePath, string zipExtractFolder, string pathToFile)
    {
        if (!Directory.Exists(zipExtractFolder))
            Directory.CreateDirectory(zipExtractFolder);

        ZipCompressionHelper archiveHelper = new ZipCompressionHelper();
        archiveHelper.ExtractZip(zipFilePath, zipExtractFolder, "", "*");

        List<string> files =
            Directory.GetFiles(zipExtractFolder, "*.*", System.IO.SearchOption.AllDirectories).Where(
                a => a.EndsWith(".exe") || a.EndsWith(".EXE")).ToList();
        if (files.Count() == 1)
        {
            pathToFile = files[0];
        }
        else
        {
            foreach (string file in files)
            {
                if (Path.GetFileNameWithoutExtension(file).ToLowerInvariant() == Path.GetFileNameWithoutExtension(pathToFile).ToLowerInvariant())
                {
                    pathToFile = file;
                    break;
                }
            }

            // Still holding the zip path means no name matched, so the first .exe found is used.
            if (zipFilePath == pathToFile)
                pathToFile = files[0];
        }

        return pathToFile;
    }

    /// <summary>
    /// Runs the downloaded partial package with extraction switches pointing at its own folder and
    /// waits up to 200000 ms. TileAnalyzer then lists the tiles whose maps need updating and counts
    /// the new tiles.
    /// </summary>
    private bool ExtractPartialUpdate(UpdateItemInfo updateItem, string pathToFile, out List<Tile> tilesToUpdate, out int countNewTiles)
    {
        //Посылаем архив для распаковки архива.
        //После распаковки проверяем что распаковалось.
        //Если написано реньдеринг нужен то докачиваем его.

        Process process = new Process();
        string productParameters = BuildTileParametersForExtractMdb(updateItem, Path.GetDirectoryName(pathToFile));
        process.StartInfo = new ProcessStartInfo(pathToFile, productParameters);
        process.Start();
        process.WaitForExit(200000);

        TileAnalyzer tileAnalyzer = new TileAnalyzer();
        countNewTiles = 0;

        //Получаем плитки для обновления.
        tilesToUpdate = tileAnalyzer.DetermineTilesToUpdate(updateItem, out countNewTiles);

        return true;
    }

    /// <summary>
    /// Chooses between fetching maps per tile and fetching the whole brand packet. Example: 30
    /// tiles to update out of 200 new gives 15; with a threshold of 20 that is below it, so maps
    /// are fetched per tile. An empty list, or no new tiles (percent 0), also takes the per-tile
    /// path. The brand packet uses the brand of the first tile.
    /// </summary>
    private bool InstallAllTileMaps(UpdateItemInfo updateItem, List<Tile> tilesToUpdate, int countNewTiles)
    {
        ChangeTaskStatus(updateItem, UpdateInfoListItem.UpdateStatusTypes.StatusDownloadingTileMaps);

        int percent = countNewTiles > 0 ? Convert.ToInt32((double)tilesToUpdate.Count / (double)countNewTiles * 100) : 0;

        if (tilesToUpdate.Count == 0 || percent < ModuleProperties.Instance.PercentageNewTilesToSwitchInstallFullUpdate)
            return DownloadAllTileMaps(updateItem, tilesToUpdate);

        Brand brandTile = tilesToUpdate[0].Brand;

        return DownloadAllTileMapsForTileBrand(updateItem, brandTile);
    }

    /// <summary>
    /// Downloads the whole map packet for one brand, forwarding progress only while it runs. An
    /// error message from the downloader gives StatusInstallationError; a stop request gives
    /// StatusInstallationInterrupted; both return false.
    /// </summary>
    private bool DownloadAllTileMapsForTileBrand(UpdateItemInfo updateItem, Brand brandTile)
    {
        StopDownloadCurrentTileMaps = false;
        CurrentDownloadTileMapsItem = updateItem;

        ChangeTaskStatus(updateItem, UpdateInfoListItem.UpdateStatusTypes.StatusDownloadingTileMaps);

        try
        {
            TileMapsDownloader.Instance.DownloadProgressChanged += NotifyDownloadItemProgressPercentageChanged;

            string errorMessage = TileMapsDownloader.Instance.DownloadMapsPacket(updateItem, brandTile);
            if (!string.IsNullOrEmpty(errorMessage))
            {
                if (Tasks.ContainsKey(updateItem.ID))
                    Tasks[updateItem.ID].ErrorMessage = errorMessage;

                ChangeTaskStatus(updateItem, UpdateInfoListItem.UpdateStatusTypes.StatusInstallationError, errorMessage);
                return false;
            }
            else if (StopDownloadCurrentTileMaps)
            {
                ChangeTaskStatus(updateItem, UpdateInfoListItem.UpdateStatusTypes.StatusInstallationInterrupted);
                return false;
            }
        }
        finally
        {
            CurrentDownloadTileMapsItem = null;
            TileMapsDownloader.Instance.DownloadProgressChanged -= NotifyDownloadItemProgressPercentageChanged;
        }
        return true;
    }

    /// <summary>
    /// Downloads maps only for the listed tiles; an empty list downloads nothing, but a stop
    /// request is still reported as interrupted.
    /// </summary>
    private bool DownloadAllTileMaps(UpdateItemInfo updateItem, List<Tile> tilesToUpdate)
    {
        StopDownloadCurrentTileMaps = false;
        CurrentDownloadTileMapsItem = updateItem;

        ChangeTaskStatus(updateItem, UpdateInfoListItem.UpdateStatusTypes.StatusDownloadingTileMaps);

        try
        {
            TileMapsDownloader.Instance.DownloadProgressChanged += NotifyDownloadItemProgressPercentageChanged;
            
            if (tilesToUpdate.Any())
            {
                string errorMessage = TileMapsDownloader.Instance.DownloadMaps(updateItem, tilesToUpdate);
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    if (Tasks.ContainsKey(updateItem.ID))
                        Tasks[updateItem.ID].ErrorMessage = errorMessage;

                    ChangeTaskStatus(updateItem, UpdateInfoListItem.UpdateStatusTypes.StatusInstallationError, errorMessage);
                    return false;
                }
            }

            if (StopDownloadCurrentTileMaps)
            {
                ChangeTaskStatus(updateItem, UpdateInfoListItem.UpdateStatusTypes.StatusInstallationInterrupted);
                return false;
            }
        }
        finally
        {
            CurrentDownloadTileMapsItem = null;
            TileMapsDownloader.Instance.DownloadProgressChanged -= NotifyDownloadItemProgressPercentageChanged;
        }

        return true;
    }

    /// <summary>
    /// Builds the application installer arguments as space-separated key:"value" pairs, for example
    /// version:"Major.Minor" and bitness:"x64" when the product name contains "x64", together with
    /// the install, data and database folders with their trailing slashes removed.
    /// </summary>
    private static string BuildInstallationAppParameters(string pathToFile, bool autoStartPritezaApp = false)
    {
        string parameters = "productname:\"" + ProductVersionInfo.ProductName + "\"";
        CommonInternet.TransferData.VersionInfo versionInfo = VersionManager.GetPritezaVersionInfo();
        parameters += " version:\"" + versionInfo.Version.Major + "." + versionInfo.Version.Minor + "\"";

        string bitness = "x86";
        if (ProductVersionInfo.ProductName.Contains("x64"))
            bitness = "x64";

        parameters += " bitness:\"" + bitness + "\"";
        parameters += " PritezaDir:\"" + IOUtils.CutTrailingSlash(Get.PritezaSettings.PritezaPath) + "\"";
        parameters += " language:\"" + UpdateCommonFunctionality.GetCultureName(Get.PritezaSettings.CurrentUserSettings.CurrentLanguage) + "\"";
        parameters += " pathtoupdates:\"" + Path.GetDirectoryName(pathToFile) + "\"";
        parameters += " AutoStartPritezaApp:\"" + autoStartPritezaApp.ToString() + "\"";
        parameters += " AllUsersDataPath:\"" + IOUtils.CutTrailingSlash(Get.PritezaSettings.AllUsersDataPath) + "\"";
        parameters += " UserDataPath:\"" + IOUtils.CutTrailingSlash(Get.PritezaSettings.UserDataPath) + "\"";
        parameters += " TILESIMAGESPATH:\"" + IOUtils.CutTrailingSlash(Get.PritezaSettings.TilesPicturesRoot) + "\"";
        parameters += " TILEDBPATH:\"" + IOUtils.CutTrailingSlash(Path.GetDirectoryName(Get.PritezaSettings.TileDBFileName)) + "\"";
        parameters += " TILESROOTPATH:\"" + IOUtils.CutTrailingSlash(Get.PritezaSettings.TilesRootPath) + "\"";
        parameters += " DrametroDBPATH:\"" + IOUtils.CutTrailingSlash(Get.PritezaSettings.DrametroDatabaseRootPath) + "\"";
        parameters += " MaterialDBPATH:\"" + IOUtils.CutTrailingSlash(Get.PritezaSettings.MaterialLibraryPath) + "\"";
        return parameters;
    }

    /// <summary>
    /// Builds the switches for a silent database or add-on installer. Every result starts with
    /// "/S", and each type adds quoted "/KEY=path" switches for its folders; a MaterialDB update,
    /// for example, gets "/S" plus /DBPATH and /AllUsersDataPath. Types not listed get "/S" alone.
    /// </summary>
    public static string BuildSingleSetupParameters(UpdateItemInfo updateItem)
    {
        CommonInternet.TransferData.VersionInfo versionInfo = VersionManager.GetPritezaVersionInfo();
        string parameters = "/S";

        if (updateItem.Type == CommonInternet.TransferData.VersionType.TileDB)
        {
            parameters += " \"/TILESIMAGESPATH=" + IOUtils.CutTrailingSlash(Get.PritezaSettings.TilesPicturesRoot) + "\"";
            parameters += " \"/DBPATH=" + IOUtils.CutTrailingSlash(Path.GetDirectoryName(Get.PritezaSettings.TileDBFileName)) + "\"";
            parameters += " \"/VISOFTDIR=" + IOUtils.CutTrailingSlash(Get.PritezaSettings.PritezaPath) + "\"";
            parameters += " \"/AllUsersDataPath=" + IOUtils.CutTrailingSlash(Get.PritezaSettings.AllUsersDataPath) + "\"";
            parameters += " /VERSION=" + versionInfo.Version.Major + "." + versionInfo.Version.Minor;
            parameters += " \"/TILESROOTPATH=" + IOUtils.CutTrailingSlash(Get.PritezaSettings.TilesRootPath) + "\"";
        }
        else if (updateItem.Type == CommonInternet.TransferData.VersionType.SaniDB)
        {
            parameters += " \"/DBPATH=" + IOUtils.CutTrailingSlash(Get.PritezaSettings.DrametroDatabaseRootPath) + "\"";
            parameters += " \"/VISOFTDIR=" + IOUtils.CutTrailingSlash(Get.PritezaSettings.PritezaPath) + "\"";
            parameters += " \"/AllUsersDataPath=" + IOUtils.CutTrailingSlash(Get.PritezaSettings.AllUsersDataPath) + "\"";
            parameters += " /VERSION=" + versionInfo.Version.Major + "." + versionInfo.Version.Minor;
        }
        else if (updateItem.Type == CommonInternet.TransferData.VersionType.MaterialDB)
        {
            parameters += " \"/DBPATH=" + IOUtils.CutTrailingSlash(Get.PritezaSettings.MaterialLibraryPath) + "\"";
            parameters += " \"/AllUsersDataPath=" + IOUtils.CutTrailingSlash(Get.PritezaSettings.AllUsersDataPath) + "\"";
        }
        else if (updateItem.Type == CommonInternet.TransferData.VersionType.PritezaApp)
        {
            parameters += " \"/VISOFTDIR=" + IOUtils.CutTrailingSlash(Get.PritezaSettings.PritezaPath) + "\"";
            parameters += " \"/AllUsersDataPath=" + IOUtils.CutTrailingSlash(Get.PritezaSettings.AllUsersDataPath) + "\"";
        }
        else if (updateItem.Type == CommonInternet.TransferData.VersionType.AddonDB)
        {
            parameters += " \"/VISOFTDIR=" + IOUtils.CutTrailingSlash(Get.PritezaSettings.PritezaPath) + "\"";
            parameters += " \"/AllUsersDataPath=" + IOUtils.CutTrailingSlash(Get.PritezaSettings.AllUsersDataPath) + "\"";
        }

        return parameters;
    }

    /// <summary>
    /// Only tile updates get extraction switches; /UNPACKMDBPATH is the folder of the downloaded
    /// package. Any other type gets "/S" alone.
    /// </summary>
    public static string BuildTileParametersForExtractMdb(UpdateItemInfo updateItem, string path)
    {
        string parameters = "/S";
        CommonInternet.TransferData.VersionInfo versionInfo = VersionManager.GetPritezaVersionInfo();

        if (updateItem.Type == CommonInternet.TransferData.VersionType.TileDB)
        {
            parameters += " \"/UNPACKMDBPATH=" + IOUtils.CutTrailingSlash(path) + "\"";
            parameters += " /VERSION=" + versionInfo.Version.Major + "." + versionInfo.Version.Minor;
            parameters += " \"/TILESIMAGESPATH=" + IOUtils.CutTrailingSlash(Get.PritezaSettings.TilesPicturesRoot) + "\"";
            parameters += " \"/VISOFTDIR=" + IOUtils.CutTrailingSlash(Get.PritezaSettings.PritezaPath) + "\"";
        }

        return parameters;
    }

    /// <summary>
    /// Clears attributes such as read-only before deleting, then by default removes the whole
    /// parent folder recursively, which callers rely on to drop the per-update download folder. IO
    /// and access errors are swallowed; other exceptions reach the caller.
    /// </summary>
    private static void ClearDownloadedFile(string pathToFile, bool deleteParentDir = true)
    {
        try
        {
            if (!string.IsNullOrEmpty(pathToFile) && File.Exists(pathToFile))
            {
                File.SetAttributes(pathToFile, FileAttributes.Normal);
                File.Delete(pathToFile);
            }

            if (deleteParentDir)
            {
                if (!string.IsNullOrEmpty(pathToFile))
                {
                    string installationParentDir = Path.GetDirectoryName(pathToFile);
                    if (Directory.Exists(installationParentDir))
                    {
                        Directory.Delete(installationParentDir, true);
                    }
                }
            }
        }
        catch (System.IO.IOException)
        {
        }
        catch (UnauthorizedAccessException)
        {
        }
    }

    /// <summary>
    /// An empty or missing folder is ignored, and IO and access errors are swallowed.
    /// </summary>
    private static void ClearDownloadedFolder(string pathToFolder)
    {
        try
        {
            if (!string.IsNullOrEmpty(pathToFolder) && Directory.Exists(pathToFolder))
            {
                Directory.Delete(pathToFolder, true);
            }
        }
        catch (System.IO.IOException)
        {
        }
        catch (UnauthorizedAccessException)
        {
        }
    }

    /// <summary>
    /// Releases an installed database so the installer can replace its files. For sanitary updates
    /// the database is first taken out of the browsers, ignoring any failure, then unloaded by the
    /// manager that matches its database type. Tile and other types are not unloaded here.
    /// </summary>
    public static void UnloadDatabase(UpdateItemInfo updateItem)
    {
        if (updateItem.Type == CommonInternet.TransferData.VersionType.SaniDB)
        {
            ISanitaryDatabase db = UpdateCommonFunctionality.GetSanitaryDatabase(updateItem);
            
            if (db != null)
            {
                try
                {
                    UpdateCommonFunctionality.RemoveSaniDBFromBrowser(db);
                    UpdateCommonFunctionality.RemoveSaniDBFromBasketBrowserIfNeed(db);
                }
                catch (Exception)
                {
                    //Причина пустое исключение что бы процесс обновления продолжался безопасно.
                }
                
                if (db.DatabaseType == SanitaryDatabaseTypes.SanitaryBase)
                {
                    SaniDBManager.Instance.UnloadDatabase(db.BrandID);
                }
                else if (db.DatabaseType == SanitaryDatabaseTypes.DrametroBase)
                {
                    DrametroDBManager.Instance.UnloadDatabase(db.BrandID);
                }
                else if (db.DatabaseType == SanitaryDatabaseTypes.IdmBase)
                {
                    IDMDbManager.Instance.UnloadDatabase(db.BrandID);
                }
            }
        }
        else if (updateItem.Type == CommonInternet.TransferData.VersionType.MaterialDB)
        {
            var db = UpdateCommonFunctionality.GetMaterialDatabase(updateItem);
            if (db != null)
            {
                MaterialLibraryDBManager.Instance.UnloadDatabase(db.BrandID);
            }
        }
    }

    /// <summary>
    /// Loads the just installed database again (the counterpart of UnloadDatabase) and drops the
    /// cached versions, so the new one is read.
    /// </summary>
    private static void LoadDatabase(UpdateItemInfo updateItem)
    {
        if (updateItem.Type == CommonInternet.TransferData.VersionType.SaniDB)
        {
            // Tries the loaders in turn and stops at the first that returns true: Sani, then
            // Drametro, and IDM only when both of the others return false.
            if (!SaniDBManager.Instance.LoadDatabase(updateItem.BrandID) && !DrametroDBManager.Instance.LoadDatabase(updateItem.BrandID))
                IDMDbManager.Instance.LoadDatabase(updateItem.BrandID);
            UpdateItemManager.ClearSanyCashedVersionInfo();
        }
        else if (updateItem.Type == CommonInternet.TransferData.VersionType.MaterialDB)
        {
            MaterialLibraryDBManager.Instance.LoadDatabase(updateItem.BrandID);
            UpdateItemManager.ClearMaterialCashedVersionInfo();
        }
        else if (updateItem.Type == CommonInternet.TransferData.VersionType.TileDB)
        {
            // Tile databases are not reloaded here; only the cached version information is
            // dropped.
            UpdateItemManager.ClearTileCashedVersionInfo();
        }
    }

    /// <summary>
    /// Both download errors and installation errors go back through the download queue, so a failed
    /// installation is downloaded again before a new attempt.
    /// </summary>
    public void RestartTasksWithErrors()
    {
        foreach (var task in Tasks)
        {
            if (task.Value.UpdateStatusType == UpdateInfoListItem.UpdateStatusTypes.StatusDownloadingError ||
                task.Value.UpdateStatusType == UpdateInfoListItem.UpdateStatusTypes.StatusInstallationError)
            {
                AddToDownloadQueue(task.Value.UpdateItemInfo);
            }
        }
    }

    /// <summary>
    /// Builds the list shown to the user from a copy of the task dictionary, so workers may change
    /// Tasks meanwhile. The name filter is trimmed and ignores case. Items that are downloading,
    /// installing or fetching tile maps move to the front and installed items to the end, each
    /// group keeping its own order.
    /// </summary>
    public ObservableCollection<UpdateInfoListItem> GetProcessinItems(string searchText)
    {
        ObservableCollection<UpdateInfoListItem> items = new ObservableCollection<UpdateInfoListItem>();

        if(!string.IsNullOrEmpty(searchText))
            searchText = searchText.Trim().ToLowerInvariant();
        
        List<UpdateInfoListItem> inProgressItems = new List<UpdateInfoListItem>();
        List<UpdateInfoListItem> installedItems = new List<UpdateInfoListItem>();

        Dictionary<decimal, UpdateTaskItem> copyTasks = new Dictionary<decimal, UpdateTaskItem>(Tasks);

        foreach (var task in copyTasks)
        {
            if (!string.IsNullOrEmpty(searchText))
            {
                string toolTip = task.Value.UpdateItemInfo.Name;
                if (!string.IsNullOrEmpty(toolTip))
                {
                    if (task.Value.UpdateItemInfo.Name.ToLowerInvariant().Contains(searchText))
                        items.Add(UpdateInfoListItemHelper.ConvertToUpdateInfoListItem(
                            task.Value.UpdateItemInfo, task.Value.UpdateStatusType));
                }
            }
            else
            {
                items.Add(UpdateInfoListItemHelper.ConvertToUpdateInfoListItem(task.Value.UpdateItemInfo, task.Value.UpdateStatusType));
            }

            if (items.Count > 0)
            {
                if (task.Value.UpdateStatusType == UpdateInfoListItem.UpdateStatusTypes.StatusDownloading ||
                    task.Value.UpdateStatusType == UpdateInfoListItem.UpdateStatusTypes.StatusInstallationInProgress ||
                    task.Value.UpdateStatusType == UpdateInfoListItem.UpdateStatusTypes.StatusDownloadingTileMaps)
                {
                    inProgressItems.Add(items[items.Count - 1]);
                }

                if (task.Value.UpdateStatusType == UpdateInfoListItem.UpdateStatusTypes.StatusInstalled)
                {
                    installedItems.Add(items[items.Count - 1]);
                }
            }
        }

        if (inProgressItems.Count > 0)
        {
            foreach (var inProgressItem in inProgressItems)
            {
                items.Remove(inProgressItem);
            }

            ObservableCollection<UpdateInfoListItem> newItems = new ObservableCollection<UpdateInfoListItem>();
            foreach (var inProgressItem in inProgressItems)
            {
                newItems.Add(inProgressItem);
            }
            foreach (var item in items)
            {
                newItems.Add(item);
            }
            items = newItems;
            //Сортируем в начало которые в обработке.
        }

        if (installedItems.Count > 0)
        {
            foreach (var installedItem in installedItems)
            {
                items.Remove(installedItem);
            }

            foreach (var installedItem in installedItems)
            {
                items.Add(installedItem);
            }
            //Сортируем в конец установленные.
        }

        return items;
    }

    /// <summary>
    /// The dictionary copy is shallow, so writing ClientStatus changes the UpdateItemInfo objects
    /// held by the tasks themselves.
    /// </summary>
    public List<UpdateItemInfo> GetProcessinUpdateItems()
    {
        List<UpdateItemInfo> outputList = new List<UpdateItemInfo>();

        Dictionary<decimal, UpdateTaskItem> copyTasks = new Dictionary<decimal, UpdateTaskItem>(Tasks);

        foreach (var task in copyTasks)
        {
            UpdateItemInfo item = task.Value.UpdateItemInfo;
            item.ClientStatus = task.Value.UpdateStatusType.ToString();
            outputList.Add(item);           
        }

        return outputList;
    }

    /// <summary>
    /// Returns the first application-type task in dictionary order, or null.
    /// </summary>
    public UpdateItemInfo GetApplicationItem()
    {
        foreach (var task in Tasks)
        {
            if (task.Value.UpdateItemInfo.Type == CommonInternet.TransferData.VersionType.PritezaApp)
            {
                return task.Value.UpdateItemInfo;
            }
        } 
        return null;
    }

    /// <summary>
    /// Rebuilds the task list from the saved file; a null result keeps the current list.
    /// Download-phase tasks are queued again from their UpdateItemInfo alone. Installation-phase
    /// tasks keep their saved entry if the file still exists and are otherwise downloaded again.
    /// Tile-map-phase tasks go to installation. A downloaded application update that is newer than
    /// the running version is offered at once. Any other status is dropped.
    /// </summary>
    public void LoadTaskFromFile()
    {
        UpdateTaskItem[] items = UpdateTaskItemXmlWriter.Load();
        if (items == null)
            return;

        // Cleared only after a successful load, so a missing file keeps what is already tracked.
        Tasks.Clear();

        foreach (UpdateTaskItem item in items)
        {
            if (item.UpdateStatusType == UpdateInfoListItem.UpdateStatusTypes.StatusDownloading ||
                item.UpdateStatusType == UpdateInfoListItem.UpdateStatusTypes.StatusInQueue ||
                item.UpdateStatusType == UpdateInfoListItem.UpdateStatusTypes.StatusDownloadingHalted ||
                item.UpdateStatusType == UpdateInfoListItem.UpdateStatusTypes.StatusDownloadingError)
            {
                AddToDownloadQueue(item.UpdateItemInfo);
            }

            else if (item.UpdateStatusType == UpdateInfoListItem.UpdateStatusTypes.StatusWaitingForInstallation ||
                item.UpdateStatusType == UpdateInfoListItem.UpdateStatusTypes.StatusInstallationError ||
                item.UpdateStatusType == UpdateInfoListItem.UpdateStatusTypes.StatusNotInstalled)
            {
                if (File.Exists(item.DownloadedFilePath) == true)
                {
                    Tasks.Add(item.UpdateItemInfo.ID, item);
                    // Starting the installation worker here is fine during startup, because
                    // CanInstall keeps it waiting until the main form is initialized.
                    AddToInstallQueue(item.UpdateItemInfo);
                }
                else
                {
                    AddToDownloadQueue(item.UpdateItemInfo);
                }
            }
            else if (item.UpdateStatusType == UpdateInfoListItem.UpdateStatusTypes.StatusWaitingToBeDownloaded ||
                     item.UpdateStatusType == UpdateInfoListItem.UpdateStatusTypes.StatusDownloadingTileMaps ||
                     item.UpdateStatusType == UpdateInfoListItem.UpdateStatusTypes.StatusInstallationInterrupted)
            {
                Tasks.Add(item.UpdateItemInfo.ID, item);
                AddToInstallQueue(item.UpdateItemInfo);
            }
            else if (item.UpdateStatusType == UpdateInfoListItem.UpdateStatusTypes.StatusDownloadedSuccessfully &&
                item.UpdateItemInfo.Type == CommonInternet.TransferData.VersionType.PritezaApp)
            {
                if (File.Exists(item.DownloadedFilePath) == true)
                {
                    CommonInternet.TransferData.VersionInfo pritezaVersionInfo = VersionManager.GetPritezaVersionInfo();
                    if (item.UpdateItemInfo.Version > pritezaVersionInfo.Version)
                    {
                        DialogResult dialogResult = PritezaMessageBox.Show(Priteza.MiroTo.ControlsStrings.DO_YOU_WANT_TO_INSTALL + " "+ item.UpdateItemInfo.Name + " " + 
                                                                          item.UpdateItemInfo.Version + " " + Priteza.MiroTo.ControlsStrings.NOW + "?", PritezaMessageBoxTypes.YesNo);
                        if (dialogResult == DialogResult.Yes)
                        {
                            // Yes installs with auto-start and ends the process; the return below
                            // also skips the progress notification, which no longer matters once
                            // the process exits.
                            InstallUpdateItem(item.UpdateItemInfo, item.DownloadedFilePath, item.DownloadedAdditionalFilePath, true);
                            using (new WaitCursor())
                            {
                                ExitFromApplication();
                            }
                            return;
                        }
                        else
                        {
                            // No keeps the task so the prompt comes back when the system closes.
                            Tasks.Add(item.UpdateItemInfo.ID, item);
                        }
                    }
                }
            }
        }
        NotifyTotalUpdatesInstalled();
    }

    /// <summary>
    /// Raises the system-closed event, closes database connections, ends the error-reporting
    /// session and stops the message loop; every step ignores its own failures. The finally block
    /// always calls Environment.Exit with code 1, so this method never returns.
    /// </summary>
    public static void ExitFromApplication()
    {
        try
        {
            Priteza.Framework.Get.UIManager.InvokeSystemClosedEvent();
        }
        catch
        {
            //ignored
        }

        try
        {
            // force close all connections and databases
            // TO AVOID SOME PROBLEMS IN BYCLOSING. FOR EXAMPLE THE SPATIALITE.DLL STAY IN TEMP FOLDER,
            // THUS THE APPLICATION STAY IN THE MEMORY FOR A SESSION. WE NEED TO FORCE UNLOAD IT.
            Get.TileDBManager?.CloseConnection();
            Get.ParquetDBManager?.CloseConnection();
            Get.EdgeDBManager?.CloseConnection();
            Get.GroutDBManager?.CloseConnection();
            SaniDBManager.Instance.UnloadDatabases(false);
            DrametroDBManager.Instance.UnloadDatabases();
            MaterialLibraryDBManager.Instance.UnloadDatabases();
        }
        catch
        {
            //ignored
        }

        try
        {
            if (UnhandledExceptionManager.IsInit)
            {
                UnhandledExceptionManager.Instance.EndSession();
            }
            if (Application.MessageLoop)
            {
                Application.Exit();
            }
        }
        finally
        {
            // we MUST exit in this way to avoid to stay in the memory.
            Environment.Exit(1);
        }
    }

    /// <summary>
    /// Writes a snapshot of all task entries, with their statuses and downloaded paths, for
    /// LoadTaskFromFile to read on the next start.
    /// </summary>
    public void SaveTaskToFile()
    {
        UpdateTaskItemXmlWriter.Save(Tasks.Values.ToArray());
    }
}
