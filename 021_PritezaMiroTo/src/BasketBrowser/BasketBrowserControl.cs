/*
 * Lists database objects in a side-panel browser whose selector buttons pick a database, a brand,
 * a series and an IDM object filter above a DatabaseObjectListView. Every pick from the buttons,
 * the shared picker forms or the application goes through SetSelectedDatabaseItem, which branches
 * on whether the item is a database info, a filter set, a brand or a series, and then refills the
 * list. Brand, series and item size are kept per database type in m_mapDBSettings, so the
 * selection properties only work once InitControlIfNeed has loaded that map. Work mode and
 * database type are kept in step both ways: ApplyDatabaseForWorkMode picks a database for the
 * current mode, and OnChangeDBTypeUpdateUI asks for a mode to suit a picked database.
 * DisableChangeDatabaseMode is held true during the second step so the two cannot feed back into
 * each other. Two file watchers on the project's Pictures and Panoramas folders refill the list,
 * after a delay, while the Photo database is shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Priteza.MiroTo.OnlineServices;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework.UI.Messages;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Framework.Sanitary.IDM.Helpers;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using System.Threading.Tasks;
using System.IO;
using Priteza.Framework.DB;
using Priteza.Framework.DB.IDM;
using Priteza.Framework.DB.Managers;
using Priteza.Framework;
using Priteza.Framework.Document;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Document.Selectors;
using Priteza.Framework.Sanitary;
using Priteza.Framework.UI;
using Priteza.Framework.DB.Managers.Favorites;
using Priteza.Framework.Skin;
using Priteza.Framework.Util;
using System.Drawing;
using System.IO.Compression;
using Priteza.Datamodel.Priteza.Datamodel.Tiles;
using Microsoft.Win32;
using System.ComponentModel;
using Priteza.Framework.Settings;

namespace Priteza.MiroTo.BasketBrowser
{
    public partial class BasketBrowserControl : UserControl
    {
        #region Visual components

        /// <summary>
        /// The selector button painted in the active color while its picker form is open.
        /// ChangeButtonColorOnMouseLeave leaves this button's color alone, and
        /// SetButtonActiveState(false) sets the field to null once the picker closes.
        /// </summary>
        private Priteza.Framework.Skin.Controls.AdvancedButton m_activeButton;
        /// <summary>
        /// Created anew by m_buttonAutoMode_MouseHover on each hover, then disposed and set to null
        /// by m_buttonAutoMode_MouseLeave.
        /// </summary>
        private ToolTip m_toolTip;
        /// <summary>
        /// Watches the current project's Pictures folder. Its path is set by
        /// UpdateAutoModeTimeoutControls, and SetSelectedDatabaseItem enables it only while the
        /// Photo database is selected.
        /// </summary>
        private FileSystemWatcher m_pictureWatcher;
        /// <summary>
        /// Same role as m_pictureWatcher for the project's Panoramas folder. Its events go to the
        /// same handler, so a panorama change also refills the Photo database.
        /// </summary>
        private FileSystemWatcher m_panoramaWatcher;
        /// <summary>
        /// Holds one BasketBrowserSettings per entry of CommonDatabaseManager.Instance.Databases,
        /// added once by SetModulePropertiesBasketBrowser or SetModulePropertiesLightBrowser.
        /// Dictionary.Add throws on a repeated key, so those loaders must not run twice. The
        /// InitControlIfNeed guard ensures this. Because brand and series are stored per type,
        /// switching back to a database restores the brand and series last chosen for it.
        /// </summary>
        private readonly Dictionary<Priteza.Datamodel.Priteza.Datamodel.Database.DatabaseTypes, BasketBrowserSettings> m_mapDBSettings = new Dictionary<DatabaseTypes, BasketBrowserSettings>();
        /// <summary>
        /// The wait that is pending for the latest file event. Each new event cancels it and
        /// replaces it under m_lockTask, so only the last of a burst reaches
        /// FillControlAfterSaveAsTask.
        /// </summary>
        private CancellationTokenSource m_pictureChangedTaskCancellationTokenSource;
        private readonly Dictionary<DatabaseTypes, Priteza.Datamodel.Priteza.Datamodel.Database.IDatabaseFilters> m_mapDBFilters = new Dictionary<DatabaseTypes, IDatabaseFilters>();
        /// <summary>
        /// Serializes the swap of m_pictureChangedTaskCancellationTokenSource. FileSystemWatcher
        /// raises events on thread-pool threads, so two events can try to replace it at the same
        /// time.
        /// </summary>
        private readonly object m_lockTask = new object();

        /// <summary>
        /// Set by InitControlIfNeed before it loads anything. ApplyDatabaseForWorkMode does nothing
        /// until it is true.
        /// </summary>
        private bool m_initialized;
        private bool m_isUpdating;

        private System.ComponentModel.IContainer components;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonUndockBrowserForm;
        private Priteza.Framework.Skin.Controls.AdvancedPanel m_panelTop;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonDatabaseBrand;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonDatabase;
        private Panel m_panelMain;
        private DatabaseObjectListView m_databaseObjectListView;
        private SketchupWebBrowser m_sketchupWebBrowser;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonIDMAppearance;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonSeries;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonShowBrowser;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonAutoMode;

        /// <summary>
        /// Paints the database button in the active color and records it as the active selector
        /// button.
        /// </summary>
        private void SetActiveState()
        {
            m_buttonDatabase.ForeColor = ColorSchema.ActiveControlColor;
            m_activeButton = m_buttonDatabase;
        }

        /// <summary>
        /// Stores the FlrImage type ID as the current database type.
        /// SetModulePropertiesBasketBrowser reads it back on the next load and preselects the
        /// database whose type matches.
        /// </summary>
        private void SaveChoicesToModuleProperties()
        {
            ModuleProperties.Instance.BasketBrowserCurrentDatabaseTypeID = (int)DatabaseTypes.FlrImage;
        }

        /// <summary>
        /// The basket picker and the side picker share SetButtonActiveState, so opening or closing
        /// either one repaints the selector buttons.
        /// </summary>
        private void OnBrandSeriesFormVisibleChanged(object sender, EventArgs e)
        {
            SetButtonActiveState(SystemDialogController.Instance.BasketBrowserBrandSeriesForm.Visible);
        }
        
        private void OnSideBrowserBrandSeriesFormVisibleChanged(object sender, EventArgs e)
        {
            SetButtonActiveState(SystemDialogController.Instance.SideBrowserBrandSeriesForm.Visible);
        }

        /// <summary>
        /// When a picker opens, this repaints the remembered active button, which may be null if
        /// none was set. When a picker closes, it clears the reference and returns all four
        /// selector buttons to the font color, so no highlight stays behind after the form is gone.
        /// </summary>
        private void SetButtonActiveState(bool value)
        {
            if (value)
            {
                if (m_activeButton != null)
                    m_activeButton.ForeColor = ColorSchema.ActiveControlColor;
            }
            else
            {
                m_activeButton = null;
                m_buttonDatabase.ForeColor = ColorSchema.FontColor;
                m_buttonDatabaseBrand.ForeColor = ColorSchema.FontColor;
                m_buttonSeries.ForeColor = ColorSchema.FontColor;
                m_buttonIDMAppearance.ForeColor = ColorSchema.FontColor;
            }
        }

        /// <summary>
        /// Handles TabChanged of the IDM object filter form. It finds the series of the selected
        /// brand whose name equals the type key's name and selects that series, which refills the
        /// list. It then gives that series' object filters to the form, together with the filter
        /// now applied so the form can mark it. It stops at the first match. If no series matches,
        /// nothing changes. If GetObjectFilters returns null, the form is not reinitialized.
        /// </summary>
        private void SetIDMAppearanceText(IDMTypeKeys idmType)
        {
            List<IDatabaseSeries> series_list = CommonDatabaseManager.Instance.GetDatabaseSeries(SelectedDatabaseBrand);
            foreach (IDatabaseSeries s in series_list)
            {
                if (s.Name == IDMStringHelper.GetTypeKeyName((uint)idmType))
                {
                    SetSelectedDatabaseItem(s);

                    List<IDMCombinationObjectFilter> idm_series_filters = new List<IDMCombinationObjectFilter>();
                    if (SelectedDatabaseSeries != null)
                    {
                        // Each 'as' yields null for anything other than a kitchen series that
                        // wraps an IDM type-key series, so only those series provide object
                        // filters.
                        IDMSanitaryTypeKeySeries idm_series = (SelectedDatabaseSeries as KitchenDatabaseSeries)?.Series as IDMSanitaryTypeKeySeries;
                        if (idm_series != null)
                        {
                            idm_series_filters = IDMCombinationFilters.GetObjectFilters(idm_series.Database.BrandID, (IDMTypeKeys)idm_series.TypeKey);
                        }
                    }

                    IDMCombinationObjectFilter currentObjectFilter = null;
                    // The filter now applied is passed on only when the list view currently holds
                    // sanitary filters; otherwise the form gets null.
                    if (m_databaseObjectListView.CurrentDatabaseFilters is SanitaryDatabaseFilters)
                        currentObjectFilter = ((SanitaryDatabaseFilters)m_databaseObjectListView.CurrentDatabaseFilters).IDMObjectFilter;

                    if (idm_series_filters != null)
                        SystemDialogController.Instance.BasketBrowserIDMObjectFilterForm.Init(idm_series_filters, idmType, currentObjectFilter);

                    return;
                }
            }
        }

        /// <summary>
        /// Handles SelectionChanged of the IDM object filter form, and callers may also pass a
        /// series. A null filter, or an empty one not marked Other, means no filter: the list is
        /// refilled from the series, or else from the brand. Any other filter is wrapped in new
        /// SanitaryDatabaseFilters and applied. Layout is resumed in the finally block so a
        /// throwing fill cannot leave the list suspended.
        /// </summary>
        public void SetIDMObjectFilter(IDMCombinationObjectFilter idmObjectFilter, IDatabaseSeries series = null)
        {
            m_databaseObjectListView.SuspendLayout();
            try
            {
                if (series != null)
                {
                    // The series is stored first, so the filter built below takes this series and
                    // not the one that was selected before.
                    this.SelectedDatabaseSeries = series;
                }

                // The button shows the filter's name, or null text when no filter is given.
                m_buttonIDMAppearance.Text = idmObjectFilter?.Name;

                if (idmObjectFilter == null || (idmObjectFilter.IsEmpty() && !idmObjectFilter.Other))
                {
                    if (this.SelectedDatabaseSeries != null)
                    {
                        UpdateSelectedDatabaseSeries(this.SelectedDatabaseSeries);
                    }
                    else
                    {
                        UpdateSelectedDatabaseBrand(this.SelectedDatabaseBrand);
                    }
                }
                else
                {
                    //Perform filter
                    SanitaryDatabaseFilters filters = new SanitaryDatabaseFilters();
                    // The filter set is always typed IDMKitchenDB, whatever database is selected,
                    // since the object filters belong to the kitchen IDM series.
                    filters.SetDBType(DatabaseTypes.IDMKitchenDB);
                    // The width, height and thickness ranges of the sanitary filters now applied
                    // are carried over, so picking another object filter keeps the dimension
                    // limits.
                    if (m_databaseObjectListView.CurrentDatabaseFilters != null)
                    {
                        if (m_databaseObjectListView.CurrentDatabaseFilters is SanitaryDatabaseFilters dbFilters)
                        {
                            filters.WidthRange = dbFilters.WidthRange;
                            filters.HeightRange = dbFilters.HeightRange;
                            filters.ThicknessRange = dbFilters.ThicknessRange;
                        }
                    }

                    if (this.SelectedDatabaseBrand != null)
                    {
                        if (this.SelectedDatabaseBrand is KitchenDatabaseBrand kitchenDatabaseBrand)
                        {
                            filters.Database = kitchenDatabaseBrand.Database;
                        }
                    }
                    if (this.SelectedDatabaseSeries != null)
                    {
                        if (this.SelectedDatabaseSeries is KitchenDatabaseSeries kitchenDatabaseSeries)
                        {
                            filters.Series = kitchenDatabaseSeries.Series;
                        }
                    }

                    filters.IDMObjectFilter = idmObjectFilter;
                    // The cast chooses the IDatabaseFilters overload of
                    // UpdateSelectedDatabaseSeries, so the list is filled from the whole filter
                    // set and not from a series.
                    UpdateSelectedDatabaseSeries((IDatabaseFilters)filters);
                }
            }
            finally
            {
                m_databaseObjectListView.ResumeLayout();
                m_databaseObjectListView.Update();
            }
        }

        public void SetCountObjectToShowPerPage(int count)
        {
            m_databaseObjectListView.CountObjectToShowPerPage = count;
        }
        
        /// <summary>
        /// Reapplies the top-bar texts, which also clears the IDM combination filters, and then
        /// reselects the current database so the list refills.
        /// </summary>
        private void UpdateAutoModeUI()
        {
            SetTooltips();
            UpdateSelectedDatabaseSeriesFromCurruntDatabaseSeries();
        }

        public void SetContextMenu(ContextMenuStrip contextMenu)
        {
            m_databaseObjectListView.SetContextMenu(contextMenu);
        }

        private void OnUIModeChanged(object sender, EventArgs e)
        {
            RefreshButtonsIcon();
        }

        /// <summary>
        /// Loads every selector and window button icon at 16 pixels from the skin manager. The
        /// constructor calls this before any fill because SetUIAfterDBFill reads Icon.Width, and
        /// the designer leaves every Icon null.
        /// </summary>
        private void RefreshButtonsIcon()
        {
            m_buttonUndockBrowserForm.Icon = Get.SkinManager.GetIconById("Main\\undockWindow.ico", 16);
            m_buttonShowBrowser.Icon = Get.SkinManager.GetIconById("Main\\ShowInWindow.ico", 16);
            m_buttonDatabase.Icon = Get.SkinManager.GetIconById("Main\\arrow_ri_2.ico", 16);
            m_buttonDatabaseBrand.Icon = Get.SkinManager.GetIconById("Main\\arrow_ri_2.ico", 16);
            m_buttonSeries.Icon = Get.SkinManager.GetIconById("Main\\arrow_ri_2.ico", 16);
            m_buttonIDMAppearance.Icon = Get.SkinManager.GetIconById("Main\\arrow_ri_2.ico", 16);
        }

        /// <summary>
        /// A theme change reapplies the list background for the current database and the auto-mode
        /// button style.
        /// </summary>
        private void ThemeManager_ThemeChanged(object sender, EventArgs e)
        {
            RefreshSettingsPanel();
        }

        /// <summary>
        /// Sets the auto-mode, open-in-browser and new-window texts. It also calls
        /// IDMCombinationFilters.ClearFilters, so both the constructor and UpdateAutoModeUI reset
        /// those filters.
        /// </summary>
        private void SetTooltips()
        {
            m_buttonAutoMode.Text = Priteza.MiroTo.ControlsStrings.AUTO;
            m_buttonAutoMode.Description = Priteza.MiroTo.ControlsStrings.AUTOMATICALLY_CHANGE_BROWSER_MODE;
            m_buttonShowBrowser.Description = Priteza.MiroTo.ControlsStrings.OPEN_IN_BROWSER;
            m_buttonUndockBrowserForm.Description = Priteza.MiroTo.ControlsStrings.SHOW_IN_NEW_WINDOW;
            
            IDMCombinationFilters.ClearFilters();
        }

        /// <summary>
        /// The database now shown. Its DatabaseType is the key that SelectedDatabaseBrand and
        /// SelectedDatabaseSeries use to reach m_mapDBSettings.
        /// </summary>
        private Priteza.Datamodel.Priteza.Datamodel.Database.DatabaseInfo SelectedDatabaseInfo { get; set; }
        public Dictionary<DatabaseTypes, BasketBrowserSettings> MapDBSettings
        {
            get { return m_mapDBSettings; }
        }
        private Dictionary<DatabaseTypes, Priteza.Datamodel.Priteza.Datamodel.Database.IDatabaseFilters> MapDBFilters
        {
            get { return m_mapDBFilters; }
        }
        
        /// <summary>
        /// Reads and writes the brand stored for the current database type. The getter returns null
        /// when no database is selected. The setter has no such check, so it needs
        /// SelectedDatabaseInfo to be set and its type to be in the map.
        /// </summary>
        public Priteza.Datamodel.Priteza.Datamodel.Database.IDatabaseBrand SelectedDatabaseBrand
        {
            get
            {
                if (SelectedDatabaseInfo == null)
                    return null;
                return m_mapDBSettings[SelectedDatabaseInfo.DatabaseType].DatabaseBrand;
            }
            private set
            {
                m_mapDBSettings[SelectedDatabaseInfo.DatabaseType].DatabaseBrand = value;
            }
        }
        
        /// <summary>
        /// Reads and writes the series stored for the current database type, with the same
        /// precondition on the setter as SelectedDatabaseBrand. Null means all series of the brand.
        /// </summary>
        private IDatabaseSeries SelectedDatabaseSeries
        {
            get
            {
                if (SelectedDatabaseInfo == null)
                    return null;
                return m_mapDBSettings[SelectedDatabaseInfo.DatabaseType].DatabaseSeries;
            }
            set
            {
                m_mapDBSettings[SelectedDatabaseInfo.DatabaseType].DatabaseSeries = value;
            }
        }

        /// <summary>
        /// True while the browser is hosted in its own window. It decides where pickers open and
        /// which dock or undock text the window button shows.
        /// </summary>
        public bool IsBasketBrowserInForm { get; set; }

        /// <summary>
        /// DatabaseTypesChanged holds this true while it asks for a matching work mode.
        /// ApplyDatabaseForWorkMode therefore returns early, and the mode change cannot switch the
        /// database back.
        /// </summary>
        public bool DisableChangeDatabaseMode { get; set; }

        #endregion

        /// <summary>
        /// Forwarded from the list view's DragOver event, so handlers run on every drag movement
        /// and not only on entry.
        /// </summary>
        public event DragEventHandler BrowserDragEnter;

        /// <summary>
        /// When the browser comes to front, it follows the work mode only if auto mode applies and
        /// BasketBrowserAutoChangeMode is set, because this call is not forced.
        /// </summary>
        private void OnBecameVisible()
        {
            if (IsAutoModeEnabled())
                SetCorrespondingDatabaseToWorkMode();
        }

        /// <summary>
        /// Returns false in consultation mode, and false when the side panel is minimized while the
        /// browser is docked. Otherwise it returns true only if the browser is in front or
        /// undocked. BasketBrowserAutoChangeMode is not checked here; ApplyDatabaseForWorkMode
        /// checks it.
        /// </summary>
        private bool IsAutoModeEnabled()
        {
            if (Get.UIManager.ConsultationMode)
                return false;

            if (ModuleImpl.MainForm.SidePanel.IsMinimized() && !ModuleProperties.Instance.BasketBrowserIsUndocked)
                return false;

            return ModuleProperties.Instance.BasketBrowserIsFront || ModuleProperties.Instance.BasketBrowserIsUndocked;
        }
        
        /// <summary>
        /// Passes forced as true, so the database follows the work mode even when auto-change mode
        /// is off. It then points the watchers at the current project's folders.
        /// </summary>
        private void OnBecameInvisible()
        {
            if (IsAutoModeEnabled())
                SetCorrespondingDatabaseToWorkMode(true);

            UpdateAutoModeTimeoutControls();
        }

        /// <summary>
        /// Stops both watchers. Their event handlers stay attached, so setting EnableRaisingEvents
        /// back to true resumes refreshes.
        /// </summary>
        private void UnsubscribeFileChangedHandlers()
        {
            m_pictureWatcher.EnableRaisingEvents = false;
            m_panoramaWatcher.EnableRaisingEvents = false;
        }

        private void OnBecameAppropriateForToolOperation()
        {
            UpdateAutoModeTimeoutControls();
        }

        /// <summary>
        /// Creates the Pictures and Panoramas folders under the current project folder when they
        /// are missing, because FileSystemWatcher.Path rejects a directory that does not exist.
        /// Each path gets a trailing backslash; for example, the project folder P yields
        /// P\Pictures\. It does not enable the watchers.
        /// </summary>
        private void UpdateAutoModeTimeoutControls()
        {
            string picturesDir = Path.Combine(Get.DocumentManager.CurrentProjectFolder, "Pictures");
            if (!Directory.Exists(picturesDir))
                Directory.CreateDirectory(picturesDir);

            m_pictureWatcher.Path = picturesDir + "\\";
            
            string panoramaDir = Path.Combine(Get.DocumentManager.CurrentProjectFolder, "Panoramas");
            if (!Directory.Exists(panoramaDir))
                Directory.CreateDirectory(panoramaDir);

            m_panoramaWatcher.Path = panoramaDir + "\\";
        }

        /// <summary>
        /// Builds both watchers with the same settings: every file in every subfolder, with name,
        /// directory, last-write and last-access changes reported. Only Changed and Deleted are
        /// subscribed, so Created and Renamed events are not handled. The watchers stay disabled
        /// until SetSelectedDatabaseItem enables them.
        /// </summary>
        private void InitFileWatcher()
        {
            m_pictureWatcher = new FileSystemWatcher();
            m_pictureWatcher.BeginInit();
            m_pictureWatcher.Filter = @"*.*";
            m_pictureWatcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite | NotifyFilters.LastAccess;
            m_pictureWatcher.IncludeSubdirectories = true;
            m_pictureWatcher.Changed += OnPictureDirectoryContentChanged;
            m_pictureWatcher.Deleted += OnPictureDirectoryContentChanged;
            m_pictureWatcher.EndInit();

            m_panoramaWatcher = new FileSystemWatcher();
            m_panoramaWatcher.BeginInit();
            m_panoramaWatcher.Filter = @"*.*";
            m_panoramaWatcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite | NotifyFilters.LastAccess;
            m_panoramaWatcher.IncludeSubdirectories = true;
            m_panoramaWatcher.Changed += OnPictureDirectoryContentChanged;
            m_panoramaWatcher.Deleted += OnPictureDirectoryContentChanged;
            m_panoramaWatcher.EndInit();
        }

        /// <summary>
        /// Runs on a watcher thread. It returns when a database other than Photo is shown. When
        /// nothing is selected yet, the refresh goes ahead.
        /// </summary>
        private void OnPictureDirectoryContentChanged(object sender, FileSystemEventArgs e)
        {
            var dbInfo = MapDBSettings[DatabaseTypes.Photo].DatabaseInfo;

            if (SelectedDatabaseInfo != null && SelectedDatabaseInfo.ID != dbInfo.ID)
                return;

            UpdateImagesBrowserAfterSaveAsTask(dbInfo.DatabaseType);
        }

        /// <summary>
        /// As an example, events at 0, 400 and 1000 ms each cancel the previous wait. Only the last
        /// wait finishes, at 2500 ms, and the list refills once. A canceled wait ends in the catch
        /// block below.
        /// </summary>
        private async void UpdateImagesBrowserAfterSaveAsTask(DatabaseTypes type)
        {
            //When changing something inside dirrectory, there can be too many calls
            //When there are too many calls browser stop working because its being updated all the time
            //So we have to set delay to destroy most of those call and wait untill change stops
            CancellationTokenSource tokenSource;
            CancellationToken token;
            object taskLock = m_lockTask;
            lock (taskLock)
            {
                // Cancelling makes the previous Task.Delay throw TaskCanceledException, which its
                // own call catches. The source is then disposed and replaced. The new token is
                // copied to locals so later replacements do not affect this wait.
                m_pictureChangedTaskCancellationTokenSource?.Cancel();
                m_pictureChangedTaskCancellationTokenSource?.Dispose();
                m_pictureChangedTaskCancellationTokenSource = new CancellationTokenSource();
                tokenSource = m_pictureChangedTaskCancellationTokenSource;
                token = tokenSource.Token;
            }

            try
            {
                // Wait so the changes could settle
                await Task.Delay(1500, token);

                // The await has no UI context to return to when started from a watcher thread, so
                // this may run off the UI thread. FillControlAfterSaveAsTask handles that case.
                FillControlAfterSaveAsTask(type);
            }
            catch (TaskCanceledException)
            {
                //Wait was canceled, it's not a problem. No handling needed.
            }
        }

        /// <summary>
        /// Lets FillControlAfterSaveAsTask call itself again on the UI thread through
        /// Control.Invoke.
        /// </summary>
        delegate void FillControlDelegate(DatabaseTypes type);

        /// <summary>
        /// Invoke is synchronous: the watcher thread waits until the UI thread has cleared the list
        /// and passed the type through DatabaseTypesChanged. That reselects the database, so its
        /// brand or series is filled again from disk.
        /// </summary>
        private void FillControlAfterSaveAsTask(DatabaseTypes type)
        {
            if (this.InvokeRequired)
            {
                FillControlDelegate d = new FillControlDelegate(FillControlAfterSaveAsTask);
                this.Invoke(d, new object[] { type });
                return;
            }

            m_databaseObjectListView.Clear();
            OnWorkModeChanged(type);
        }

        /// <summary>
        /// Shows where an object comes from. An object with a series selects that series, which
        /// refills the list from it. Otherwise the DatabaseInfo for the object's type is selected.
        /// A null object is ignored.
        /// </summary>
        public void SetBrowserData(Priteza.Datamodel.Priteza.Datamodel.Database.IDatabaseObject obj)
        {
            if (obj == null)
                return;

            if (obj.Series != null)
                SetSelectedDatabaseItem(obj.Series);
            else
                SetSelectedDatabaseItem(MapDBSettings[obj.DatabaseType].DatabaseInfo);
        }

        /// <summary>
        /// While false, SetCorrespondingDBToDatabaseFilters ignores calls that are not forced. This
        /// includes filter sets routed to it from SetSelectedDatabaseItem.
        /// </summary>
        public bool EnabledSetFilters { get; set; }

        /// <summary>
        /// Switches to the database named by the filter set, labels the three selector buttons from
        /// it, stores its brand and series, and fills the list from the filters. It calls
        /// InitControlIfNeed first because MapDBSettings is empty until then. A null brand in the
        /// filters leaves the stored brand unchanged while the button reads all brands. A null
        /// series clears the stored series.
        /// </summary>
        public void SetCorrespondingDBToDatabaseFilters(Priteza.Datamodel.Priteza.Datamodel.Database.IDatabaseFilters dbFilters
            , bool saveToSettings = false, bool force = false)
        {
            if (EnabledSetFilters == false && force == false)
                return;

            InitControlIfNeed();

            SelectedDatabaseInfo = MapDBSettings[dbFilters.DatabaseType].DatabaseInfo;
            m_buttonDatabase.Text = SelectedDatabaseInfo.Name;
            // Visibility is set again after the brand is stored. IsNewIDMTileListsVisible depends
            // on the brand name, so a Recent or Favorites brand can hide the series button the
            // second time.
            SetSeriesControlVisible(SelectedDatabaseInfo.HasSeries);

            if (dbFilters.DatabaseBrand != null)
            {
                m_buttonDatabaseBrand.Text = dbFilters.DatabaseBrand.Name;
                this.SelectedDatabaseBrand = dbFilters.DatabaseBrand;
            }
            else
            {
                m_buttonDatabaseBrand.Text = FrameworkStrings.ALL_BRANDS;
            }

            m_buttonSeries.Text = (dbFilters.DatabaseSeries != null) ? dbFilters.DatabaseSeries.Name : FrameworkStrings.ALL_SERIES;

            if (dbFilters is SanitaryDatabaseFilters kitchenFilters)
            {
                m_buttonIDMAppearance.Text = kitchenFilters.IDMObjectFilter == null ? FrameworkStrings.ALL : kitchenFilters.IDMObjectFilter.Name;
            }

            this.SelectedDatabaseSeries = dbFilters.DatabaseSeries;

            UpdateSelectedDatabaseSeries(dbFilters);

            SetSeriesControlVisible(SelectedDatabaseInfo.HasSeries);
            SetIDMAppearanceControlVisible();

            // With saveToSettings set, RefreshSettingsPanel reapplies the list background for the
            // new database and the auto-mode button style.
            if (saveToSettings)
                RefreshSettingsPanel();

            SetUIAfterDBFill();
        }

        /// <summary>
        /// Sets the database corresponding to the current work mode
        /// </summary>
        public void SetCorrespondingDatabaseToWorkMode(bool forced = false)
        {
            try
            {
                ApplyDatabaseForWorkMode(forced);
            }
            catch (Exception exception)
            {
                ErrorManager.Report("BasketBrowserControl::SetCorrespondingDatabaseToWorkMode()", exception);
            }
        }

        /// <summary>
        /// Returns early for a light browser, when auto-change mode is off and the call is not
        /// forced, before initialization, and while DatabaseTypesChanged holds
        /// DisableChangeDatabaseMode. Most modes keep the current database if it suits the mode,
        /// and otherwise select the mode's default. For example, Tiles mode keeps ConstructionTiles
        /// but replaces Sanitary with Tile. PictureView, VrPictureView and Wall always reselect
        /// their database. Modes not listed leave the selection alone. It needs
        /// SelectedDatabaseInfo to be set, which InitControlIfNeed arranges.
        /// </summary>
        private void ApplyDatabaseForWorkMode(bool forceChangeLibrary)
        {
            if (LightBrowserMode)
                return;

            if (!ModuleProperties.Instance.BasketBrowserAutoChangeMode && !forceChangeLibrary)
                return;
            
            if (!m_initialized)
                return;
            if (DisableChangeDatabaseMode)
                return;
            
            switch (Get.UIManager.WorkMode)
            {
                // Any database except Recent is replaced with FlrImage.
                case WorkModes.DefaultToolMode:
                    {
                        if (SelectedDatabaseInfo.DatabaseType != DatabaseTypes.Recent)
                            SetSelectedDatabaseItem(m_mapDBSettings[DatabaseTypes.FlrImage].DatabaseInfo);
                    }
                    break;
                case WorkModes.PictureView:
                case WorkModes.VrPictureView:
                    {
                        SetSelectedDatabaseItem(m_mapDBSettings[DatabaseTypes.FlrDecalImage].DatabaseInfo);
                    }
                    break;
                case WorkModes.Wall:
                    {
                        SetSelectedDatabaseItem(m_mapDBSettings[DatabaseTypes.Apertures].DatabaseInfo);
                    }
                    break;
                case WorkModes.Frieze:
                    {
                        // Frieze mode accepts either SurfaceSeries or Tile, and falls back to
                        // Tile.
                        if (SelectedDatabaseInfo.DatabaseType != DatabaseTypes.SurfaceSeries && SelectedDatabaseInfo.DatabaseType != DatabaseTypes.Tile)
                            SetSelectedDatabaseItem(m_mapDBSettings[DatabaseTypes.Tile].DatabaseInfo);
                    }
                    break;
                case WorkModes.ContourTile:
                case WorkModes.TileLayout:
                    {
                        if (SelectedDatabaseInfo.DatabaseType != DatabaseTypes.Tile)
                            SetSelectedDatabaseItem(m_mapDBSettings[DatabaseTypes.Tile].DatabaseInfo);
                    }
                    break;
                case WorkModes.Surface:
                    {
                        if (SelectedDatabaseInfo.DatabaseType != DatabaseTypes.SurfaceSeries)
                            SetSelectedDatabaseItem(m_mapDBSettings[DatabaseTypes.SurfaceSeries].DatabaseInfo);
                    }
                    break;
                case WorkModes.Tiles:
                    {
                        if ((SelectedDatabaseInfo.DatabaseType == DatabaseTypes.Tile
                            || SelectedDatabaseInfo.DatabaseType == DatabaseTypes.NewPhotorealisticPics
                            || SelectedDatabaseInfo.DatabaseType == DatabaseTypes.ConstructionTiles
                            || SelectedDatabaseInfo.DatabaseType == DatabaseTypes.GlobalContours
                            || SelectedDatabaseInfo.DatabaseType == DatabaseTypes.TileSets) == false)
                            SetSelectedDatabaseItem(m_mapDBSettings[DatabaseTypes.Tile].DatabaseInfo);
                    }
                    break;
                case WorkModes.Polygons:
                    {
                        if (SelectedDatabaseInfo.DatabaseType != DatabaseTypes.Tile)
                            SetSelectedDatabaseItem(m_mapDBSettings[DatabaseTypes.Tile].DatabaseInfo);
                    }
                    break;
                case WorkModes.Island:
                    {
                        if (SelectedDatabaseInfo.DatabaseType != DatabaseTypes.Island)
                            SetSelectedDatabaseItem(m_mapDBSettings[DatabaseTypes.Island].DatabaseInfo);
                    }
                    break;
                case WorkModes.TerrainRoadTile:
                case WorkModes.Terrain:
                    {
                        if (SelectedDatabaseInfo.DatabaseType != DatabaseTypes.TerrainPatterns)
                            SetSelectedDatabaseItem(m_mapDBSettings[DatabaseTypes.TerrainPatterns].DatabaseInfo);
                    }
                    break;
                case WorkModes.Model3D:
                    {
                        if (SelectedDatabaseInfo.DatabaseType != DatabaseTypes.Model3D && SelectedDatabaseInfo.DatabaseType != DatabaseTypes.Luminaires3DModel)
                            SetSelectedDatabaseItem(m_mapDBSettings[DatabaseTypes.Model3D].DatabaseInfo);
                    }
                    break;
                // Furniture mode accepts four related model databases, and falls back to
                // ModelIDM3DFurniture.
                case WorkModes.ModelIDM3DFurniture:
                    {
                        if ((SelectedDatabaseInfo.DatabaseType == DatabaseTypes.ModelIDM3DFurniture
                            || SelectedDatabaseInfo.DatabaseType == DatabaseTypes.Model3DComplexAssemblies
                            || SelectedDatabaseInfo.DatabaseType == DatabaseTypes.ModelIDM
                            || SelectedDatabaseInfo.DatabaseType == DatabaseTypes.SanitaryLayouts) == false)
                            SetSelectedDatabaseItem(m_mapDBSettings[DatabaseTypes.ModelIDM3DFurniture].DatabaseInfo);
                    }
                    break;
                // Sanitary mode accepts Sanitary, luminaire models, curtains and painting
                // products, and falls back to Sanitary.
                case WorkModes.SanitaryModel:
                    {
                        if ((SelectedDatabaseInfo.DatabaseType == DatabaseTypes.Sanitary
                            || SelectedDatabaseInfo.DatabaseType == DatabaseTypes.Luminaires3DModel
                            || SelectedDatabaseInfo.DatabaseType == DatabaseTypes.Curtains
                            || SelectedDatabaseInfo.DatabaseType == DatabaseTypes.PaintingProduct) == false)
                            SetSelectedDatabaseItem(m_mapDBSettings[DatabaseTypes.Sanitary].DatabaseInfo);
                    }
                    break;
                case WorkModes.ModelIDM:
                    {
                        if (SelectedDatabaseInfo.DatabaseType != DatabaseTypes.IDMKitchenDB)
                            SetSelectedDatabaseItem(m_mapDBSettings[DatabaseTypes.IDMKitchenDB].DatabaseInfo);
                    }
                    break;
                case WorkModes.Decal:
                    {
                        if (SelectedDatabaseInfo.DatabaseType != DatabaseTypes.Mapping && SelectedDatabaseInfo.DatabaseType != DatabaseTypes.GlobalMappings)
                            SetSelectedDatabaseItem(m_mapDBSettings[DatabaseTypes.Mapping].DatabaseInfo);
                    }
                    break;
                case WorkModes.Picture:
                    {
                        if (SelectedDatabaseInfo.DatabaseType != DatabaseTypes.Photo && SelectedDatabaseInfo.DatabaseType != DatabaseTypes.PanoramaPhoto)
                            SetSelectedDatabaseItem(m_mapDBSettings[DatabaseTypes.Photo].DatabaseInfo);
                    }
                    break;
                case WorkModes.FriezeMapping:
                    {
                        if (SelectedDatabaseInfo.DatabaseType != DatabaseTypes.PlinthMappings)
                            SetSelectedDatabaseItem(m_mapDBSettings[DatabaseTypes.PlinthMappings].DatabaseInfo);
                    }
                    break;
                case WorkModes.HDRTemplateImage:
                    {
                        if (SelectedDatabaseInfo.DatabaseType != DatabaseTypes.HDRTemplatesImg)
                            SetSelectedDatabaseItem(m_mapDBSettings[DatabaseTypes.HDRTemplatesImg].DatabaseInfo);
                    }
                    break;
            }
        }

        /// <summary>
        /// The first time the control becomes visible, the settings are loaded and the list filled.
        /// On every visibility change, the top bar is hidden in consultation mode.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible && m_initialized == false)
            {
                InitControlIfNeed();
                m_initialized = true;
            }

            m_panelTop.Visible = !Get.UIManager.ConsultationMode;
        }

        public bool LightBrowserMode { get; set; }

        /// <summary>
        /// Runs once; the flag is set before any work so nested calls, such as through
        /// SetCorrespondingDBToDatabaseFilters, return at once. The list view is initialized before
        /// the settings loaders run, because they read its GetItemArea width to clamp saved item
        /// sizes. When no brand is stored, Recent gets the recent-projects brand, and anything else
        /// falls back to the Sanitary database with a fixed brand ID.
        /// </summary>
        public void InitControlIfNeed()
        {
            if (m_initialized)
                return;
            m_initialized = true;

            m_databaseObjectListView.InitControl(true);

            if (LightBrowserMode)
            {
                SetModulePropertiesLightBrowser();

                m_databaseObjectListView.ShowAllFilters = true;
                m_databaseObjectListView.SideBrowserMode = false;
            }
            else
                SetModulePropertiesBasketBrowser();

            SetButtonColorUI();

            m_panelTop.Visible = !Get.UIManager.ConsultationMode;

            if (SelectedDatabaseBrand == null)
            {
                if (SelectedDatabaseInfo != null && SelectedDatabaseInfo.DatabaseType == DatabaseTypes.Recent)
                {
                    SelectedDatabaseBrand = CommonDatabaseManager.Instance.GetDatabaseBrand(DatabaseTypes.Recent, ProjectDatabaseManager.RecentProjectsBrandId);
                }
                else
                {
                    SelectedDatabaseInfo = MapDBSettings[DatabaseTypes.Sanitary].DatabaseInfo;
                    SelectedDatabaseBrand = CommonDatabaseManager.Instance.GetDatabaseBrand(DatabaseTypes.Sanitary, "PriteZa_Sanitary");
                }
            }

            // This dereferences SelectedDatabaseInfo, which the loaders or the Sanitary fallback
            // above must have set.
            m_buttonDatabase.Text = SelectedDatabaseInfo.Name;
            if (SelectedDatabaseBrand != null)
                m_buttonDatabaseBrand.Text = SelectedDatabaseBrand.Name;

            if (this.SelectedDatabaseSeries != null)
            {
                m_buttonSeries.Text = SelectedDatabaseSeries.Name;
            }
            else
            {
                m_buttonSeries.Text = FrameworkStrings.ALL_SERIES;
            }

            // A stored series takes priority over the brand. With neither, the list is not filled.
            // In both cases updateListViewItems is false.
            if (this.SelectedDatabaseSeries != null)
            {
                UpdateSelectedDatabaseSeries(this.SelectedDatabaseSeries, false);
            }
            else if (SelectedDatabaseBrand != null)
            {
               UpdateSelectedDatabaseBrand(SelectedDatabaseBrand, false);
            }

            SetUIAfterDBFill();
        }

        /// <summary>
        /// Shows a button's full text as its Description only when the text is wider than the
        /// button minus its icon. For example, with a 460 px button and a 16 px icon, a 470 px text
        /// gets a Description and a 300 px text gets an empty one. The icons must be set first,
        /// since Icon.Width is read.
        /// </summary>
        private void SetUIAfterDBFill()
        {
            int itemSizeWidth = TextRenderer.MeasureText(m_buttonSeries.Text, m_buttonSeries.Font).Width;
            if(itemSizeWidth > (m_buttonSeries.Width - m_buttonSeries.Icon.Width))
            {
                m_buttonSeries.Description = m_buttonSeries.Text;
            }
            else
            {
                m_buttonSeries.Description = string.Empty;
            }
            itemSizeWidth = TextRenderer.MeasureText(m_buttonDatabaseBrand.Text, m_buttonDatabaseBrand.Font).Width;
            if (itemSizeWidth > (m_buttonDatabaseBrand.Width - m_buttonDatabaseBrand.Icon.Width))
            {
                m_buttonDatabaseBrand.Description = m_buttonDatabaseBrand.Text;
            } 
            else
            {
                m_buttonDatabaseBrand.Description = string.Empty;
            }
        }
        
        /// <summary>
        /// Fills the list with every object of the brand. Layout is suspended around the fill and
        /// resumed with a forced layout pass.
        /// </summary>
        private void UpdateSelectedDatabaseBrand(IDatabaseBrand brand, bool updateListViewItems = true)
        {
            m_databaseObjectListView.SuspendLayout();
            m_databaseObjectListView.Fill(brand, updateListViewItems, false,true);
            m_databaseObjectListView.ResumeLayout(true);
        }

        /// <summary>
        /// updateFilters is true only when SetSelectedDatabaseItem reselects a database that has a
        /// stored series.
        /// </summary>
        private void UpdateSelectedDatabaseSeries(IDatabaseSeries series, bool updateListViewItems = true, bool updateFilters = false)
        {
            m_databaseObjectListView.SuspendLayout();
            try
            {
                m_databaseObjectListView.Fill(series, updateListViewItems, updateFilters);
            }
            finally
            {
                m_databaseObjectListView.ResumeLayout(true);
            }
        }

        /// <summary>
        /// Fills the list from a complete filter set, always passing false as the second argument
        /// of Fill.
        /// </summary>
        private void UpdateSelectedDatabaseSeries(IDatabaseFilters series)
        {
            m_databaseObjectListView.SuspendLayout();
            try
            {
                m_databaseObjectListView.Fill(series, false);
            }
            finally
            {
                m_databaseObjectListView.ResumeLayout(true);
            }
        }

        /// <summary>
        /// Undoes the Qr layout. If the selection basket control is hosted in the main panel, it
        /// goes back to its own container, the brand and series buttons and the list are shown
        /// again, and the database button shows the database name again. Otherwise nothing happens.
        /// </summary>
        internal void ShowHideDatabaseBehaviorControls()
        {
            if (m_panelMain.Controls.Contains(ModuleImpl.MainForm.SelectionBasketControl))
            {
                m_panelMain.Controls.Remove(ModuleImpl.MainForm.SelectionBasketControl);
                ModuleImpl.MainForm.SelectionBasketContainer.Controls.Add(ModuleImpl.MainForm.SelectionBasketControl);
                SetVisibleSideBrowserControls(true);
                m_buttonDatabase.Text = SelectedDatabaseInfo?.Name ?? string.Empty;
            }
        }

        private void SetVisibleSideBrowserControls(bool isVisible)
        {
            m_buttonDatabaseBrand.Visible = isVisible;
            m_buttonSeries.Visible = isVisible;
            m_databaseObjectListView.Visible = isVisible;
        }

        /// <summary>
        /// Handles CommonDatabaseManager's SelectionChanged and the delayed refresh after a file
        /// event. Both go through DatabaseTypesChanged without force.
        /// </summary>
        private void OnWorkModeChanged(DatabaseTypes type)
        {
            DatabaseTypesChanged(type);
        }

        /// <summary>
        /// A light browser ignores this unless forced, so only the full browser follows database
        /// picks. Qr is handled separately and returns early, without touching the settings map.
        /// For any other type, the basket is put back if it was shown, the matching DatabaseInfo is
        /// selected if the type is in the map, and in auto-change mode a matching work mode is
        /// requested.
        /// </summary>
        public void DatabaseTypesChanged(DatabaseTypes dbtype, bool force = false)
        {
            if (LightBrowserMode && force == false)
                return;

            if (dbtype == DatabaseTypes.Qr)
            {
                SelectionBasketManager.Instance.ActiveBasket = SelectionBasketManager.Instance.QrBasket;
                SetVisibleSideBrowserControls(false);
                if (!m_panelMain.Controls.Contains(ModuleImpl.MainForm.SelectionBasketControl))
                {
                    // The basket control is detached from its current parent before it is added to
                    // the main panel, and the browser list is hidden behind it.
                    ModuleImpl.MainForm.SelectionBasketControl.Parent.Controls.Remove(ModuleImpl.MainForm.SelectionBasketControl);
                    m_panelMain.Controls.Add(ModuleImpl.MainForm.SelectionBasketControl);
                }

                m_buttonDatabase.Text = SelectionBasketManager.Instance.QrBasket.Name;
                Get.UIManager.SidePanelWorkMode = SidePanelWorkModes.LibraryInterface;
                ModuleImpl.MainForm.SelectionBasketControl.Visible = true;
                ModuleProperties.Instance.BasketBrowserIsFront = false;
                ModuleImpl.MainForm.SidePanel.SetActiveBasket(SelectionBasketManager.Instance.QrBasket);
                // In WinForms docking, the control at the back of the z-order docks first, so
                // sending the top-docked database button to the back keeps it above the basket.
                m_buttonDatabase.SendToBack();
                return;
            }
            else if (m_panelMain.Controls.Contains(ModuleImpl.MainForm.SelectionBasketControl))
            {
                ShowHideDatabaseBehaviorControls();
                ModuleProperties.Instance.BasketBrowserIsFront = true;
                SystemDialogController.Instance.BasketBrowserControl.Visible = true;
                Get.UIManager.SidePanelWorkMode = SidePanelWorkModes.SelectionBasket;
            }

            // GlobalMappings opens the side browser only while the browser is docked.
            if (dbtype == DatabaseTypes.GlobalMappings && !ModuleProperties.Instance.BasketBrowserIsUndocked)
            {
                ModuleImpl.MainForm.SidePanel.ShowOpenedSideBrowser();
            }

            using (new WaitCursor())
            {
                if (MapDBSettings.ContainsKey(dbtype))
                {
                    SetSelectedDatabaseItem(MapDBSettings[dbtype].DatabaseInfo);
                }
            }

            // The finally block resets DisableChangeDatabaseMode even if the mode message throws,
            // so later work-mode changes can move the database again.
            try
            {
                DisableChangeDatabaseMode = true;
                if (ModuleProperties.Instance.BasketBrowserAutoChangeMode)
                    OnChangeDBTypeUpdateUI(dbtype);
            }
            finally
            {
                DisableChangeDatabaseMode = false;
            }
        }

        /// <summary>
        /// Updates UI after changing databases
        /// </summary>
        private void OnChangeDBTypeUpdateUI(DatabaseTypes dbtype)
        {
            if (LightBrowserMode)
                return;

            if (dbtype == DatabaseTypes.IDMKitchenDB || dbtype == DatabaseTypes.IDMToiletDB)
            {
                SetModeToUI(this, WorkModes.ModelIDM);
                return;
            }

            switch (dbtype)
            {
                case DatabaseTypes.Sanitary:
                case DatabaseTypes.Curtains:
                case DatabaseTypes.PaintingProduct:
                case DatabaseTypes.PlinthSeries:
                    {
                        SetModeToUI(this, WorkModes.SanitaryModel);
                        return;
                    }
                case DatabaseTypes.ModelIDM3DFurniture:
                case DatabaseTypes.ModelIDM:
                case DatabaseTypes.Model3DComplexAssemblies:
                case DatabaseTypes.SanitaryLayouts:
                    {
                        SetModeToUI(this, WorkModes.ModelIDM3DFurniture);
                        return;
                    }
                case DatabaseTypes.SanitarySets:
                    {
                        if (ObjectSetSelector.Instance.CurrentArmatureSet == null || ObjectSetSelector.Instance.CurrentAccessorySet == null)
                            SetModeToUI(this, WorkModes.ModelIDM3DFurniture);
                        else
                            SetModeToUI(this, WorkModes.SanitaryModel);
                        return;
                    }
                case DatabaseTypes.Tile:
                    {
                        if (Get.UIManager.WorkMode != WorkModes.Polygons)
                            SetModeToUI(this, WorkModes.Tiles);
                        return;
                    }
                case DatabaseTypes.TerrainPatterns:
                    {
                        if (Get.UIManager.WorkMode != WorkModes.Terrain && Get.UIManager.WorkMode != WorkModes.TerrainRoadTile)
                            SetModeToUI(this, WorkModes.TerrainRoadTile);
                        return;
                    }
                case DatabaseTypes.Model3D:
                case DatabaseTypes.Luminaires3DModel:
                    {
                        SetModeToUI(this, WorkModes.Model3D);
                        return;
                    }
                case DatabaseTypes.PanoramaPhoto:
                    {
                        SetModeToUI(this, WorkModes.Picture);
                        return;
                    }
                case DatabaseTypes.Apertures:
                    {
                        SetModeToUI(this, WorkModes.Wall);
                        return;
                    }
                case DatabaseTypes.GlobalContours:
                case DatabaseTypes.ConstructionTiles:
                case DatabaseTypes.NewPhotorealisticPics:
                    {
                        SetModeToUI(this, WorkModes.Tiles);
                        return;
                    }
                case DatabaseTypes.Island:
                    {
                        SetModeToUI(this, WorkModes.Island);
                        return;
                    }
                case DatabaseTypes.FlrImage:
                case DatabaseTypes.Recent:
                    {
                        SetModeToUI(this, WorkModes.DefaultToolMode);
                        return;
                    }
                case DatabaseTypes.Mapping:
                case DatabaseTypes.GlobalMappings:
                    {
                        SetModeToUI(this, WorkModes.Decal);
                        return;
                    }
                case DatabaseTypes.FlrDecalImage:
                    {
                        SetModeToUI(this, WorkModes.PictureView);
                        return;
                    }
                case DatabaseTypes.SurfaceSeries:
                    {
                        SetModeToUI(this, WorkModes.Surface);
                        return;
                    }
                case DatabaseTypes.PlinthMappings:
                    {
                        SetModeToUI(this, WorkModes.FriezeMapping);
                        return;
                    }
                case DatabaseTypes.TileSets:
                    {
                        SetModeToUI(this, WorkModes.Polygons);
                        return;
                    }
            }
        }

        /// <summary>
        /// Sends the mode change as an urgent UI message, and only when the mode differs from the
        /// current one.
        /// </summary>
        private void SetModeToUI(object sender, WorkModes mode)
        {
            if (mode != Get.UIManager.WorkMode)
                Get.UIManager.SendMessageUrgent(new ChangeUIModeMessage(sender, mode));
        }

        internal void RefreshListViewItems()
        {
            m_databaseObjectListView.UpdateListViewItems();
        }

        /// <summary>
        /// Acts the same as a click on the series button.
        /// </summary>
        private void OnButtonDatabase_Click(object sender, EventArgs e)
        {
            m_buttonSeries_Click(null, null);
        }

        /// <summary>
        /// Handles the side picker's forward button. While that picker is visible, the series
        /// button becomes the highlighted one; SetBrandButtonActive does the same for the back
        /// button and the brand button.
        /// </summary>
        private void OnButtonDatabaseBrand_Click(object sender, EventArgs e)
        {
            bool visibility = SystemDialogController.Instance.SideBrowserBrandSeriesForm.Visible;
            if (visibility)
            {
                m_activeButton = m_buttonSeries;
                m_buttonDatabase.ForeColor = ColorSchema.FontColor;
                m_buttonDatabaseBrand.ForeColor = ColorSchema.FontColor;
                m_buttonIDMAppearance.ForeColor = ColorSchema.FontColor;
                m_buttonSeries.ForeColor = ColorSchema.ActiveControlColor;
            }
        }

        private void SetBrandButtonActive(object sender, EventArgs e)
        {
            bool visibility = SystemDialogController.Instance.SideBrowserBrandSeriesForm.Visible;
            if (visibility)
            {
                m_activeButton = m_buttonDatabaseBrand;
                m_buttonDatabase.ForeColor = ColorSchema.FontColor;
                m_buttonSeries.ForeColor = ColorSchema.FontColor;
                m_buttonIDMAppearance.ForeColor = ColorSchema.FontColor;
                m_buttonDatabaseBrand.ForeColor = ColorSchema.ActiveControlColor;
            }
        }

        /// <summary>
        /// Every browser subscribes to the shared pickers, so each pick reaches all of them. The
        /// named operation reports whether the object side browser form is visible. A light browser
        /// takes the pick only when it is visible, and a full browser only when it is not. Items
        /// with an empty name are ignored.
        /// </summary>
        private void ReloadSeriesIfDBChanged(Priteza.Datamodel.Priteza.Datamodel.Database.IDBCommonProperties item)
        {
            if (string.IsNullOrEmpty(item.Name))
                return;

            bool isBrowserVisible = (bool)Get.OperationManager.Execute("bool ElneNo::IsObjectSideBrowserFormVisible()");
            
            if (isBrowserVisible != LightBrowserMode)
                return;

            SetSelectedDatabaseItem(item);
        }

        /// <summary>
        /// Handles a pick in the IDM variation form. The reference filter object is set before the
        /// null checks, even for a null sanitary. A custom filter series is built from the object's
        /// IDM database. The list switches to both view mode, selects that series, and then selects
        /// the object itself.
        /// </summary>
        private void SetBrowserSanitaryData(ISanitary sanitary)
        {
            KitchenDatabaseManager.SetReferenceFilterObject(sanitary);
            IDMDatabaseInfo dbInfo = sanitary?.GetIDMObjectData()?.IDMObject?.DatabaseInfo;
            if (dbInfo == null)
                return;

            IDMSanitaryDatabase idmDb = new IDMSanitaryDatabase(dbInfo);
            var series = KitchenDatabaseManager.GetCustomFiltersSeries(idmDb);
            SetBothViewMode();
            SetSelectedDatabaseItem(series);
            SelectObject(sanitary);
        }

        /// <summary>
        /// BeginInvoke queues the selection on the UI thread and returns at once, so callers on
        /// other threads do not wait for the refill.
        /// </summary>
        public void SafeInvokeSetSelectedItem(Priteza.Datamodel.Priteza.Datamodel.Database.IDBCommonProperties selectedItem)
        {
            BeginInvoke(new Action(() => SetSelectedDatabaseItem(selectedItem)));
        }

        /// <summary>
        /// Every selection change passes through here, and the item's kind decides the branch. A
        /// DatabaseInfo switches the database and refills from its stored series or brand, taking
        /// the first brand of the type when none is stored. A filter set goes to
        /// SetCorrespondingDBToDatabaseFilters. A brand clears the series and fills by brand. A
        /// series fills by series, and AllDBSeries fills by brand. Null matches no branch, so only
        /// the steps after the finally block run.
        /// </summary>
        public void SetSelectedDatabaseItem(Priteza.Datamodel.Priteza.Datamodel.Database.IDBCommonProperties selectedItem)
        {
            m_databaseObjectListView.SuspendLayout();
            try
            {
                if (selectedItem is DatabaseInfo)
                {
                    SelectedDatabaseInfo = selectedItem as DatabaseInfo;
                    if (m_buttonDatabase.Text != SelectedDatabaseInfo.Name)
                    {
                        m_buttonDatabase.Text = SelectedDatabaseInfo.Name;
                        m_buttonDatabase.Update();
                    }

                    if (this.SelectedDatabaseBrand == null)
                    {
                        m_databaseObjectListView.Clear();
                        List<IDatabaseBrand> dbBrands = CommonDatabaseManager.Instance.GetDatabaseBrands(SelectedDatabaseInfo.DatabaseType);
                        if (dbBrands != null)
                            this.SelectedDatabaseBrand = dbBrands.FirstOrDefault();
                    }
                    // A series is stored only together with a brand, as the settings loaders
                    // require, so the brand name can be read here.
                    if (this.SelectedDatabaseSeries != null)
                    {
                        m_buttonDatabaseBrand.Text = this.SelectedDatabaseBrand.Name;
                        m_buttonSeries.Text = this.SelectedDatabaseSeries.Name;
                        this.UpdateSelectedDatabaseSeries(this.SelectedDatabaseSeries, true, true);
                    }
                    else if (this.SelectedDatabaseBrand != null)
                    {
                        m_buttonDatabaseBrand.Text = this.SelectedDatabaseBrand.Name;
                        // The series button placeholder reads all types for the IDM kitchen layout
                        // and all series otherwise. The brand branch below uses all object types
                        // instead.
                        if (IsNewSeriesListLayout() == false)
                            m_buttonSeries.Text = FrameworkStrings.ALL_SERIES;
                        else
                            m_buttonSeries.Text = FrameworkStrings.ALL_TYPES;

                        UpdateSelectedDatabaseBrand(this.SelectedDatabaseBrand);
                    }
                    else
                    {
                        m_buttonDatabaseBrand.Text = FrameworkStrings.BRAND;
                        m_buttonSeries.Text = FrameworkStrings.SERIES;
                        m_databaseObjectListView.Clear();
                    }

                    SetDatabaseBrandControlVisible(SelectedDatabaseInfo.HasBrands);
                    SetSeriesControlVisible(SelectedDatabaseInfo.HasSeries);
                    SetIDMAppearanceControlVisible();
                    
                    // SanitaryLayouts gets an extra layout update from the list view after the
                    // fill.
                    if (SelectedDatabaseInfo.DatabaseType == DatabaseTypes.SanitaryLayouts)
                    {
                        m_databaseObjectListView.RunSaniLayoutUpdate();
                    }
                }
                else if(selectedItem is IDatabaseFilters)
                {
                    SetCorrespondingDBToDatabaseFilters((IDatabaseFilters)selectedItem);
                }
                else if (selectedItem is IDatabaseBrand)
                { 
                    m_buttonDatabaseBrand.Text = selectedItem.Name;
                    this.SelectedDatabaseBrand = selectedItem as IDatabaseBrand;
                    if (IsNewSeriesListLayout() == false)
                        m_buttonSeries.Text = FrameworkStrings.ALL_SERIES;
                    else
                        m_buttonSeries.Text = FrameworkStrings.ALL_OBJECT_TYPES;

                    m_buttonIDMAppearance.Text = FrameworkStrings.ALL;
                    this.SelectedDatabaseSeries = null;
                    UpdateSelectedDatabaseBrand(this.SelectedDatabaseBrand);
                    SetDatabaseBrandControlVisible(SelectedDatabaseInfo.HasBrands);
                    SetSeriesControlVisible(SelectedDatabaseInfo.HasSeries);
                    SetIDMAppearanceControlVisible();

                    // Picking a brand in the Sanitary database also asks for SanitaryModel mode
                    // through OnChangeDBTypeUpdateUI.
                    if (SelectedDatabaseInfo.DatabaseType == DatabaseTypes.Sanitary)
                    {
                        OnChangeDBTypeUpdateUI(DatabaseTypes.Sanitary);
                    }
                }
                else if (selectedItem is IDatabaseSeries)
                {
                    m_buttonSeries.Text = selectedItem.Name;
                    m_buttonIDMAppearance.Text = FrameworkStrings.ALL;

                    if (selectedItem is AllDBSeries)
                    {
                        this.SelectedDatabaseSeries = null;
                        UpdateSelectedDatabaseBrand(this.SelectedDatabaseBrand);
                    }
                    else
                    {
                        this.SelectedDatabaseSeries = selectedItem as IDatabaseSeries;
                        UpdateSelectedDatabaseSeries(this.SelectedDatabaseSeries);
                    }

                    SetIDMAppearanceControlVisible();
                }
            }
            finally
            {
                m_databaseObjectListView.ResumeLayout();
                m_databaseObjectListView.Update();
            }

            RefreshSettingsPanel();

            // The watchers run only while Photo is shown. Directory.Exists returns false for an
            // empty path, so they stay off until UpdateAutoModeTimeoutControls has set their
            // folders.
            if (SelectedDatabaseInfo == null || SelectedDatabaseInfo.DatabaseType != DatabaseTypes.Photo)
            {
                m_pictureWatcher.EnableRaisingEvents = false;
                m_panoramaWatcher.EnableRaisingEvents = false;
            }
            else
            {
                if (m_pictureWatcher.EnableRaisingEvents == false && Directory.Exists(m_pictureWatcher.Path))
                    m_pictureWatcher.EnableRaisingEvents = !string.IsNullOrEmpty(m_pictureWatcher.Path);

                if (m_panoramaWatcher.EnableRaisingEvents == false && Directory.Exists(m_panoramaWatcher.Path))
                    m_panoramaWatcher.EnableRaisingEvents = !string.IsNullOrEmpty(m_panoramaWatcher.Path);
            }

            SetUIAfterDBFill();
        }

        /// <summary>
        /// Scans the listed objects and selects the first sanitary object whose ObjectID equals the
        /// given one. Other objects are skipped. An empty list returns at once. The argument must
        /// not be null, because its ObjectID is read for each sanitary item.
        /// </summary>
        public void SelectObject(ISanitary sanitaryObject)
        {
            var list = m_databaseObjectListView.GetDatabaseObjects();
            if (list == null || list.Count == 0)
                return;

            foreach (var item in list)
            {
                if(item is ISanitaryDatabaseObject sanitary && sanitary.SanitaryObject.ObjectID==sanitaryObject.ObjectID)
                {
                    m_databaseObjectListView.SelectDatabaseObject(item);
                    return;
                }
            }
        }

        public void SetBothViewMode()
        {
            m_databaseObjectListView.SetBothViewMode();
        }

        /// <summary>
        /// Clears the list, then reselects the current DatabaseInfo so the stored brand or series
        /// of that type is filled again.
        /// </summary>
        internal void UpdateSelectedDatabaseSeriesFromCurruntDatabaseSeries()
        {
            m_databaseObjectListView.Clear();
            SetSelectedDatabaseItem(SelectedDatabaseInfo);
        }

        /// <summary>
        /// The tooltip text depends on whether the browser is in its own window: dock when it is,
        /// undock when it is not.
        /// </summary>
        private void m_buttonAutoMode_MouseHover(object sender, EventArgs e)
        {
            m_toolTip = new ToolTip();

            if (IsBasketBrowserInForm)
            {
                m_toolTip.SetToolTip(m_buttonUndockBrowserForm, FrameworkStrings.DOCK_BROWSER_WINDOW);
            }
            else
            {
                m_toolTip.SetToolTip(m_buttonUndockBrowserForm, FrameworkStrings.UNDOCK_BROWSER_WINDOW);
            }
        }

        private void m_buttonAutoMode_MouseLeave(object sender, EventArgs e)
        {
            if (m_toolTip != null)
            {
                m_toolTip.Dispose();
                m_toolTip = null;
            }
        }

        /// <summary>
        /// The operation moves the browser and returns whether it is now hosted in a form. The
        /// undock button is hidden while it is, and the dock or undock text is updated.
        /// </summary>
        private void OnButtonDockUnDockBasketBrowser_Click(object sender, EventArgs e)
        {
            IsBasketBrowserInForm = MainPritezaOperations.SwitchBasketBrowserBetweenFormAndLeftPanel();
            m_buttonUndockBrowserForm.Visible = !IsBasketBrowserInForm;
            UpdateTooltips();
            SetBasketBrowserInForm(IsBasketBrowserInForm);
        }

        /// <summary>
        /// Wired to the undock button's Click. It moves the browser between form and panel and
        /// updates the text, but leaves the button's visibility as it is.
        /// </summary>
        private void m_buttonShowBrowser_Click(object sender, EventArgs e)
        {
            IsBasketBrowserInForm = MainPritezaOperations.SwitchBasketBrowserBetweenFormAndLeftPanel();
            UpdateTooltips();
            SetBasketBrowserInForm(IsBasketBrowserInForm);
        }

        public void SetBasketBrowserInForm(bool value)
        {
            IsBasketBrowserInForm = value;
        }

        /// <summary>
        /// Returns true only when the series button's visibility actually changes; callers use this
        /// to decide whether to call Update. A light browser never changes it. When
        /// IsNewIDMTileListsVisible is false, the button is hidden whatever the caller asked. If
        /// the change moved the button's child index, the brand and then the database button are
        /// sent to the back, so the database button docks first and stays on top.
        /// </summary>
        private bool SetSeriesControlVisible(bool value)
        {
            if (LightBrowserMode)
                return false;

            if (!IsNewIDMTileListsVisible())
                value = false;

            if (m_buttonSeries.Visible == value)
                return false;
            
            int seriesButtonIndex = m_panelMain.Controls.GetChildIndex(m_buttonSeries);
            m_buttonSeries.Visible = value;
            int newSeriesButtonIndex = m_panelMain.Controls.GetChildIndex(m_buttonSeries);
            if (seriesButtonIndex != newSeriesButtonIndex)
            {
                m_buttonDatabaseBrand.SendToBack();
                m_buttonDatabase.SendToBack();
            }

            if (value)
                m_buttonSeries.Update();

            return true;
        }

        /// <summary>
        /// The appearance button is shown only for the IDM kitchen database with a brand other than
        /// Recent or Favorites. It is enabled only when the selected series is an IDM type-key
        /// series with object filters. The enabled state is updated on every call, but true is
        /// returned only when visibility changes.
        /// </summary>
        private bool SetIDMAppearanceControlVisible()
        {
            if (LightBrowserMode)
                return false;

            bool isSupportedSeries = true;
            if (!IsNewSeriesListLayout())
                isSupportedSeries = false;

            bool idmFilterEnabled = false;
            if (SelectedDatabaseSeries != null)
            {
                IDMSanitaryTypeKeySeries idm_series = (SelectedDatabaseSeries as KitchenDatabaseSeries)?.Series as IDMSanitaryTypeKeySeries;
                if (idm_series != null)
                {
                    idmFilterEnabled = IDMCombinationFilters.GetObjectFilters(idm_series.Database.BrandID, (IDMTypeKeys)idm_series.TypeKey) != null;
                }
            }

            m_buttonIDMAppearance.Enabled = idmFilterEnabled;

            if (m_buttonIDMAppearance.Visible == isSupportedSeries)
                return false;

            int buttonScrollIndex = m_panelMain.Controls.GetChildIndex(m_buttonIDMAppearance);

            m_buttonIDMAppearance.Visible = isSupportedSeries;
            int newButtonScrollIndex = m_panelMain.Controls.GetChildIndex(m_buttonIDMAppearance);

            if (buttonScrollIndex != newButtonScrollIndex)
            {
                m_buttonDatabaseBrand.SendToBack();
                m_buttonDatabase.SendToBack();
                m_buttonSeries.SendToBack();
            }

            if (isSupportedSeries)
                m_buttonIDMAppearance.Update();

            return true;
        }

        /// <summary>
        /// Compares the brand's display name with the Recent and Favorites strings. Recent hides
        /// the series button. Favorites keeps it only for Tile or Sanitary, taking the type from
        /// the database, or else from the brand. Any other brand, including none, keeps it.
        /// </summary>
        private bool IsNewIDMTileListsVisible()
        {
            string currentBrandName = SelectedDatabaseBrand?.Name;
            if (currentBrandName == FrameworkStrings.RECENT)
                return false;
            else if (currentBrandName == FrameworkStrings.FAVORITES)
            {
                DatabaseTypes type = DatabaseTypes.NONE;
                if (SelectedDatabaseInfo != null)
                    type = SelectedDatabaseInfo.DatabaseType;
                else if (SelectedDatabaseBrand != null)
                    type = SelectedDatabaseBrand.DatabaseType;

                return type == DatabaseTypes.Tile || type == DatabaseTypes.Sanitary;
            }

            return true;
        }

        /// <summary>
        /// True only for the IDM kitchen database with a brand that is not Recent or Favorites. It
        /// selects the IDM layout of the series and appearance buttons.
        /// </summary>
        private bool IsNewSeriesListLayout()
        {
            string currentBrandName = SelectedDatabaseBrand?.Name;
            if (currentBrandName == FrameworkStrings.RECENT)
                return false;
            else if (currentBrandName == FrameworkStrings.FAVORITES)
            {
                return false;
            }
            else if (SelectedDatabaseInfo != null && SelectedDatabaseInfo.DatabaseType == DatabaseTypes.IDMKitchenDB)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Follows the same rules as SetSeriesControlVisible for the brand button: a light browser
        /// changes nothing, true means the visibility changed, and the z-order is restored after a
        /// move.
        /// </summary>
        private bool SetDatabaseBrandControlVisible(bool value)
        {
            if (LightBrowserMode)
                return false;

            if (m_buttonDatabaseBrand.Visible == value)
                return false;
            
            int buttonDatabaseBrandIndex = m_panelMain.Controls.GetChildIndex(m_buttonDatabaseBrand);
            m_buttonDatabaseBrand.Visible = value;
            int newButtonDatabaseBrandIndex = m_panelMain.Controls.GetChildIndex(m_buttonDatabaseBrand);
            if (buttonDatabaseBrandIndex != newButtonDatabaseBrandIndex)
            {
                m_buttonDatabaseBrand.SendToBack();
                m_buttonDatabase.SendToBack();
            }

            if (value)
                m_buttonDatabaseBrand.Update();

            return true;
        }

        /// <summary>
        /// Resets the tool type and positions both pickers. It then opens the side picker for the
        /// four database types ShowNewBrandSeriesForm accepts, or the basket picker for any other
        /// type. Show(this) makes the control's form its owner, and a picker that is already
        /// visible is not shown again.
        /// </summary>
        private void OpenBrandSeriesForm()
        {
            Get.UIManager.SetDefaultToolType();
            UpdateLocationBrandSeriesForm();

            if(ShowNewBrandSeriesForm())
            {
                if (SystemDialogController.Instance.SideBrowserBrandSeriesForm.Visible == false)
                    SystemDialogController.Instance.SideBrowserBrandSeriesForm.Show(this);
                return;
            }

            if (SystemDialogController.Instance.BasketBrowserBrandSeriesForm.Visible == false)
                SystemDialogController.Instance.BasketBrowserBrandSeriesForm.Show(this);
        }

        /// <summary>
        /// Chooses the side picker for Tile, Sanitary, IDM kitchen and terrain pattern databases.
        /// It needs SelectedDatabaseInfo to be set.
        /// </summary>
        public bool ShowNewBrandSeriesForm()
        {
            if (SelectedDatabaseInfo.DatabaseType == DatabaseTypes.Tile ||
                SelectedDatabaseInfo.DatabaseType == DatabaseTypes.Sanitary ||
                SelectedDatabaseInfo.DatabaseType == DatabaseTypes.IDMKitchenDB ||
                SelectedDatabaseInfo.DatabaseType == DatabaseTypes.TerrainPatterns
                )
                {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Places both pickers at the main form's corner plus the side panel location, or plus
        /// (Width, 0) in consultation mode. If the reference X is 0, nothing moves. In a separate
        /// window, the pickers go to the window's right edge; for example, a form at (100, 50) that
        /// is 460 wide puts them at (560, 50). Their height is the side panel's height minus its
        /// header.
        /// </summary>
        public void UpdateLocationBrandSeriesForm()
        {
            Point locRef = Get.UIManager.ConsultationMode ? new Point(this.Width, 0) : ModuleImpl.MainForm.SidePanel.Location;
            if (locRef.X == 0)
                return;

            Point mainFormLoc = ModuleImpl.MainForm.Bounds.Location;
            if (IsBasketBrowserInForm && !Get.UIManager.ConsultationMode)
            {
                locRef = new Point();
                Form parentForm = FindForm();
                mainFormLoc = new Point(parentForm.Location.X + parentForm.Width, parentForm.Location.Y);
            }

            SystemDialogController.Instance.BasketBrowserBrandSeriesForm.Location = new Point(mainFormLoc.X + locRef.X, mainFormLoc.Y + locRef.Y);
            SystemDialogController.Instance.BasketBrowserBrandSeriesForm.Height = ModuleImpl.MainForm.SidePanel.Height - ModuleImpl.MainForm.SidePanelHeader.Height;
            SystemDialogController.Instance.SideBrowserBrandSeriesForm.Location = new Point(mainFormLoc.X + locRef.X, mainFormLoc.Y + locRef.Y);
            SystemDialogController.Instance.SideBrowserBrandSeriesForm.Height = ModuleImpl.MainForm.SidePanel.Height - ModuleImpl.MainForm.SidePanelHeader.Height;
        }

        /// <summary>
        /// The call is not forced, so the database follows the work mode only when auto-change mode
        /// is on.
        /// </summary>
        internal void UpdateBrowserForCurrentWorkMode()
        {
            UpdateTooltips();
            SetCorrespondingDatabaseToWorkMode();
        }

        private void m_buttonDatabase_Click(object sender, EventArgs e)
        {
            ShowDatabaseSelectorForm();
        }

        private void m_buttonDatabaseBrand_Click(object sender, EventArgs e)
        {
            ShowSelectedBrand();
        }

        /// <summary>
        /// Loads the database's brands, sorted, into the chosen picker; Recent gets an empty list.
        /// The active button is set before the picker opens, because showing it raises
        /// VisibleChanged, and SetButtonActiveState colors m_activeButton. The explicit color below
        /// covers a picker that was already open, where no VisibleChanged event fires.
        /// </summary>
        public void ShowSelectedBrand()
        {
            if (SelectedDatabaseInfo == null)
                return;

            List<IDBCommonProperties> dbBrands = new List<IDBCommonProperties>();
            if (SelectedDatabaseInfo.DatabaseType != DatabaseTypes.Recent)
            {
                List<IDatabaseBrand> brands = CommonDatabaseManager.Instance.GetDatabaseBrands(SelectedDatabaseInfo.DatabaseType);
                if (brands != null)
                {
                    dbBrands = brands.Cast<IDBCommonProperties>().ToList();
                    dbBrands.Sort(new DBCommonPropertiesComparer());
                }
            }
            if (ShowNewBrandSeriesForm())
            {
                SystemDialogController.Instance.SideBrowserBrandSeriesForm.Fill(SelectedDatabaseInfo.DatabaseType, dbBrands, SelectedDatabaseBrand, SelectedDatabaseBrand);
            }
            else
            {
                SystemDialogController.Instance.BasketBrowserBrandSeriesForm.Fill(SelectedDatabaseInfo.DatabaseType, dbBrands, SelectedDatabaseBrand);
            }

            m_activeButton = m_buttonDatabaseBrand;
            OpenBrandSeriesForm();

            m_activeButton.ForeColor = ColorSchema.ActiveControlColor;

            if (ShowNewBrandSeriesForm())
            {
                SystemDialogController.Instance.SideBrowserBrandSeriesForm.UpdateForm();
                return;
            }
            SystemDialogController.Instance.BasketBrowserBrandSeriesForm.UpdateForm();

        }

        /// <summary>
        /// Places the object filter form like the pickers. It uses the main form's client origin
        /// from PointToScreen instead of its Bounds. Without an IDM series, the type key defaults
        /// to Plinth and the filter list is empty, so the form is initialized but not shown. It
        /// needs a selected brand, since its DatabaseType is read.
        /// </summary>
        private void m_buttonIDMAppearance_Click(object sender, EventArgs e)
        {
            Point locRef = Get.UIManager.ConsultationMode ? new Point(this.Width, 0) : ModuleImpl.MainForm.SidePanel.Location;
            Point mainFormLoc = ModuleImpl.MainForm.PointToScreen(new Point(0, 0));
            if (IsBasketBrowserInForm && !Get.UIManager.ConsultationMode)
            {
                locRef = new Point();
                Form parentForm = FindForm();
                mainFormLoc = new Point(parentForm.Location.X + parentForm.Width, parentForm.Location.Y);
            }

            SystemDialogController.Instance.BasketBrowserIDMObjectFilterForm.Location = new Point(mainFormLoc.X + locRef.X, mainFormLoc.Y + locRef.Y);

            List<IDMCombinationObjectFilter> idm_series_filters = new List<IDMCombinationObjectFilter>();
            IDMTypeKeys currentTypeKey = IDMTypeKeys.Plinth;
            if (SelectedDatabaseSeries != null)
            {
                IDMSanitaryTypeKeySeries idm_series = (SelectedDatabaseSeries as KitchenDatabaseSeries)?.Series as IDMSanitaryTypeKeySeries;
                if (idm_series != null)
                {
                    currentTypeKey = (IDMTypeKeys)idm_series.TypeKey;
                    idm_series_filters = IDMCombinationFilters.GetObjectFilters(idm_series.Database.BrandID, currentTypeKey);
                }
            }

            IDMCombinationObjectFilter currentObjectFilter = null;
            if (m_databaseObjectListView.CurrentDatabaseFilters is SanitaryDatabaseFilters)
                currentObjectFilter = ((SanitaryDatabaseFilters)m_databaseObjectListView.CurrentDatabaseFilters).IDMObjectFilter;

            SystemDialogController.Instance.BasketBrowserIDMObjectFilterForm.ApplySeries(SideBrowserSeriesHelper.GetIDMSeries(SelectedDatabaseBrand, SelectedDatabaseBrand.DatabaseType));
            SystemDialogController.Instance.BasketBrowserIDMObjectFilterForm.Init(idm_series_filters, currentTypeKey, currentObjectFilter);
            if (SystemDialogController.Instance.BasketBrowserIDMObjectFilterForm.Visible == false && idm_series_filters != null && idm_series_filters.Count>0)
            {
                SystemDialogController.Instance.BasketBrowserIDMObjectFilterForm.Show(this);
            }
        }

        /// <summary>
        /// Collects the sanitary objects behind list entries: favorites are unwrapped, other
        /// sanitary entries give their SanitaryObject, and any other entry is skipped.
        /// </summary>
        private List<ISanitary> GetSanitaryList(List<IDatabaseObject> databaseObjects)
        {
            List<ISanitary> objects = new List<ISanitary>();
            foreach (IDatabaseObject model in databaseObjects)
            {
                if (model is FavoriteSanitaryDatabaseObject)
                {
                    objects.Add(((FavoriteSanitaryDatabaseObject)model).SanitaryObject);
                }
                else
                {
                    var idmData = (model as ISanitaryDatabaseObject)?.SanitaryObject;
                    if (idmData != null)
                        objects.Add(idmData);
                }
            }

            return objects;
        }

        /// <summary>
        /// With no brand, nothing happens. The series list must not be null, and its first entry is
        /// preselected when no series is stored. The IDM kitchen database uses the object filter
        /// form as its series picker, placed like the appearance button. Any other database uses
        /// the brand and series picker, with the same active-button order as ShowSelectedBrand.
        /// </summary>
        private void m_buttonSeries_Click(object sender, EventArgs e)
        {
            if (SelectedDatabaseBrand == null)
                return;

            List<IDBCommonProperties> seriesList = SideBrowserSeriesHelper.GetSeries(SelectedDatabaseBrand, SelectedDatabaseInfo.DatabaseType);
            IDBCommonProperties selectedSeries = SelectedDatabaseSeries;
            if (selectedSeries == null && seriesList.Count > 0)
                selectedSeries = seriesList[0];

            if (SelectedDatabaseInfo.DatabaseType == DatabaseTypes.IDMKitchenDB)
            {
                Point locRef = Get.UIManager.ConsultationMode ? new Point(this.Width, 0) : ModuleImpl.MainForm.SidePanel.Location;
                Point mainFormLoc = ModuleImpl.MainForm.PointToScreen(new Point(0, 0));
                if (IsBasketBrowserInForm && !Get.UIManager.ConsultationMode)
                {
                    locRef = new Point();
                    Form parentForm = FindForm();
                    mainFormLoc = new Point(parentForm.Location.X + parentForm.Width, parentForm.Location.Y);
                }

                SystemDialogController.Instance.BasketBrowserIDMObjectFilterForm.Location = new Point(mainFormLoc.X + locRef.X, mainFormLoc.Y + locRef.Y);
                SystemDialogController.Instance.BasketBrowserIDMObjectFilterForm.ApplySeries(seriesList);
                SystemDialogController.Instance.BasketBrowserIDMObjectFilterForm.InitSeries(selectedSeries);
                if (SystemDialogController.Instance.BasketBrowserIDMObjectFilterForm.Visible == false)
                    SystemDialogController.Instance.BasketBrowserIDMObjectFilterForm.Show(this);
            }
            else
            {
                if (ShowNewBrandSeriesForm())
                {
                    SystemDialogController.Instance.SideBrowserBrandSeriesForm.Fill(SelectedDatabaseInfo.DatabaseType, seriesList, selectedSeries, SelectedDatabaseBrand);
                }
                else
                {
                    SystemDialogController.Instance.BasketBrowserBrandSeriesForm.Fill(SelectedDatabaseInfo.DatabaseType, seriesList, selectedSeries);
                }

                m_activeButton = m_buttonSeries;
                OpenBrandSeriesForm();

                m_activeButton.ForeColor = ColorSchema.ActiveControlColor;

                if (ShowNewBrandSeriesForm())
                {
                    SystemDialogController.Instance.SideBrowserBrandSeriesForm.UpdateForm();
                    return;
                }
                SystemDialogController.Instance.BasketBrowserBrandSeriesForm.UpdateForm();
            }
        }

        /// <summary>
        /// Hover highlights any selector button. On leave, every button except the active one
        /// returns to the font color, so the button of an open picker stays highlighted.
        /// </summary>
        private void ChangeButtonColorOnMouseEnter(object sender, EventArgs e)
        {
            Priteza.Framework.Skin.Controls.AdvancedButton button = sender as Priteza.Framework.Skin.Controls.AdvancedButton;
            if (button != null)
            {
                button.ForeColor = ColorSchema.ActiveControlColor;
            }
        }

        private void ChangeButtonColorOnMouseLeave(object sender, EventArgs e)
        {
            Priteza.Framework.Skin.Controls.AdvancedButton button = sender as Priteza.Framework.Skin.Controls.AdvancedButton;
            if (button != null && button != m_activeButton)
            {
                button.ForeColor = ColorSchema.FontColor;
            }
        }

        private void m_buttonShowBrowser_Click_1(object sender, EventArgs e)
        {
            UpdateTabPageFromBasketBrowserData();
        }

        public List<IDatabaseObject> GetSelectedItems()
        {
            return m_databaseObjectListView.SelectedItems;
        }

        /// <summary>
        /// Stops filter loading first, then shows the selected object in the main browser. Without
        /// a selection: Tile copies the side browser's tile filters into the main browser and shows
        /// the series, or else the brand. Apertures opens the aperture constructor, for windows
        /// when the brand ID is Windows and for doors otherwise, including a null brand. The listed
        /// types re-read the selected item and pass it with their type. Any other type does
        /// nothing.
        /// </summary>
        internal void UpdateTabPageFromBasketBrowserData()
        {
            m_databaseObjectListView.StopLoadingFilters();
            IDatabaseObject model = m_databaseObjectListView.SelectedItem;
            if (model != null)
            {
                DatabaseItemActionHelper.ShowItemInBrowser(model, DatabaseTypes.NONE);
            }
            else
            {
                if(SelectedDatabaseInfo.DatabaseType == DatabaseTypes.Tile)
                {
                    TileFiltersSelector.Instance.SetSeletctedFiltersInMainBrowser(TileFiltersSelector.Instance.SideBrowser);

                    //Update main browser
                    if (this.SelectedDatabaseSeries != null)
                        DatabaseItemActionHelper.ShowItemInBrowser(this.SelectedDatabaseSeries, SelectedDatabaseInfo.DatabaseType);
                    else if (this.SelectedDatabaseBrand != null)
                        DatabaseItemActionHelper.ShowItemInBrowser(this.SelectedDatabaseBrand, SelectedDatabaseInfo.DatabaseType);
                }
                else if(SelectedDatabaseInfo.DatabaseType == DatabaseTypes.Apertures)
                {
                    ApertureTypes groupType = SelectedDatabaseBrand?.ID == "Windows" ? ApertureTypes.Windows : ApertureTypes.Doors;

                    Get.OperationManager.Execute("void LevelEditor::ShowApertureConstructor(ApertureTypes)", groupType);
                }
                else
                {
                    DatabaseTypes currType = SelectedDatabaseInfo.DatabaseType;
                    switch (currType)
                    {
                        case DatabaseTypes.Sanitary:
                        case DatabaseTypes.TerrainPatterns:
                        case DatabaseTypes.Luminaires3DModel:
                        case DatabaseTypes.Island:
                        case DatabaseTypes.FlrImage:
                        case DatabaseTypes.Mapping:
                        case DatabaseTypes.Curtains:
                        case DatabaseTypes.ModelIDM:
                        case DatabaseTypes.GlobalContours:
                        case DatabaseTypes.Recent:
                        case DatabaseTypes.ConstructionTiles:
                        case DatabaseTypes.NewPhotorealisticPics:
                        case DatabaseTypes.Photo:
                        case DatabaseTypes.ModelIDM3DFurniture:
                        case DatabaseTypes.PaintingProduct:
                        case DatabaseTypes.Model3DComplexAssemblies:
                        case DatabaseTypes.GlobalMappings:
                        case DatabaseTypes.PanoramaPhoto:
                            model = m_databaseObjectListView.SelectedItem;
                            DatabaseItemActionHelper.ShowItemInBrowser(model, SelectedDatabaseInfo.DatabaseType);
                            break;
                    }
                }
            }
        }

        public event EventHandler SelectedIndexChanged;
        /// <summary>
        /// Light browsers do not forward selection changes to subscribers.
        /// </summary>
        private void OnDatabaseObjectListViewSelectedIndexChanged(object sender, EventArgs e)
        {
            if (LightBrowserMode)
                return;

            if (SelectedIndexChanged != null)
                SelectedIndexChanged(sender, e);
        }

        private void m_databaseObjectListView_DragEnter(object sender, DragEventArgs e)
        {
            if (BrowserDragEnter != null)
                BrowserDragEnter(sender, e);
        }

        public void ReloadPreviewOfSelectedListViewItem(System.Drawing.Image previewImage)
        {
            m_databaseObjectListView.ReloadPreviewOfSelectedItem(previewImage);
        }

        /// <summary>
        /// Toggles auto-change mode, then shows it on the button: bold black when on, regular gray
        /// when off.
        /// </summary>
        private void OnButtonAutoMode_Click(object sender, EventArgs e)
        {
            ModuleProperties.Instance.BasketBrowserAutoChangeMode = !ModuleProperties.Instance.BasketBrowserAutoChangeMode;
            SetButtonColorUI();
        }

        private void SetButtonColorUI()
        {
            if (ModuleProperties.Instance.BasketBrowserAutoChangeMode)
            {
                m_buttonAutoMode.Font = new System.Drawing.Font(m_buttonAutoMode.Font, System.Drawing.FontStyle.Bold);
                m_buttonAutoMode.ForeColor = System.Drawing.Color.Black;
            }
            else
            {
                m_buttonAutoMode.Font = new System.Drawing.Font(m_buttonAutoMode.Font, System.Drawing.FontStyle.Regular);
                m_buttonAutoMode.ForeColor = System.Drawing.Color.Gray;
            }
        }

        /// <summary>
        /// Only switches the key into m_mapDBSettings without refilling the list. The type must be
        /// in the map.
        /// </summary>
        public void UpdateSelectedDatabaseinfo(DatabaseTypes dbtype)
        {
            SelectedDatabaseInfo = MapDBSettings[dbtype].DatabaseInfo;
        }
        
        /// <summary>
        /// Builds one settings entry per database and fills an empty item size with the type's
        /// default. It preselects the database saved as current. If none matches,
        /// SelectedDatabaseInfo stays null and InitControlIfNeed falls back to Sanitary.
        /// </summary>
        private void SetModulePropertiesBasketBrowser()
        {
            DatabaseTypes basketBrowserCurrentDatabaseTypeID = (DatabaseTypes)ModuleProperties.Instance.BasketBrowserCurrentDatabaseTypeID;

            foreach (DatabaseInfo database in CommonDatabaseManager.Instance.Databases)
            {
                BasketBrowserSettings settings = new BasketBrowserSettings(database);
                if (settings.ListItemSize.IsEmpty)
                {
                    settings.ListItemSize
                        = BasketBrowserSettings.GetDefaultSizeByDatabaseType(database.DatabaseType);
                }

                MapDBSettings.Add(database.DatabaseType, settings);

                if (database.DatabaseType == basketBrowserCurrentDatabaseTypeID)
                    SelectedDatabaseInfo = database;
            }

            // The saved string holds entries separated by ';', each parsed into a type, brand ID,
            // series ID and size. The IDM, TileSets and list-size steps below run only when this
            // string is not empty.
            if (!string.IsNullOrEmpty(ModuleProperties.Instance.BasketBrowserSelectedDatabases))
            {
                string[] dbSettings = ModuleProperties.Instance.BasketBrowserSelectedDatabases.Split(';');
                int listMaxWidth = m_databaseObjectListView.GetItemArea().Width;
                foreach (string settings in dbSettings)
                {
                    if (!string.IsNullOrEmpty(settings))
                    {
                        DatabaseTypes dbType;
                        string brandId;
                        string seriesId;
                        Size size;
                        // The parse result is not checked; entries whose type is not in the map
                        // are skipped just below.
                        BasketBrowserSettings.TryParseSettingsData(settings, out dbType, out brandId, out seriesId, out size);
                        if (MapDBSettings.ContainsKey(dbType))
                        {
                            // A saved width larger than the list's item area falls back to the
                            // type's default size; for example, a 520 px item in a 400 px area is
                            // reset.
                            if (size.Width > listMaxWidth)
                            {
                                size = BasketBrowserSettings.GetDefaultSizeByDatabaseType(dbType);
                            }

                            MapDBSettings[dbType].ListItemSize = size;

                            // Empty or "0" brand IDs are treated as no brand. FlrImage then takes
                            // its first brand, and a series is restored only once a brand is set.
                            if (string.IsNullOrEmpty(brandId) == false && brandId != "0")
                            {
                                IDatabaseBrand brand = CommonDatabaseManager.Instance.GetDatabaseBrand(dbType, brandId);
                                if (brand != null)
                                    MapDBSettings[dbType].DatabaseBrand = brand;
                            }
                            else if (dbType == DatabaseTypes.FlrImage)
                            {
                                MapDBSettings[dbType].DatabaseBrand = CommonDatabaseManager.Instance.GetDatabaseBrands(dbType)[0];
                            }

                            if (string.IsNullOrEmpty(seriesId) == false && seriesId != "0" && MapDBSettings[dbType].DatabaseBrand != null)
                            {
                                MapDBSettings[dbType].DatabaseSeries = CommonDatabaseManager.Instance.GetDatabaseSeries(MapDBSettings[dbType].DatabaseBrand, seriesId);
                            }
                        }
                    }
                }

                // Without a stored brand, the IDM kitchen database takes a fixed brand ID, or else
                // the brand of the first actual IDM database.
                if (MapDBSettings.ContainsKey(DatabaseTypes.IDMKitchenDB) && MapDBSettings[DatabaseTypes.IDMKitchenDB].DatabaseBrand == null)
                {
                    IDatabaseBrand brand = CommonDatabaseManager.Instance.GetDatabaseBrand(DatabaseTypes.IDMKitchenDB, "PriteZa_Kitchen_Basic");
                    if (brand == null)
                    {
                        List<ISanitaryDatabase> l = SanitaryDatabaseManager.Instance.GetActualIDMDatabases();
                        if (l.Count > 0)
                        {
                            brand = CommonDatabaseManager.Instance.GetDatabaseBrand(DatabaseTypes.IDMKitchenDB, l[0].BrandID);
                        }
                    }

                    if (brand != null)
                        MapDBSettings[DatabaseTypes.IDMKitchenDB].DatabaseBrand = brand;
                }

                // With more than one TileSets brand, the one whose BrandID is 500 is chosen, or
                // else the brand at index 1.
                if (MapDBSettings.ContainsKey(DatabaseTypes.TileSets) && MapDBSettings[DatabaseTypes.TileSets].DatabaseBrand == null)
                {
                    List<Priteza.Datamodel.Priteza.Datamodel.Database.IDatabaseBrand> brands = CommonDatabaseManager.Instance.GetDatabaseBrands(DatabaseTypes.TileSets);
                    if (brands.Count > 1)
                    {
                        Priteza.Datamodel.Priteza.Datamodel.Database.IDatabaseBrand brand = brands[1];
                        foreach(Priteza.Datamodel.Priteza.Datamodel.Database.IDatabaseBrand b in brands)
                        {
                            Priteza.Datamodel.Priteza.Datamodel.Database.TileSetsDatabaseBrand tilesetBrand = b as Priteza.Datamodel.Priteza.Datamodel.Database.TileSetsDatabaseBrand;
                            if (tilesetBrand != null && tilesetBrand.Brand.BrandID == 500)
                            {
                                brand = b;
                                break;
                            }
                        }

                        MapDBSettings[DatabaseTypes.TileSets].DatabaseBrand = brand;
                    }
                }

                // Copies each type's item size into the list view's own map, adding or overwriting
                // the entry.
                foreach (var settings in m_mapDBSettings)
                {
                    if (!m_databaseObjectListView.MapDatabaseTypeToListViewSize.ContainsKey(settings.Key))
                    {
                        m_databaseObjectListView.MapDatabaseTypeToListViewSize.Add(settings.Key, settings.Value.ListItemSize);
                    }
                    else
                    {
                        m_databaseObjectListView.MapDatabaseTypeToListViewSize[settings.Key] = settings.Value.ListItemSize;
                    }
                }
            }

            if (SelectedDatabaseInfo == null)
                return;

            // The list repaints only when either button's visibility actually changed.
            bool databaseBrandControlVisible = SetDatabaseBrandControlVisible(SelectedDatabaseInfo.HasBrands);
            bool seriesControlVisible = SetSeriesControlVisible(SelectedDatabaseInfo.HasSeries);
            if (databaseBrandControlVisible || seriesControlVisible)
                this.Update();
        }
        /// <summary>
        /// The database a light browser opens with. It must be set before InitControlIfNeed runs.
        /// </summary>
        public DatabaseTypes LightBrowserDBType { get; set; }
        
        /// <summary>
        /// Works like SetModulePropertiesBasketBrowser, with three differences: all four selector
        /// buttons are hidden, LightBrowserDBType is preselected, and the IDM and TileSets brand
        /// fallbacks are not applied. Since LightBrowserMode is already true, both visibility calls
        /// at the end return false and no Update follows.
        /// </summary>
        private void SetModulePropertiesLightBrowser()
        {
            m_buttonDatabase.Visible = false;
            m_buttonDatabaseBrand.Visible = false;
            m_buttonSeries.Visible = false;
            m_buttonIDMAppearance.Visible = false;

            foreach (DatabaseInfo database in CommonDatabaseManager.Instance.Databases)
            {
                BasketBrowserSettings settings = new BasketBrowserSettings(database);
                if (settings.ListItemSize.IsEmpty)
                {
                    settings.ListItemSize
                        = BasketBrowserSettings.GetDefaultSizeByDatabaseType(database.DatabaseType);
                }

                MapDBSettings.Add(database.DatabaseType, settings);

                if (database.DatabaseType == LightBrowserDBType)
                    SelectedDatabaseInfo = database;
            }

            if (!string.IsNullOrEmpty(ModuleProperties.Instance.BasketBrowserSelectedDatabases))
            {
                string[] dbSettings = ModuleProperties.Instance.BasketBrowserSelectedDatabases.Split(';');
                int listMaxWidth = m_databaseObjectListView.GetItemArea().Width;
                foreach (string settings in dbSettings)
                {
                    if (!string.IsNullOrEmpty(settings))
                    {
                        DatabaseTypes dbType;
                        string brandId;
                        string seriesId;
                        Size size;
                        BasketBrowserSettings.TryParseSettingsData(settings, out dbType, out brandId, out seriesId, out size);
                        if (MapDBSettings.ContainsKey(dbType))
                        {
                            if (size.Width > listMaxWidth)
                            {
                                size = BasketBrowserSettings.GetDefaultSizeByDatabaseType(dbType);
                            }

                            MapDBSettings[dbType].ListItemSize = size;

                            if (string.IsNullOrEmpty(brandId) == false && brandId != "0")
                            {
                                IDatabaseBrand brand = CommonDatabaseManager.Instance.GetDatabaseBrand(dbType, brandId);
                                if (brand != null)
                                    MapDBSettings[dbType].DatabaseBrand = brand;
                            }
                            else if (dbType == DatabaseTypes.FlrImage)
                            {
                                MapDBSettings[dbType].DatabaseBrand = CommonDatabaseManager.Instance.GetDatabaseBrands(dbType)[0];
                            }

                            if (string.IsNullOrEmpty(seriesId) == false && seriesId != "0" && MapDBSettings[dbType].DatabaseBrand != null)
                            {
                                MapDBSettings[dbType].DatabaseSeries = CommonDatabaseManager.Instance.GetDatabaseSeries(MapDBSettings[dbType].DatabaseBrand, seriesId);
                            }
                        }
                    }
                }

                foreach (var settings in m_mapDBSettings)
                {
                    if (!m_databaseObjectListView.MapDatabaseTypeToListViewSize.ContainsKey(settings.Key))
                    {
                        m_databaseObjectListView.MapDatabaseTypeToListViewSize.Add(settings.Key, settings.Value.ListItemSize);
                    }
                    else
                    {
                        m_databaseObjectListView.MapDatabaseTypeToListViewSize[settings.Key] = settings.Value.ListItemSize;
                    }
                }
            }

            if (SelectedDatabaseInfo == null)
                return;

            bool databaseBrandControlVisible = SetDatabaseBrandControlVisible(SelectedDatabaseInfo.HasBrands);
            bool seriesControlVisible = SetSeriesControlVisible(SelectedDatabaseInfo.HasSeries);
            if (databaseBrandControlVisible || seriesControlVisible)
                this.Update();
        }

        /// <summary>
        /// A light browser (true) hides its selector buttons; SystemDialogController builds the full one.
        /// </summary>
        public BasketBrowserControl(bool lightBrowserMode)
        {
            LightBrowserMode = lightBrowserMode;
            InitializeComponent();
            InitFileWatcher();
            // Icons are loaded here, before any fill, because SetUIAfterDBFill reads the series
            // and brand icon widths.
            RefreshButtonsIcon();
            SetTooltips();
            UpdateTooltips();
            Get.SkinManager.SkinThemeChanged += ThemeManager_ThemeChanged;

            // The selector and the pickers are shared by every browser: a chosen database type is
            // skipped by a light browser (DatabaseTypesChanged), a picked brand or series is taken
            // by the browser that ReloadSeriesIfDBChanged lets through.
            CommonDatabaseManager.Instance.SelectionChanged += OnWorkModeChanged;
            SystemDialogController.Instance.BasketBrowserBrandSeriesForm.SelectionChanged += ReloadSeriesIfDBChanged;
            SystemDialogController.Instance.BasketBrowserBrandSeriesForm.VisibleChanged += OnBrandSeriesFormVisibleChanged;
            SystemDialogController.Instance.SideBrowserBrandSeriesForm.SelectionChanged += ReloadSeriesIfDBChanged;
            SystemDialogController.Instance.SideBrowserBrandSeriesForm.VisibleChanged += OnSideBrowserBrandSeriesFormVisibleChanged;
            SystemDialogController.Instance.SideBrowserBrandSeriesForm.ForwardButtonClick += OnButtonDatabaseBrand_Click;
            SystemDialogController.Instance.SideBrowserBrandSeriesForm.BackButtonClick += SetBrandButtonActive;
            SystemDialogController.Instance.BasketBrowserIDMObjectFilterForm.SeriesSelectionChanged += ReloadSeriesIfDBChanged;
            // The object-filter and variation forms are opened from the full browser only.
            if (!lightBrowserMode)
            {
                SystemDialogController.Instance.BasketBrowserIDMObjectFilterForm.SelectionChanged += SetIDMObjectFilter;
                SystemDialogController.Instance.BasketBrowserIDMObjectFilterForm.TabChanged += SetIDMAppearanceText;
                SystemDialogController.Instance.IDMObjectVariationForm.SelectionChanged += SetBrowserSanitaryData;
            }
        }

        /// <summary>
        /// Reloads the shown brand, so new project media show.
        /// </summary>
        public void RefreshBasket()
        {
            m_databaseObjectListView.RefreshCurrentBrand();
        }

        /// <summary>
        /// Selects the current database again, so its brands and series are read anew (the list is
        /// cleared first: a fill of the brand or series already shown only resumes its images).
        /// </summary>
        public void RefreshBasketStructure()
        {
            // With no database selected there is nothing to reselect.
            if (SelectedDatabaseInfo != null)
                UpdateSelectedDatabaseSeriesFromCurruntDatabaseSeries();
        }

        public void OpenInBrowser()
        {
            UpdateTabPageFromBasketBrowserData();
        }

        /// <summary>
        /// Called when the host brings the browser to front or hides it.
        /// </summary>
        public void PerformChangedVisibility()
        {
            // Reads Visible at the time of the call, so the host must change visibility before
            // calling this.
            if (Visible)
                OnBecameVisible();
            else
                OnBecameInvisible();
        }

        /// <summary>
        /// Applies the current database's list background, then the auto-mode button style.
        /// </summary>
        private void RefreshSettingsPanel()
        {
            if (SelectedDatabaseInfo != null)
                m_databaseObjectListView.SetBackColorListView(SelectedDatabaseInfo.DatabaseType);
            SetButtonColorUI();
        }

        private void UpdateTooltips()
        {
            m_buttonUndockBrowserForm.Description = IsBasketBrowserInForm ? FrameworkStrings.DOCK_BROWSER_WINDOW : FrameworkStrings.UNDOCK_BROWSER_WINDOW;
        }

        /// <summary>
        /// Pops the database selector up under the database button.
        /// </summary>
        public void ShowDatabaseSelectorForm()
        {
            // The selector marks the current database type and is placed just below the database
            // button in screen coordinates; for example, a button at (10, 100) that is 32 high
            // gives (10, 132). Activate is called even when the selector is already visible.
            BasketBrowserDatabaseSelectorForm form = SystemDialogController.Instance.BasketBrowserDatabaseSelectorForm;
            if (SelectedDatabaseInfo != null)
                form.ApplyDatabaseType(SelectedDatabaseInfo.DatabaseType);
            form.Location = m_buttonDatabase.PointToScreen(new Point(0, m_buttonDatabase.Height));
            if (!form.Visible)
                form.Show(this);
            form.Activate();
        }

        /// <summary>
        /// Returns whatever the list view's AddItem reports for the template.
        /// </summary>
        public bool CreateNewTemplateObject(object template)
        {
            return m_databaseObjectListView.AddItem(template);
        }

        /// <summary>
        /// Control.Dispose also disposes child controls. components is not assigned in
        /// InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Children are added front to back, so in the main panel the list view, added first, docks
        /// last and fills the space the four top-docked 32 px buttons leave, while the database
        /// button, added last, sits on top. The control adds the filling main panel before the top
        /// bar, so the 24 px top bar docks first. The undock button starts hidden, and its Click
        /// runs m_buttonShowBrowser_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_panelTop = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_buttonAutoMode = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonShowBrowser = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonUndockBrowserForm = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonSeries = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonIDMAppearance = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonDatabaseBrand = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonDatabase = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_panelMain = new System.Windows.Forms.Panel();
            this.m_databaseObjectListView = new DatabaseObjectListView();
            this.m_sketchupWebBrowser = new Priteza.MiroTo.OnlineServices.SketchupWebBrowser();
            this.m_panelTop.SuspendLayout();
            this.m_panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelTop
            // 
            this.m_panelTop.Advanced3DBorder = false;
            this.m_panelTop.BackColorGradient = System.Drawing.Color.White;
            this.m_panelTop.Controls.Add(this.m_buttonAutoMode);
            this.m_panelTop.Controls.Add(this.m_buttonUndockBrowserForm);
            this.m_panelTop.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelTop.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_panelTop.IgnoreSkin = false;
            this.m_panelTop.IsCurrent = false;
            this.m_panelTop.Location = new System.Drawing.Point(0, 0);
            this.m_panelTop.Name = "m_panelTop";
            this.m_panelTop.NeedPaintDeepness = false;
            this.m_panelTop.Size = new System.Drawing.Size(460, 24);
            this.m_panelTop.TabIndex = 3;
            this.m_panelTop.UseGradient = false;
            this.m_panelTop.BottomBorder = true;
            // 
            // m_buttonAutoMode
            // 
            this.m_buttonAutoMode.AdvancedMode = false;
            this.m_buttonAutoMode.AutoCheck = false;
            this.m_buttonAutoMode.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonAutoMode.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonAutoMode.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonAutoMode.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonAutoMode.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonAutoMode.Checked = false;
            this.m_buttonAutoMode.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonAutoMode.Description = "";
            this.m_buttonAutoMode.DisabledIcon = null;
            this.m_buttonAutoMode.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonAutoMode.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonAutoMode.Icon = null;
            this.m_buttonAutoMode.IconMouseDown = null;
            this.m_buttonAutoMode.IconMouseOver = null;
            this.m_buttonAutoMode.IgnoreSkin = false;
            this.m_buttonAutoMode.Location = new System.Drawing.Point(0, 0);
            this.m_buttonAutoMode.Name = "m_buttonAutoMode";
            this.m_buttonAutoMode.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonAutoMode.ShowDialogIndicator = false;
            this.m_buttonAutoMode.ShowSettingsIndicator = false;
            this.m_buttonAutoMode.Size = new System.Drawing.Size(100, 24);
            this.m_buttonAutoMode.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Flat;
            this.m_buttonAutoMode.TabIndex = 0;
            this.m_buttonAutoMode.Text = "Auto";
            this.m_buttonAutoMode.TextAntiAlias = true;
            this.m_buttonAutoMode.TextOffset = 0;
            this.m_buttonAutoMode.UseVisualStyleBackColor = false;
            this.m_buttonAutoMode.Click += new System.EventHandler(this.OnButtonAutoMode_Click);
            // 
            // m_buttonShowBrowser
            // 
            this.m_buttonShowBrowser.AdvancedMode = false;
            this.m_buttonShowBrowser.AutoCheck = false;
            this.m_buttonShowBrowser.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonShowBrowser.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonShowBrowser.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonShowBrowser.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonShowBrowser.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonShowBrowser.Checked = false;
            this.m_buttonShowBrowser.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonShowBrowser.Description = "Open in Browser";
            this.m_buttonShowBrowser.DisabledIcon = null;
            this.m_buttonShowBrowser.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonShowBrowser.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonShowBrowser.Icon = null;
            this.m_buttonShowBrowser.IconMouseDown = null;
            this.m_buttonShowBrowser.IconMouseOver = null;
            this.m_buttonShowBrowser.IgnoreSkin = false;
            this.m_buttonShowBrowser.Location = new System.Drawing.Point(388, 0);
            this.m_buttonShowBrowser.Name = "m_buttonShowBrowser";
            this.m_buttonShowBrowser.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonShowBrowser.ShowDialogIndicator = false;
            this.m_buttonShowBrowser.ShowSettingsIndicator = false;
            this.m_buttonShowBrowser.Size = new System.Drawing.Size(36, 24);
            this.m_buttonShowBrowser.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Flat;
            this.m_buttonShowBrowser.TabIndex = 1;
            this.m_buttonShowBrowser.TextAntiAlias = false;
            this.m_buttonShowBrowser.TextOffset = 0;
            this.m_buttonShowBrowser.UseVisualStyleBackColor = false;
            this.m_buttonShowBrowser.Click += new System.EventHandler(this.m_buttonShowBrowser_Click_1);
            // 
            // m_buttonUndockBrowserForm
            // 
            this.m_buttonUndockBrowserForm.AdvancedMode = false;
            this.m_buttonUndockBrowserForm.AutoCheck = false;
            this.m_buttonUndockBrowserForm.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonUndockBrowserForm.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonUndockBrowserForm.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonUndockBrowserForm.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonUndockBrowserForm.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonUndockBrowserForm.Checked = false;
            this.m_buttonUndockBrowserForm.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonUndockBrowserForm.Description = "";
            this.m_buttonUndockBrowserForm.DisabledIcon = null;
            this.m_buttonUndockBrowserForm.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonUndockBrowserForm.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonUndockBrowserForm.Icon = null;
            this.m_buttonUndockBrowserForm.IconMouseDown = null;
            this.m_buttonUndockBrowserForm.IconMouseOver = null;
            this.m_buttonUndockBrowserForm.IgnoreSkin = false;
            this.m_buttonUndockBrowserForm.Location = new System.Drawing.Point(424, 0);
            this.m_buttonUndockBrowserForm.Name = "m_buttonDockUnDockBasketBrowser";
            this.m_buttonUndockBrowserForm.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonUndockBrowserForm.ShowDialogIndicator = false;
            this.m_buttonUndockBrowserForm.ShowSettingsIndicator = false;
            this.m_buttonUndockBrowserForm.Size = new System.Drawing.Size(36, 24);
            this.m_buttonUndockBrowserForm.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Flat;
            this.m_buttonUndockBrowserForm.TabIndex = 2;
            this.m_buttonUndockBrowserForm.TextAntiAlias = false;
            this.m_buttonUndockBrowserForm.TextOffset = 0;
            this.m_buttonUndockBrowserForm.UseVisualStyleBackColor = false;
            this.m_buttonUndockBrowserForm.Visible = false;
            this.m_buttonUndockBrowserForm.Click += new System.EventHandler(this.m_buttonShowBrowser_Click);
            // 
            // m_buttonSeries
            // 
            this.m_buttonSeries.AdvancedMode = false;
            this.m_buttonSeries.AutoCheck = false;
            this.m_buttonSeries.BackColor = System.Drawing.Color.WhiteSmoke;
            this.m_buttonSeries.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonSeries.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonSeries.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonSeries.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonSeries.Checked = false;
            this.m_buttonSeries.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonSeries.Description = "";
            this.m_buttonSeries.DisabledIcon = null;
            this.m_buttonSeries.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_buttonSeries.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_buttonSeries.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonSeries.Icon = null;
            this.m_buttonSeries.IconMouseDown = null;
            this.m_buttonSeries.IconMouseOver = null;
            this.m_buttonSeries.IgnoreSkin = false;
            this.m_buttonSeries.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonSeries.Location = new System.Drawing.Point(0, 64);
            this.m_buttonSeries.Name = "m_buttonSeries";
            this.m_buttonSeries.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonSeries.OneLine = true;
            this.m_buttonSeries.ShowDialogIndicator = false;
            this.m_buttonSeries.ShowSettingsIndicator = false;
            this.m_buttonSeries.Size = new System.Drawing.Size(460, 32);
            this.m_buttonSeries.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Default;
            this.m_buttonSeries.TabIndex = 2;
            this.m_buttonSeries.Text = "Series";
            this.m_buttonSeries.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonSeries.TextAntiAlias = true;
            this.m_buttonSeries.TextOffset = 0;
            this.m_buttonSeries.UseMnemonic = false;
            this.m_buttonSeries.UseVisualStyleBackColor = false;
            this.m_buttonSeries.Click += new System.EventHandler(this.m_buttonSeries_Click);
            this.m_buttonSeries.MouseEnter += new System.EventHandler(this.ChangeButtonColorOnMouseEnter);
            this.m_buttonSeries.MouseLeave += new System.EventHandler(this.ChangeButtonColorOnMouseLeave);
            // 
            // m_buttonIDMAppearance
            // 
            this.m_buttonIDMAppearance.AdvancedMode = false;
            this.m_buttonIDMAppearance.AutoCheck = false;
            this.m_buttonIDMAppearance.BackColor = System.Drawing.Color.WhiteSmoke;
            this.m_buttonIDMAppearance.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonIDMAppearance.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonIDMAppearance.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonIDMAppearance.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonIDMAppearance.Checked = false;
            this.m_buttonIDMAppearance.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonIDMAppearance.Description = "";
            this.m_buttonIDMAppearance.DisabledIcon = null;
            this.m_buttonIDMAppearance.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_buttonIDMAppearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_buttonIDMAppearance.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonIDMAppearance.Icon = null;
            this.m_buttonIDMAppearance.IconMouseDown = null;
            this.m_buttonIDMAppearance.IconMouseOver = null;
            this.m_buttonIDMAppearance.IgnoreSkin = false;
            this.m_buttonIDMAppearance.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonIDMAppearance.Location = new System.Drawing.Point(0, 86);
            this.m_buttonIDMAppearance.Name = "m_buttonIDMAppearance";
            this.m_buttonIDMAppearance.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonIDMAppearance.OneLine = true;
            this.m_buttonIDMAppearance.ShowDialogIndicator = false;
            this.m_buttonIDMAppearance.ShowSettingsIndicator = false;
            this.m_buttonIDMAppearance.Size = new System.Drawing.Size(460, 32);
            this.m_buttonIDMAppearance.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Default;
            this.m_buttonIDMAppearance.TabIndex = 2;
            this.m_buttonIDMAppearance.Text = "All";
            this.m_buttonIDMAppearance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonIDMAppearance.TextAntiAlias = true;
            this.m_buttonIDMAppearance.TextOffset = 0;
            this.m_buttonIDMAppearance.UseMnemonic = false;
            this.m_buttonIDMAppearance.UseVisualStyleBackColor = false;
            this.m_buttonIDMAppearance.Click += new System.EventHandler(this.m_buttonIDMAppearance_Click);
            this.m_buttonIDMAppearance.MouseEnter += new System.EventHandler(this.ChangeButtonColorOnMouseEnter);
            this.m_buttonIDMAppearance.MouseLeave += new System.EventHandler(this.ChangeButtonColorOnMouseLeave);
            // 
            // m_buttonDatabaseBrand
            // 
            this.m_buttonDatabaseBrand.AdvancedMode = false;
            this.m_buttonDatabaseBrand.AutoCheck = false;
            this.m_buttonDatabaseBrand.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonDatabaseBrand.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonDatabaseBrand.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonDatabaseBrand.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonDatabaseBrand.Checked = false;
            this.m_buttonDatabaseBrand.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonDatabaseBrand.Description = "";
            this.m_buttonDatabaseBrand.DisabledIcon = null;
            this.m_buttonDatabaseBrand.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_buttonDatabaseBrand.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_buttonDatabaseBrand.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonDatabaseBrand.Icon = null;
            this.m_buttonDatabaseBrand.IconMouseDown = null;
            this.m_buttonDatabaseBrand.IconMouseOver = null;
            this.m_buttonDatabaseBrand.IgnoreSkin = false;
            this.m_buttonDatabaseBrand.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonDatabaseBrand.Location = new System.Drawing.Point(0, 32);
            this.m_buttonDatabaseBrand.Name = "m_buttonDatabaseBrand";
            this.m_buttonDatabaseBrand.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonDatabaseBrand.OneLine = true;
            this.m_buttonDatabaseBrand.ShowDialogIndicator = false;
            this.m_buttonDatabaseBrand.ShowSettingsIndicator = false;
            this.m_buttonDatabaseBrand.Size = new System.Drawing.Size(460, 32);
            this.m_buttonDatabaseBrand.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Default;
            this.m_buttonDatabaseBrand.TabIndex = 1;
            this.m_buttonDatabaseBrand.Text = "Brand";
            this.m_buttonDatabaseBrand.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonDatabaseBrand.TextAntiAlias = true;
            this.m_buttonDatabaseBrand.TextOffset = 0;
            this.m_buttonDatabaseBrand.UseMnemonic = false;
            this.m_buttonDatabaseBrand.UseVisualStyleBackColor = false;
            this.m_buttonDatabaseBrand.Click += new System.EventHandler(this.m_buttonDatabaseBrand_Click);
            this.m_buttonDatabaseBrand.MouseEnter += new System.EventHandler(this.ChangeButtonColorOnMouseEnter);
            this.m_buttonDatabaseBrand.MouseLeave += new System.EventHandler(this.ChangeButtonColorOnMouseLeave);
            // 
            // m_buttonDatabase
            // 
            this.m_buttonDatabase.AdvancedMode = false;
            this.m_buttonDatabase.AutoCheck = false;
            this.m_buttonDatabase.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonDatabase.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonDatabase.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonDatabase.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonDatabase.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonDatabase.Checked = false;
            this.m_buttonDatabase.DarkShadeColor = System.Drawing.Color.Empty;
            this.m_buttonDatabase.Description = "";
            this.m_buttonDatabase.DisabledIcon = null;
            this.m_buttonDatabase.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_buttonDatabase.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_buttonDatabase.ForeColorGradient = System.Drawing.Color.FromArgb(0, 0, 0);
            this.m_buttonDatabase.Icon = null;
            this.m_buttonDatabase.IconMouseDown = null;
            this.m_buttonDatabase.IconMouseOver = null;
            this.m_buttonDatabase.IgnoreSkin = false;
            this.m_buttonDatabase.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonDatabase.Location = new System.Drawing.Point(0, 0);
            this.m_buttonDatabase.Name = "m_buttonDatabase";
            this.m_buttonDatabase.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonDatabase.OneLine = true;
            this.m_buttonDatabase.ShowDialogIndicator = false;
            this.m_buttonDatabase.ShowSettingsIndicator = false;
            this.m_buttonDatabase.Size = new System.Drawing.Size(460, 32);
            this.m_buttonDatabase.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Default;
            this.m_buttonDatabase.TabIndex = 0;
            this.m_buttonDatabase.Text = "Database";
            this.m_buttonDatabase.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonDatabase.TextAntiAlias = true;
            this.m_buttonDatabase.TextOffset = 0;
            this.m_buttonDatabase.UseMnemonic = false;
            this.m_buttonDatabase.UseVisualStyleBackColor = false;
            this.m_buttonDatabase.Click += new System.EventHandler(this.m_buttonDatabase_Click);
            this.m_buttonDatabase.MouseEnter += new System.EventHandler(this.ChangeButtonColorOnMouseEnter);
            this.m_buttonDatabase.MouseLeave += new System.EventHandler(this.ChangeButtonColorOnMouseLeave);
            // 
            // m_panelMain
            // 
            this.m_panelMain.Controls.Add(this.m_databaseObjectListView);
            this.m_panelMain.Controls.Add(this.m_buttonIDMAppearance);
            this.m_panelMain.Controls.Add(this.m_buttonSeries);
            this.m_panelMain.Controls.Add(this.m_buttonDatabaseBrand);
            this.m_panelMain.Controls.Add(this.m_buttonDatabase);
            this.m_panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelMain.Location = new System.Drawing.Point(0, 0);
            this.m_panelMain.Name = "m_panelMain";
            this.m_panelMain.Size = new System.Drawing.Size(460, 824);
            this.m_panelMain.TabIndex = 5;
            // 
            // m_databaseObjectListView
            // 
            this.m_databaseObjectListView.AllowDrop = true;
            this.m_databaseObjectListView.BackColor = System.Drawing.Color.White;
            this.m_databaseObjectListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_databaseObjectListView.Location = new System.Drawing.Point(0, 121);
            this.m_databaseObjectListView.Name = "m_databaseObjectListView";
            this.m_databaseObjectListView.Size = new System.Drawing.Size(460, 703);
            this.m_databaseObjectListView.TabIndex = 0;
            this.m_databaseObjectListView.DragOver += new System.Windows.Forms.DragEventHandler(this.m_databaseObjectListView_DragEnter);
            this.m_databaseObjectListView.SelectedIndexChanged += new System.EventHandler(this.OnDatabaseObjectListViewSelectedIndexChanged);
            // 
            // BasketBrowserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_panelMain);
            this.Controls.Add(this.m_panelTop);
            this.Name = "BasketBrowserControl";
            this.Size = new System.Drawing.Size(460, 824);
            this.m_panelTop.ResumeLayout(false);
            this.m_panelMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
