/*
 * Shows update status in a compact panel: a thin progress strip docked at the top and an
 * UpdateInfoButton filling the rest, which shows the number of pending updates and, on hover, a
 * tooltip holding m_CurrentStatus. After construction, InitControl must be called to subscribe to
 * update, task and network events and to start a 3-second refresh timer. Those events are handed
 * to the UI thread with BeginInvoke, only once the window handle exists, and lead into
 * UpdateItemsInfoPanels or Az_CurrentStatus, which set the bar, the button text, the panel width
 * and m_CurrentStatus. Many paths overwrite m_CurrentStatus, so the last writer decides what the
 * tooltip shows on the next hover. Mouse input on either child is forwarded to the panel, so the
 * whole area behaves as one button that raises ButtonClick on mouse down.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Priteza.CommonInternet.TransferData;
using Priteza.Framework;
using static Priteza.Framework.Get;
using Priteza.Framework.Settings;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Web.Services.Model;

using Strings = Priteza.MiroTo.ControlsStrings;
namespace Priteza.MiroTo.OnlineServices.Updates
{
    /// <summary>
    /// UpdatesManagerInfoPanel
    /// </summary>
    public class UpdatesManagerInfoPanel : UserControl, IListBoxDescription
    {
        #region Fields

        /// <summary>
        /// components
        /// </summary>
        private IContainer components;

        /// <summary>
        /// m_progressBar
        /// </summary>
        private AdvancedProgressBar m_progressBar;

        /// <summary>
        /// m_RefreshTimer
        /// </summary>
        private Timer m_RefreshTimer;

        /// <summary>
        /// m_UpdateInfoButton
        /// </summary>
        private UpdateInfoButton m_UpdateInfoButton;

        /// <summary>
        /// m_CurrentStatus
        /// </summary>
        private string m_CurrentStatus = string.Empty;

        /// <summary>
        /// m_ToolTip
        /// </summary>
        private ToolTip m_ToolTip = new ToolTip();

        #endregion

        #region Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdatesManagerInfoPanel" /> class.
        /// </summary>
        public UpdatesManagerInfoPanel()
        {
            // InitializeComponent must run first because every following line uses m_progressBar
            // or m_UpdateInfoButton, which it creates. InitializeColors then assigns the button
            // icon, and that setter also moves the button's text start position past the icon.
            InitializeComponent();
            InitializeColors();
            // Re-fetches the icon on each skin theme change, so the icon and the text offset that
            // depends on its width follow the active skin.
            Get.SkinManager.SkinThemeChanged += SkinManager_SkinThemeChanged;
            // Child controls receive their own mouse messages, so without this forwarding the
            // panel's OnMouseEnter, OnMouseLeave, OnMouseDown and OnMouseUp overrides would not
            // run while the pointer is over the strip.
            m_progressBar.MouseEnter += m_progressBar_MouseEnter;
            m_progressBar.MouseLeave += m_progressBar_MouseLeave;
            m_progressBar.MouseDown += m_progressBar_MouseDown;
            m_progressBar.Click += m_progressBar_Click;
            m_progressBar.MouseUp += m_progressBar_MouseUp;

            m_progressBar.BorderOfset = 0;
            m_progressBar.ContentOfset = 0;
            m_progressBar.UseColorSchema = true;

            // The button fills the panel (DockStyle.Fill), so nearly all mouse input lands on it;
            // forwarding it to the same handlers gives one hover colour, one tooltip and one
            // ButtonClick for the whole panel.
            m_UpdateInfoButton.MouseEnter += m_progressBar_MouseEnter;
            m_UpdateInfoButton.MouseLeave += m_progressBar_MouseLeave;
            m_UpdateInfoButton.MouseDown += m_progressBar_MouseDown;
            m_UpdateInfoButton.Click += m_progressBar_Click;
            m_UpdateInfoButton.MouseUp += m_progressBar_MouseUp;
        }

        /// <summary>
        /// Handles the SkinThemeChanged event of the SkinManager control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void SkinManager_SkinThemeChanged(object sender, System.EventArgs e)
        {
            InitializeColors();
        }

        /// <summary>
        /// Initializes the colors.
        /// </summary>
        private void InitializeColors()
        {
            // A 16-pixel icon; UpdateInfoButton.Icon recomputes the text start position from the
            // icon width, but the panel width only changes at the next CalculateWidth call in
            // InitControl or UpdateItemsInfoPanels.
            m_UpdateInfoButton.Icon = Get.SkinManager.GetIconById(@"Menu\Updates_manager_2D.ico", 16);
        }
        #endregion

        #region Ctor

        /// <summary>
        /// is mouse enter?
        /// </summary>
        protected bool IsMouseEnter { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description { get; set; }

        /// <summary>
        /// Returns the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public string Id { get; set; }
        #endregion

        #region Event

        /// <summary>
        /// Button Clicked
        /// </summary>
        public event EventHandler ButtonClick;
        #endregion

        #region Methods

        /// <summary>
        /// InitControl
        /// </summary>
        public void InitControl()
        {
            // Sets the arrow cursor on the panel and on each direct child, so hovering either
            // child shows the same cursor.
            this.Cursor = Cursors.Arrow;
            foreach (Control child in this.Controls)
            {
                child.Cursor = Cursors.Arrow;
            }

            // Each call adds another handler to each of these events, so InitControl is meant to
            // run once per panel; a second call would make every handler run twice per event.
            UpdateItemManager.ReceivedUpdateItemInfos += UpdateItemManager_ReceivedUpdateItemInfos;
            UpdateTaskManager.Instance.TotalUpdatesInstalled += Instance_TotalUpdatesInstalled;
            UpdateTaskManager.Instance.CountTasksChanged += Instance_CountTasksChanged;
            NetworkHelper.ConnectionError += NetworkHelper_ConnectionError;
            // Is used for refreshing progress status.
            m_RefreshTimer.Start();
            // With empty Text, CalculateWidth returns the icon width plus a DPI-compensated 20, so
            // the panel starts at icon-only width until a count is known.
            this.Width = m_UpdateInfoButton.CalculateWidth();
        }

        /// <summary>
        /// Az_CurrentStatus
        /// </summary>
        /// <param name="ea"></param>
        private void Az_CurrentStatus(ProgressChangedEventArgs ea)
        {
            //UI Thread Here

            string name = ea.UserState.ToString();
            // An empty user-state name takes the full recount path instead of the per-item status
            // below; ProgressChangedEventArgs.UserState is converted with ToString, so it is
            // expected to be set.
            if (string.IsNullOrEmpty(name))
            {
                UpdateItemsInfoPanels();
                return;
            }

            // The strip is shown only when the customer environment allows updates to be shown.
            m_progressBar.Visible = CustomerEnvironmentHelper.ShowUpdatesInBrowsers();
            // Returns the first current item (download, then install, then tile maps) whose name
            // differs from m_CurrentStatus. Example: download item "A", status already "A", no
            // other items gives an empty name, so the status becomes UPDATING while tasks run, or
            // STOPPED when none run.
            string currentDownloadUpdateItem = GetCurrentDownloadingUpdateTaskItemName();
            if (string.IsNullOrEmpty(currentDownloadUpdateItem))
            {
                if (UpdateTaskManager.Instance.IsRunningTasks() == false)
                {
                    currentDownloadUpdateItem = FrameworkStrings.STOPPED;
                }
                else
                {
                    currentDownloadUpdateItem = Strings.UPDATING;
                }
            }

            m_CurrentStatus = currentDownloadUpdateItem;

            // A progress of 0 shows the Marquee animation, since no amount is known yet; any other
            // value switches back to Blocks so the filled part matches the percentage.
            m_progressBar.Value = ea.ProgressPercentage;
            if (m_progressBar.Value == 0)
            {
                m_progressBar.Style = ProgressBarStyle.Marquee;
            }
            else
            {
                m_progressBar.Style = ProgressBarStyle.Blocks;
            }

            // Normal progress uses the active colour at alpha 150; RefreshProgressBarByNeedRestart
            // uses solid red instead, so the two states look different.
            m_progressBar.OverridedProgressBarColor = new SolidBrush(Color.FromArgb(150, ColorSchema.ActiveControlColor));
            // Checked last so that a lost connection overrides any item name or running state
            // chosen above.
            if (NetworkHelper.IsConnectedToServer() == false)
            {
                m_CurrentStatus = Strings.NO_CONNECTION;
            }
        }

        /// <summary>
        /// UpdateItemsInfoPanels
        /// </summary>
        private void UpdateItemsInfoPanels()
        {
            //UI Thread Here

            m_progressBar.Value = 0;
            // Resets the strip before the recount; it is hidden further down and shown again only
            // if a restart is pending.
            m_progressBar.Style = ProgressBarStyle.Blocks;
            //is read only mode
            if (CustomerEnvironmentHelper.ShowUpdatesManagerReadOnlyMode())
            {     
                // Read-only mode shows only the icon: text cleared, width shrunk, and no count,
                // status or restart checks.
                m_UpdateInfoButton.Text = string.Empty;
                this.Width = m_UpdateInfoButton.CalculateWidth();
                return;
            }

            // With the network update server enabled, the count comes from a single operation call
            // instead of the four local category lists.
            if (Get.PritezaSettings.EnableUseNetworkUpdateServer)
            {
                try
                {
                    m_CurrentStatus = Strings.PRITEZA_SERVER_UPDATES;
                    // The result is cast to int, so anything other than a boxed int throws and
                    // lands in the catch; the catch only clears the text, and the width keeps its
                    // previous value.
                    int count = (int)OperationManager.Execute("void PritezaClient::GetCountAvaiblableNewUpdates()", null);

                    m_UpdateInfoButton.Text = count > 0 ? count.ToString() : string.Empty;
                    this.Width = m_UpdateInfoButton.CalculateWidth();
                }
                catch
                {
                    m_UpdateInfoButton.Text = string.Empty;
                }
            }
            else
            {
                // Each lookup may return null, which is counted as zero below.
                List<UpdateItemInfo> allTilesUpdates = UpdateItemManager.GetNewUpdates(VersionType.MapTiles);
                List<UpdateItemInfo> allSanitaryUpdates = UpdateItemManager.GetNewUpdates(VersionType.Sanitary);
                List<UpdateItemInfo> allMaterialsUpdates = UpdateItemManager.GetNewUpdates(VersionType.Material);

                List<UpdateItemInfo> allProgramsUpdates = UpdateItemManager.GetNewUpdates(VersionType.ProgramVersions);

                // Demo program versions are added to the program list only when that list is not
                // null, so with a null program list demo updates are not counted.
                if (allProgramsUpdates != null)
                {
                    List<UpdateItemInfo> alpprograms = UpdateItemManager.GetNewUpdates(VersionType.ProgramDemoVersion);
                    if (alpprograms != null)
                    {
                        allProgramsUpdates.AddRange(alpprograms);
                    }
                }

                int allTilesUpdatesCount = allTilesUpdates != null ? allTilesUpdates.Count : 0;
                int allSanitaryUpdatesCount = allSanitaryUpdates != null ? allSanitaryUpdates.Count : 0;
                int allMaterialsUpdatesCount = allMaterialsUpdates != null ? allMaterialsUpdates.Count : 0;
                int allProgramsUpdatesCount = allProgramsUpdates != null ? allProgramsUpdates.Count : 0;

                // Example: 2 tiles, 0 sanitary, 1 material, 1 program gives 4, so the button shows
                // "4"; a total of 0 shows no number and only the icon width.
                int allUpdatesCount = allTilesUpdatesCount + allSanitaryUpdatesCount + allMaterialsUpdatesCount + allProgramsUpdatesCount;
                m_UpdateInfoButton.Text = allUpdatesCount > 0 ? allUpdatesCount.ToString() : string.Empty;
                this.Width = m_UpdateInfoButton.CalculateWidth();

                m_CurrentStatus = GetCountUpdatesString(allTilesUpdatesCount, allSanitaryUpdatesCount, allMaterialsUpdatesCount, allProgramsUpdatesCount);

                // Connection state overrides the count text: CONNECTING while an attempt is in
                // progress, otherwise NO_CONNECTION.
                if (!NetworkHelper.IsConnectedToServer())
                {
                    if (NetworkHelper.IsConnectingToServer())
                    {
                        m_CurrentStatus = Strings.CONNECTING;
                    }
                    else
                    {
                        m_CurrentStatus = Strings.NO_CONNECTION;
                    }
                }
            }

            // Hides the strip first, because RefreshByCurrentDownload may show it again in red
            // when a restart is needed; RefreshPanelItemsByUpNotifications then tints the button.
            m_progressBar.Visible = false;
            RefreshByCurrentDownload();
            RefreshPanelItemsByUpNotifications();
        }

        /// <summary>
        /// GetCountUpdatesString
        /// </summary>
        /// <param name="allTilesUpdatesCount"></param>
        /// <param name="allSanitaryUpdatesCount"></param>
        /// <param name="allMaterialsUpdatesCount"></param>
        /// <param name="allProgramsUpdatesCount"></param>
        /// <returns></returns>
        private string GetCountUpdatesString(int allTilesUpdatesCount, int allSanitaryUpdatesCount, int allMaterialsUpdatesCount, int allProgramsUpdatesCount)
        {
            // Builds the tooltip text. Trace: tiles 2, sanitary 0, materials 1, programs 0 gives
            // the plural sentence, then TILES " 2, " plus MATERIAL " 1, ", and the trailing ", "
            // is trimmed, giving "sentence (TILES 2, MATERIAL 1)".
            int allUpdatesCount = allTilesUpdatesCount + allSanitaryUpdatesCount + allMaterialsUpdatesCount + allProgramsUpdatesCount;
            if (allUpdatesCount == 0)
            {
                return FrameworkStrings.UP_TO_DATE;
            }

            // Singular only when the total is exactly 1; any other non-zero total uses the plural
            // resource.
            string resultSentence = allUpdatesCount == 1
                ? FrameworkStrings.UPDATE
                : Strings.UPDATES_WITH_SPECIAL_ENDS;

            // Tiles and materials choose a singular or plural word from their own count; sanitary
            // and program below use one word for any non-zero count.
            string tilesResultStr = allTilesUpdatesCount == 1
                ? FrameworkStrings.TILE
                : allTilesUpdatesCount == 0 ? string.Empty : FrameworkStrings.TILES;

            if (!string.IsNullOrEmpty(tilesResultStr))
            {
                tilesResultStr += " " + allTilesUpdatesCount + ", ";
            }

            string spaceResultStr = allSanitaryUpdatesCount == 0
                ? string.Empty
                : FrameworkStrings.SANITARY;

            if (!string.IsNullOrEmpty(spaceResultStr))
            {
                spaceResultStr += " " + allSanitaryUpdatesCount + ", ";
            }

            string materialsResultStr = allMaterialsUpdatesCount == 1
                ? FrameworkStrings.MATERIAL
                : allMaterialsUpdatesCount == 0 ? string.Empty : FrameworkStrings.MATERIALS;

            if (!string.IsNullOrEmpty(materialsResultStr))
            {
                materialsResultStr += " " + allMaterialsUpdatesCount + ", ";
            }

            // The program part is the only one with no trailing ", ", so a trim is needed only
            // when it is empty and an earlier part ends the list.
            string programsResultStr = allProgramsUpdatesCount == 0
                ? string.Empty
                : FrameworkStrings.PROGRAM;

            if (!string.IsNullOrEmpty(programsResultStr))
            {
                programsResultStr += " " + allProgramsUpdatesCount;
            }

            string resultUpdateItems = tilesResultStr + spaceResultStr + materialsResultStr + programsResultStr;

            // Without this trim, "TILES 2, " followed by empty program text would leave a dangling
            // separator before the closing parenthesis.
            if (resultUpdateItems.EndsWith(", "))
            {
                resultUpdateItems = resultUpdateItems.Substring(0, resultUpdateItems.Length - 2);
            }

            return resultSentence + " (" + resultUpdateItems + ")";
        }

        /// <summary>
        /// RefreshItemsInfoPanelsColors
        /// </summary>
        private void RefreshItemsInfoPanelsColors()
        {
            // Runs on each local-mode timer tick. A disconnected state posts its status through
            // UpdateManagerInfoPanelToStatus and stops here; otherwise the current item's name, if
            // any, becomes the status before the restart check.
            if (!NetworkHelper.IsConnectedToServer())
            {
                if (NetworkHelper.IsConnectingToServer())
                {
                    UpdateManagerInfoPanelToStatus(Strings.CONNECTING);
                    return;
                }
                else
                {
                    UpdateManagerInfoPanelToStatus(Strings.NO_CONNECTION);
                }
                return;
            }
            string currentDownloadUpdateItem = GetCurrentDownloadingUpdateTaskItemName();
            if (!string.IsNullOrEmpty(currentDownloadUpdateItem))
            {
                m_CurrentStatus = currentDownloadUpdateItem;
            }

            RefreshByCurrentDownload();
        }

        /// <summary>
        /// GetCurrentDownloadingUpdateTaskItemName
        /// </summary>
        /// <returns></returns>
        private string GetCurrentDownloadingUpdateTaskItemName()
        {
            // Order of precedence is download, then install, then tile-map download; an item whose
            // name already equals m_CurrentStatus is skipped, so a returned name is always new to
            // the status.
            string result = string.Empty;
            UpdateItemInfo updateTaskItem = null;
            if (UpdateTaskManager.Instance.CurrentDownloadItem != null &&
                UpdateTaskManager.Instance.CurrentDownloadItem.Name != m_CurrentStatus)
            {
                updateTaskItem = UpdateTaskManager.Instance.CurrentDownloadItem;
            }
            else if (UpdateTaskManager.Instance.CurrentInstallingItem != null &&
                     UpdateTaskManager.Instance.CurrentInstallingItem.Name != m_CurrentStatus)
            {
                updateTaskItem = UpdateTaskManager.Instance.CurrentInstallingItem;
            }
            else if (UpdateTaskManager.Instance.CurrentDownloadTileMapsItem != null &&
                     UpdateTaskManager.Instance.CurrentDownloadTileMapsItem.Name != m_CurrentStatus)
            {
                updateTaskItem = UpdateTaskManager.Instance.CurrentDownloadTileMapsItem;
            }

            if (updateTaskItem != null)
            {
                result = updateTaskItem.Name;
            }

            return result;
        }

        /// <summary>
        /// RefreshByCurrentDownload
        /// </summary>
        private void RefreshByCurrentDownload()
        {
            //UI Thread Here

            if (UpdateTaskManager.Instance.CountActiveTasks == 1 && UpdateTaskManager.Instance.HasDownloadedProgramUpdate())
            {
                // mainly to be reinstalled after downloaded and... need to restart.
                RefreshProgressBarByNeedRestart();
                // Reached only when the task manager reports exactly one active task and a
                // downloaded program update; the red bar is then set and the status overrides
                // whatever was set before.
                m_CurrentStatus = Strings.RESTART_IS_REQUIRED;
            }
        }

        /// <summary>
        /// RefreshProgressBarByNeedRestart
        /// </summary>
        private void RefreshProgressBarByNeedRestart()
        {
            // The strip is shown only if the environment allows it, then forced full (100, Blocks)
            // and filled red to mark that a restart is needed.
            m_progressBar.Visible = CustomerEnvironmentHelper.ShowUpdatesInBrowsers();
            m_progressBar.Update();
            m_progressBar.Value = 100;
            m_progressBar.Style = ProgressBarStyle.Blocks;
            m_progressBar.OverridedProgressBarColor = new SolidBrush(Color.Red);
        }

        /// <summary>
        /// RefreshPanelItemsByUpNotifications
        /// </summary>
        private void RefreshPanelItemsByUpNotifications()
        {
            // Server mode has its own check and skips the local program list.
            if (Get.PritezaSettings.EnableUseNetworkUpdateServer)
            {
                RefreshPanelItemsByUpNotificationsThroughNetworkUpdateServer();
                return;
            }
            List<UpdateItemInfo> allProgramsUpdates = UpdateItemManager.GetNewUpdates(VersionType.ProgramVersions);
            if (allProgramsUpdates?.Count > 0)
            {
                // Tints the button at alpha 35 when program updates exist; no else resets it here,
                // and GetBackColorByState recomputes the colour on the next mouse enter or leave.
                m_UpdateInfoButton.BackColor = Color.FromArgb(35, ColorSchema.ActiveControlColor);
            }
        }

        /// <summary>
        /// RefreshPanelItemsByUpNotificationsThroughNetworkUpdateServer
        /// </summary>
        private void RefreshPanelItemsByUpNotificationsThroughNetworkUpdateServer()
        {
            // In server mode a downloaded program update gives the tint, the red full bar and the
            // restart status together.
            if (UpdateTaskManager.Instance.HasDownloadedProgramUpdate())
            {                
                m_UpdateInfoButton.BackColor = Color.FromArgb(35, ColorSchema.ActiveControlColor);
                RefreshProgressBarByNeedRestart();
                m_CurrentStatus = Strings.RESTART_IS_REQUIRED;
            }
        }

        /// <summary>
        /// Handles the Tick event of the refresh timer.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void Timer1_Tick(object sender, EventArgs e)
        {
            // Fires every 3000 ms. In server mode it only resets the status to the server-updates
            // text, which also replaces a restart status set earlier, and skips the connection and
            // item checks.
            if (Get.PritezaSettings.EnableUseNetworkUpdateServer)
            {
                m_CurrentStatus = Strings.PRITEZA_SERVER_UPDATES;
                return;
            }
            RefreshItemsInfoPanelsColors();
        }

        /// <summary>
        /// NetworkHelper_ConnectionError
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void NetworkHelper_ConnectionError(object sender, EventArgs e)
        {
            // Goes through UpdateManagerInfoPanelToStatus, which applies the status and hides the
            // strip on the UI thread.
            UpdateManagerInfoPanelToStatus(Strings.NO_CONNECTION);
        }

        /// <summary>
        /// UpdateManagerInfoPanelToStatus
        /// </summary>
        /// <param name="statusStr"></param>
        private void UpdateManagerInfoPanelToStatus(string statusStr)
        {
            MethodInvoker run1 = () =>
            {
                m_CurrentStatus = statusStr;
                m_progressBar.Visible = false;
            };

            // BeginInvoke needs a created window handle, so before the handle exists the status
            // change is dropped, not queued.
            if (IsHandleCreated)
            {
                this.BeginInvoke(run1);
            }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.VisibleChanged" /> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs" /> that contains the event data.</param>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (this.Visible)
            {
                // Each time the panel becomes visible it asks the task manager to raise
                // TotalUpdatesInstalled, which returns here through
                // Instance_TotalUpdatesInstalled, so the status is refreshed at once instead of
                // waiting for the timer.
                UpdateTaskManager.Instance.NotifyTotalUpdatesInstalled();
            }
        }

        /// <summary>
        /// Instance_TotalUpdatesInstalled
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ProgressChangedEventArgs" /> instance containing the event data.</param>
        private void Instance_TotalUpdatesInstalled(object sender, ProgressChangedEventArgs e)
        {
            // Az_CurrentStatus touches controls, so it is posted to the UI thread; without a
            // handle the event is ignored.
            MethodInvoker run = () =>
            {
                this.Az_CurrentStatus(e);
            };

            if (IsHandleCreated)
            {
                this.BeginInvoke(run);
            }
        }

        /// <summary>
        /// UpdateItemManager_ReceivedUpdateItemInfos
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void UpdateItemManager_ReceivedUpdateItemInfos(object sender, EventArgs e)
        {
            // Recounts the updates on the UI thread after new update information arrives.
            MethodInvoker run = () =>
            {
                UpdateItemsInfoPanels();
            };

            if (IsHandleCreated)
            {
                this.BeginInvoke(run);
                // Called after the recount is queued; any work it causes through
                // Instance_TotalUpdatesInstalled is posted with BeginInvoke and therefore runs
                // after the recount.
                UpdateTaskManager.Instance.NotifyTotalUpdatesInstalled(); //continue
            }
        }

        /// <summary>
        /// Instance_CountTasksChanged
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void Instance_CountTasksChanged(object sender, EventArgs e)
        {
            // A change in the number of tasks takes the same notification path, so the status
            // follows task changes without waiting for the timer.
            UpdateTaskManager.Instance.NotifyTotalUpdatesInstalled();
        }

        /// <summary>
        /// OnPaint
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Skips painting in the designer, where the update and task managers are not needed
            // for drawing.
            if (DesignMode)
            {
                return;
            }
            base.OnPaint(e);
        }

        /// <summary>
        /// m_progressBar_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_progressBar_Click(object sender, System.EventArgs e)
        {
            this.OnClick(e);
        }

        /// <summary>
        /// m_progressBar_MouseDown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_progressBar_MouseDown(object sender, MouseEventArgs e)
        {
            // Routing to OnMouseDown also raises ButtonClick, so pressing on either child triggers
            // the panel's action.
            this.OnMouseDown(e);
        }

        /// <summary>
        /// m_progressBar_MouseUp
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_progressBar_MouseUp(object sender, MouseEventArgs e)
        {
            this.OnMouseUp(e);
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.MouseUp" /> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.MouseEventArgs" /> that contains the event data.</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Invalidate();
        }

        /// <summary>
        /// m_progressBar_MouseLeave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_progressBar_MouseLeave(object sender, System.EventArgs e)
        {
            this.OnMouseLeave(e);
        }

        /// <summary>
        /// m_progressBar_MouseEnter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_progressBar_MouseEnter(object sender, System.EventArgs e)
        {
            this.OnMouseEnter(e);
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.MouseEnter" /> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs" /> that contains the event data.</param>
        protected override void OnMouseEnter(System.EventArgs e)
        {
            base.OnMouseEnter(e);
            // The flag is set before GetBackColorByState so that the hover variant of the colour
            // is returned.
            IsMouseEnter = true;
            Invalidate();
            // Setting BackColor makes UpdateInfoButton rebuild its background brush and repaint.
            m_UpdateInfoButton.BackColor = GetBackColorByState();
            // Read-only mode gets the hover colour but no tooltip.
            if (CustomerEnvironmentHelper.ShowUpdatesManagerReadOnlyMode())
            {
                return;
            }
            m_ToolTip.ShowAlways = true;
            m_ToolTip.Active = true;
            // The tooltip text is m_CurrentStatus at the moment of entry; later status changes
            // show only after the pointer leaves and enters again.
            m_ToolTip.SetToolTip(m_UpdateInfoButton, m_CurrentStatus);
        }

        /// <summary>
        /// Gets the background color by state.
        /// </summary>
        /// <returns></returns>
        private Color GetBackColorByState()
        {
            // Read-only mode uses only the plain and hover colours, ignoring any update
            // notification.
            if (CustomerEnvironmentHelper.ShowUpdatesManagerReadOnlyMode())
            {
                if (IsMouseEnter == false)
                {
                    return ColorSchema.PanelBackgroundColor;
                }

                return ColorSchema.ButtonHoverColor;
            }
            if (Get.PritezaSettings.EnableUseNetworkUpdateServer)
            {
                if (UpdateTaskManager.Instance.HasDownloadedProgramUpdate())
                {
                    // A pending program update uses the active colour at alpha 35, or 70 when
                    // hovered, so the tint stays visible and darkens on hover.
                    return Color.FromArgb(IsMouseEnter ? 70 : 35, ColorSchema.ActiveControlColor);
                }
            }
            else
            {
                // In local mode the tint depends on whether any program version updates are
                // listed, matching RefreshPanelItemsByUpNotifications.
                List<UpdateItemInfo> alpprograms = UpdateItemManager.GetNewUpdates(VersionType.ProgramVersions);
                if (alpprograms?.Count > 0)
                {
                    return Color.FromArgb(IsMouseEnter ? 70 : 35, ColorSchema.ActiveControlColor);
                }
            }

            // With no update tint, the colour falls back to the panel background, or the hover
            // colour while the pointer is over the panel.
            if (IsMouseEnter == false)
            {
                return ColorSchema.PanelBackgroundColor;
            }

            return ColorSchema.ButtonHoverColor;
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.MouseLeave" /> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs" /> that contains the event data.</param>
        protected override void OnMouseLeave(EventArgs e)
        {
            // The tooltip is turned off on leave and turned on again in OnMouseEnter.
            m_ToolTip.Active = false;
            base.OnMouseLeave(e);
            // Cleared before GetBackColorByState so that the non-hover variant is returned.
            IsMouseEnter = false;
            m_UpdateInfoButton.BackColor = GetBackColorByState();
            Invalidate();
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.MouseDown" /> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.Windows.Forms.MouseEventArgs" /> that contains the event data.</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            this.Invalidate();
            // ButtonClick is raised on every mouse down, for any mouse button, with the
            // MouseEventArgs passed as the event data.
            if (ButtonClick != null)
            {
                ButtonClick(this, e);
            }
        }

        /// <summary>
        /// OnEnabledChanged
        /// </summary>
        /// <param name="e"></param>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            this.Invalidate();
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Control"></see> and its child controls and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // The container holds m_RefreshTimer, which was created with it, so disposing it also
            // disposes the timer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.m_progressBar = new AdvancedProgressBar();
            this.m_RefreshTimer = new Timer(this.components);
            this.m_UpdateInfoButton = new UpdateInfoButton();
            this.SuspendLayout();
            // 
            // m_UpdateInfoButton
            // 
            this.m_UpdateInfoButton.Dock = DockStyle.Fill;
            this.m_UpdateInfoButton.Location = new Point(0, 3);
            this.m_UpdateInfoButton.Name = "m_UpdateInfoButton";
            this.m_UpdateInfoButton.Size = new Size(76, 31);
            // 
            // m_progressBar
            // 
            this.m_progressBar.Dock = DockStyle.Top;
            this.m_progressBar.ForeColor = Color.FromArgb(235, 93, 11);
            this.m_progressBar.Location = new Point(0, 0);
            this.m_progressBar.Name = "m_progressBar";
            this.m_progressBar.Size = new Size(76, 3);
            this.m_progressBar.Step = 1;
            this.m_progressBar.TabIndex = 2;
            // 
            // m_RefreshTimer
            // 
            this.m_RefreshTimer.Interval = 3000;
            this.m_RefreshTimer.Tick += Timer1_Tick;
            // 
            // UpdatesManagerInfoPanel
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.m_progressBar);
            this.Controls.Add(this.m_UpdateInfoButton);
            this.Name = "UpdatesManagerInfoPanel";
            this.Size = new Size(76, 34);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
