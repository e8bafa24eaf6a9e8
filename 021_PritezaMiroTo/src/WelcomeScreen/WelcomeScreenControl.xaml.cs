/*
 * Implements the start-up welcome window, which is hidden rather than closed so one instance is
 * reused each time it is shown. Each time it becomes visible, it rescales itself for the monitor
 * DPI and rebuilds its panels: recent projects, sample or customer projects, quick rooms, data
 * updates, videos and messages. Slow data such as featured projects and playlists is fetched on
 * thread-pool tasks and written back through the dispatcher. Hiding cancels the shared video token
 * so late results are not applied. Update, network, skin and edition events are wired once in the
 * constructor, and most of their handlers do nothing while the window is hidden.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Web;
using CefSharp;
using Priteza;
using Priteza.MiroTo.WelcomeScreen.OnlineProjects;
using Priteza.Datamodel.Document;
using Priteza.Framework;
using Priteza.Framework.Document;
using Priteza.Utils.WPF;
using Priteza.MiroTo.OnlineServices;
using Priteza.MiroTo.OnlineServices.Updates;
using Priteza.MiroTo.VideoServices;
using Priteza.MiroTo.WelcomeScreen.News;
using Priteza.MiroTo.WelcomeScreen.ProjetcsControl;
using WPFControls.UpdatesManager;
using WPFControls.Utils;
using Point = System.Drawing.Point;
using RectangleF = System.Drawing.RectangleF;

namespace Priteza.MiroTo.WelcomeScreen
{
    public partial class WelcomeScreenControl : Window
    {
        #region members

        /// <summary>
        /// Created lazily, only on the customer branch of the visibility handler, and then kept and
        /// refilled on every later show.
        /// </summary>
        private ProjectsListControl m_customerProjectsControl;

        /// <summary>
        /// Owner form, used for the save prompt and the current view when a project is opened.
        /// </summary>
        private readonly MainPritezaForm m_mainForm;

        /// <summary>
        /// Loaded once for the whole type from relative resource paths.
        /// </summary>
        private static readonly ImageSource m_topRightBg = ImageUtils.GetBitmapImage(new Uri(@"Resources/TopRightBG2.png", UriKind.Relative));
        private static readonly ImageSource m_topRightBgBraverex = ImageUtils.GetBitmapImage(new Uri(@"Resources/TopRightBG2_Braverex.png", UriKind.Relative));
        #endregion

        #region constructors

        /// <summary>
        /// Wires every event once for the life of the window; the handlers rely on
        /// InitializeComponent having created the named controls first.
        /// </summary>
        public WelcomeScreenControl(MainPritezaForm mainForm)
        {
            InitializeComponent();
            m_mainForm = mainForm;

            InitStringResources();

            Get.EditionManager.EditionLoadedEvent += OnEditionLoadedEvent;
            LayoutUtils.CompensateDpiScaling(this, m_mainGrid);
            m_updateItemsListView.OnStartDownloadingInOpenUpdatesManager += OnUpdateItemsListView_OnStardDownloadingInUpdatesManager;
            m_updateItemsListView.UpdateApplicationImageClicked += OnUpdateItemListView_UpdateApplicationImageClicked;

            UpdateItemManager.ReceivedUpdateItemInfos += OnUpdateItemManagerReceivedUpdateItemInfos;
            NetworkHelper.ConnectionError += OnNetworkHelper_ConnectionError;

            m_quickRoomsControl.RoomSelected += OnQuickRoomsControl_RoomSelected;

            m_projectsControl.OnOpenProject += OnProjectsControl_OpenProject;

            m_sampleProjectsControl.StartDownloadingProject += OnSampleProjectsControl_StartDownloadingProject;

            IsVisibleChanged += OnWelcomeScreenControl_VisibleChanged;
            Loaded += OnWelcomeScreenControl_Loaded;

            InitSkinResources();
            Get.SkinManager.SkinThemeChanged += OnSkinManager_SkinThemeChanged;
        }

        /// <summary>
        /// May be raised while the window is hidden; it is ignored then, because the next show runs
        /// RefreshDataUpdatesListView, which checks the connection again.
        /// </summary>
        private void OnNetworkHelper_ConnectionError(object sender, EventArgs e)
        {
            if (!IsVisible)
            {
                return;
            }

            // Queued on the window dispatcher because the message code changes UI elements.
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Action(() => ShowMessageNoConnection()));
        }

        /// <summary>
        /// While a connection attempt is still running, it shows a progress text without the
        /// refresh button, and only when the network update server option is off. Otherwise it
        /// returns silently. Once the attempt has finished, it shows the text derived from the last
        /// connection exception, with the refresh button.
        /// </summary>
        private void ShowMessageNoConnection()
        {
            var networkHelperIsConnecting = NetworkHelper.IsConnectingToServer();
            if (networkHelperIsConnecting)
            {
                if (!Priteza.Framework.Get.PritezaSettings.EnableUseNetworkUpdateServer)
                {
                    ShowErorrMessage(Priteza.MiroTo.ControlsStrings.CONNECTING_TO_UPDATE_SERVER + " ...", false);
                }
                return;
            }

            var connectionError = NetworkHelper.GetErrorMessage(NetworkHelper.ConnectionException);
            ShowErorrMessage(connectionError);
        }


        /// <summary>
        /// Clears the update list first, so old items never sit next to the error text. The refresh
        /// button is hidden rather than collapsed, so it keeps its layout space.
        /// </summary>
        private void ShowErorrMessage(string message, bool showButtonRefresh = true)
        {
            m_updateItemsListView.Fill(new ObservableCollection<UpdateInfoListItem>(), false);
            m_TextBlockErorrs.Text = message;
            m_DockPanelErorrs.Visibility = Visibility.Visible;
            m_TextBlockErorrs.Visibility = Visibility.Visible;
            m_buttonRefresh.Visibility = showButtonRefresh ? Visibility.Visible : Visibility.Hidden;
            m_buttonRefresh.Content = Priteza.Framework.FrameworkStrings.REFRESH;
        }

        private void OnSkinManager_SkinThemeChanged(object sender, EventArgs e)
        {
            InitSkinResources();
        }

        /// <summary>
        /// Reapplied on every theme change so the close button and wave background follow the
        /// active skin.
        /// </summary>
        private void InitSkinResources()
        {
            m_imageClose.Source = Get.SkinManager.GetImageById(@"WellcomeScreen\Close_Button.png").ToImageSource();
            m_imageWave.ImageSource = Get.SkinManager.GetImageById(@"WellcomeScreen\Wave.png").ToImageSource();
        }

        #endregion

        #region movements

        /// <summary>
        /// Expected in device pixels; each time the window becomes visible, these are divided by
        /// the DPI scale to get WPF units.
        /// </summary>
        public double NonDpiScaledWidth { get; set; }
        public double NonDpiScaledHeight { get; set; }

        /// <summary>
        /// Cancelling the close keeps the window alive for reuse; HideWindow also cancels any
        /// running video loads.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            e.Cancel = true;
            HideWindow();
        }

        /// <summary>
        /// Runs only when the window becomes visible. TransformToDevice holds the DPI scale: at 120
        /// DPI M11 is 1.25, so a NonDpiScaledWidth of 1250 gives a Width of 1000.
        /// </summary>
        private void OnWelcomeScreenControl_VisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!IsVisible)
            {
                return;
            }

            var source = PresentationSource.FromVisual(this);
            if (source != null)
            {
                Matrix m = source.CompositionTarget.TransformToDevice;

                double dpiX = m.M11, dpiY = m.M22;
   
                Width = NonDpiScaledWidth / dpiX;
                Height = NonDpiScaledHeight / dpiY;
            
                Top = Top / dpiX;
                Left = Left / dpiY;
            }

            UpdateControls();
            // First pass, which assumes sample projects will be shown unless the customer check
            // says otherwise. RefreshSampleProjectsList later calls this again with the real
            // result.
            RefreshProjectsList(!Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBraverexOrWelrirel());

            // With a network update server, or for this customer check, the updates section is
            // hidden by giving its five grid rows zero height.
            if (Priteza.Framework.Get.PritezaSettings.EnableUseNetworkUpdateServer
                || Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivaliaOrPelvabex())
            {
                m_gridUpdates.RowDefinitions[0].Height = new GridLength(0);
                m_gridUpdates.RowDefinitions[1].Height = new GridLength(0);
                m_gridUpdates.RowDefinitions[2].Height = new GridLength(0);
                m_gridUpdates.RowDefinitions[3].Height = new GridLength(0);
                m_gridUpdates.RowDefinitions[4].Height = new GridLength(0);

            }

            // For this customer, sample projects and the messages list are replaced by a locally
            // built project list, and the message label moves to row 7 to take the freed space.
            if (Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsDalvaza())
            {
                m_labelOpenMessageCenter.Text = Priteza.MiroTo.ControlsStrings.DALVAZA_NEWS;

                if(m_sampleProjectsControl.Visibility == Visibility.Visible)
                {
                    m_sampleProjectsControl.Visibility = Visibility.Collapsed;
                }
                if (m_messagesListView.Visibility == Visibility.Visible)
                {
                    m_messagesListView.Visibility = Visibility.Collapsed;
                    Grid.SetRowSpan(m_messagesListView, 1);
                    Grid.SetRow(m_labelOpenMessageCenter, 7); 
                }

                if (m_customerProjectsControl == null)
                {
                    CreateCustomerProjectControl();
                }

                RefreshCustomerProjectControl(DalvazaSampleProjectsHalper.GetDalvazaSampleProjects());
            }
            else
            {
                RefreshSampleProjectsList();
            }

            RefreshQuickRoomsList();
            RefreshDataUpdatesListView();
            RefresVideoLists();
            RefreshMessageCenterInfo();
        }

        /// <summary>
        /// Places the extra list in row 5 of the projects grid. A NaN width lets it size to its
        /// content. It shares the open-project handler with the recent-projects list.
        /// </summary>
        private void CreateCustomerProjectControl()
        {
            m_customerProjectsControl = new ProjectsListControl();
            Grid.SetRow(m_customerProjectsControl, 5);
            m_customerProjectsControl.HorizontalAlignment = HorizontalAlignment.Center;
            m_customerProjectsControl.Width = Double.NaN;
            m_customerProjectsControl.Margin = new Thickness(0, 10, 0, 0);
            m_customerProjectsControl.OnOpenProject += OnProjectsControl_OpenProject;

            m_ProjectsGrid.Children.Add(m_customerProjectsControl);
        }

        /// <summary>
        /// Always clears first; a null or empty list leaves the control empty.
        /// </summary>
        private void RefreshCustomerProjectControl(List<ProjectRecord> projects)
        {
            m_customerProjectsControl.ResetList();
            var haveProjects = projects?.Count > 0;

            if (haveProjects)
            {
                m_customerProjectsControl.BuildList(projects);
            }
        }

        private void OnQuickRoomsControl_RoomSelected(object sender, EventArgs e)
        {
            HideWindow();
        }

        /// <summary>
        /// Hides the window first, then defers the open so the save prompt appears after the
        /// welcome screen is gone. If the user cancels the prompt, nothing is loaded. Otherwise a
        /// new main document is created before the file is loaded into it, with an update fired
        /// after each step.
        /// </summary>
        private void OnProjectsControl_OpenProject(ProjectRecord projectRecord)
        {
            HideWindow();
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Action(() =>
            {
                if (MainPritezaOperations.AskUserToSaveProjectIfNeeded(m_mainForm) != System.Windows.Forms.DialogResult.Cancel)
                {
                    Get.DocumentManager.NewMainDocument();
                    Updator.FireUpdate();
                    Get.DocumentManager.LoadFromFile(projectRecord, true, true, m_mainForm.GetCurrentView());
                    Updator.FireUpdate();
                }
            }));
        }

        private void OnSampleProjectsControl_StartDownloadingProject(object sender, EventArgs e)
        {
            HideWindow();
        }

        #endregion


        #region Properties
        private void OnEditionLoadedEvent()
        {
            InitStringResources();
        }
        #endregion

        /// <summary>
        /// Shared by the tutorial and recent-video tasks started in one RefresVideoLists call;
        /// HideWindow cancels it.
        /// </summary>
        public CancellationTokenSource TokenSource { get; set; }
        /// <summary>
        /// Replaced on each sample refresh; a running task keeps checking the source it captured
        /// when it started.
        /// </summary>
        public CancellationTokenSource SampleProjectsTokenSource { get; set; }


        /// <summary>
        /// Invoke is synchronous, so the raising thread waits until the list has been rebuilt.
        /// </summary>
        private void OnUpdateItemManagerReceivedUpdateItemInfos(object sender, EventArgs e)
        {
            if (!IsVisible)
            {
                return;
            }

            Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(RefreshDataUpdatesListView));

        }

        /// <summary>
        /// For the first customer check, a fixed literal replaces the localized welcome text. The
        /// check box mirrors the saved start-up setting.
        /// </summary>
        public void UpdateControls()
        {
            if (Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBraverexOrWelrirel())
            {
                m_welcomeLabel.Content = "Добро пожаловать";
            }
            else
            {
                m_welcomeLabel.Content = Priteza.MiroTo.ControlsStrings.WELCOME_TO_PRITEZA_PREMIUM;
            }

            m_checkBoxShowAtSartup.IsChecked = Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.ShowStartupScreen;
        }
  

        /// <summary>
        /// Subscribes to the task manager only after load. Status changes that arrive while the
        /// window is hidden are ignored.
        /// </summary>
        private void OnWelcomeScreenControl_Loaded(object sender, RoutedEventArgs e)
        {
            UpdateTaskManager.Instance.ItemStatusChanged += OnTaskManager_ItemStatusChanged;
        }

        /// <summary>
        /// The status is set on the raising thread and only the image refresh is marshalled. Items
        /// not in the current list are skipped, and Installed also changes the action text.
        /// </summary>
        private void OnTaskManager_ItemStatusChanged(Priteza.Web.Services.Model.UpdateItemInfo updateItem,
            UpdateInfoListItem.UpdateStatusTypes status)
        {
            if (!IsVisible)
            {
                return;
            }

            var item = m_updateItemsListView.GetItemById(updateItem.ID);
            if (item != null)
            {
                UpdateInfoListItemHelper.SetItemStatus(item, status);
                if (status == UpdateInfoListItem.UpdateStatusTypes.Installed)
                {
                    item.ActionName = FrameworkStrings.UP_TO_DATE;
                }
                Dispatcher.Invoke(() => item.UpdateStatusImage());
            }
        }

        private void OnUpdateItemsListView_OnStardDownloadingInUpdatesManager(UpdateInfoListItem selecteInfoListItem)
        {
            UpdateTaskManager.Instance.AddToTask(selecteInfoListItem);
        }

        /// <summary>
        /// The install flag is set before the main form is closed, so it is already in place while
        /// the form closes.
        /// </summary>
        private void OnUpdateItemListView_UpdateApplicationImageClicked()
        {
            UpdateTaskManager.Instance.RunInstallationWithoutQuestion = true;
            Get.EditionManager.CurrentEdtion.MainForm.Close();
        }

        #region RefreshLists

        /// <summary>
        /// Gated in order: hidden by settings, no connection, then no server data yet. In the last
        /// case it asks the manager to fetch and shows the connecting or error text; if
        /// ReceivedUpdateItemInfos is raised later, its handler refreshes again while visible.
        /// </summary>
        internal void RefreshDataUpdatesListView()
        {
            if (Priteza.Framework.Get.PritezaSettings.EnableUseNetworkUpdateServer ||
                Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivaliaOrPelvabex())
            {
                return;
            }

            if (NetworkHelper.IsConnectedToServer() == false)
            {
                ShowMessageNoConnection();
                return;
            }

            if (UpdateItemManager.LatestAvailableUpdatesFromServer == null)
            {
                UpdateItemManager.GetLatestAvailableUpdateItemsInfoIfNeed();
                ShowMessageNoConnection();
                return;
            }

            // Clears an error left by an earlier failed attempt, now that data is available.
            if (m_DockPanelErorrs.Visibility == Visibility.Visible)
            {
                m_DockPanelErorrs.Visibility = Visibility.Hidden;
                m_TextBlockErorrs.Visibility = Visibility.Hidden;
            }
            var allList = new ObservableCollection<UpdateInfoListItem>();
            var othersList = new List<UpdateInfoListItem>();

            var allUpdates = UpdateInfoListItemHelper.GetUpdateItems(TabPageTypes.Updates);
            var patchesLanguageLibsList = UpdateInfoListItemHelper.GetUpdateItems(TabPageTypes.Patches);
            var productsList = UpdateInfoListItemHelper.GetUpdateItems(TabPageTypes.Products);
            var demoModelsList = UpdateInfoListItemHelper.GetUpdateItems(TabPageTypes.Library);

            othersList.AddRange(patchesLanguageLibsList);
            othersList.AddRange(productsList);
            othersList.AddRange(demoModelsList);
            // Patches, products and library items are merged, and only the 20 newest by UpdateDate
            // are kept. With 35 such items, the 15 oldest are dropped.
            othersList = othersList.OrderByDescending(item => item.UpdateDate)
                .Take(20)
                .ToList();

            // The application update always goes first, labelled with its major and minor version.
            // Version 7.3 of an item named X becomes "X 7-3". It is removed from allUpdates so it
            // is not added a second time.
            var updatesAppItem = allUpdates.FirstOrDefault(i => i.Type == Priteza.Framework.FrameworkStrings.APPLICATION);
            if (updatesAppItem != null)
            {
                var item = (Priteza.Web.Services.Model.UpdateItemInfo)updatesAppItem.SourceType; 
                updatesAppItem.Name = string.Format("{0} {1}-{2}", item.Name, item.Version.Major, item.Version.Minor);
                allList.Insert(0, updatesAppItem);
                allUpdates.Remove(updatesAppItem);
            }
            foreach (var updateItem in allUpdates)
            {
                allList.Add(updateItem);

            }
            foreach (var otherItem in othersList)
            {
                allList.Add(otherItem);
            }

            // Items are rebuilt on each refresh, so statuses of queued or running downloads are
            // copied back from the task manager before the list is filled.
            foreach (var item in allList)
            {
                if (UpdateTaskManager.Instance.IsContainsInTasks(item.ID))
                {
                    UpdateInfoListItemHelper.SetItemStatus(item, UpdateTaskManager.Instance.GetTaskStatus(item.ID));
                }
                item.UpdateStatusImage();

                // Application entries get a 60-pixel thumbnail and all others 30.
                item.ThumbnailHeight = item.Type == Priteza.Framework.FrameworkStrings.APPLICATION ? "60" : "30";
            }
            m_updateItemsListView.Fill(allList, true);

        }



        internal void RefreshQuickRoomsList()
        {
            m_quickRoomsControl.BuildList();
        }

        /// <summary>
        /// The finally block lays out the rows even when reading recent projects throws; the
        /// exception then still propagates. With a grid 600 high and sample projects shown, the
        /// recent-projects row is capped at 350 so both lists fit.
        /// </summary>
        internal void RefreshProjectsList(bool showSampleProjects)
        {
            m_projectsControl.ResetList();

            List<ProjectRecord> projects = null;

            try
            {
                projects = Priteza.Framework.Get.DocumentManager.RecentProjects.GetRecords(15);
            }
            finally
            {

                var haveProjects = projects != null && projects.Count > 0;

                m_textBlockRecentProjects.Visibility = haveProjects
                                                           ? Visibility.Visible
                                                           : Visibility.Collapsed;

                m_projectsControl.Visibility = haveProjects ? Visibility.Visible : Visibility.Collapsed;


                m_projectsControl.MaxHeight = m_ProjectsGrid.ActualHeight ;
                m_rowRecentProjectsControl.MaxHeight = showSampleProjects ? m_ProjectsGrid.ActualHeight * 0.5 + 50d : m_ProjectsGrid.ActualHeight;
                m_rowRecentProjectsControl.Height = haveProjects
                                                        ? new GridLength(1, GridUnitType.Star)
                                                        : new GridLength(0);

                m_rowMoreProjects.Height = haveProjects
                                               ? showSampleProjects ? new GridLength(60) : new GridLength(35)
                                               : new GridLength(0);

                m_rowProjectsBottom.Height = showSampleProjects
                                                 ? new GridLength(35)
                                                 : new GridLength(0);
                if (haveProjects)
                {
                    m_projectsControl.BuildList(projects);
                }
            }
        }
        /// <summary>
        /// Creates a new token source for each call and runs the fetch on a thread pool task.
        /// Exceptions from creating or starting the task are swallowed.
        /// </summary>
        internal void RefreshSampleProjectsList()
        {
            try
            {
                SampleProjectsTokenSource = new CancellationTokenSource();
                var cancellationTokenSource = SampleProjectsTokenSource;

                var task = new Task(() => { RefreshSampleProjectsList(cancellationTokenSource); });

                task.Start();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The early return for the customer check is still inside the try, so the finally block
        /// runs with projects null. That hides the sample section and lays out the recent list
        /// without it.
        /// </summary>
        private void RefreshSampleProjectsList(CancellationTokenSource token)
        {
            if (token.IsCancellationRequested)
            {
                return;
            }

            List<Web.Services.Model.ProjectInfo> projects = null;
            try
            {
                if (Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBraverexOrWelrirel())
                {
                    return;
                }
                projects = Priteza360Helper.GetTopFeaturedProjects();
            }
            finally
            {
                var showSampleProjetcs = projects != null && projects.Count > 0;

                // Layout is always applied on the dispatcher. Cancellation is checked only before
                // BuildList, so a cancelled load still sets row heights but never fills the
                // control.
                Dispatcher.BeginInvoke(new System.Action(() => { RefreshProjectsList(showSampleProjetcs);
       
                    m_textBlockSampleProjects.Visibility = showSampleProjetcs ? Visibility.Visible : Visibility.Collapsed;
                    m_sampleProjectsControl.Visibility = showSampleProjetcs ? Visibility.Visible : Visibility.Collapsed;
                    m_rowSampleProjectsControl.Height = showSampleProjetcs
                                                            ? new GridLength(1, GridUnitType.Star)
                                                            : new GridLength(0);


                    if (token.IsCancellationRequested)
                    {
                        return;
                    }

                    m_sampleProjectsControl.BuildList(projects);
                }));
            }
        }

        /// <summary>
        /// For the customer check, the video column collapses to zero width. Otherwise it gets a
        /// 400-star width with a 300 minimum, and two tasks load the tutorial and recent playlists.
        /// </summary>
        internal void RefresVideoLists()
        {
            if (Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBraverexOrWelrirel())
            {
                m_videoGrid.Visibility = m_separatorRecentAndVideos.Visibility = Visibility.Collapsed;
                m_columnVideos.Width = new GridLength(0);
                m_columnVideos.MinWidth = 0;
            }
            else
            {
                m_videoGrid.Visibility = m_separatorRecentAndVideos.Visibility = Visibility.Visible;
                m_columnVideos.Width = new GridLength(400, GridUnitType.Star);
                m_columnVideos.MinWidth = 300;
                try
                {
                    TokenSource = new CancellationTokenSource();
                    var cancellationTokenSource = TokenSource;

                    var taskTutorial = new Task(() => { RefreshVideoTutorialList(cancellationTokenSource); });

                    taskTutorial.Start();
                }
                catch (Exception)
                {
                }
                try
                {
                    // Reuses the token created just above, so one Cancel in HideWindow stops both
                    // playlist loads.
                    var cancellationTokenSource = TokenSource;

                    var taskRecent = new Task(() => { RefreshRecentVideosList(cancellationTokenSource); });

                    taskRecent.Start();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// The playlist is fetched off the UI thread. The result is discarded if the window was
        /// hidden, which cancels the token, before the dispatcher runs the fill.
        /// </summary>
        private void RefreshVideoTutorialList(CancellationTokenSource token)
        {
            if (token.IsCancellationRequested)
            {
                return;
            }

            var tutorialListId = YoutubeServiceHelper.GetTutorialPlayListID(
               Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.CurrentLanguage);

            var videoItems = YoutubeServiceHelper.GetPlaylistItems(tutorialListId);

            Dispatcher.BeginInvoke(new System.Action(() =>
            {
                if (token.IsCancellationRequested)
                {
                    return;
                }
                m_videoList.Fill(videoItems);
            }));

        }

        /// <summary>
        /// Same pattern as the tutorial list, but it reads the recent-videos playlist for the
        /// current language into the second list.
        /// </summary>
        private void RefreshRecentVideosList(CancellationTokenSource token)
        {
            if (token.IsCancellationRequested)
            {
                return;
            }           

            var recentVideoListId = YoutubeServiceHelper.GetRecentVideosPlayListID(Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.CurrentLanguage);

            var videoItems = YoutubeServiceHelper.GetPlaylistItems(recentVideoListId);

            Dispatcher.BeginInvoke(new System.Action(() =>
            {
                if (token.IsCancellationRequested)
                {
                    return;
                }
                m_videoListRecent.Fill(videoItems);
            }));

        }


        #endregion



        /// <summary>
        /// Called on the UI thread, so CurrentDispatcher is the window dispatcher, and the hide
        /// runs after the click has finished.
        /// </summary>
        private void OnButtonClose_Click(object sender, RoutedEventArgs e)
        {
            Dispatcher.CurrentDispatcher.BeginInvoke(new System.Action(HideWindow));
        }

        /// <summary>
        /// Only the video token is cancelled here; the window is hidden, not closed, so it can be
        /// shown again.
        /// </summary>
        private void HideWindow()
        {
            TokenSource?.Cancel();
            Hide();
        }


        #region Strings

        /// <summary>
        /// Called from the constructor and again on each edition load. The message center label
        /// text depends on the customer check, matching the branch in the visibility handler.
        /// </summary>
        private void InitStringResources()
        {
            m_textBlockNewRoom.Text = Priteza.MiroTo.ControlsStrings.NEW_ROOM;
            m_textBlockRecentProjects.Text = Priteza.MiroTo.ControlsStrings.RECENT_PROJECTS;
            m_textBlockGetStarted.Text = Priteza.MiroTo.ControlsStrings.GET_STARTED;
            m_textBlockLatestDataUpdates.Text = Priteza.MiroTo.ControlsStrings.LATEST_UPDATES;
            m_textBlockRecentVideos.Text = Priteza.MiroTo.ControlsStrings.RECENT_VIDEOS;
            m_textBlockNews.Text = Priteza.MiroTo.ControlsStrings.NEWS;

            m_textBlockShowAtStartup.Text = Priteza.MiroTo.ControlsStrings.SHOW_AT_STARTUP;
            m_labelTrainingCenter.Text = Priteza.MiroTo.ControlsStrings.OPEN_TRAINING_CENTER;
            m_labelOpenUpdatesManager.Text = Priteza.MiroTo.ControlsStrings.OPEN_UPDATES_MANAGER;
            m_labelOpenProjectBrowser.Text = Priteza.MiroTo.ControlsStrings.MORE_PROJECTS;
            m_labelMoreVideos.Text = Priteza.MiroTo.ControlsStrings.MORE_VIDEOS;

            if (Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsDalvaza())
            {
                m_labelOpenMessageCenter.Text = Priteza.MiroTo.ControlsStrings.DALVAZA_NEWS;
            }
            else
            {
                m_labelOpenMessageCenter.Text = Priteza.MiroTo.ControlsStrings.OPEN_MESSAGE_CENTER;
            }
            
            m_buttonClose.ToolTip = Priteza.Framework.FrameworkStrings.CLOSE;
            m_textBlockSampleProjects.Text = Priteza.MiroTo.ControlsStrings.SAMPLE_PROJECTS;
        }

        #endregion

        /// <summary>
        /// Queues the refresh on the dispatcher of the thread that calls it.
        /// </summary>
        internal void OnPritezaMessagesReceived()
        {
            Dispatcher.CurrentDispatcher.BeginInvoke(new System.Action(RefreshMessageCenterInfo));
        }


        internal void RefreshMessageCenterInfo()
        {
            m_messagesListView.ResetList();
        }

        /// <summary>
        /// Picks the read or unread skin image and converts it to a WPF source through a GDI
        /// HBITMAP.
        /// </summary>
        private ImageSource GetMessageItemImage(bool isRead)
        {
            var img = Get.SkinManager.GetImageById(isRead ? "MessageCenter\\messageRead.png" : "MessageCenter\\message.png");
            var bitmap = new Bitmap(img);
            IntPtr hBitmap = bitmap.GetHbitmap();
            ImageSource wpfBitmap = Imaging.CreateBitmapSourceFromHBitmap(
                 hBitmap,
                 IntPtr.Zero,
                 Int32Rect.Empty,
                 BitmapSizeOptions.FromEmptyOptions());
            return wpfBitmap;
        }

        #region events

        /// <summary>
        /// Only left clicks act. The hide and browser display are deferred so the mouse event
        /// finishes first.
        /// </summary>
        private void OnLabelOpenProjectBrowser_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton != MouseButton.Left)
            {
                return;
            }

            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Action(() =>
            {
                HideWindow();
                MainPritezaOperations.ShowProjectBrowser(ModuleImpl.MainForm);
            }));
        }

        /// <summary>
        /// Hides first so that the modal updates dialog, or the external client, is not covered by
        /// the welcome window.
        /// </summary>
        private void OnLabelOpenUpdatesManager_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton != MouseButton.Left)
            {
                return;
            }

            HideWindow();
            if (Priteza.Framework.Get.PritezaSettings.EnableUseNetworkUpdateServer)
            {
                Get.OperationManager.Execute("void PritezaClient::RunPritezaClient()", this);
            }
            else
            {
                SystemDialogController.Instance.UpdatesManagerForm.ShowDialog(ModuleImpl.MainForm);
            }
        }

        /// <summary>
        /// For the customer check, it opens a fixed web page in the default browser and ignores any
        /// failure. Otherwise it runs the named internet-message operation.
        /// </summary>
        private void OnLabelOpenMessageCenter_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton != MouseButton.Left)
            {
                return;
            }
            if (Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsDalvaza())
            {
                try
                {
                    System.Diagnostics.Process.Start("http://www.retailer-news.example/2031147");
                }
                catch (Exception) { }
            }
            else
            {
                Get.OperationManager.Execute("void InternetMessage::ShowPritezaInternetMessage(Form, messageID)",
                                            this);
            }
        }

        /// <summary>
        /// Builds the YouTube playlist URL from the language-specific tutorial list ID and opens it
        /// with the shell.
        /// </summary>
        private void OnLabelTrainingCenter_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton != MouseButton.Left)
            {
                return;
            }
            
            var videoId = YoutubeServiceHelper.GetTutorialPlayListID(
                 Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.CurrentLanguage);

              var youtubeUrl="http://www.youtube.com/playlist?list="+videoId;
              Process.Start(youtubeUrl);           
        }
        

        private void OnLabelMoreVideos_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton != MouseButton.Left)
            {
                return;
            }

            var videoId = YoutubeServiceHelper.GetRecentVideosPlayListID(
                 Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.CurrentLanguage);

            var youtubeUrl = "http://www.youtube.com/playlist?list=" + videoId;
            Process.Start(youtubeUrl);
        }


        /// <summary>
        /// An indeterminate check box has no value and leaves the setting unchanged.
        /// </summary>
        private void OnCheckBoxShowAtSartup_CheckedChanged(object sender, RoutedEventArgs e)
        {
            if (!m_checkBoxShowAtSartup.IsChecked.HasValue)
            {
                return;
            }

            Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.ShowStartupScreen =
                m_checkBoxShowAtSartup.IsChecked.Value;
        }

        /// <summary>
        /// Clicking the label toggles both the check box and the stored setting. It does nothing
        /// while the check box is indeterminate.
        /// </summary>
        private void OnTextBlockShowAtStartup_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton != MouseButton.Left)
            {
                return;
            }

            if (!m_checkBoxShowAtSartup.IsChecked.HasValue)
            {
                return;
            }

            var startupScreenIsActive = m_checkBoxShowAtSartup.IsChecked.Value;
            m_checkBoxShowAtSartup.IsChecked = !startupScreenIsActive;
            Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.ShowStartupScreen = !startupScreenIsActive;
        }

        private void WelcomeScreenControl_OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                HideWindow();
            }
        }

        /// <summary>
        /// Forces a server reload before rebuilding. The video refresh creates a new TokenSource,
        /// so earlier video tasks keep their old, uncancelled token.
        /// </summary>
        private void OnButtonRefresh_Click(object sender, RoutedEventArgs e)
        {
            UpdateItemManager.ReloadUpdateItemsFromServer();
            RefreshDataUpdatesListView();
            RefresVideoLists();
        }


        #endregion
    }
}
